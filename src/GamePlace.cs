/*
 * Static hub for the battle scene. Start finds scene objects, sizes the UI, picks the stage music,
 * sets the stage and schedules the intro. Static methods then run pause, start, restart and end of
 * the game against the fields that Start filled, so Start must run first. Game time is wall time
 * minus every pause and is refreshed in Update, which also eases and swings the spell marker.
 * Helpers convert pixels and lengths at 100 to 1 and enable prefab copies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GamePlace : BELNODORObject {
	
    public static AudioSource music1 = null;
    public static AudioSource music2 = null;
    public static AudioSource startMusic = null;
    public static AudioSource celebrationMusic = null;
	private static ScoreBoard scoreBoard;
	private static GemFrame gemFrame;
	private static GemTable gemTable;

    /// <summary>
    /// beginTime is when play started, pauseAll sums the finished pauses, and beginPause marks when
    /// the current pause began.
    /// </summary>
    private static DateTime beginTime;
    public static float endTime;
	private static DateTime beginPause;
	private static TimeSpan pauseAll;
	private static bool pause;

	private static GameObject spellMarker;
	private static float beginMarker;
	private static bool moveMarker;
	public static GameObject enemies;
	public static GameObject friends;
	public static GameObject effects;
	public static int personNum;

	public static MonoBehaviour dummy;

	void Start () {
		base.Start ();

		Rect scrSpace = getScreenSpace ();
		// Keeps the width at screenWidth and scales the height by the screen's aspect ratio;
		// 1920x1080 gives a height of 0.5625 times screenWidth.
		setScreenSpace (0, scrSpace.height * screenWidth / scrSpace.width - 1, screenWidth, scrSpace.height * screenWidth / scrSpace.width);

		GameObject.Find ("TransferTop").GetComponent<TransferScreen> ().StartUp ();
        
		Effect.SetEffect ();
		gemFrame = GameObject.Find ("GemFrame").GetComponent<GemFrame> ();
		gemFrame.SetSize ();
		scoreBoard = GameObject.Find ("ScoreBoard").GetComponent<ScoreBoard> ();
		scoreBoard.SetSize ();
		gemTable = GameObject.Find ("GemTable").GetComponent<GemTable> ();
		gemTable.SetSize ();

		spellMarker = GameObject.Find ("SpellMarker");
		spellMarker.GetComponent<Renderer> ().enabled = false;
		moveMarker = false;
		enemies = GameObject.Find ("Enemies");
		friends = GameObject.Find ("Friends");
		effects = GameObject.Find ("Effects");
		dummy = GameObject.Find ("Dummy").GetComponent<MonoBehaviour> ();
		Stage.SetStage (_Save.saveData.CurrentStages.currentStage);

		
		// The scene opens paused; StartGame clears the flag.
		pause = true;
		personNum = 0;
        beginTime = DateTime.Now;
        pauseAll = new TimeSpan(0);

		Mode = GameMode.NORMAL;
		GameHistory.TaraOneGameAchivements ();

        startMusic = GameObject.Find("Start_Music").GetComponent<AudioSource>();
        celebrationMusic = GameObject.Find("Celebration_Music").GetComponent<AudioSource>();
        // Stages are 0-based in the save data, so the switch uses 1..10. Only stage 1 sets music2,
        // and any other stage number leaves music1 unchanged.
        switch (_Save.saveData.CurrentStages.currentStage + 1)
        {
            case 1:
                music1 = GameObject.Find("Game_Music_1").GetComponent<AudioSource>();
                music2 = GameObject.Find("Game_Music_5").GetComponent<AudioSource>();
                break;
            case 2: case 4:
                music1 = GameObject.Find("Game_Music_2_4").GetComponent<AudioSource>();
                break;
            case 3: case 6:
                music1 = GameObject.Find("Game_Music_3_6").GetComponent<AudioSource>();
                break;
            case 5:
                music1 = GameObject.Find("Game_Music_5").GetComponent<AudioSource>();
                break;
            case 7: case 8:
                music1 = GameObject.Find("Game_Music_7_8").GetComponent<AudioSource>();
                break;
            case 9: case 10:
                music1 = GameObject.Find("Game_Music_9_10").GetComponent<AudioSource>();
                break;
        }

        EnemyStarter.Set(_Save.saveData.CurrentStages.currentStage + 1);

        // The prefab templates are disabled so they neither render nor run; NewPrefabInstance
        // re-enables each copy.
        SetPerfabEnableWidthChildren(GameObject.Find("Prefs"), false);

        StartCoroutine(BeginCoroutine());

        GameObject.Find("MusicScrollBar").GetComponent<ScrollBar>().action = _Save.saveData.setMusic;
        GameObject.Find("SoundScrollBar").GetComponent<ScrollBar>().action = _Save.saveData.setSound;

        GameObject.Find("GemLockUpSprite").GetComponent<Renderer>().enabled = false;
        GameObject.Find("GemLockDownSprite").GetComponent<Renderer>().enabled = false;


    }

    internal static void EndTutorial()
    {
        EndGame();
    }

    static IEnumerator BeginCoroutine()
    {
        yield return new WaitForSeconds(1);
        TransferScreen.StartScene();
        yield return new WaitForSeconds(0.5f);
        // The new-game dialog appears only when the current stage has no star yet.
        if (_Save.saveData.CurrentStages.CurrentStageStar == 0)
            GameObject.Find("Dialog").GetComponent<Dialog>().newGame();

        Audio.FadeIn(startMusic, 0.5f, false);
    }

    public static bool Pause
    {
        get
        {
            return pause;
        }
    }

	public void Restart() {
		GemLock.Restart ();
		// PauseOff un-pauses the wizard, effects and stage, then the flag is set again so play
		// waits for StartGame.
		PauseOff ();
        if (music1 != null && music1.time != 0) music1.Stop();
        if (music2 != null && music2.time != 0) music2.Stop();
        pause = true;
		personNum = 0;
		pauseAll = new TimeSpan (0);

		Stage.latestSecond = -1;
		Wizard.Restart ();
		Water.Restart ();
        KillAllChildren(enemies);
        KillAllChildren(friends);
        KillAllChildren(effects);
        spellMarker.GetComponent<Renderer> ().enabled = false;
		moveMarker = false;
		Wolf.RestartGame ();
        beginTime = DateTime.Now;
        endTime = -1;
        GameHistory.TaraOneGameAchivements ();
		VikingGuardian.Restart ();
		SoulShaman.Restart ();
		Mud.Restart ();
		PixelStars.Restart ();
		Stage.Restart ();

	}
    

	public static void KillAllChildren (GameObject obj) {
		// Destroy takes effect at the end of the frame, so childCount stays fixed for the whole
		// loop.
		for(int i = obj.transform.childCount ;i > 0;i--) 
			Destroy(obj.transform.GetChild(i-1).gameObject);
	}

	public static void StartGame() {
		pause = false;
        beginTime = DateTime.Now;
        // Now minus Now gives a near-zero span, which clears the pause total.
        pauseAll = DateTime.Now - DateTime.Now;
        Stage.StartStage();


        // The spells button appears only once stage index 1 has at least one star.
        if (_Save.saveData.CurrentStages.GetStageStar(1) >= 1)
            SpellsButton.In();
        else SpellsButton.Out();
        

        GameObject.Find ("DialogShadow").GetComponent<BoxCollider2D> ().GetComponent<Collider2D> ().enabled=false;
		GameObject.Find ("Gameplace").GetComponent<Collider2D> ().enabled=true;

		if (Mode == GameMode.TUTORIAL || Mode == GameMode.TRAINING) {
            if (!startMusic.isPlaying)
            {
                startMusic.volume =_Save.saveData.Music;
                startMusic.time = 0;
                startMusic.Play();
            }
            if (Mode == GameMode.TUTORIAL) {
				scoreBoard.StartTutorialGame ();
			}
		}


	}

	public static void PauseOn ()
	{
        PauseOn(true);
	}

    public static void PauseOn(bool musicStop)
    {
        // The guard keeps a repeated call from moving beginPause and losing pause time already
        // counted.
        if (!pause)
        {
            pause = true;
            beginPause = DateTime.Now;

            Wizard.Pause(true);
            Effect.PauseEffects(true);
            Stage.Pause(true);

            if (musicStop)
            {
                if (music1 != null) music1.Pause();
                if (music2 != null) music2.Pause();
                if (startMusic != null) startMusic.Pause();
            }
        }
    }

	public static void PauseOff() 
	{
		pause = false;
		try{
			// Adds the pause that is ending to the running total that caluculateTime subtracts.
			pauseAll += DateTime.Now - beginPause;

			Wizard.Pause(false);
			Effect.PauseEffects(false);
			Stage.Pause(false);
			// A track resumes only if it has already started, since time != 0.
			if (music1 != null && music1.time != 0 && !music1.isPlaying) music1.Play();
			if (music2 != null && music2.time != 0 && !music2.isPlaying) music2.Play();
			if (startMusic != null && startMusic.time != 0 && !startMusic.isPlaying) startMusic.Play();
		} catch (Exception) {; }
	}
    
	public static void EndGame() {
        // Freezes the final game time in seconds before anything else changes.
        endTime = (float)GetTime().TotalSeconds;
		beginPause = DateTime.Now;
		GemFrame.Disable ();
		GameHistory.TaraOneGameAchivements ();

        scoreBoard.StartCoroutine(EndGameCoroutine());
		GameObject.Find ("GongSound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("EndGameSound").GetComponent<AudioSource> ().PlayDelayed(2);

        // Only tracks that have started playing get faded out.
        if (music1 != null && music1.time != 0) Audio.FadeOut(music1, 0.6f, true);
        if (music2 != null && music2.time != 0) Audio.FadeOut(music2, 0.6f, true);
        if (startMusic != null && startMusic.time != 0) Audio.FadeOut(startMusic, 0.6f, true);

        Wizard.EndGame();
		scoreBoard.EndTutorial ();
     }
    static IEnumerator EndGameCoroutine()
    {
        yield return new WaitForSeconds(1.8f);
        Dialog.DialogSlideIn(Dialog.ENDBATTLE);
    }

    /// <summary>
    /// gameTime is now minus beginTime, minus finished pauses, minus the current pause, and never
    /// goes below zero. Example: started 100 s ago, 20 s of finished pauses and paused 5 s ago
    /// gives 75 s.
    /// </summary>
    private void caluculateTime () 
    {
        TimeSpan durration = DateTime.Now - beginTime;
		if (pause) {
			durration -= DateTime.Now - beginPause;
		}

		durration -= pauseAll;
		if (durration > new TimeSpan(0))
			gameTime = durration;
		else
			gameTime = new TimeSpan (0);
    }

    /// <summary>
    /// Returns the value computed in the last Update, not a fresh reading.
    /// </summary>
    public static TimeSpan GetTime()
    {
        return gameTime;
    }

    public static int timeMultiplier() 
		{
				return PixelStars.Stars + 1;
		}

	/// <summary>
	/// A click on the game area pauses only while the wizard lives, and the click is counted in the
	/// game history.
	/// </summary>
	void OnMouseDown() {
		if (Wizard.ActualHP > 0) {
			PauseOn ();
			Dialog.DialogSlideIn(Dialog.PAUSE);
			_Save.saveData.CurrentGameHistory.paused++;
		}
	}

	/// <summary>
	/// Sending the app to the background pauses the game the same way, but it is not counted in the
	/// paused history.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus && !pause && Wizard.ActualHP > 0) {
			PauseOn ();
			Dialog.DialogSlideIn(Dialog.PAUSE);
		}
	}

	/// <summary>
	/// One length unit equals 100 pixels; PixelToLength is the inverse.
	/// </summary>
	public static float LengthToPixel(float l) {
        return l * 100;
    }

    public static float PixelToLength(float p)
    {
        return p / 100;
    }

	private static float markerTargetFrom;
	private static float markerTargetTo;
	private static float markerFrom;
	private static float markerTo;
	/// <summary>
	/// from and to are the marker sweep targets; on the first call the eased values start at the
	/// targets so the marker doesn't slide in from a stale spot.
	/// </summary>
	public static void StartMarker(float from, float to) {
		markerTargetFrom = from;
		markerTargetTo = to;
		// While the marker is already moving, only the targets change and Update eases toward
		// them, keeping the swing phase.
		if (!moveMarker) {
			markerFrom = from;
			markerTo = to;
			spellMarker.GetComponent<Renderer> ().enabled = true;
			moveMarker = true;
			beginMarker = (float)GetTime ().TotalMilliseconds;
		}
	}

	public static void StopMarker(bool now) {
		if (moveMarker) {
			moveMarker = false;
			if(now)
				spellMarker.GetComponent<Renderer> ().enabled = false;
			else {
				// The coroutine is hosted on scoreBoard because a static method has no
				// MonoBehaviour of its own.
				scoreBoard.StartCoroutine (MarkerCoroutine ());
			}

		}
	}

	static IEnumerator MarkerCoroutine() {
		// Six toggles, an even count, leave the renderer as it was before blinking; a new
		// StartMarker keeps it on through the remaining ones.
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds (0.12f);
			spellMarker.GetComponent<Renderer> ().enabled = moveMarker || !spellMarker.GetComponent<Renderer> ().enabled;
		}

		// After the blinking, the marker hides unless StartMarker has run again meanwhile.
		yield return new WaitForSeconds (0.5f);
		if(!moveMarker)
			spellMarker.GetComponent<Renderer> ().enabled = false;
    }

	static public GameMode Mode;
    static TimeSpan gameTime;
    void Update()
    {
        if (moveMarker)
        {
			// Each frame closes 1/20 of the gap to the target, so the easing speed depends on
			// frame rate; from 0 toward 1 the first frame gives 0.05.
			markerFrom += (markerTargetFrom - markerFrom) / 20.0f;
			markerTo += (markerTargetTo - markerTo) / 20.0f;

			// t grows negative over time, and cosine is even, so the sign has no effect. The swing
			// period is 2π/0.0035, about 1795 ms of game time, and swing starts at 1, so the
			// marker begins at the markerTo end.
			float t = ((beginMarker - (float)GetTime ().TotalMilliseconds) * 0.0035f);
			float swing = (Mathf.Cos (t) + 1) / 2;
			// The marker swings between 0.5+2.9*markerFrom and 0.5+2.9*markerTo; example: markerFrom=0,
			// markerTo=1 gives x from 0.5 to 3.4.
			float markerX = 0.5f + swing * (2.9f * (markerTo - markerFrom)) + 2.9f * markerFrom;

            spellMarker.transform.localPosition =
                new Vector3(markerX,
                spellMarker.transform.localPosition.y, spellMarker.transform.localPosition.z);
        }
		
        // Refreshes gameTime every frame, including while paused.
        caluculateTime();
    }

	public static float MarkerPosition {
		get {
			return spellMarker.transform.localPosition.x;
		}
	}

	public static void SetPerfabEnable(GameObject go, bool enable) 
    {
        // Each component is toggled on its own; a missing one throws, and the exception is caught
        // so the rest still run.
        try { go.GetComponent<SpriteRenderer>().enabled = enable;    } catch (Exception) { };
        try { go.GetComponent<EasySprite_HSV>().enabled = enable;    } catch (Exception) { };
        try { go.GetComponent<Animator>().enabled = enable;          } catch (Exception) { };
        try { go.GetComponent<Animation>().enabled = enable;         } catch (Exception) { };
        try { go.GetComponent<MonoBehaviour>().enabled = enable;     } catch (Exception) { };
    }

	/// <summary>
	/// Walks the hierarchy depth-first and applies the same flag to every descendant.
	/// </summary>
	public static void SetPerfabEnableWidthChildren(GameObject go, bool enable) 
    {
        SetPerfabEnable(go, enable);
        foreach (Transform t in go.transform)
            SetPerfabEnableWidthChildren(t.gameObject, enable);
        
    }

	public static GameObject NewPrefabInstance(GameObject go) {
		GameObject gameObj = null;
		try{
			gameObj = Instantiate(go);
			SetPerfabEnableWidthChildren (gameObj, true);
		}catch(Exception e) {
			Debug.Log("??? " +e);
		}
		// Returns null if instantiation fails; the error is only logged.
		return gameObj;
	}
}

/*
 * A heads-up display for the current game: elapsed time, gold gained, experience gained and total,
 * a level progress bar and a level ball sprite. Start looks up its scene objects by name and then
 * calls ExpChanged, which Evolution.addEXP also calls after each gain. Update counts the displayed
 * gold toward the saved gold minus the starting baseline. Restart clears the baselines so they are
 * captured again.
 */
using UnityEngine;
using System.Collections;

public class ScoreBoard : ButtonBar
{
	BELNODORObject tEXP;
	BELNODORObject tAllEXP;
	BELNODORObject tGold;
	TextMesh textEXP;
	TextMesh textAllEXP;
	TextMesh textTime1 ;
	TextMesh textTime2 ;
	/// <summary>
	/// The gold count currently shown, which climbs toward the gold gained this game. It is static
	/// so that getGold can return it.
	/// </summary>
	static int gold = 0;
	TextMesh textGold;
	BELNODORObject levelBall;
	SpriteRenderer levelBallSprite;
	BELNODORObject levelUpBar;
	GameObject levelUpEffect;

	GamePlace gamePlace;

	bool loaded;
	/// <summary>
	/// A value of -1 means the baseline has not been captured yet. Update captures the gold
	/// baseline and ExpChanged captures the experience baseline.
	/// </summary>
	int beginGold = -1; 
	int beginExp = -1;
	int milliSec;
	int level = -1;

	public ScoreBoard() 
	{
	}

	public static int getGold ()
	{
		return gold;
	}

	public void Start ()
	{
		levelUpEffect = GameObject.Find ("LevelUpEffect");
		levelUpEffect.GetComponent<ParticleSystem>().Pause();


        tEXP = GameObject.Find("TextEXP").GetComponent<BELNODORObject> ();
        textEXP = (TextMesh)tEXP.gameObject.GetComponent("TextMesh");
        textEXP.text = "EXP";
        
        tAllEXP = GameObject.Find("TextAllEXP").GetComponent<BELNODORObject> ();
        textAllEXP = (TextMesh)tAllEXP.gameObject.GetComponent("TextMesh");
        textAllEXP.text = "AllEXP";

        textTime1 = GameObject.Find("TextTime1").GetComponent<BELNODORObject>().GetComponent<TextMesh>();
        textTime2 = GameObject.Find("TextTime2").GetComponent<BELNODORObject>().GetComponent<TextMesh>();

		tGold = GameObject.Find("TextGold").GetComponent<BELNODORObject> ();
		textGold = (TextMesh)tGold.gameObject.GetComponent("TextMesh");
		textGold.text = "0";

        levelBall = GameObject.Find("Ball").GetComponent<BELNODORObject> ();
		levelBallSprite = (SpriteRenderer)levelBall.gameObject.GetComponent("SpriteRenderer");

		levelUpBar = GameObject.Find("LevelUp").GetComponent<BELNODORObject> ();
		gamePlace = GameObject.Find("Gameplace").GetComponent<GamePlace>();
		ExpChanged();
		loaded = true;
	}

	public override void ButtonDown(string buttonName , GameObject go){
		GetComponent<Animator> ().SetBool ("skip_tutorial_in", false);
		GamePlace.EndTutorial ();
	}

	public void EndTutorial()
	{
		GetComponent<Animator> ().SetBool ("skip_tutorial_in", false);
	}

	public void StartTutorialGame()
	{
		GetComponent<Animator> ().SetBool ("skip_tutorial_in", true);
	}

	public void Restart()
	{
		beginGold = -1;
		beginExp = -1;
		gold = 0;
		level = -1;
		// The text fields are assigned in Start, so ExpChanged runs only after loading has
		// finished.
		if (loaded) ExpChanged ();

		try {
			textGold.text = "0";

		} catch (System.Exception) {}
	}

	/// <summary>
	/// Sizes the board from the frame and screen sizes. The width target is half of the screen
	/// width minus 27% of the frame width, and the height target is 54% of the frame height. The
	/// dimension that would overflow is then shrunk to keep the board's aspect ratio. For example,
	/// with a 2:1 board, a width of 300 and a height of 200, the check 300 &lt;= 400 holds, so
	/// height becomes 150.
	/// </summary>
	public void SetSize()
	{
		base.Start ();	
		levelUpEffect = GameObject.Find ("LevelUpEffect");
		levelUpEffect.GetComponent<ParticleSystem>().Pause();
		
		GemFrame gemFrame = GameObject.Find("GemFrame").GetComponent<GemFrame>();
		gamePlace = GameObject.Find("Gameplace").GetComponent<GamePlace>();
		Rect gameScreenSpace = gamePlace.getScreenSpace();
		Rect frameScreenSpace = gemFrame.getScreenSpace();
		Rect boardScreenSpace = getScreenSpace();

		// Szebb arányok a jobb élen
		float width = (BELNODORObject.screenWidth  - frameScreenSpace.width * 0.27f ) /2;
		float height = frameScreenSpace.height * 0.54f;

		// Aranyos ablak beállítása, maximális méret szerint
		if( width <= height * (boardScreenSpace.width / boardScreenSpace.height))
			height = boardScreenSpace.height / boardScreenSpace.width * width;
		else 
			width = boardScreenSpace.width /boardScreenSpace.height * height;

        // A jobb élbe lógásig
		float xx = BELNODORObject.screenWidth - (BELNODORObject.screenWidth  - frameScreenSpace.width * 0.255f ) /4;

        // A tetejétől számítva szép arránnyal
		float yy = gameScreenSpace.height  + (BELNODORObject.screenHeight - gameScreenSpace.height) * 0.06f;
		setScreenSpace(xx ,yy, width , height );		
	}

	void Update ()
	{
		// Once endTime is positive, the clock freezes at it.
		float seconds = GamePlace.endTime > 0 ? GamePlace.endTime : (float) (GamePlace.GetTime ()).TotalSeconds;
		int m = (int) (seconds * 1000);
		// Refreshes only when the time crosses into a new 40 ms step. For example, 1039 ms and
		// 1041 ms fall into steps 25 and 26.
		if(milliSec/40 != m/40) {

			milliSec = m;
			// Whole seconds and the tenths digit are shown separately. For example, 12345 ms shows
			// "12.    sec" and "3".
			textTime1.text = milliSec / 1000 + ".    sec";
			textTime2.text = ((milliSec / 100) % 10).ToString () ;
			if (beginGold < 0)
			{
				beginGold = (int)_Save.saveData.CurrentEvolution.Gold;
			}
			int diff = (int)_Save.saveData.CurrentEvolution.Gold - beginGold - gold;
			if ( diff != 0)
			{
				// Moves the displayed gold one step per refresh: 1 while the gap is under 35, 2
				// while it is under 100, and 5 otherwise. A gap of 120 therefore adds 5.
				gold += (diff > 0 ? 1 : -1 ) * (Mathf.Abs(diff) < 35  ? 1 : Mathf.Abs(diff) < 100 ? 2 : 5) ;
				if (gold < 1000)
					textGold.text = gold.ToString ();
				else
					textGold.text = gold.ToString("0 000");

				_Save.saveData.CurrentGameHistory.SetAchivementValue(GameHistory.ACHI_COIN_COLLECTOR, gold);
			}
		}
	}

	public void ExpChanged()
	{
		string allExp = string.Format("{0:0,0}",(int)_Save.saveData.CurrentEvolution.EXP);
		textAllEXP.text = "(" + allExp.Replace(',',' ')  + ")";
        
		if (beginExp < 0) {
						beginExp = (int)_Save.saveData.CurrentEvolution.EXP;
				}
		allExp = string.Format("{0:0,0}",(int)(_Save.saveData.CurrentEvolution.EXP - beginExp));
		textEXP.text = allExp.Replace(',',' ');

        // Fraction of the way through the current level. For example, with bounds 100 and 200 and
        // 150 experience, t = 1 - 50/100 = 0.5. At the cap the next bound is -1, so t is forced to
        // 1.
        float t = 1 - ( _Save.saveData.CurrentEvolution.getNextLevelMin() -  _Save.saveData.CurrentEvolution.EXP) / (_Save.saveData.CurrentEvolution.getNextLevelMin() - _Save.saveData.CurrentEvolution.getLevelMin()) ;
		if (_Save.saveData.CurrentEvolution.getNextLevelMin() < 0)
			t = 1;
		levelUpBar.transform.localScale = new Vector3(Mathf.Max(0, t), 1, 1);

        // On the first call after a restart, the level is -1 and the ball is set straight away. On
        // later changes, the level-up effect plays and the ball changes 1.7 seconds later.
        if (level != _Save.saveData.CurrentEvolution.Level)
        {
			if (level != -1)
			{
				StartCoroutine (StartLevelUp ());
			} else
			{
				level = _Save.saveData.CurrentEvolution.Level;
				setLevelValue();
			}
            level = _Save.saveData.CurrentEvolution.Level;
            
        }
	}

	IEnumerator StartLevelUp()
	{
		levelUpEffect.GetComponent<ParticleSystem>().Play();
		level = _Save.saveData.CurrentEvolution.Level;
		yield return new WaitForSeconds(1.7f);
		setLevelValue();
	}

	void setLevelValue()
	{
		levelBallSprite.sprite = GemFrame.GetSprite ("Ball" + level);
	}

}

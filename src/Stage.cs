/*
 * Spawns enemies second by second from wave tables and dispatches each game second by game mode.
 * SetStage stores the zero-based stage index, starts the EnemyStarter coroutine and keeps only the
 * chosen level object. Once StartStage has set started, and while not paused, the coroutine brings
 * latestSecond up to the game clock and calls newSecond once per elapsed second. newSecond routes
 * to Normal, Challenge, Training or Tutorial. Normal feeds EnemyStarter.StartEnemy with the second
 * wrapped to the stage loop; its static wave list stays null until EnemyStarter.Set has run.
 */
using UnityEngine;
using System.Collections;

public enum TutorialEvent
{
    SECOND,
    END_WIND,
    END_VAST_BUFF,
    END_VAST_UPGRADE,
    END_BLESS,
    STAGE_LOADED,
    GEMS_LOADED,
    JOIN_DETECTED,
    JOIN_DONE,
    GEMS_MOVED_TO_POSITION,
    GEM_ADDED_TO_TABLE,
    START_SPELL,
    FIREBALL_EXP,
    ENEMY_KILLED,
    ENEMY_FREEZED,
    LIGHTNING_STRIKE,
    UNDO,
    HELP,
    BACK_FROM_HELP
}

public class EnemyStarter
{
    /// <summary>
    /// One wave rule, in seconds. Waves start at firstTime and repeat every loopTime; a loopTime of
    /// 0 means a single wave. A lastTime of 0 means the rule has no end. Each wave releases
    /// inWaveEnemyCount enemies, spaced inWaveEnemyDuration seconds apart.
    /// </summary>
    public struct EStarter
    {
        public int enemyType;
        public float multiplier;
        public bool champion;
        public int firstTime, loopTime, lastTime;
        public int inWaveEnemyCount, inWaveEnemyDuration;

        public EStarter(int enemyType, int firstTime, int loopTime, int lastTime,
            int inWaveEnemyCount, int inWaveEnemyDuration, float multiplier, bool champion)
        {
            this.enemyType = enemyType;
            this.multiplier = multiplier;
            this.champion = champion;
            this.firstTime = firstTime;
            this.loopTime = loopTime;
            this.lastTime = lastTime;
            this.inWaveEnemyCount = inWaveEnemyCount;
            this.inWaveEnemyDuration = inWaveEnemyDuration;
        }

        /// <summary>
        /// Example with firstTime 10, loopTime 30, lastTime 0, count 3 and duration 5. For sec 50,
        /// waveBegin is (int)(40/30)*30+10 = 40 and second is 10. 10 % 5 is 0 and 10/5 = 2 &lt; 3,
        /// so it is true. For sec 55, second is 15 and 15/5 = 3 is not below 3, so it is false.
        /// </summary>
        public bool isIn(int sec)
        {
            // The last second is inclusive: sec equal to lastTime still counts.
            bool isIn = sec >= firstTime && (lastTime == 0 || !(lastTime < sec));
            if (isIn)
            {
                // Start of the loop period that contains sec. Without a loop this is firstTime
                // itself.
                int waveBegin = loopTime == 0 ? firstTime : ((int)((float)(sec - firstTime) / loopTime)) * loopTime + firstTime;
                // Offset inside the current wave. With loopTime 0 it is simply the seconds since
                // firstTime.
                int second = loopTime == 0 ? sec - waveBegin : (sec - waveBegin) % loopTime;
                return (second % inWaveEnemyDuration == 0) && (second / inWaveEnemyDuration < inWaveEnemyCount);
            }
            else
                return false;
        }

        public override string ToString()
        {
            return enemyType + ":     mu:" + multiplier + " ch:" + champion
            + " ft:" + firstTime + " loop:" + loopTime + " lt:" + lastTime
            + " wc:" + inWaveEnemyCount + " wd:" + inWaveEnemyDuration;
        }
    }

    /// <summary>
    /// Shared by all callers and replaced whole by each Set call.
    /// </summary>
    static System.Collections.Generic.List<EStarter> enemyStarters;

    /// <summary>
    /// Reads at most 50 consecutive entries, starting at the stage's first index in Points. The
    /// first entry with a negative enemyType ends the list early.
    /// </summary>
    public static void Set(int stage)
    {
        int begin = Points.EnemyStarterBegin(stage);
        enemyStarters = new System.Collections.Generic.List<EStarter>();
        for (int a = 0; a < 50; a++)
        {
            EStarter e = Points.GetEnemyStarters(begin + a);
            if (e.enemyType < 0)
                break;
            enemyStarters.Add(e);
        }
    }
    /// <summary>
    /// Every rule that matches sec spawns one enemy, so several enemies can start in the same
    /// second.
    /// </summary>
    public static void StartEnemy(int sec)
    {
        foreach (EStarter e in enemyStarters)
        {
            if (e.isIn(sec))
            {
                PersonAbility personAbility = null;
                // Any multiplier above 1 doubles maxHP and strength; the multiplier's value is not
                // used as a factor. At 1 or below, null is passed as the ability.
                if (e.multiplier > 1)
                {
                    personAbility = PersonAbility.GetPersonAbility(e.enemyType);
                    personAbility.maxHP *= 2;
                    personAbility.strength *= 2;
                }
                Person.StartNewPerson(e.enemyType, true, 365, personAbility, null, e.champion);
            }
        }
    }

    /// <summary>
    /// Logs one line per rule, using EStarter.ToString.
    /// </summary>
    internal static void Write()
    {
        foreach(EStarter starter in enemyStarters)
        {
            Debug.Log(starter);
        }
    }
}

public class Stage : MonoBehaviour
{
    /// <summary>
    /// Index of the next enemy in the training list. It wraps to 0 and is not reset by SetStage or
    /// Restart.
    /// </summary>
    static int trainingLastEnemyNum = 0;

    /// <summary>
    /// While true, the coroutine stops catching up seconds; set through Pause.
    /// </summary>
    static bool pause = false;
	static bool started = false;
    static int stageNum;
    /// <summary>
    /// Last second already passed to newSecond. The coroutine sets it to -1, so second 0 is the
    /// first one handled.
    /// </summary>
    public static int latestSecond;
    /// <summary>
    /// Per-stage enemy lists used only by Training, indexed by zero-based stage.
    /// </summary>
    public static System.Collections.Generic.List<int>[] levelEnemies = new System.Collections.Generic.List<int>[10]; 
	static GameObject stageObject;
	static Stage staticStage;
	/// <summary>
	/// Keeps this component in staticStage so the static SetStage can start coroutines. It must
	/// therefore run before SetStage.
	/// </summary>
	void Awake()
	{
		staticStage = gameObject.GetComponent<Stage>();
		pause = false;
		started = false;
        levelEnemies[0] = Stage1.getEnemyList();
        levelEnemies[1] = Stage2.getEnemyList();
        levelEnemies[2] = Stage3.getEnemyList();
        levelEnemies[3] = Stage4.getEnemyList();
        levelEnemies[4] = Stage5.getEnemyList();
        levelEnemies[5] = Stage6.getEnemyList();
        levelEnemies[6] = Stage7.getEnemyList();
        levelEnemies[7] = Stage8.getEnemyList();
        levelEnemies[8] = Stage9.getEnemyList();
	}
	
	/// <summary>
	/// Stage is zero-based: stage 0 keeps "1_Level" visible and destroys "2_Level" through
	/// "9_Level". stageObject is kept for Pause.
	/// </summary>
	public static void SetStage(int stage)
	{
		stageNum = stage;

		staticStage.StartCoroutine(EnemyStarter());

		for (int a = 1; a <= 9; a++)
		{
			string stageName = (a) + "_Level";
			if (a - 1 == stage)
			{
				stageObject = GameObject.Find(stageName);
				stageObject.GetComponent<Renderer>().enabled = true;
				foreach (Renderer r2 in stageObject.GetComponentsInChildren<Renderer>())
					r2.enabled = true;
			}
			else
				Destroy(GameObject.Find(stageName));
		}
	}


	/// <summary>
	/// Freezes the level's animators by setting their speed to 0, and restores speed 1. It needs
	/// stageObject from SetStage.
	/// </summary>
	public static void Pause(bool p)
	{
        pause = p;
		if (p)
		{
			foreach (Animator a in stageObject.GetComponentsInChildren<Animator>())
				a.speed = 0f;
		}
		else
		{
			foreach (Animator a in stageObject.GetComponentsInChildren<Animator>())
				a.speed = 1f;
		}
	}

	public static void StartStage()
	{
		started = true;
	}

	/// <summary>
	/// Polls once per second. If the clock jumped from 5 to 8 while latestSecond was 5, the inner
	/// loop calls newSecond for 6, 7 and 8, so no game second is skipped.
	/// </summary>
	static IEnumerator EnemyStarter()
	{
		latestSecond = -1;
		while(true)
		{
			if (!pause && started)
			{
				if ((int)GamePlace.GetTime().TotalSeconds != latestSecond)
					while (latestSecond < (int)GamePlace.GetTime().TotalSeconds)
					{
						latestSecond++;
						newSecond(latestSecond);
					}
			}
			yield return new WaitForSeconds(1);
		}
	}

    /// <summary>
    /// Normal and Challenge count a battle at second 10. Training ignores the second and checks for
    /// a spawn on every tick. Tutorial receives the second as its parameter.
    /// </summary>
    public static void newSecond(int second)
    {
        if (GamePlace.Mode == GameMode.NORMAL)
        {
            if (second == 10)
                IncreaseBattleCount();
            Normal(second);
            _Save.saveData.CurrentGameHistory.SetAchivementValue(GameHistory.ACHI_VULCAN, second, true);
        }
        else if (GamePlace.Mode == GameMode.CHALLENGE)
        {
            if (second == 10)
                IncreaseBattleCount();
            Challenge(second);
            _Save.saveData.CurrentGameHistory.SetAchivementValue(GameHistory.ACHI_VULCAN, second, true);
        }
        else if (GamePlace.Mode == GameMode.TRAINING)
        {
            Training(stageNum);
        }
        else if (GamePlace.Mode == GameMode.TUTORIAL)
        {
            Tutorial(TutorialEvent.SECOND, second);
        }
    }

    /// <summary>
    /// Counts only once a battle count exists, or while AllStar is 1 or less. With a count of 0 and
    /// AllStar above 1, it never starts. Each increment is saved at once.
    /// </summary>
    private static void IncreaseBattleCount()
    {
        if (_Save.saveData.CurrentGameHistory.battleCount != 0 || _Save.saveData.CurrentStages.AllStar <= 1)
        {
            _Save.saveData.CurrentGameHistory.battleCount++;
            _Save.Save();
        }
    }

    /// <summary>
    /// Does nothing outside tutorial mode, so effects such as Wind can report events without
    /// checking the mode.
    /// </summary>
    public static void Tutorial(TutorialEvent e, object parameter = null)
    {
        if (GamePlace.Mode == GameMode.TUTORIAL)
        {
            switch (stageNum + 1)
            {
                case 1: Stage1.Tutorial(e, parameter); break;
                case 2: Stage2.Tutorial(e, parameter); break;
                case 3: Stage3.Tutorial(e, parameter); break;
                case 4: Stage4.Tutorial(e, parameter); break;
                case 5: Stage5.Tutorial(e, parameter); break;
                case 6: Stage6.Tutorial(e, parameter); break;
                case 7: Stage7.Tutorial(e, parameter); break;
                case 8: Stage8.Tutorial(e, parameter); break;
                case 9: Stage9.Tutorial(e, parameter); break;
                case 10: Stage10.Tutorial(e, parameter); break;
            }
        }
    }

    /// <summary>
    /// Spawns the next listed enemy only when every child Person is TRANSFORMED, or when there are
    /// none. With 3 entries, the order is 0, 1, 2, 0 and so on.
    /// </summary>
    private static void Training(int level)
    {
        System.Collections.Generic.List<int> enemyList = levelEnemies[level];
        bool dead = true;
        foreach (Person p in GamePlace.enemies.GetComponentsInChildren<Person>())
            if (p.State != (int)PersonState.TRANSFORMED)
            {
                dead = false;
                break;
            }
        if (dead)
        {
            Person.StartNewPerson(enemyList[trainingLastEnemyNum]);
            trainingLastEnemyNum++;
            if (trainingLastEnemyNum >= enemyList.Count)
                trainingLastEnemyNum = 0;
        }
    }

    /// <summary>
    /// Second 0 never spawns anything here.
    /// </summary>
    public static void Normal(int second)
    {
        if (second > 0)
        {
            // The stage's waves (Points) run in a loop of that many seconds (StageN.LOOPn), then
            // start over.
            switch (stageNum + 1)
            {
                case 1: global::EnemyStarter.StartEnemy(second % Stage1.LOOP1); Stage1.Normal(second); break;
                case 2: global::EnemyStarter.StartEnemy(second % Stage2.LOOP2); Stage2.Normal(second); break;
                case 3: global::EnemyStarter.StartEnemy(second % Stage3.LOOP3); Stage3.Normal(second); break;
                case 4: global::EnemyStarter.StartEnemy(second % Stage4.LOOP4); Stage4.Normal(second); break;
                case 5: global::EnemyStarter.StartEnemy(second % Stage5.LOOP5); Stage5.Normal(second); break;
                case 6: global::EnemyStarter.StartEnemy(second % Stage6.LOOP6); Stage6.Normal(second); break;
                case 7: global::EnemyStarter.StartEnemy(second % Stage7.LOOP7); Stage7.Normal(second); break;
                case 8: global::EnemyStarter.StartEnemy(second % Stage8.LOOP8); Stage8.Normal(second); break;
                case 9: global::EnemyStarter.StartEnemy(second % Stage9.LOOP9); Stage9.Normal(second); break;
                // Stage 10 uses a literal loop length in place of a LOOP constant.
                case 10: global::EnemyStarter.StartEnemy(second % 425); Stage10.Normal(second); break;
            }

            // From level 10, after 35 s, there is a random chance each second to spawn enemy type
            // FAUN. The range 0 to 300-3*Level narrows as level rises, for example 1 in 270 at level
            // 10. At level 100 the range would be empty.
            if (_Save.saveData.CurrentEvolution.Level >= 10 && second > 35)
            {
                int chance = UnityEngine.Random.Range(0, 300 - 3 * _Save.saveData.CurrentEvolution.Level);
                if (chance == 1)
                {
                    PersonAbility ab = PersonAbility.GetPersonAbility(Person.FAUN);
                    // The random FAUN gets a fifteenth of the wizard's maxHP.
                    ab.maxHP = Wizard.Abilities.maxHP / 15;
                    Person.StartNewPerson(Person.FAUN, ab);
                }
            }
        }
    }

    /// <summary>
    /// Challenge mode leaves all spawning to the stage class and does not use EnemyStarter.
    /// </summary>
    public static void Challenge(int second)
    {
        switch (stageNum + 1)
        {
            case 1: Stage1.Challenge(second); break;
            case 2: Stage2.Challenge(second); break;
            case 3: Stage3.Challenge(second); break;
            case 4: Stage4.Challenge(second); break;
            case 5: Stage5.Challenge(second); break;
            case 6: Stage6.Challenge(second); break;
            case 7: Stage7.Challenge(second); break;
            case 8: Stage8.Challenge(second); break;
            case 9: Stage9.Challenge(second); break;
            case 10: Stage10.Challenge(second); break;
        }
    }

    /// <summary>
    /// Only the stage class is reset. latestSecond and trainingLastEnemyNum are left as they are.
    /// </summary>
    public static void Restart()
    {
        switch (stageNum + 1)
        {
            case 1: Stage1.Restart(); break;
            case 2: Stage2.Restart(); break;
            case 3: Stage3.Restart(); break;
            case 4: Stage4.Restart(); break;
            case 5: Stage5.Restart(); break;
            case 6: Stage6.Restart(); break;
            case 7: Stage7.Restart(); break;
            case 8: Stage8.Restart(); break;
            case 9: Stage9.Restart(); break;
            case 10: Stage10.Restart(); break;
        }
    }
}

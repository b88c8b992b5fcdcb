/*
 * Scripts a guided tutorial round on a 4-by-13 gem board. Tutorial receives game events, advances
 * counters held in static fields, and shows arrows or hands, spawns scarecrow enemies or switches
 * phase when a counter hits a set value. STAGE_LOADED has to come first because it resets every
 * counter, fills the board with a fixed pattern and installs NewGem1 so refills follow a script.
 * When ENEMY_KILLED arrives with 10, phase 2 drops the script and the lock, refills the board with
 * random gems through FreshGems, and counts ten joins down on a sprite before a final wave.
 * Challenge and getEnemyList serve the non-tutorial mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

class Stage1 { //TUTORIAL
    public const int LOOP1 = 300;

    /// <summary>
    /// Progress counters for the script. Each is reset on STAGE_LOADED and compared against fixed
    /// values in Tutorial, so a replay that skips that event starts with stale counts and misses
    /// steps.
    /// </summary>
    private static int joinCounter, gemsMooved, fillFrame, wind;
    private static bool phase2;
    private static int p2Join;
    private static GemFrame.NewGemDelegate pv;

    public static void Normal(int second) { }

    /// <summary>
    /// Runs three Stage.Normal timelines at once for the first 160 seconds, offset by 0, 20 and 40
    /// seconds: second 10 also runs Stage.Normal for 30 and 50. At exactly 160 one elite mercenary
    /// champion starts, and later seconds do nothing.
    /// </summary>
    public static void Challenge(int second) {
        if (second < 160) {
            Stage.Normal(second);
            Stage.Normal(second + 20);
            Stage.Normal(second + 40);
        } else if (second == 160) {
            Person.StartNewChampion(Person.ELITE_MERCENARY);
        }
    }

    public static void Tutorial(TutorialEvent e, object parameter) {
        // Looked up by name on every event, so a scene with no object named GemFrame throws a
        // NullReferenceException here before any case runs.
        GemFrame gemFrame = GameObject.Find("GemFrame").GetComponent<GemFrame>();
        switch (e) {
            case TutorialEvent.STAGE_LOADED:
                fillFrame = 0;
                joinCounter = 0;
                // joinOrSelectCount is declared further down but counts gems handed out by NewGem1. It must
                // restart at zero or the scripted gem order shifts.
                joinOrSelectCount = 0;
                gemsMooved = 0;
                wind = 0;
                phase2 = false;
                p2Join = 0;
                GemInfo[,] table = new GemInfo[4, 13];
                for (int line = 0; line < 4; line++) {
                    for (int unit = 0; unit < 13; unit++) {
                        bool fire = line == 1 && unit == 8 || line == 2 && (unit == 3 || unit == 4 || unit == 5);
                        table[line, unit] = new GemInfo(fire ? GemInfo.Types.Fire : (line + unit) % 2 == 1 ? GemInfo.Types.Air : GemInfo.Types.Lightning, 1);
                    }
                }
                gemFrame.FillGemFrame(table);
                gemFrame.StartCoroutine(gemFrame.ShowGemsFirst());
                // From here every new gem comes from NewGem1 until phase 2 clears newGemDelegate, so the
                // board stays scripted.
                GemFrame.newGemDelegate = NewGem1;
                // tutorialLock stays set until the phase 2 step of ENEMY_KILLED, and tutorialJoin
                // stays set until the tenth phase 2 join.
                GemFrame.tutorialLock = true;
                GemFrame.tutorialJoin = true;
                break;
            case TutorialEvent.GEMS_LOADED:
                // Counts every GEMS_LOADED, including the one FreshGems sends when it finishes.
                // Only the first, which starts the game, and the third, which shows the next
                // arrow, have effects.
                fillFrame++;
                if (fillFrame == 1) {
                    GamePlace.StartGame();
                    GemFrame.setTutorialArrow(new GemPosition(8, 1), new GemPosition(4, 1));
                } else if (fillFrame == 3) {
                    GemFrame.setTutorialArrow(new GemPosition(6, 2), new GemPosition(7, 1));
                }
                break;
            case TutorialEvent.JOIN_DETECTED: //parameter = GemPosition[]
                break;
            case TutorialEvent.JOIN_DONE: //parameter = GemPosition (join)
                // Joins 1 to 3 point the hand at the next gem. Join 5 also starts a three-enemy
                // wave. Join 4 and joins above 5 matter only through the phase 2 block below.
                joinCounter++;
                if (joinCounter == 1) {
                    Person.StartNewPerson(Person.SCARECROW, 250);
                    GemFrame.setTutorialHand(new GemPosition(4, 2));
                } else if (joinCounter == 2) {
                    GemFrame.setTutorialHand(new GemPosition(6, 1));
                } else if (joinCounter == 3) {
                    GemFrame.setTutorialHand(new GemPosition(6, 1));
                }
                if (joinCounter == 5) {
                    GemFrame.setTutorialHand(new GemPosition(4, 2));
                    GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(ManyEnemyCourutine2());
                }
                // In phase 2 each join lowers the on-screen count: at p2Join 3 the sprite brown7
                // is loaded. The tenth join spawns two scarecrows and a champion, hides the text
                // and counter, and clears tutorialJoin.
                if (phase2) {
                    p2Join++;
                    SpriteRenderer lifeNum = GameObject.Find("Stage1TutorialNum").GetComponent<SpriteRenderer>();
                    lifeNum.sprite = Resources.LoadAsync("brown" + (10 - p2Join), typeof(Sprite)).asset as Sprite;
                    if (p2Join == 10) {
                        Person.StartNewPerson(Person.SCARECROW, 100);
                        Person.StartNewPerson(Person.SCARECROW, 175);
                        Person.StartNewChampion(Person.SCARECROW, 250);
                        GameObject.Find("Stage1TutorialText").GetComponent<Renderer>().enabled = false;
                        GameObject.Find("Stage1TutorialNum").GetComponent<Renderer>().enabled = false;
                        GemFrame.tutorialJoin = false;
                    }
                }
                break;
            case TutorialEvent.GEM_ADDED_TO_TABLE: //parameter = null (last added)
                Vector3 v = GameObject.Find("GemTable").transform.position;
                // The hand is placed one unit right of and one unit below the GemTable object's
                // position.
                GemFrame.setTutorialHand(v.x + 1, v.y - 1);
                break;
            case TutorialEvent.START_SPELL: //parameter = null
                GemFrame.StopTutorial();
                break;
            case TutorialEvent.ENEMY_KILLED:
                // parameter is unboxed as int, so a null or non-int value throws. Only 1, 2, 5 and
                // 10 trigger steps.
                switch ((int)parameter) {
                    case 1:
                        GemFrame.setTutorialArrow(new GemPosition(6, 2), new GemPosition(7, 1));
                        PersonAbility pa = PersonAbility.GetPersonAbility(Person.SCARECROW);
                        // A weakened copy of the scarecrow ability so the second lesson enemy dies quickly.
                        pa.maxHP = 10;
                        pa.weight = 50;
                        Person.StartNewPerson(Person.SCARECROW, true, 75, pa);
                        break;
                    case 2:
                        GemFrame.setTutorialArrow(new GemPosition(7, 1), new GemPosition(3, 1));
                        GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(ManyEnemyCourutine1());
                        break;
                    case 5:
                        GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(FreshGems(1));
                        break;
                    case 10:
                        GameObject.Find("Stage1TutorialText").GetComponent<Renderer>().enabled = true;
                        SpriteRenderer lifeNum = GameObject.Find("Stage1TutorialNum").GetComponent<SpriteRenderer>();
                        lifeNum.enabled = true;
                        lifeNum.sprite = Resources.LoadAsync("brown10", typeof(Sprite)).asset as Sprite;
                        // Entering phase 2 unlocks the frame and clears newGemDelegate, which ends
                        // the scripted feed. FreshGems(2) then refills every cell with random
                        // gems.
                        phase2 = true;
                        GemFrame.tutorialLock = false;
                        GemFrame.newGemDelegate = null;
                        GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(FreshGems(2));
                        break;
                }
                break;
            case TutorialEvent.GEMS_MOVED_TO_POSITION: //parameter = int (n moves of gems)
                // Counts each move event whatever its parameter. The third and fourth moves show
                // the next arrows.
                gemsMooved++;
                switch (gemsMooved) {
                    case 3:
                        GemFrame.setTutorialArrow(new GemPosition(4, 2), new GemPosition(5, 1));
                        break;
                    case 4:
                        GemFrame.setTutorialArrow(new GemPosition(5, 1), new GemPosition(7, 1));
                        break;
                }
                break;
            case TutorialEvent.END_WIND: //parameter = null
                wind++;
                if (wind == 1) {
                    GemFrame.setTutorialHand(new GemPosition(6, 1));
                }
                break;
            case TutorialEvent.FIREBALL_EXP: //parameter = pos
                // Before phase 2, any fireball explosion sets actualHP to 0 on every Person under
                // GamePlace.enemies. In phase 2 this handler leaves fireballs alone.
                if (!phase2) {
                    foreach (Person enemy in GamePlace.enemies.GetComponentsInChildren<Person>()) {
                        enemy.actualHP = 0;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Scripted gem feed. Only joins or selections advance joinOrSelectCount; the listed counts give Water or
    /// Lightning. All other calls give Air when up is true, otherwise Lightning.
    /// </summary>
    private static GemInfo NewGem1(bool up, bool firstFill, bool joinOrSelect) {
        // Only calls with joinOrSelect set advance the count. The first such call returns Water,
        // the second Lightning, and the third falls through to the up rule.
        if (joinOrSelect) {
            joinOrSelectCount++;
            switch(joinOrSelectCount) {
            case 1:
                return new GemInfo(GemInfo.Types.Water, 1);
            case 2:
                return new GemInfo(GemInfo.Types.Lightning, 1);
            case 4:
            case 6:
            case 7:
                return new GemInfo(GemInfo.Types.Water, 1);
            case 16:
            case 17:
                return new GemInfo(GemInfo.Types.Water, 1);
            }
        }
        return new GemInfo(up ? GemInfo.Types.Air : GemInfo.Types.Lightning, 1);
    }
    static int joinOrSelectCount = 0;

    private static IEnumerator ManyEnemyCourutine1() {
        // Five scarecrow abilities, each with weight 100. The first four get 3 HP and the last one
        // gets 1.
        PersonAbility[] abilities = new PersonAbility[5];
        for (int i = 0; i < abilities.Length; i++) {
            abilities[i] = PersonAbility.GetPersonAbility(Person.SCARECROW);
            abilities[i].maxHP = (i == 4) ? 1 : 3;
            abilities[i].weight = 100;
        }
        // After a 2.5 s wait the five enemies spawn 0.3 s apart, at 70 to 230 in steps of 40.
        yield return new WaitForSeconds(2.5f);
        Person.StartNewPerson(Person.SCARECROW, true, 70, abilities[0]);
        yield return new WaitForSeconds(0.3f);
        Person.StartNewPerson(Person.SCARECROW, true, 110, abilities[1]);
        yield return new WaitForSeconds(0.3f);
        Person.StartNewPerson(Person.SCARECROW, true, 150, abilities[2]);
        yield return new WaitForSeconds(0.3f);
        Person.StartNewPerson(Person.SCARECROW, true, 190, abilities[3]);
        yield return new WaitForSeconds(0.3f);
        Person.StartNewPerson(Person.SCARECROW, true, 230, abilities[4]);
    }

    private static IEnumerator ManyEnemyCourutine2() {
        PersonAbility[] abilities = new PersonAbility[3];
        for (int i = 0; i < abilities.Length; i++) {
            abilities[i] = PersonAbility.GetPersonAbility(Person.SCARECROW);
            // abilities has only 3 entries, so i never reaches 4 and every enemy gets 3 HP.
            abilities[i].maxHP = (i == 4) ? 1 : 3;
            abilities[i].weight = 5;
        }
        // Three 3-HP, weight 5 scarecrows spawn at 120, 160 and 200, 0.3 s apart and with no
        // initial wait.
        Person.StartNewPerson(Person.SCARECROW, true, 120, abilities[0]);
        yield return new WaitForSeconds(0.3f);
        Person.StartNewPerson(Person.SCARECROW, true, 160, abilities[1]);
        yield return new WaitForSeconds(0.3f);
        Person.StartNewPerson(Person.SCARECROW, true, 200, abilities[2]);
    }

    /// <summary>
    /// Rewrites every cell line by line, pausing 0.015 s after each successful SetGem. A cell whose
    /// SetGem throws is skipped without a pause. prog 1 rebuilds a fixed pattern, and any other
    /// value asks for random simple gems.
    /// </summary>
    public static IEnumerator FreshGems(int prog) {
        for (int line = 0; line < 4; line++) {
            for (int unit = 0; unit < 13; unit++) {
                bool air = line == 2 && unit == 4;
                bool fire = (line == 3 && unit == 5) || (line == 2 && unit == 5) || (line == 2 && unit == 6) || (line == 1 && unit == 5);
                GemInfo gi;
                if (prog == 1) {
                    gi = new GemInfo(air ? GemInfo.Types.Air : fire ? GemInfo.Types.Fire : (line + unit) % 2 == 1 ? GemInfo.Types.Air : GemInfo.Types.Lightning, air ? 1 : line == 2 && unit == 5 ? 4 : 1);
                } else {
                    gi = new GemInfo(GemFrame.SimpleGem, 1);//only randomColor
                }
                bool gemSet = true;
                try {
                    GemFrame.SetGem(unit, line, gi);
                } catch (Exception) {
                    gemSet = false;
                }
                if (gemSet) yield return new WaitForSeconds(0.015f);
            }
        }
        GemFrame.checkJoin(true);
        // Re-enters Tutorial directly, so the fillFrame counter advances after each refill.
        Tutorial(TutorialEvent.GEMS_LOADED, null);
    }

    public static List<int> getEnemyList() {
        return new List<int>() { Person.GOBLIN, Person.ORC, Person.MERCENARY, Person.ELITE_MERCENARY };
    }

    /// <summary>
    /// Hides the phase 2 text and counter that the ENEMY_KILLED step for 10 turns on.
    /// </summary>
    public static void Restart() {
        GameObject.Find("Stage1TutorialText").GetComponent<Renderer>().enabled = false;
        GameObject.Find("Stage1TutorialNum").GetComponent<Renderer>().enabled = false;
    }
}

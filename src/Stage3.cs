/*
 * Scripts the third tutorial round on a 4-by-13 board using the same pattern as the earlier
 * stages. Static counters for joins, gems added and spells are reset on STAGE_LOADED, and Tutorial
 * shows hands, labels and enemy waves when they reach fixed values. NewGem1 feeds scripted
 * Lightning, Earth, Air, Storm and Ice gems by the count of joins or selections, and Fire or Water
 * otherwise. Every lightning strike kills all enemies, and phase 2, entered from BACK_FROM_HELP
 * after four spells, lifts the locks and refills the board randomly. Challenge shifts its clock by
 * 100 seconds before running Stage.Normal and adding board locks at listed times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

class Stage3 { //TUTORIAL
    public const int LOOP3 = 350;

    private static int gemsAdded, spells, joinCounter;
    private static bool phase2, gemsLoaded;
    private static GemFrame.NewGemDelegate px;

    public static void Normal(int second) { }

    public static void Challenge(int second) {
        // Every check below uses the shifted value. Challenge second 1 becomes 101, which adds
        // NewLock(0) and runs Stage.Normal(101). The archer champion comes at challenge second
        // 210.
        second += 100;
        if (second == 101 || second == 135 || second == 160 || second == 185 ||
            second == 210 || second == 235 || second == 255 || second == 275 ||
            second == 290 || second == 305 || second == 315 || second == 325 ||
            second == 335 || second == 345) {
            GemFrame.NewLock(0);
        }
        Stage.Normal(second);
        if (second == 310) {
            Person.StartNewChampion(Person.ARCHER);
        }
    }
    public static void Tutorial(TutorialEvent e, object parameter) {
        switch (e) {
            case TutorialEvent.STAGE_LOADED:
                joinCounter = 0;
                joinOrSelectCount = 0;
                gemsAdded = 0;
                spells = 0;
                phase2 = false;
                gemsLoaded = false;
                GemInfo[,] table = new GemInfo[4, 13];
                for (int line = 0; line < 4; line++) {
                    for (int unit = 0; unit < 13; unit++) {
                        bool lightning = line == 0 && unit == 5 || line == 1 && (unit >= 4 && unit <= 6);
                        bool earth = line == 0 && unit == 7 || line == 1 && (unit >= 7 && unit <= 8);
                        bool fire = line == 2 && unit == 6;
                        table[line, unit] = new GemInfo(lightning ? GemInfo.Types.Lightning : earth ? GemInfo.Types.Earth : fire ? GemInfo.Types.Fire : (line + unit) % 2 == 1 ? GemInfo.Types.Fire : GemInfo.Types.Water, 1);
                    }
                }
                GemFrame gemFrame = GameObject.Find("GemFrame").GetComponent<GemFrame>();
                gemFrame.FillGemFrame(table);
                GemFrame.newGemDelegate = NewGem1;
                GemFrame.tutorialLock = true;
                GemTable.Lock();
                CancelButton.Lock();
                gemFrame.StartCoroutine(gemFrame.ShowGemsFirst());
                break;
            case TutorialEvent.GEMS_LOADED:
                // Only the first GEMS_LOADED after STAGE_LOADED starts the wave and the game.
                // Later ones are ignored.
                if (!gemsLoaded) {
                    gemsLoaded = true;
                    GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(ManyEnemyCourutine1());
                    GamePlace.StartGame();
                }
                break;
            case TutorialEvent.JOIN_DETECTED: //parameter = GemPosition[]
                break;
            case TutorialEvent.JOIN_DONE: //parameter = GemPosition (join)
                joinCounter++;
                switch (joinCounter) {
                    case 1:
                        GameObject.Find("NewSpell3").GetComponent<Renderer>().enabled = true;
                        break;
                    case 14:
                        GemFrame.setTutorialHand(new GemPosition(5, 1));
                        GameObject.Find("NewSpell3").GetComponent<Renderer>().enabled = true;
                        break;
                    case 15:
                        Person.StartNewChampion(Person.SCARECROW, 300, PersonAbility.GetPersonAbility(Person.SCARECROW));
                        break;
                }
                break;
            case TutorialEvent.GEM_ADDED_TO_TABLE: //parameter = null (last added)
                {
                    gemsAdded++;
                    // Each gem added before phase 2 relocks undo. Counts 2, 4 and 8 reopen the
                    // table under the hand, and counts 1 and 3 point at board cells.
                    if (!phase2) {
                        CancelButton.Lock();
                    }
                    switch (gemsAdded) {
                        case 2:
                        case 4:
                        case 8:
                            Vector3 v = GameObject.Find("GemTable").transform.position;
                            GemFrame.setTutorialHand(v.x + 1, v.y - 1);
                            GemTable.Unlock();
                            break;
                        case 1:
                            GemFrame.setTutorialHand(new GemPosition(7, 1));
                            break;
                        case 3:
                            GemFrame.setTutorialHand(new GemPosition(6, 1));
                            break;
                    }
                }
                break;
            case TutorialEvent.START_SPELL: //parameter = GemPosition[] spell
                GemFrame.StopTutorial();
                if (!phase2) {
                    GemTable.Lock();
                }
                spells++;
                // The first spell hides NewSpell3 and starts a four-enemy wave. The second hides
                // NewSpell4, which ENEMY_KILLED with 6 shows.
                switch (spells) {
                    case 1:
                        GameObject.Find("NewSpell3").GetComponent<Renderer>().enabled = false;
                        GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(ManyEnemyCourutine2());
                        break;
                    case 2:
                        GameObject.Find("NewSpell4").GetComponent<Renderer>().enabled = false;
                        break;
                }
                break;
            case TutorialEvent.ENEMY_KILLED: //parameter = color
                // parameter is unboxed to int, so a null or non-int value throws. Only 6 and 7
                // trigger steps.
                if ((int)parameter == 6) {
                    GemFrame.setTutorialHand(new GemPosition(6, 2));
                    GameObject.Find("NewSpell4").GetComponent<Renderer>().enabled = true;
                } else if ((int)parameter == 7) {
                    GemFrame.setTutorialArrow(new GemPosition(8, 1), new GemPosition(6, 1));
                }
                break;
            case TutorialEvent.LIGHTNING_STRIKE: // NoParameter
                // Runs on every strike in either phase and sets actualHP to 0 on each Person under
                // GamePlace.enemies.
                foreach (Person enemy in GamePlace.enemies.GetComponentsInChildren<Person>()) {
                    enemy.actualHP = 0;
                }
                break;
            case TutorialEvent.UNDO: //parameter = null
                GemFrame.setTutorialHand(new GemPosition(8, 2));
                GameObject.Find("UndoText").GetComponent<Renderer>().enabled = false;
                break;
            case TutorialEvent.BACK_FROM_HELP:
                // spells keeps counting in START_SPELL past the cases listed there, so this fires
                // on the return from help after exactly four spells.
                if (spells == 4 && !phase2) {
                    phase2 = true;
                    CancelButton.Unlock();
                    GemTable.Unlock();
                    GemFrame.tutorialLock = false;
                    GemFrame.newGemDelegate = null;
                    GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(FreshGems());
                }
                break;
            case TutorialEvent.HELP:
                if (spells == 4 && !phase2) {
                    GameObject.Find("HelpText").GetComponent<Renderer>().enabled = false;
                    GemFrame.StopTutorial();
                }
                break;
        }
    }
    private static GemInfo NewGem1(bool up, bool firstFill, bool joinOrSelect) {
        // Only joinOrSelect calls advance the count. Counts 4 to 12 give Lightning, 17 and 22 to
        // 30 give Earth, 42 and 46 give Air, 45 gives Storm and 48 gives Ice. Any other call gives
        // Fire when up is true, otherwise Water.
        if (joinOrSelect) {
            joinOrSelectCount++;
            switch (joinOrSelectCount) {
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                    return new GemInfo(GemInfo.Types.Lightning, 1);
                case 17:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                    return new GemInfo(GemInfo.Types.Earth, 1);
                case 42:
                    return new GemInfo(GemInfo.Types.Air, 1);
                case 45:
                    return new GemInfo(GemInfo.Types.Storm, 1);
                case 46:
                    return new GemInfo(GemInfo.Types.Air, 1);
                case 48:
                    return new GemInfo(GemInfo.Types.Ice, 1);
            }
        }
        return new GemInfo(up ? GemInfo.Types.Fire : GemInfo.Types.Water, 1);
    }
    static int joinOrSelectCount = 0;

    /// <summary>
    /// Three 100-HP, weight 45 scarecrows spawn 0.15 s apart at 60, 100 and 140.
    /// </summary>
    private static IEnumerator ManyEnemyCourutine1() {
        PersonAbility[] abilities = new PersonAbility[3];
        for (int i = 0; i < abilities.Length; i++) {
            abilities[i] = PersonAbility.GetPersonAbility(Person.SCARECROW);
            abilities[i].maxHP = 100;
            abilities[i].weight = 45;
            yield return new WaitForSeconds(0.15f);
            Person.StartNewPerson(Person.SCARECROW, true, 60 + i * 40, abilities[i]);
        }
    }

    /// <summary>
    /// Four weight 45 scarecrows spawn 0.15 s apart at 180, 220, 260 and 300. The last one has 1000
    /// HP and the others 100.
    /// </summary>
    private static IEnumerator ManyEnemyCourutine2() {
        PersonAbility[] abilities = new PersonAbility[4];
        for (int i = 0; i < abilities.Length; i++) {
            abilities[i] = PersonAbility.GetPersonAbility(Person.SCARECROW);
            abilities[i].maxHP = (abilities.Length - 1 == i) ? 1000 : 100;
            abilities[i].weight = 45;
            yield return new WaitForSeconds(0.15f);
            if (abilities.Length - 1 == i) {
                Person.StartNewPerson(Person.SCARECROW, true, 180 + i * 40, abilities[i]);
            } else {
                Person.StartNewPerson(Person.SCARECROW, true, 180 + i * 40, abilities[i]);
            }
        }
    }

    /// <summary>
    /// Refills every cell line by line with random simple gems, pausing 0.015 s after each
    /// successful SetGem and skipping cells whose SetGem throws, then checks for joins.
    /// </summary>
    public static IEnumerator FreshGems() {
        for (int line = 0; line < 4; line++) {
            for (int unit = 0; unit < 13; unit++) {
                GemInfo gi = new GemInfo(GemFrame.SimpleGem, 1);//only randomColor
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
    }

    public static List<int> getEnemyList() {
        // Stage3 spawns bats, archers and rats.
        return new List<int>() {Person.BAT, Person.ARCHER, Person.RAT };
    }

    /// <summary>
    /// Hides the NewSpell3 and NewSpell4 labels that the steps above turn on.
    /// </summary>
    public static void Restart() {
        GameObject.Find("NewSpell3").GetComponent<Renderer>().enabled = false;
        GameObject.Find("NewSpell4").GetComponent<Renderer>().enabled = false;
    }
}

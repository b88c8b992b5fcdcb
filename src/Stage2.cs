/*
 * Scripts the second tutorial round, which teaches the gem table, undo and spells on a 4-by-13
 * board. Tutorial reacts to game events by bumping static counters for joins, gems added to the
 * table, spells and undos, and shows hands, arrows and labels at fixed counts while it locks and
 * unlocks GemTable and CancelButton step by step. STAGE_LOADED has to arrive first because it
 * resets the counters and installs the scripted NewGem1 feed. After the fourth spell, HELP and
 * then BACK_FROM_HELP switch to phase 2, which drops the script, refills the board randomly and
 * sends a scarecrow wave. Challenge adds one executioner champion on top of Stage.Normal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

class Stage2 { //TUTORIAL
    public const int LOOP2 = 325;

    /// <summary>
    /// Step counters that are reset on STAGE_LOADED and compared to fixed values in Tutorial.
    /// </summary>
    private static int gemsAdded, spells, joinCounter, undoCounter;
    private static bool phase2;
    private static GemFrame.NewGemDelegate pw;

    public static void Normal(int second) { }
    public static void Challenge(int second) {
        // Runs the shared Stage.Normal timeline every second and adds an executioner champion at
        // second 150.
        Stage.Normal(second);
        if (second == 150) {
            Person.StartNewChampion(Person.EXECUTIONER);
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
                undoCounter = 0;
                GemInfo[,] table = new GemInfo[4, 13];
                for (int line = 0; line < 4; line++) {
                    for (int unit = 0; unit < 13; unit++) {
                        bool fire = line == 1 && (unit == 6 || unit == 10) || line == 2 && (unit >= 3 && unit <= 9);
                        bool air = line == 1 && unit == 8;
                        table[line, unit] = new GemInfo(fire ? GemInfo.Types.Fire : air ? GemInfo.Types.Air : (line + unit) % 2 == 1 ? GemInfo.Types.Air : GemInfo.Types.Lightning, 1);
                    }
                }
                GemFrame gemFrame = GameObject.Find("GemFrame").GetComponent<GemFrame>();
                gemFrame.FillGemFrame(table);
                GemFrame.newGemDelegate = NewGem1;
                GemFrame.tutorialLock = true;
                // The table and undo start locked. Only specific steps below open them.
                GemTable.Lock();
                CancelButton.Lock();
                gemFrame.StartCoroutine(gemFrame.ShowGemsFirst());
                break;
            case TutorialEvent.GEMS_LOADED:
                GamePlace.StartGame();
                // Each GEMS_LOADED event calls StartGame and spawns three 70-HP scarecrows at 190,
                // 200 and 210 at the same moment, because nothing here guards against repeats.
                PersonAbility[] abilities = new PersonAbility[3];
                for (int i = 0; i < abilities.Length; i++) {
                    abilities[i] = PersonAbility.GetPersonAbility(Person.SCARECROW);
                    abilities[i].maxHP = 70;
                    Person.StartNewPerson(Person.SCARECROW, true, 190 + i * 10, abilities[i]);
                }
                break;
            case TutorialEvent.JOIN_DETECTED: //parameter = GemPosition[]
                break;
            case TutorialEvent.JOIN_DONE: //parameter = GemPosition (join)
                // Joins 1 and 5 point the hand at board cells. Join 8 points it at the table and
                // unlocks the table.
                joinCounter++;
                switch (joinCounter) {
                    case 1:
                        GemFrame.setTutorialHand(new GemPosition(6, 2));
                        break;
                    case 5:
                        GemFrame.setTutorialHand(new GemPosition(4, 2));
                        break;
                    case 8:
                        Vector3 v = GameObject.Find("GemTable").transform.position;
                        GemFrame.setTutorialHand(v.x + 1, v.y - 1);
                        GemTable.Unlock();
                        break;
                }
                break;
            case TutorialEvent.GEM_ADDED_TO_TABLE: //parameter = null (last added)
                {
                    // Each gem added before phase 2 relocks undo. Counts 1, 6 and 8 reopen the
                    // table with the hand over it. Count 3 unlocks undo, shows UndoText and hides
                    // NewGemPace. Count 4 removes the pointer.
                    gemsAdded++;
                    if (!phase2) {
                        CancelButton.Lock();
                    }
                    switch (gemsAdded) {
                        case 1:
                        case 6:
                        case 8:
                            Vector3 v = GameObject.Find("GemTable").transform.position;
                            GemFrame.setTutorialHand(v.x + 1, v.y - 1);
                            GemTable.Unlock();
                            break;
                        case 2:
                            GemFrame.setTutorialHand(new GemPosition(6, 2));
                            break;
                        case 3:
                            Vector3 undo = GameObject.Find("UndoButton").transform.position;
                            CancelButton.Unlock();
                            GameObject.Find("UndoText").GetComponent<Renderer>().enabled = true;
                            GameObject.Find("NewGemPace").GetComponent<Renderer>().enabled = false;
                            GemFrame.setTutorialHand(undo.x, undo.y);
                            break;
                        case 5:
                            GemFrame.setTutorialHand(new GemPosition(6, 2));
                            GameObject.Find("NewSpell2").GetComponent<Renderer>().enabled = true;
                            break;
                        case 7:
                            GemFrame.setTutorialHand(new GemPosition(8, 2));
                            break;
                        case 4:
                            GemFrame.StopTutorial();
                            break;
                    }
                }
                break;
            case TutorialEvent.START_SPELL: //parameter = GemPosition[] spell
                GemFrame.StopTutorial();
                // A spell cast before phase 2 locks the table until a later step unlocks it. The
                // fourth spell slides the spells button in, enables its collider and shows
                // HelpText with a left-side hand.
                if (!phase2) {
                    GemTable.Lock();
                }
                spells++;
                switch (spells) {
                    case 1:
                        break;
                    case 3:
                        GemFrame.setTutorialHand(new GemPosition(4, 2));
                        GameObject.Find("NewSpell2").GetComponent<Renderer>().enabled = false;
                        GameObject.Find("NewSpell1").GetComponent<Renderer>().enabled = true;
                        break;
                    case 4:
                        GameObject.Find("SpellsButton").GetComponent<Animator>().SetBool("in", true);
                        GameObject.Find("SpellsButton").GetComponent<CircleCollider2D>().enabled = true;
                        Vector3 v = GameObject.Find("SpellsButton").transform.position;
                        GameObject.Find("HelpText").GetComponent<Renderer>().enabled = true;
                        GemFrame.setTutorialHandLeft(v.x, v.y);
                        GameObject.Find("NewSpell1").GetComponent<Renderer>().enabled = false;
                        break;
                }
                break;
            case TutorialEvent.ENEMY_KILLED: //parameter = color
                break;
            case TutorialEvent.FIREBALL_EXP: //parameter = pos
                // Keyed on the spell count, not the fireball: the first fireball shows an arrow,
                // and the second kills everything and spawns one giant wasp spider.
                switch (spells) {
                    case 1:
                        GameObject.Find("NewGemPace").GetComponent<Renderer>().enabled = true;
                        GemFrame.setTutorialArrow(new GemPosition(6, 1), new GemPosition(4, 1));
                        break;
                    case 2:
                        GemFrame.setTutorialHand(new GemPosition(4, 2));
                        foreach(Person enemy in GamePlace.enemies.GetComponentsInChildren<Person>()) {
                            enemy.actualHP = 0;
                        }
                        Person.StartNewPerson(Person.GIANT_WASP_SPIDER, 60);
                        break;
                }
                break;
            case TutorialEvent.UNDO:
                // Only the first undo moves the hand and hides UndoText. Later undos are ignored
                // here.
                if (undoCounter == 0) {
                    undoCounter++;
                    GemFrame.setTutorialHand(new GemPosition(8, 2));
                    GameObject.Find("UndoText").GetComponent<Renderer>().enabled = false;
                }
                break;
            case TutorialEvent.BACK_FROM_HELP:
                // Phase 2 starts at most once, on returning from help after exactly four spells.
                // All locks lift, the scripted feed ends, and FreshGems and ManyEnemyCourutine
                // start together on the Dummy object.
                if (spells == 4 && !phase2) {
                    phase2 = true;
                    CancelButton.Unlock();
                    GemTable.Unlock();
                    GemFrame.tutorialLock = false;
                    GemFrame.newGemDelegate = null;
                    GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(FreshGems());
                    GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(ManyEnemyCourutine());
                }
                break;
            case TutorialEvent.HELP:
                // Opening help after the fourth spell hides HelpText and removes the pointer. The
                // switch to phase 2 waits for BACK_FROM_HELP.
                if (spells == 4 && !phase2) {
                    GameObject.Find("HelpText").GetComponent<Renderer>().enabled = false;
                    GemFrame.StopTutorial();
                }
                break;
        }
    }
    private static GemInfo NewGem1(bool up, bool firstFill, bool joinOrSelect) {
        // Counts 4 to 20, 23 and 26 to 29 give scripted types. Counts 1 to 3, 21, 22, 24, 25 and
        // 30 onward fall through to the up rule: Air when up is true, otherwise Lightning.
        if (joinOrSelect) {
            joinOrSelectCount++;
            switch (joinOrSelectCount) {
                case 4:
                case 5:
                    return new GemInfo(GemInfo.Types.Air, 1);
                case 6:
                    return new GemInfo(GemInfo.Types.Fire, 1);
                case 7:
                    return new GemInfo(GemInfo.Types.Air, 1);
                case 8:
                case 9:
                    return new GemInfo(GemInfo.Types.Fire, 1);
                case 10:
                    return new GemInfo(GemInfo.Types.Water, 1);
                case 11:
                    return new GemInfo(GemInfo.Types.Fire, 1);
                case 12:
                    return new GemInfo(GemInfo.Types.Water, 1);
                case 13:
                    return new GemInfo(GemInfo.Types.Fire, 1);
                case 14:
                case 15:
                case 16:
                    return new GemInfo(GemInfo.Types.Earth, 1);
                case 17:
                    return new GemInfo(GemInfo.Types.Fire, 1);
                case 18:
                    return new GemInfo(GemInfo.Types.Water, 1);
                case 19:
                    return new GemInfo(GemInfo.Types.Earth, 1);
                case 20:
                    return new GemInfo(GemInfo.Types.Water, 1);
                case 23:
                    return new GemInfo(GemInfo.Types.Fire, 1);
                case 26:
                case 27:
                case 28:
                case 29:
                    return new GemInfo(GemInfo.Types.Earth, 1);
            }
        }
        return new GemInfo(up ? GemInfo.Types.Air : GemInfo.Types.Lightning, 1);
    }
    static int joinOrSelectCount = 0;

    /// <summary>
    /// Six 25-HP, weight 25 scarecrows spawn 0.15 s apart, the first after an initial 0.15 s, at 60
    /// to 260 in steps of 40. A champion scarecrow with the same stats follows at 300.
    /// </summary>
    private static IEnumerator ManyEnemyCourutine() {
        PersonAbility[] abilities = new PersonAbility[6];
        for (int i = 0; i < abilities.Length; i++) {
            abilities[i] = PersonAbility.GetPersonAbility(Person.SCARECROW);
            abilities[i].maxHP = 25;
            abilities[i].weight = 25;
            yield return new WaitForSeconds(0.15f);
            Person.StartNewPerson(Person.SCARECROW, true, 60 + i * 40, abilities[i]);
        }
        yield return new WaitForSeconds(0.15f);
        PersonAbility ability = PersonAbility.GetPersonAbility(Person.SCARECROW);
        ability.maxHP = 25;
        ability.weight = 25;
        Person.StartNewChampion(Person.SCARECROW, 300, ability);
    }

    /// <summary>
    /// Refills every cell line by line with random simple gems, pausing 0.015 s after each
    /// successful SetGem and skipping cells whose SetGem throws. Unlike Stage1 it does not report
    /// GEMS_LOADED afterwards.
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

    /// <summary>
    /// Hides the labels NewGemPace, UndoText, NewSpell1 and NewSpell2, which the steps above turn
    /// on.
    /// </summary>
    public static void Restart() {
        GameObject.Find("NewGemPace").GetComponent<Renderer>().enabled = false;
        GameObject.Find("UndoText").GetComponent<Renderer>().enabled = false;
        GameObject.Find("NewSpell1").GetComponent<Renderer>().enabled = false;
        GameObject.Find("NewSpell2").GetComponent<Renderer>().enabled = false;
    }

    public static List<int> getEnemyList() {
        return new List<int>() { Person.GIANT_WASP_SPIDER, Person.BLOOD_SHAMAN, Person.EXECUTIONER };
    }
}

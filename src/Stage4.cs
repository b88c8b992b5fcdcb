using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fourth stage. Its challenge deals no gems of colour 2 (GemFrame.SimpleGem leaves it out); the
/// Efreeti is the champion.
/// </summary>
class Stage4 {
    public const int LOOP4 = 375;
    public static void Normal(int second) { }
    public static void Challenge(int second) {
        Stage.Normal(second);
        if (second == 150)
            Person.StartNewChampion(Person.EFREETI);
    }
    public static void Tutorial(TutorialEvent e, object parameter) {
        Lesson(e, parameter, getEnemyList());
    }

    /// <summary>
    /// The tutorial of stages 4 to 9: a random board, then the stage's enemies one at a time, ten
    /// seconds apart from second 5, to try the spells the stage unlocks in the tutorial
    /// (Evolution.IsAbilityUnlocked). The score board's skip ends it.
    /// </summary>
    public static void Lesson(TutorialEvent e, object parameter, List<int> enemies) {
        switch (e) {
            case TutorialEvent.STAGE_LOADED:
                GameObject.Find("GemFrame").GetComponent<GemFrame>().FillGemFrame(null);
                break;
            case TutorialEvent.GEMS_LOADED:
                GamePlace.StartGame();
                break;
            case TutorialEvent.SECOND:
                int second = (int)parameter;
                if (second % 10 == 5 && second / 10 < enemies.Count)
                    Person.StartNewPerson(enemies[second / 10]);
                break;
        }
    }

    /// <summary>
    /// The types that follow stage 3's; the skeletons come from the Efreeti.
    /// </summary>
    public static List<int> getEnemyList() {
        return new List<int>() { Person.SHADOW_MONK, Person.EFREETI, Person.SANDWORM };
    }

    public static void Restart() { }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Eighth stage, ice and snow (BlackWidow reddens 8_Level). Its challenge has no champion: a star
/// hangs over the field from the start and is won once the gems on the board are worth GOAL in
/// all, while the waves keep coming.
/// </summary>
class Stage8 {
    public const int LOOP8 = 425;
    const int GOAL = 100;

    /// <summary>
    /// SnowFlake.Reproduce puts the flakes among the effects, so a restart sweeps them away; other
    /// stages have no snow.
    /// </summary>
    public static GameObject SnowFlakes {
        get { return _Save.saveData.CurrentStages.currentStage == 7 ? GamePlace.effects : null; }
    }

    public static void Normal(int second) { }
    public static void Challenge(int second) {
        Stage.Normal(second);
        if (second == 0)
            PixelStars.StartNewStar(new Vector3(1.8f, 0.5f, -5f));
    }

    /// <summary>
    /// GemFrame.FreshSummaValueNum reports the board's total after each move in the challenge.
    /// </summary>
    public static void SummaGemValue(int sum) {
        if (sum >= GOAL)
            PixelStars.GetAStar();
    }

    public static void Tutorial(TutorialEvent e, object parameter) {
        Stage4.Lesson(e, parameter, getEnemyList());
    }

    public static List<int> getEnemyList() {
        return new List<int>() { Person.ICE_SPIDER, Person.BLACK_WIDOW, Person.WHITE_WALKER, Person.DEMENTOR };
    }

    public static void Restart() { }
}

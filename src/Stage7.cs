using System.Collections.Generic;

/// <summary>
/// Seventh stage, the vikings (SoulShaman darkens 7_Level). Its challenge deals no gems of colour 5
/// (GemFrame.SimpleGem leaves it out); Jarl Olaf is the champion.
/// </summary>
class Stage7 {
    public const int LOOP7 = 400;
    public static void Normal(int second) { }
    public static void Challenge(int second) {
        Stage.Normal(second);
        if (second == 150)
            Person.StartNewChampion(Person.VIKING_GUARDIAN);
    }
    public static void Tutorial(TutorialEvent e, object parameter) {
        Stage4.Lesson(e, parameter, getEnemyList());
    }

    public static List<int> getEnemyList() {
        return new List<int>() { Person.VIKING_WARIOR, Person.SOUL_SHAMAN, Person.VIKING_GUARDIAN };
    }

    public static void Restart() { }
}

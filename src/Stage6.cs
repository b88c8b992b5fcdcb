using System.Collections.Generic;

/// <summary>
/// Sixth stage, the dark elves and their beasts. The Druid is the challenge's champion.
/// </summary>
class Stage6 {
    public const int LOOP6 = 400;
    public static void Normal(int second) { }
    public static void Challenge(int second) {
        Stage.Normal(second);
        if (second == 150)
            Person.StartNewChampion(Person.DRUID);
    }
    public static void Tutorial(TutorialEvent e, object parameter) {
        Stage4.Lesson(e, parameter, getEnemyList());
    }

    /// <summary>
    /// The Faun is left out: Stage.Normal sends it on every stage.
    /// </summary>
    public static List<int> getEnemyList() {
        return new List<int>() { Person.BOMBER_MAN, Person.DARK_ELF, Person.DRUID, Person.SHADOW_LION, Person.WHITE_BAT };
    }

    public static void Restart() { }
}

using System.Collections.Generic;

/// <summary>
/// Last stage. Its challenge is the Dragon of Doom alone with its summons, and special gems stay on
/// (GemFrame.NewGem); killing it leads to the finale (Dialog.IsFinale).
/// </summary>
class Stage9 {
    public const int LOOP9 = 425;
    public static void Normal(int second) { }
    public static void Challenge(int second) {
        if (second == 5)
            Person.StartNewChampion(Person.DOOM_DRAGON);
    }
    public static void Tutorial(TutorialEvent e, object parameter) {
        Stage4.Lesson(e, parameter, getEnemyList());
    }

    /// <summary>
    /// The earlier types PersonAbility.GetEnemyStageMultyplier strengthens for this stage; its
    /// skeletons are the dragon's summons.
    /// </summary>
    public static List<int> getEnemyList() {
        return new List<int>() { Person.ELITE_MERCENARY, Person.BAT, Person.DARK_ELF, Person.SHADOW_LION };
    }

    public static void Restart() { }
}

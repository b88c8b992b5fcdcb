/*
 * Stage five's hooks. Normal battles add nothing of their own. The challenge runs the shared
 * Stage.Normal every second and calls Captain Bill's champion exactly at second 150. The tutorial
 * reuses Stage4's lesson with this stage's four enemies.
 */
using System.Collections.Generic;

/// <summary>
/// Fifth stage, the pirates. Captain Bill is the challenge's champion.
/// </summary>
class Stage5 {
    public const int LOOP5 = 400;
    public static void Normal(int second) { }
    public static void Challenge(int second) {
        Stage.Normal(second);
        if (second == 150)
            Person.StartNewChampion(Person.CAPTAIN_BILL);
    }
    public static void Tutorial(TutorialEvent e, object parameter) {
        Stage4.Lesson(e, parameter, getEnemyList());
    }

    public static List<int> getEnemyList() {
        return new List<int>() { Person.JACK, Person.JIM, Person.JOHN, Person.CAPTAIN_BILL };
    }

    public static void Restart() { }
}

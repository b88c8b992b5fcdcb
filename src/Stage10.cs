/*
 * A minimal stage. In challenge mode one elite mercenary champion starts at second 5. In tutorial
 * mode a goblin champion starts on STAGE_LOADED. getEnemyList names four enemy kinds.
 */
using System.Collections.Generic;
using UnityEngine;

class Stage10 {
    public const int LOOP10 = 450;
    public static void Normal(int second) { }
    public static void Challenge(int second) {
        if (second == 5)
            Person.StartNewChampion(Person.ELITE_MERCENARY);
    }
    public static void Tutorial(TutorialEvent e, object parameter) {
        if (e == TutorialEvent.STAGE_LOADED)
            Person.StartNewChampion(Person.GOBLIN);
    }

    public static List<int> getEnemyList() {
        return new List<int>() { Person.GOBLIN, Person.ORC, Person.MERCENARY, Person.ELITE_MERCENARY };
    }

    public static void Restart() { }
}

/*
 * Runs an enemy that picks one of two shield types at random. It attacks an ATACKING friend or the
 * wizard when in range; otherwise it enters ROAR when an ally that can be cursed is within
 * longRange, and CurseEnemies then curses each such ally. After the base TimeLast it regains 7.5%
 * of maxHP per second while alive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WhiteWalker: Person {
    public const int ROAR = 5;

    public WhiteWalker ()
    {
    }

    protected override void StartSettings ()
    {
        // Range with int bounds returns 0 or 1, so each shield type has even odds.
        int r = UnityEngine.Random.Range(0, 2);
        shieldType = r != 1 ? Person.MAGICSHIELD : Person.BASICSHIELD;
    }

    public override void EnemyChangeState ()
    {
        var possibleFriend = this.FindFriendInRange(false, true);
        oponent = possibleFriend != null && possibleFriend.State == Person.ATACKING ? possibleFriend : null;

        if (oponent == null)
        {
            wizardIsOponent = IsWisardInRange(false);
        }

        State = wizardIsOponent || oponent != null ? Person.ATACKING: Person.GUARDING;

        if (State == Person.GUARDING)
        {
            List<Person> cursablePersons = FindCursablePersons(ability.longRange);
            if (cursablePersons.Count > 0)
                State = WhiteWalker.ROAR;
        }
    }

    List<Person> FindCursablePersons (float range)
    {
        var persons = new List<Person>();

        // Despite the name, the search covers this unit's own side.
        GameObject ownSide = this.enemy ? GamePlace.enemies : GamePlace.friends;

        foreach (var person in ownSide.GetComponentsInChildren<Person>())
        {
            float distance = Mathf.Abs(this.Position - person.Position);
            if (distance <= GamePlace.PixelToLength(range))
            {
                Curse curse = person.GetComponentInChildren<Curse>();

                // An ally qualifies if it is resurrectable or one of the two thief types, and has
                // no Curse yet, HP above 0 and a Type other than this unit's. The Type check also
                // leaves out the unit itself.
                if (person.ability.resurrectable || person.Type == Person.THIEFFING || person.Type == Person.THIEFPUNK)
                if (curse == null && person.Type != this.Type && person.actualHP > 0)
                    persons.Add(person);
            }
        }

        return persons;
    }

    public void CurseEnemies()
    {
        // Searches 10 further than the roar check, so an ally found by that check that has moved
        // slightly still qualifies.
        var cursables = FindCursablePersons(ability.longRange + 10);

        foreach (var person in cursables)
            Curse.Encourse(person, 10, true);
    }

    protected override void TimeLast (double seconds)
    {
        base.TimeLast (seconds);
        if (actualHP > 0)
            actualHP += ((float)seconds * ability.maxHP * 0.075f);
    }
}

/*
 * Support enemy or friend that attacks like a melee unit and, when it would otherwise walk,
 * switches to DANCE if any injured member of its own side is close. Heal is the separate step that
 * restores HP to every injured ally in a slightly wider radius, and both rely on FindSickPersons.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodShaman : Person {
    public const int DANCE = 5;

    public override void EnemyChangeState()
    {
        Person person = FindFriendInRange(false, true);
        oponent = person != null && person.State == ATACK ? person : null;
        if (oponent == null)
            wizardIsOponent = IsWisardInRange(false);

        State = wizardIsOponent || oponent != null ? ATACK : WALK;

		// DANCE only replaces WALK, so fighting takes priority over healing.
		if (State == WALK) {
			List<Person> personList = FindSickPersons (ability.longRange);
			if (personList.Count > 0) {
				State = DANCE;
			}
		}
    }

    public override void FriendChangeState()
    {
        Person person = FindEnemyInRange(false);
		// Friendly shamans engage only enemies that are attacking or walking.
		oponent = person != null && (person.State == ATACK || person.State == WALK) ? person : null;
        State = oponent != null ? ATACK : WALK;

		if (State == WALK) {
			List<Person> personList = FindSickPersons (ability.longRange);
			if (personList.Count > 0) {
				State = DANCE;
			}
		}
    }

    public void Heal()
    {
		// The extra 10 pixels reach a little past the range that triggered DANCE.
		List<Person> personList = FindSickPersons (ability.longRange + 10);
		foreach (Person p in personList) {
			LifeUp.HealPerson (p, 0.1f, false);
		}
    }

	/// <summary>
	/// Collects members of its own side that are alive, below max HP and within range pixels. It
	/// can include the shaman itself, whose distance is 0.
	/// </summary>
	private List<Person> FindSickPersons(float range) {
		List<Person> personList = new List<Person> ();
		GameObject group = enemy ? GamePlace.enemies : GamePlace.friends;
		foreach (Person p in group.GetComponentsInChildren<Person>()) {
			float dist = Mathf.Abs (Position - p.Position);
			if (p.actualHP > 0 && p.actualHP < p.ability.maxHP && dist <= GamePlace.PixelToLength(range))
				personList.Add (p);
		}
		return personList;
	}

}

/*
 * Ranged unit state logic: enemies attack the nearest non-winning friend or the wizard while their
 * position is under 3.25, and friends attack enemies that are walking or attacking.
 */
using UnityEngine;

public class DistanceAtackerPerson : Person {

	public override void EnemyChangeState() {
		Person person = FindFriendInRange (true, false);
		oponent = person != null && person.State != WIN ? person : null;
		if (oponent == null)
			wizardIsOponent = IsWisardInRange (true);

		State = (wizardIsOponent || oponent != null) && Position < 3.25f ? ATACK : WALK; 
	}

	public override void FriendChangeState() {
		Person person = FindEnemyInRange (true);
		oponent = person != null && (person.State == ATACK || person.State == WALK) ? person : null;
		State = (oponent != null) ? ATACK : WALK;
	}

}

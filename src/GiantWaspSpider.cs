/*
 * A giant wasp spider that attacks only heroes already in the ATACK state, or else the wizard, and
 * lays an egg at regular intervals.
 */
using UnityEngine;

public class GiantWaspSpider : Person {

	int OvipositTime;
	int OvipositNum;

	public const int OVIPOSIT=5;

	protected override void StartSettings(){
		OvipositNum = 0;
		// The interval is in milliseconds; e.g. 16000 lays eggs at 16 s, 32 s and 48 s of age.
		OvipositTime = UnityEngine.Random.Range (15000, 19000);
	}

	public override void EnemyChangeState()
	{
		Person target = FindFriendInRange (false, true);
		// Only heroes in the ATACK state are taken as opponents.
		oponent = target != null && target.State==ATACK ? target : null;

		if (oponent == null) {
			wizardIsOponent = IsWisardInRange (false);
		}

		if (Age.TotalMilliseconds >= OvipositTime * (OvipositNum+1)) {
			OvipositNum++;
			State = OVIPOSIT;
		} else {
			State = wizardIsOponent || oponent != null ? ATACK : WALK;
		}
	}

	public void Oviposit(){
		// The egg appears 0.34 above the spider's own Position.
		Person.StartNewPerson (WASP_SPIDER_EGG, GamePlace.LengthToPixel (Position+0.34f));
	}

	public void EndOviposit(){
		State = WALK;
	}
}

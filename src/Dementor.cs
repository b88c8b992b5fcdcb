/*
 * Melee unit that heals itself from the damage it deals, records an achievement step when killed,
 * and bobs vertically over time.
 */
using System;
using System.Linq;
using UnityEngine;

public class Dementor : Person  {

	float age = 0;

    public override float AtackOponent()
    {
		float damage = base.AtackOponent ();
		// Drains a third of the damage as life, capped at max, except from opponents of type DEMENTOR.
		if(oponent == null || oponent.Type != DEMENTOR)
        	actualHP = Mathf.Min(ability.maxHP, actualHP + damage / 3);

        return damage;
    }

	public override float Atacked(int type, float value, Person p) {
		float previousHP = actualHP;
        float lostHP = base.Atacked(type, value, p);
		// The achievement counts only on the hit that takes HP from positive to zero or below, so
		// later hits on a dead dementor don't count again.
		if (actualHP <= 0 && previousHP > 0) {
			_Save.saveData.CurrentGameHistory.IncreaseAchivementValue (GameHistory.ACHI_EXPECTO_PATRONUM, 1);
		}

		return lostHP;
	}

	protected override void TimeLast(double seconds) {
		base.TimeLast (seconds);
		age += (float)seconds;
		// The bob has an amplitude of 1/35 units and a period of about 2.5 seconds.
		float y = Mathf.Sin (2.5f * age) / 35;
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}
}

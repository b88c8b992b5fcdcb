/*
 * Regenerates 7.5% of its max HP per second while alive.
 */
using UnityEngine;

public class Healing : Person {

	protected override void TimeLast (double seconds){
		base.TimeLast(seconds);
		if (actualHP>0) {
			actualHP += (float)seconds * ability.maxHP * 0.075f;
		}
	}

}

/*
 * Ranged attacker that, on each attack call, launches an arrow from just behind its own x, aimed
 * at its opponent's face or, when it has no opponent but targets the wizard, at the wizard.
 */
using UnityEngine;

public class Archer : DistanceAtackerPerson {
 

	public override float AtackOponent() {
		
		if (oponent != null) {
			// Enemies use a multiplier of 1 and friends scale by Wizard.Stamina, so strength 10,
			// atackInSeconds 2 and stamina 0.5 give an arrow value of 2.5.
			float mult = enemy?1:Wizard.Stamina;

			Arrow.NewArrow (
				new Vector2 (transform.localPosition.x - 0.1f, 0.27f), 
				new Vector2 (oponent.FacePosition + (enemy ? -0.1f : 0.1f), 
					GamePlace.PixelToLength(Mathf.Max(0, oponent.ability.noseHeight - 5))),
				mult * ability.strength / ability.atackInSeconds,
				this
			);
		} else if (wizardIsOponent) {
			Arrow.NewArrow (
				new Vector2 (transform.localPosition.x - 0.1f, 0.21f), 
				new Vector2 (GamePlace.PixelToLength(Wizard.PositionInPixel) - 0.1f, GamePlace.PixelToLength(13f)), 
				ability.strength / ability.atackInSeconds,
				this
			);
		}

		// No damage is dealt here directly; the value goes to the arrow instead.
		return 0;
	}
}

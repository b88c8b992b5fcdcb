/*
 * A fireball spawned by the dragon: on its first update it plays an explosion and flips its
 * sprite, then it flies until it meets a hero or the wizard, or loses its HP, and explodes.
 */
using UnityEngine;

class FireBallEnemy : Person {
	bool started;

	protected override void TimeLast (double seconds){
		if (!started) {
			FireBall.Explosion (transform.localPosition.x);
			Vector3 scale = transform.localScale;
			transform.localScale = new Vector3 (-1*scale.x,scale.y,scale.z);
			started = true;
			walk = true;
		}

		Person queensGuard = FindFriendInRange (false, false);

		if (queensGuard != null) {
			Bumm (transform.localPosition.x);
			return;
		}

		if (queensGuard == null && IsWisardInRange (false)) {
			Bumm (transform.localPosition.x);
			return;
		}

		base.TimeLast (seconds);

		if (actualHP <= 0) {
			Bumm (transform.localPosition.x);
		}
	}

	void Bumm(float x){
		// Both grow with the boss phase, e.g. phase 2 gives a range of 5/12 ≈ 0.42 and a power of
		// 500.
		float range = (DragonBoss.boss.phase + 3) / 12f;
		float power = (DragonBoss.boss.phase+3) * 100;
		FireBall.Explosion (x);
		var friends = GamePlace.friends.transform.GetComponentsInChildren<Person>();
		// The extra last index stands for the wizard, which is taken at distance x - 0.5.
		for(int i=0;i<=friends.Length;i++){
			float dist = i<friends.Length?friends [i].Distance (transform.localPosition.x):transform.localPosition.x-0.5f;
			if (range >= dist) {
				// Damage falls off linearly, from full power at distance 0 to none at the edge of
				// the range.
				float factor = (range - dist) / range;
				if (i < friends.Length) {
					friends [i].Atacked (FIRE, power * factor,DragonBoss.boss);
				} else {
					Wizard.Atacked (FIRE, power * factor,DragonBoss.boss);
				}
			}
		}

		Destroy (gameObject);
	}

	/// <summary>
	/// Always reports true and ignores any assigned value.
	/// </summary>
	public override bool Direction {
			get {
				return true;
			}
			set {
			}
	}
}

using UnityEngine;
using System;

public class Druid : Person {

	DateTime lastShot;
	bool shot;

	protected override void StartSettings(){
		lastShot = DateTime.Now;
		shot = false;
	}

	public override void ChangeState(){
		base.ChangeState ();
		// Every 15 s of wall-clock time a living druid is forced into the attacking state for one
		// special shot.
		if (state != DEATH && (DateTime.Now - lastShot).TotalSeconds > 15){
			lastShot = DateTime.Now;
			shot = true;
			State = ATACK;
		}
	}

	public override float AtackOponent(){
		float result = base.AtackOponent ();

		if (shot) {
			if (oponent == null) {
				// Without an opponent it spawns type ICE_MAGIC forty pixels in front of itself; with one
				// it freezes that opponent for 5 s.
				float pos = GamePlace.LengthToPixel (Position) - (Enemy ? 1 : -1) * 40;
				Person.StartNewPerson (ICE_MAGIC, enemy, pos);
			} else {
				Freeze.FreesePerson (oponent, 5f);
			}
			shot = false;
		}

		return result;
	}

	protected override void TimeLast (double seconds){
		base.TimeLast(seconds);
		if (actualHP>0) {
			// Regenerates 7.5% of maximum health per second while alive; this line sets no upper
			// limit.
			actualHP += (float)seconds * ability.maxHP * 0.075f;
		}
	}

}

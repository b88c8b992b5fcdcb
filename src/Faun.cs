/*
 * A faun walks toward lower Position, steals a third of the wizard's gold once past -0.25, then
 * turns and walks back until it is removed beyond 3.65.
 */
using UnityEngine;

public class Faun : Person {

	bool haveGold;

	protected override void StartSettings(){
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, UnityEngine.Random.Range (0.5f, 0.65f));
	}

	protected override void TimeLast (double seconds){
		if (State == WALK) {
			Move (seconds);
		}
	}

	protected override void Move(double seconds){
		float lenght = (float)(seconds*GamePlace.PixelToLength(ability.instanceSpeed));
		Position+=haveGold?lenght:-lenght;
		if (Position< - 0.25) {
			if (!haveGold) {
				// Integer division, e.g. 10 gold gives 3 stolen.
				int stolenGold=Wizard.GetGold()/3;
				ability.gold=stolenGold;
				Wizard.AddGold(-stolenGold,FAUN);
			}
			haveGold = true;
			Direction = false;
			if (ability.gold != 0) {
				animator.SetBool ("gold", true);
				GameObject.Find ("FaunLaugh").GetComponent<AudioSource>().Play ();
			}
		}
		if(Position > 3.65){
			Destroy ();
		}
	}

}

/*
 * An enemy that walks down to a random stop, then alternates walking with summoning two random
 * skeletons, and when hit switches to attack and transforms whoever hit it. ChangeState counts the
 * calls spent in place, and Rise raises the threshold for the next summon.
 */
using UnityEngine;

public class Efreeti : Person {

	public const int SUMMON_SKELETONS=5;

	float stayPosition;
	int rised;
	int changeStateNum;

	Person atacker;

	protected override void StartSettings(){
		// The float overload returns any value from 2 to 2.8.
		stayPosition = UnityEngine.Random.Range (2, 2.8f);
		rised = 0;
		changeStateNum = 0;
	}

	public void Rise(){
		// Range(1,3) over ints returns 1 or 2, so each minion is a SKELETON_KNIGHT or a SKELETON with even odds.
		bool firstIsKnight = UnityEngine.Random.Range(1, 3) == 1;
		bool secondIsKnight = UnityEngine.Random.Range(1, 3) == 1;
		Person.StartNewPerson(firstIsKnight?SKELETON_KNIGHT:SKELETON, Enemy,GamePlace.LengthToPixel(Position-0.3f));
		Person.StartNewPerson(secondIsKnight?SKELETON_KNIGHT:SKELETON, Enemy,GamePlace.LengthToPixel(Position+0.3f));
		rised+=2;
	}

	protected override void Move(double seconds){
		if (Position > stayPosition) {
			Position -= (float)(seconds * GamePlace.PixelToLength (ability.instanceSpeed));
			if (Position < -1) {
				FastDie ();
			}
		}
	}

	public override void ChangeState(){
		if (!Enemy || Position <= stayPosition) {
			changeStateNum++;
		}
		// The first summon comes once the count passes 0; after each Rise adds 2, the count must
		// pass 12, then 24, and so on.
		State = changeStateNum > rised*6 ? SUMMON_SKELETONS :WALK;
		Direction = enemy;
		animator.SetBool ("enemy", enemy);
		walk = enemy;
	}

	public override float Atacked (int type, float value, Person atacker){
		var result = base.Atacked (type, value, atacker);
		// Attackers that are dead or chickens do not trigger the transform response.
		if (atacker != null && atacker.State != DEATH &&  atacker.Type != CHICKEN) {
			State = ATACK;
			this.atacker = atacker;
		}
		return result;
	}

	public void Transform(){
		if (atacker != null && atacker.State != DEATH && atacker.Type != CHICKEN) {
			// Transformation gets 0.3 as its second argument.
			Transformation.TransformPerson (atacker, 0.3f);
		}
	}
}

using UnityEngine;
using System.Collections;

public class Eggs : Person {

	public int SpiderType=LITTLE_WASP_SPIDER;

	protected override void StartSettings(){
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, 0.001f);
	}

	public void Hatch(){
		StartCoroutine (HatchSpiders ());
	}

	/// <summary>
	/// Spawns four spiders 0.3 s apart at the egg's position, then sets the state to DEATH.
	/// </summary>
	IEnumerator HatchSpiders(){
		Person.StartNewPerson (SpiderType, GamePlace.LengthToPixel(Position));
		yield return new WaitForSeconds(0.3f);
		Person.StartNewPerson (SpiderType, GamePlace.LengthToPixel(Position));
		yield return new WaitForSeconds(0.3f);
		Person.StartNewPerson (SpiderType, GamePlace.LengthToPixel(Position));
		yield return new WaitForSeconds(0.3f);
		Person.StartNewPerson (SpiderType, GamePlace.LengthToPixel(Position));
		State = DEATH;
	}
}

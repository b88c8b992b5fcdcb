/*
 * An ice projectile. On each state change while it is alive and unspent, it looks for a target on
 * the opposing side, freezes it for 5 s, marks itself spent and leaves a sparkle copy; the next
 * state change destroys it.
 */
using System;
using UnityEngine;


public class IceMagic : Person
{
	GameObject sparkle;
	bool destroy;

	public IceMagic ()
	{
	}
		
	public void Start()
	{
		// The template for sparkle copies; it must be a child named IceSparkle.
		sparkle = gameObject.transform.Find("IceSparkle").gameObject;
		this.walk = true;
		this.destroy = false;
	}

	public override void ChangeState()
	{
		if (this.actualHP > 0f && !this.destroy) {
			if (this.enemy) {
				this.EnemyChangeState ();
			} else {
				this.FriendChangeState ();
			}

			this.Direction = this.enemy;

			this.animator.SetBool ("enemy", this.enemy);

			GameObject o = GamePlace.NewPrefabInstance (sparkle);
			o.transform.parent = GamePlace.effects.transform;
			// Each copy gets a random offset of up to ±0.2 and a random rotation of up to ±90°.
			o.transform.position = sparkle.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
			o.transform.Rotate (new Vector3 (0, 0, 1), UnityEngine.Random.Range (-90f, 90f));
			o.transform.localScale = new Vector3 (1f, 1f, 1f);

			o.GetComponent<Animator> ().SetTrigger ("start");
		}
		else {
			GameObject.Destroy (this.gameObject);
		}
	}

	public override void EnemyChangeState()
	{
		Person ally = base.FindFriendInRange (false, false);
		// A non-freezable hero in range still blocks the wizard fallback below.
		FreeseThisPerson(ally);
		if (ally == null && base.IsWisardInRange (false)) {
			Freeze.FreeseWizard(5f);
			destroy = true;
		}
	}

	public override void FriendChangeState()
	{
		Person enemy = base.FindEnemyInRange (false);
		FreeseThisPerson(enemy);
	}

	void FreeseThisPerson(Person p){
		if (p != null && p.ability.freezable) {
			Freeze.FreesePerson(p, 5f); 
			destroy = true;
		}
	}
}

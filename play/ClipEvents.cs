using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the events of the persons' animation clips, which the engine fires and whose clips
/// are not written. A blank clip ends at once, so the event at its end fires: the born clip's
/// Person.Born, the death clip's removal of the body (Child.Deytroy; the dragon's body stays, laid
/// on the field: DragonBoss.OnField). The looping walk and attack clips are taken as one second long
/// at the animator's speed (still while paused): each loop ends in ChangeState, the attack's after
/// its hit (Child.Atack). The dragon's own action clips are not stood in for.
/// </summary>
public class ClipEvents : MonoBehaviour
{
	readonly Dictionary<Person, float> played = new Dictionary<Person, float>();
	float last, step;

	void Update()
	{
		step = Time.time - last;
		last = Time.time;
		if (GamePlace.enemies == null)
			return;
		foreach (GameObject side in new[] { GamePlace.enemies, GamePlace.friends })
			foreach (Person p in side.GetComponentsInChildren<Person>())
				Play(p);
	}

	void Play(Person p)
	{
		DragonBoss dragon = p as DragonBoss;
		if (p.State == Person.INSTANTINATED)
			p.Born();
		else if (p.State == Person.DEATH && dragon == null)
			p.Destroy();
		else if (p.State == Person.DEATH && !dragon.looseStar)
			dragon.OnField();
		else if (p.State == Person.LIVE || p.State == Person.ATACK) {
			played.TryGetValue(p, out float t);
			played[p] = t += step * p.GetComponentInChildren<Animator>().speed;
			if (t < 1)
				return;
			played[p] = 0;
			if (p.State == Person.ATACK && dragon == null)
				p.AtackOponent();
			p.ChangeState();
		}
	}
}

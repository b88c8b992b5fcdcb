using UnityEngine;

/// <summary>
/// Zaklęcie lodu zatrzymujące jakąś postać
/// </summary>
public class Ice : Effect {

	private Animator anim;
	private Person person;
	private float lifeTime;
	private bool melted;
	private bool weaker;

    /// <summary>
    /// Rozpocznij zaklęcie lodu
    /// </summary>
    /// <param name="target">Osoba, która dostaje go.</param>
    /// <param name="duration">Czas trwania.</param>
    /// <param name="makeWeaker">Czy <c>true</c> postać, która dostaje zaklęcie, jest słabsza.</param>
	public void StartIce(Person target, float duration, bool makeWeaker){
		GameObject.Find("SpellIceSound").GetComponent<AudioSource>().Play();
		weaker = makeWeaker && target != null && target.Enemy;
		person = target;
		lifeTime = duration;
		melted = false;
		anim = GetComponent<Animator>();
		anim.SetTrigger("start");
		if(person != null){
			person.StopPerson();
			if(weaker){
				// The 1.6 divisor here and the 1.6 multiplier on melt must match, or HP drifts
				// after every freeze.
				person.ability.maxHP /= 1.6f;
				person.actualHP /= 1.6f;
			}
			// A huge added weight keeps the frozen person from being pushed; it is taken off again
			// on melt.
			person.ability.weight += 1000000;
		}
		else {		
			// A null person means the wizard itself is frozen.
			Wizard.Freeze(true);
		}
		this.alive = true;
	}
	
	public void ExpandLifeTime(float time){
		lifeTime += time;
	}
	
	protected override void Fresh(){
		if(melted) return;
		// Ends when time runs out or the frozen target dies.
		if(age.TotalSeconds > lifeTime || (person != null && person.actualHP <= 0) || (person == null && Wizard.ActualHP <= 0)){
			if(person != null){
				anim.SetTrigger("end");
				person.StartPerson();
				// Only targets that were weakened are restored, even if Enemy changed while frozen.
				if(weaker){
					person.ability.maxHP *= 1.6f;
					person.actualHP *= 1.6f;
				}
				person.ability.weight -= 1000000;
				melted = true;
			}
			else {		
				anim.SetTrigger("end");
				Wizard.Freeze(false);
				melted = true;
			}
			GameObject.Find("SpellIceCrackSound").GetComponent<AudioSource>().Play();
		}
	}
}

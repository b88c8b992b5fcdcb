/*
 * Heals the wizard or a friend in ten shrinking steps, and can raise the wizard from zero hit
 * points. WizardLifeUp and HealPerson each clone a heal instance, set its target, amount and step
 * counter, and trigger its animation. Each Heal call on that instance applies one step. Fresh
 * destroys the instance after the tenth step once Determinatable has been called. Awake caches the
 * heal prefab and the sound in statics, and the star flags set by the last WizardLifeUp apply to
 * every instance.
 */
using UnityEngine;

/// <summary>
/// Leczenie punktów życia jakiejś postaci lub wskrzeszenie
/// </summary>
public class LifeUp : Effect {

    /// <summary>
    /// Wartość zaklęcia
    /// </summary>
	private float value;
    /// <summary>
    /// Postać, która zostanie wyleczona
    /// </summary>
	private Person person;
	private bool resurrect;
    /// <summary>
    /// Numer kroku leczenia
    /// </summary>
	private int upNum;
	private bool determinatable;
	
	private static GameObject healObject;
	private static AudioSource aud;
	
	private static bool star1, star2;
	
	private void Awake(){
		healObject = GameObject.Find("LifeUp");
		aud = GameObject.Find("SpellHealSound").GetComponent<AudioSource>();
	}

    /// <summary>
    /// Rzuć czar czarodzieja
    /// </summary>
    /// <param name="val">Jego siła.</param>
    /// <param name="value">Jego wielkość</param>
	public void WizardLifeUp(float val, float value){
		star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.HEAL] >= 1;
		star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.HEAL] == 2;
		// For val 6 at evolution level 10 the rate is 12/30 = 0.4 of max HP. Val 0 means
		// resurrection and takes the 1.2 cap.
		float rate = val*2/(_Save.saveData.CurrentEvolution.Level + 20);
		rate = val > 0? rate : 100;
		rate = Mathf.Min(1.2f, rate);
		GameObject inst = GamePlace.NewPrefabInstance(this.gameObject);
		inst.transform.parent = effects.transform;
		inst.transform.localScale = this.gameObject.transform.localScale;
		inst.transform.localPosition = new Vector3(0.03f, 0.26f, 0f);
		inst.GetComponent<LifeUp>().person = null;
		inst.GetComponent<LifeUp>().upNum = 0;
		inst.GetComponent<LifeUp>().value = Wizard.Abilities.maxHP*rate;
		inst.GetComponent<LifeUp>().resurrect = (val == 0);
		inst.GetComponent<LifeUp>().alive = true;
		inst.GetComponent<Animator>().SetTrigger("LifeUp");
		if(!aud.isPlaying) aud.Play();
		// Poison is cured only by strong casts of val 4 or more, or by a resurrection.
		if(val >= 4 || val == 0) HealFromPoisoning(wizard.transform);
		// Level 2 also heals each friend without a Hypnosis child at half the rate, and counts
		// each one for the achievement.
		if(star2 && val > 0){
			foreach (Person p in friends.GetComponentsInChildren<Person>()){
				Hypnosis h = p.gameObject.GetComponentInChildren<Hypnosis>();
				if(h == null){
					HealPerson(p, rate/2, val >= 4);
					_Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_HIPPOCRATES,1);
				}
			}		
		}
	}
	
    /// <summary>
    /// Wylecz jakąś postać
    /// </summary>
    /// <param name="p">Osoba.</param>
    /// <param name="rate">Część maksymalnych punktów życia do przywrócenia.</param>
    /// <param name="healFromPoison">Czy <c>true</c>, także wylecz od trucizny.</param>
	public static void HealPerson(Person p, float rate, bool healFromPoison){
		// A dead person gets no heal instance at all.
		if(p.actualHP > 0){
			GameObject inst = GamePlace.NewPrefabInstance(healObject);
			inst.transform.parent = effects.transform;
			inst.transform.localScale = healObject.transform.localScale;
			inst.transform.localPosition = new Vector3(p.Enemy?p.FacePosition-0.2f:p.FacePosition-0.3f, 0.26f, 0f);
			inst.GetComponent<LifeUp>().person = p;
			inst.GetComponent<LifeUp>().upNum = 0;
			inst.GetComponent<LifeUp>().value = p.ability.maxHP*rate;
			inst.GetComponent<LifeUp>().alive = true;
			inst.GetComponent<LifeUp>().resurrect = false;
			inst.GetComponent<Animator>().SetTrigger("LifeUp");
			if(healFromPoison) HealFromPoisoning(p.transform);
		}
	}
	
	/// <summary>
	/// When there is no Smoke child, the call on the null result throws and the catch turns this
	/// into a no-op.
	/// </summary>
	private static void HealFromPoisoning(Transform target){
		try{
			Smoke s = target.GetComponentInChildren<Smoke>();
			s.Heal();
		}
		catch(System.Exception){}
	}
	
    /// <summary>
    /// Wylecza postać o daną wartość
    /// </summary>
	public void Heal(){
		float star1multi = star1?0.9f:1.2f;
		// The steps add 9, 8 and so on down to 0, each times 0.0222222, which sums to about 1. The
		// whole heal therefore equals value times the multiplier. A target at 0 HP gains nothing
		// unless it is the wizard being resurrected.
		if(upNum < 10){
			upNum ++;
			if(person == null){
				if(Wizard.ActualHP > 0 || resurrect) Wizard.ActualHP += 0.0222222f * value * star1multi *(10-upNum);
			}
			else {
				if(person.actualHP > 0) person.actualHP += 0.0222222f * value * star1multi *(10-upNum);
			}
		}
	}
	
	protected override void Fresh(){
		// Both conditions are needed, so the instance survives until its steps are done and it has
		// been marked.
		if(upNum >= 10 && determinatable) Destroy(gameObject);
	}
	
	public void Determinatable(){
		determinatable = true;
	}
}

using UnityEngine;

/// <summary>
/// Trujący dym zadający obrażenia w czasie.
/// </summary>
public class Smoke : Effect {
	
	private ParticleSystem ps;
	private Person person;
	private float lifeTime;
	private bool healed;
	private System.TimeSpan healTime;
	
	private static bool star1;

    /// <summary>
    /// Obrażenia dymu na sekundę.
    /// </summary>
    /// <value>The value.</value>
	public float value { get; private set; }
	
    /// <summary>
    /// Rozpocznij dym.
    /// </summary>
    /// <param name="p">Osoba.</param>
    /// <param name="t">Czas.</param>
    /// <param name="v">Wartość.</param>
	public void StartSmoke(Person p, float t, float v){
		// Level 1 of the poison upgrade lowers armour and speed on poisoned enemies until they are healed.
		star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.POISON] >= 1;
		person = p;
		lifeTime = t;
		value = v;
		healed = false;
		ps = GetComponent<ParticleSystem>();
		ps.Play();
		// A null person stands for the wizard; it throws here and is skipped.
		try{		// jeśli czarodziej lub wróg
			if (star1 && p.Enemy) {
				person.ability.armor /= 3;
				// With no immunity speed is halved; Heal multiplies by the same divisor and so
				// relies on poisonImmunity staying unchanged.
				person.ability.instanceSpeed /= 1 + (1 - person.ability.poisonImmunity);
			}
		}
		catch(System.Exception){}
		alive = true;
	}
	
    /// <summary>
    /// Wydłuż czas działania.
    /// </summary>
    /// <param name="time">Czas.</param>
	public void ExpandLifeTime(float time){
		lifeTime += time;
	}
	
    /// <summary>
    /// Ustaw pozostały czas działania.
    /// </summary>
    /// <param name="time">Jaki czas.</param>
	public void SetLifeTime(float time){
		lifeTime = (float)age.TotalSeconds + time;
	}

    /// <summary>
    /// Wylecz.
    /// </summary>
	public void Heal(){
		ps.Stop();
		healTime = age;
		healed = true;
		if(person != null && star1 && person.Enemy){
			person.ability.armor *= 3;
			person.ability.instanceSpeed *= 1 + (1 - person.ability.poisonImmunity);
		}
	}
	
	protected override void Fresh(){
		if(healed == false){
			try{
				// For the wizard, person is null and the call throws, moving control into the
				// catch branch.
				person.Atacked(Person.POISON, (float)lastFreshTimeSpan.TotalSeconds*value);
				if(age.TotalSeconds > lifeTime || person.actualHP <= 0){
					Heal();
				}
			}
			catch(System.Exception) {				// na czarodzieja
				// Poison never takes the wizard's HP below one tick of damage or below 2% of max
				// HP; it is cured instead.
				if(Wizard.ActualHP > (float)lastFreshTimeSpan.TotalSeconds*value && Wizard.ActualHP > Wizard.Abilities.maxHP/50f){
					Wizard.Atacked(Person.POISON, (float)lastFreshTimeSpan.TotalSeconds*value, null);
					// In tutorial mode the wizard's poison never runs out on its own.
					if(GamePlace.Mode != GameMode.TUTORIAL)
					if(age.TotalSeconds > lifeTime || Wizard.ActualHP <= 0){
						ps.Stop();
						healTime = age;
						healed = true;
					}
				}
				else {
					Heal();
				}
			} 
		}
		else {
			// Kept alive 3 s after healing so the particles can fade, then removed.
			if((age - healTime).TotalSeconds >= 3){
				Determinate();
			}
		}
	}
}

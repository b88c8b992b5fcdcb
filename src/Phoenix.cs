/*
 * Places a phoenix at a given position that burns nearby enemies in ten pulses. NewPhoenix clones
 * the scene object and SetPhoenix arms the clone. Fresh then fires the pulses and removes the
 * clone after the tenth pulse, once Determinatable has been called.
 */
using UnityEngine;

/// <summary>
/// Zaklęcie feniksa atakujące wrogów wokoło.
/// </summary>
public class Phoenix : Effect {
	
	private int val;
	private float value;
	private int pulses;
	private bool determinatable;

	private static bool star1;
	private static bool star2;

    /// <summary>
    /// Stwórz zaklęcie feniksa w zadanym miejscu
    /// </summary>
    /// <param name="smallValue">Jego wielkość.</param>
    /// <param name="bigValue">Jego siła.</param>
    /// <param name="position">Miejsce.</param>
	public void NewPhoenix(int smallValue, float bigValue, float position){
		star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.PHOENIX] >= 1;
		star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.PHOENIX] == 2;
		GameObject inst = GamePlace.NewPrefabInstance(this.gameObject);
		inst.transform.parent = effects.transform;
		inst.transform.localScale = this.gameObject.transform.localScale;
		inst.transform.localPosition = new Vector3(position, 0, -0.01f);
		inst.GetComponent<Phoenix>().SetPhoenix(smallValue, bigValue);
	}
	
    /// <summary>
    /// Rozpocznij zaklęcie.
    /// </summary>
    /// <param name="val">Jego wielkość.</param>
    /// <param name="value">Jego siła.</param>
	public void SetPhoenix(int val, float value){
		pulses = 0;
		this.value = value;
		this.val = val;
		alive = true;
		this.gameObject.GetComponent<Animator>().SetTrigger("start");
	}
	
	protected override void Fresh(){
		// The first pulse fires after 250 ms, then one every 50 ms, with the tenth after 700 ms.
		if((age.TotalMilliseconds > (pulses+5)*50) && pulses < 10){
			pulses++;
			for(int i = 0; i < enemyList.Length; i++){
				float distance = enemyList[i].Distance(transform.localPosition.x);
				float maxDist = 0.5f;
				// Each pulse re-checks every enemy's distance, so enemies that walk in later are
				// still hit.
				if(maxDist >= distance){
					if(enemyList[i].ability.resurrectable && enemyList[i].actualHP > 0 &&
						enemyList[i].GetComponentInChildren<Curse>() == null && pulses == 1){
						Curse.Encourse(enemyList[i], (int)(val*1.5f*(star1?1.5f:1)), false);
					}
					float damageFactor = star2?3:2;
					// Damage falls linearly to 0 at distance 0.5. At distance 0.1 without level 2
					// it is 0.4 × 2 × 0.00035 × value × Magic.
					enemyList[i].Atacked(Person.FIRE, (maxDist - distance)*damageFactor*0.00035f*value*Wizard.Magic);
				}
			}
		}
		if(pulses == 10 && determinatable){
			Destroy(gameObject);
		}
	}
	
	public void Determinatable(){
		determinatable = true;
	}
}

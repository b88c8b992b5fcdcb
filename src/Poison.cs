/*
 * Throws a poison flask to the marker and poisons the enemies near where it lands. NewPoison
 * clones the scene flask, and startSpell fixes the target to the marker position at that moment.
 * Fresh flies the flask on an arc, and Explode starts its animation. PoisonEnemies poisons each
 * living enemy within 0.65 of the landing point. PoisonEnemy and PoisonWizard reuse a Smoke
 * already on the target, or create one when there is none.
 */
using UnityEngine;

/// <summary>
/// Zaklęcie trucizny
/// </summary>
public class Poison : Effect {
	
	private Animator anim;
	private float spellPos;
	private bool exploded;
	private float time;
	private float val;
	private static bool star2;

    /// <summary>
    /// Stwórz nowe zaklęcie
    /// </summary>
    /// <param name="val">Wartość</param>
	public void NewPoison(float val){
		star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.POISON] == 2;
		GameObject inst = GamePlace.NewPrefabInstance(this.gameObject);
		inst.transform.position = this.transform.position;
		inst.transform.parent = effects.transform;
		inst.transform.localScale = this.gameObject.transform.localScale;
		inst.GetComponent<Poison>().val = val;
		inst.GetComponent<Poison>().startSpell();
		// Val 16 gives 1.6 + 8 = 9.6 s.
		inst.GetComponent<Poison>().time = val/10+Mathf.Sqrt(val)*2;
	}

	private void startSpell(){
		anim = this.GetComponent<Animator>();
		spellPos = GamePlace.MarkerPosition;
		exploded = false;
		alive = true;
	}
	
    /// <summary>
    /// Otruj wszystkich wrogów, jeśli spadnie na nich trucizna
    /// </summary>
	public void PoisonEnemies(){
		for(int i = 0; i < enemyList.Length; i++){
			float dif = enemyList[i].Distance(spellPos);
			if(dif < 0.65 && enemyList[i].State != Person.DEATH){
				// Full strength applies within 0.15; at 0.3 the strength is halved.
				float falloff = Mathf.Min(1, 0.15f/dif);
				// With Magic 100 this factor is 0.15.
				float magicFactor = 200/(Wizard.Magic+100)*0.15f;
				PoisonEnemy(enemyList[i], falloff*val*Wizard.Magic*magicFactor, time*(star2?1.25f:1), true);
			}
		}
	}
	
    /// <summary>
    /// Otruj konkretnego wroga.
    /// </summary>
    /// <param name="p">Wróg</param>
    /// <param name="val">Siła trucizny.</param>
    /// <param name="time">Czas</param>
    /// <param name="expanfLifeTime">Czy <c>true</c>, powiększ czas trucizny o okres, a nie nadpisuj.</param>
	public static void PoisonEnemy(Person p, float val, float time, bool expanfLifeTime){
		// A poisonImmunity of 1 or more blocks the poison completely.
		if(p.ability.poisonImmunity < 1){
			// When there is no Smoke child, the null result throws and the catch creates a new
			// Smoke instead.
			try{
				Smoke s = p.GetComponentInChildren<Smoke>();
				if(expanfLifeTime) s.ExpandLifeTime(time);
				else s.SetLifeTime(time);
			}
			catch(System.Exception){
				GameObject inst = GamePlace.NewPrefabInstance(GameObject.Find ("Smoke"));
				inst.transform.parent = p.transform;
				inst.transform.localScale = p.gameObject.transform.localScale;
				inst.transform.localPosition = new Vector3(0, 0.25f, -0.01f);
				// Poison on enemies scales with Magic/100, while poison on friends does not. The
				// random part shifts the power by up to 15% either way.
				float magic = p.Enemy? Wizard.Magic/100f : 1;
				float powerRate = 0.66f;
				float powerVal = val + UnityEngine.Random.Range(-val*0.15f, val*0.15f);
				inst.GetComponent<Smoke>().StartSmoke(p, time, magic*powerRate*powerVal);
			}
		}
	}
	
	public static void PoisonWizard(float val, float time, bool expanfLifeTime){
		// An active shield blocks the poison entirely.
		if(!Wizard.isShieldOn()){
			try{
				Smoke s = wizard.GetComponentInChildren<Smoke>();
				if(expanfLifeTime) s.ExpandLifeTime(time);
				else s.SetLifeTime(time);
			}
			catch(System.Exception){
				GameObject inst = GamePlace.NewPrefabInstance(GameObject.Find ("Smoke"));
				inst.transform.parent = wizard.transform;
				inst.transform.localScale = wizard.gameObject.transform.localScale;
				inst.transform.localPosition = new Vector3(0.26f, 0.25f, -0.01f);
				float powerVal = val + UnityEngine.Random.Range(-val*0.15f, val*0.15f);
				inst.GetComponent<Smoke>().StartSmoke(null, time, powerVal);
			}
		}
	}
	
	protected override void Fresh(){
		if(exploded) return;
		// The flight lasts 1 s: x runs from 0.1 to spellPos, the height peaks at 0.6 halfway, and
		// the flask stays hidden until x passes 0.25.
		double progress = age.TotalSeconds/1.0;
		double flaskX = progress*(spellPos-0.1)+0.1;
		float curve = Mathf.Sin((float)(progress*Mathf.PI))*0.6f;
		GetComponent<Renderer>().enabled = flaskX > 0.25;
		transform.localPosition = new Vector3((float)flaskX, curve, 0);
		transform.Rotate(new Vector3(0,0,1), -3f);
		if(flaskX >= spellPos) Explode();
	}
	
	private void Explode(){
		transform.localPosition = new Vector3(spellPos, 0, 0);
		transform.rotation = Quaternion.identity;
		exploded = true;
		anim.SetTrigger("start");
	}
}

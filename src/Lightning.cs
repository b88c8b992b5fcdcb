/*
 * Throws a chain lightning bolt from the wizard that strikes the nearest enemy it passes and, with
 * upgrades, jumps on to further enemies. NewLightningSpell records the upgrade flags and starts
 * StartSpell on the scene's Lightning component. StartSpell waits 0.31 s and begins DoLightning at
 * position 0 with an empty ID list. Each DoLightning run stretches its own bolt until it hits an
 * enemy or passes 3.6. It may then start another run from the hit point with the same list, so no
 * enemy is struck twice in one chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Lightning : Effect {
	
	private int size;
	
	private static bool star1;
	private static bool star2;

	public void NewLightningSpell(float val, float value){
		star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.LIGHTNING] >= 1;
		star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.LIGHTNING] == 2;
		StartCoroutine(GameObject.Find("Lightning").GetComponent<Lightning>().StartSpell(val, value));
	}
	public IEnumerator StartSpell(float val, float value) {
		alive = true;
		yield return new WaitForSeconds(0.31f);
		List<int> PersonIDs = new List<int>();
		StartCoroutine(DoLightning( 0, val, value, PersonIDs));
	}

	private IEnumerator DoLightning(float posBegin, float val, float value, List<int> PersonIDs){
		// Val 7 gives size 2; values below 6 still give 1, and values of 9 and up give 3.
		size = Mathf.Max (1, Mathf.Min (3, (int)val/3));
		Vector3 scale = new Vector3 (1, 1, 1);
		float position = posBegin;
		GameObject lightningBeginInstance = GamePlace.NewPrefabInstance(GameObject.Find ("LightningBegin"));
		lightningBeginInstance.transform.parent = effects.transform;
		lightningBeginInstance.transform.localScale = scale;
		// The first bolt starts at 0.55, because the 0.45 floor applies while the position is
		// still 0.
		lightningBeginInstance.transform.localPosition = new Vector3 (Mathf.Max (0.45f, position) + 0.1f, 0.175f, -1);
		lightningBeginInstance.GetComponent<Animator> ().SetTrigger ("Start");
		yield return new WaitForSeconds (0.15f); 
		GameObject lightningInstance = GamePlace.NewPrefabInstance(this.gameObject);
		lightningInstance.transform.parent = effects.transform;
		lightningInstance.transform.localScale = scale;
		lightningInstance.transform.localPosition = new Vector3 (0.55f, 0.03f, 0);
		lightningInstance.GetComponent<CorpEffect>().borderLeft = true;
		lightningInstance.GetComponent<CorpEffect>().borderRight = true;
		lightningInstance.GetComponent<Animator>().SetInteger("Power", size);
		lightningInstance.GetComponent<Animator>().SetTrigger("Start");
		CorpEffect corp = lightningInstance.GetComponent<CorpEffect>();
		corp.enabled = true;
		corp.left = Mathf.Max(0.45f, position) + 0.1f;
		bool end = false;
		Person selected = null;
		while(position < 3.6f && !end){
			position += 0.2f;
			corp.right = position;
			float minPos = 1000;
			for(int i = 0; i < enemyList.Length; i++){
				bool had = PersonIDs.Contains(enemyList[i].ID);
				// A later enemy replaces the current choice only when it lies more than 0.1
				// nearer, because minPos is set 0.1 below the chosen enemy. For enemies at 2.0 and
				// 1.95, the one earlier in the list stays chosen.
				if(!had && position > enemyList[i].Position && minPos > enemyList[i].Position && enemyList[i].BackPosition > 0.35f && enemyList[i].State != Person.DEATH && enemyList[i].ability.shockable && enemyList[i].ability.floating < 20){
					selected = enemyList [i];
					minPos = enemyList [i].Position-0.1f;
				}
				while (GamePlace.Pause) yield return new WaitForSeconds(0.01f);
			}
			if(selected != null){
				// Only the enemy struck is marked, so the others of the scan stay for the jumps.
				PersonIDs.Add(selected.ID);
				bool shielded = selected.Type == Person.SHIELD;
				position = selected.Position;
				corp.right = position + 0.2f;
				GameObject lightningEndInstance = GamePlace.NewPrefabInstance(GameObject.Find("LightningEnd"));
				lightningEndInstance.transform.parent = effects.transform;
				lightningEndInstance.transform.localPosition = new Vector3 (position + 0.1f, 0, -1);
				lightningEndInstance.transform.localScale = scale;
				lightningEndInstance.GetComponent<Animator>().SetTrigger("Start");
				// A wind giant is damaged but never stopped or restarted.
				if(selected.Type != Person.WINDGIANT) selected.StopPerson();
				selected.Atacked(Spell.FIRE_DAMAGE, 0.04f*value*Wizard.Magic*(shielded?0.2f:1f));
				Stage.Tutorial(TutorialEvent.LIGHTNING_STRIKE, null);
				// Without level 1, val drops to 0 and the chain stops. For val 12 at level 2 it
				// goes 6, 3, 1.5, so three enemies are struck in all, each with 0.4 of the
				// previous value. Striking a shield enemy also ends the chain.
				val = star1? (star2? val*0.5f :val*0.3f) : 0;
				value *= 0.4f;
				if(val >= 2 && !shielded) StartCoroutine(DoLightning(position+0.001f, val, value, PersonIDs));
				yield return new WaitForSeconds (0.75f);
				if(selected.Type != Person.WINDGIANT) selected.StartPerson();
				yield return new WaitForSeconds (0.5f);
				end = true;
			}
			yield return new WaitForSeconds (0.02f);
		}
		// The bolt stays for about 0.6 s of unpaused time before it is removed.
		for (int i = 1; i < 60; i++) {
			yield return new WaitForSeconds(0.01f);
			while (GamePlace.Pause) yield return new WaitForSeconds(0.01f);
		} 
		Destroy(lightningInstance, 0f);
	}
}

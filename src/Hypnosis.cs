/*
 * Casts a hypnosis beam from the wizard and turns the first enemy it reaches to the wizard's side
 * for a while. StartHypno is a coroutine that waits a short time, spawns the beam under effects,
 * stretches the beam's middle and end children every 0.02 s, and tests each enemy against the beam
 * tip. On a hit it hides the beam and calls Hypno. Hypno attaches a Hypnotise instance to the
 * target and sets Enemy to false; that instance's Fresh ends the hold, and Dehypnotise gives the
 * target back to the enemy side. The static star flags are set by the latest StartHypno and are
 * read by every live instance.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Hipnoza przeciągająca wroga na stronę czarodzieja, jeśli da się go zahipnotyzować.
/// </summary>
public class Hypnosis : Effect {

	private Animator anim;
	private Person person;
	private float lifeTime;
	private bool healed;
	private int dieProbability;
	
	private static bool star1;
	private static bool star2;

    /// <summary>
    /// Rozpocznij zaklęcie hipnozy.
    /// </summary>
    /// <param name="val">Jak silny.</param>
    /// <param name="value">Jak duży.</param>
	public static IEnumerator StartHypno(float val, float value){
		// The hypnosis upgrade slot holds 0, 1 or 2; level 1 lengthens the hold and level 2 adds the death
		// roll when it ends.
		star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.HYPNOSIS] >= 1;
		star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.HYPNOSIS] == 2;
		float waited = 0;
		// Only unpaused ticks are counted, so pausing the game delays the beam rather than
		// shortening the wait.
		while (waited <= 0.3) {
			yield return new WaitForSeconds(0.02f);
			if(!GamePlace.Pause)waited += 0.02f;
		}
		GameObject instStart = GamePlace.NewPrefabInstance(GameObject.Find("HypnoStart"));
		instStart.transform.parent = effects.transform;
		instStart.transform.localScale = new Vector3(2, 2, 2);
		instStart.transform.localPosition = new Vector3(0.51f, 0.19f, -1.5f);
		instStart.GetComponent<Animator>().SetTrigger("start");
		Effect start = instStart.GetComponent<Effect>();
		
		GameObject instMid = null;
		GameObject instEnd = null;
		foreach(Transform t in instStart.transform){
			if(t.name.Contains("HypnoMid")) instMid = t.gameObject;
			else if(t.name.Contains("HypnoEnd")) instEnd = t.gameObject;
		}
		
		float getForceTime = 0.3f;
		yield return new WaitForSeconds(0.1f);
		// Growth is measured from 0.3 s of the start effect's age, so the length below begins at 0
		// once this wait ends.
		while(start.age.TotalSeconds < getForceTime){
			yield return new WaitForSeconds(0.05f);
		}
		bool end = false;
		while(!end){
			yield return new WaitForSeconds(0.02f);
			float length = ((float)start.age.TotalSeconds - getForceTime)*400;
			float scale = Mathf.Min (1,30/(length + 30))*2;
			instStart.transform.localScale = new Vector3(scale, scale, scale);
			instMid.transform.localScale = new Vector3(length/scale, 1, 1);
			instMid.transform.localPosition = new Vector3 (length/scale/100, 0, -0.1f);
			instEnd.transform.localPosition = new Vector3(length/scale/50, 0, 0);
			Person selected = null;
			// The scale cancels out, so the tip sits at 0.51 + length/50. For example, length 80
			// gives scale 0.545, end x 2.93 and pos 2.11.
			float pos = instStart.transform.localPosition.x + instEnd.transform.localPosition.x * instStart.transform.localScale.x;
			// Picks the first enemy in list order whose front is behind the tip and whose back is
			// within 0.5 of it, skipping invisible and dead ones.
			for(int i = 0; i < enemyList.Length; i++){
				if(pos > enemyList[i].Position && enemyList[i].BackPosition > pos-0.5f && !enemyList[i].ability.invisible && enemyList[i].State != Person.DEATH){
					selected = enemyList[i];
					break;
				}
			}
			if(selected != null){
				end = true;
				yield return new WaitForSeconds(0.04f);
				instStart.GetComponent<Renderer>().enabled = false;
				instMid.GetComponent<Renderer>().enabled = false;
				instEnd.transform.localScale = new Vector3(1/scale,1/scale,1);
				instEnd.GetComponent<Animator>().SetTrigger("start");
				// For val 10 the hold lasts 11 s with level 1 and 8 s without it; val truncated to
				// an int becomes the death chance in percent.
				float time = val * (star1?1.1f:0.8f);
				Hypno(selected, time, (int)val);
			}
			else if(length > 160){
				end = true;
				Destroy(instStart);
			}
		}
	}
	
	/// <summary>
	/// Zahipnotyzuj wroga
	/// </summary>
	/// <param name="p">wróg.</param>
	/// <param name="time">czas.</param>
	/// <param name="dieProbability">Prawdopodobieństwo śmierci.</param>
	public static void Hypno(Person p, float time, int dieProbability){
		// A target that cannot be hypnotised gets nothing, though the beam has already been
		// hidden.
		if(p.ability.hypnotisable){
			Vector3 lifeBarPosition =  p.transform.Find("lifeBar").transform.localPosition;
			GameObject inst = GamePlace.NewPrefabInstance(GameObject.Find("Hypnotise"));
			inst.transform.parent = p.transform;
			Vector3 pos = new Vector3(lifeBarPosition.x - 0.1f, lifeBarPosition.y - 0.2f, lifeBarPosition.z - 0.02f);
			inst.transform.localPosition = pos;
			inst.transform.localScale = new Vector3(1, 1, 1);
			inst.GetComponent<CorpEffect>().enabled = true;
			Hypnosis hypno = inst.GetComponent<Hypnosis>();
			hypno.person = p;
			hypno.lifeTime = time;
			hypno.healed = false;
			hypno.dieProbability = dieProbability;
			hypno.anim = hypno.GetComponent<Animator>();
			hypno.anim.SetTrigger("start");
			p.Enemy = false;
			inst.GetComponent<Hypnosis>().alive = true;
			if(p.Type == Person.SANDWORM) _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_MUAD_DIB,1);
		}
	}
	
	protected override void Fresh(){
		// The healed flag makes the ending run once; the instance is not destroyed here, only by
		// Dehypnotise.
		if(healed) return;
		if(age.TotalSeconds > lifeTime || person.actualHP <= 0){
			if(star2){
				// Random.Range over ints gives 0 to 99, so dieProbability 30 kills in 30 of 100
				// rolls. The roll happens only with level 2.
				bool dies = Random.Range(0, 100) < dieProbability;
				if(dies) person.actualHP = 0;
			}
			anim.SetTrigger("end");
			healed = true;
		}
	}
	
	/// <summary>
	/// Uwolnij wroga spod wpływu hipnozy.
	/// </summary>
	public void Dehypnotise(){
		person.Enemy = true;
		Destroy(gameObject);
	}
}

/*
 * A wind spell that pushes movable persons. NewWind clones "Wind", sets the shared Value from
 * smallValue and level, and sets a lifetime of 5 + smallValue/2 s. Fresh sets the volume read by
 * WindSound and spawns SmallWind puffs at a rate set by Value. It pushes persons harder the nearer
 * and lighter they are. On expiry it reports END_WIND to Stage.Tutorial and is destroyed. Value is
 * static, so a new cast changes winds already running.
 */
using UnityEngine;

public class Wind : Effect
{
	public static float Value = 0;

	System.TimeSpan totalTime; int windNum;

    public float volume;

    static bool star1, star2;
	public static void NewWind(float smallValue)
	{
        star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WIND] >= 1;
        star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WIND] == 2;

		GameObject windObject = GamePlace.NewPrefabInstance(GameObject.Find("Wind"));
		windObject.transform.parent = effects.transform;
		windObject.transform.localScale = new Vector3(1,1,1);
		windObject.transform.localPosition = new Vector3(0.3f,0,0);
        // Example: smallValue 10 at level 10 gives 300/30 = 10, with a lifetime of 10 s.
        Value = smallValue * 30f / (20f + _Save.saveData.CurrentEvolution.Level);
        windObject.GetComponent<Wind>().totalTime = new System.TimeSpan(0, 0, 5 + (int)(smallValue / 2f));
		windObject.GetComponent<Animator>().SetTrigger("start");
        if (!star1)
            windObject.GetComponent<SpriteRenderer>().enabled = false;
        else
        {
            windObject.GetComponent<Animator>().SetTrigger("start");
            GameObject.Find("SpellShortWindSound").GetComponent<AudioSource>().Play();
        }
		windObject.GetComponent<Wind>().alive = true;
	}

	protected override void Fresh()
	{   
		float valAge = Mathf.Min(1,(float) age.TotalSeconds);
		// Fades in over the first second and out over the last 3 s.
		float valLast = Mathf.Min(3,(float) (totalTime.TotalSeconds - age.TotalSeconds))/3f;

        float strengthFactor = Mathf.Min(1, Value / 10f);
		volume = valAge* valLast * strengthFactor;

		// One puff per 1500/Value ms; Value 10 gives a puff every 0.15 s.
		if ((age.TotalMilliseconds * Value / 1500) > windNum)
		{
			windNum++;
			GameObject small = GamePlace.NewPrefabInstance(GameObject.Find("SmallWind"));
			small.transform.parent = effects.transform;
			small.transform.localScale = this.gameObject.transform.localScale;
			small.transform.localPosition = new Vector3(Random.Range(-0.5f,4f),Random.Range(0.075f,0.55f),Random.Range(-1f,-3f));
			// The integer Range excludes its top, so Type is 1 or 2.
			small.GetComponent<Animator>().SetInteger("Type",Random.Range(1,3));
		}
		for (int a = 0; a < enemyList.Length; a++)
		{
			if (enemyList[a].ability.moveable)
			{
				float actVal = 35/enemyList[a].ability.weight;
				// The push weakens with distance and is 0 from position 3 on.
				actVal *= Mathf.Sqrt(Mathf.Max(0,3 - enemyList[a].Position));
                if (star1)
                {
                    // With star1, a first-second burst hits persons closer than 1.5.
                    if (age.TotalSeconds < 1 && enemyList[a].Position < 1.5f)
                        actVal += (1.5f - enemyList[a].Position) * Mathf.Min(25, Value) * (float)(1-age.TotalSeconds) * 50 / enemyList[a].ability.weight;
                }
                // Persons past the front guardian get a quarter of the push.
                if (GamePlace.LengthToPixel(enemyList[a].Position) > VikingGuardian.FirstPosition)
                    actVal /= 4f;
                enemyList[a].Position += (float) (Value * actVal * lastFreshTimeSpan.TotalSeconds * (star2 ? 0.009f : 0.007f));
			}
		}
		if (age > totalTime)
		{
            Stage.Tutorial(TutorialEvent.END_WIND, null);
			Destroy(gameObject,0);
		}
	}
}

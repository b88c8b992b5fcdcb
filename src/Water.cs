/*
 * A water wave spell. NewSpell clones the "Water" object and sizes it from val. It also counts
 * summons, which Summonable caps at 2, or 3 with star2 from the latest cast, until Restart clears
 * the count. Fresh moves the wave forward and sets its rising and falling height. It damages and
 * pushes persons the water covers, holds the wave at the front boss or guardian, and destroys it
 * after 22 s or once it sinks below -0.3.
 */
using UnityEngine;

public class Water : Effect
{
	float maxHeight, val;
	public float actualHeight;
	public float scale;
    private static bool star2;

    public static bool Summonable
    {
        get
        {
            return summoned < 2 || ((star2 && summoned < 3));
        }
    }

    static bool star1 = false;
    private static int summoned;

    public static void NewSpell(float val)
	{
        star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WATER_DRAGON] >= 1;
        star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WATER_DRAGON] == 2;
        summoned++;

        GameObject thisEffect = GamePlace.NewPrefabInstance(GameObject.Find("Water"));
		thisEffect.transform.parent = effects.transform;
		thisEffect.transform.localScale = new Vector3(1,1,1);
		thisEffect.GetComponent<Animator>().SetTrigger("start");
		// Example: val 16 gives sqrt(16)*0.035 + 16*0.013 = 0.348, and the scale is 0.948. The
		// height is capped at 0.6.
		thisEffect.GetComponent<Water>().maxHeight = Mathf.Min(0.6f, Mathf.Sqrt(val) * 0.035f + val * 0.013f);
		float scale = thisEffect.GetComponent<Water>().maxHeight + 0.6f;
		thisEffect.GetComponent<Water>().scale = scale;
		thisEffect.transform.localScale = new Vector3(scale, scale, 1);
        thisEffect.transform.localPosition = new Vector3(-0.2f * scale, 0, 0);

        thisEffect.GetComponent<Water>().val = val;
		thisEffect.GetComponent<Water>().alive = true;
	}

    public static void Restart()
    {
        summoned = 0;
    }

	protected override void Fresh()
	{
		float newX = transform.localPosition.x;
        // Forward drift of 0.45 units per second. Damage dealt below slows it.
        float speedFromBack = (float)lastFreshTimeSpan.TotalSeconds * 0.45f;
		float heightMaker = 0.0035f * Mathf.Cos((float)age.TotalSeconds * 12);
        // A rising cosine, less 1, plus a small ripple. For val 16 and maxHeight 0.348, the height
        // starts near 0.17, peaks at 0.348 at 6 s, then falls.
        float ratio = heightMaker - 1 + Mathf.Cos(-(0.1f) - (Mathf.Min(val,30) * 0.025f) + ((float)age.TotalSeconds * 0.1f) - 0.1f);
		actualHeight = maxHeight + ratio;
        bool isDragonFight = _Save.saveData.CurrentStages.currentStage == 8 && DragonBoss.boss != null;
        // The front limit is the dragon's position when it exists on stage index 8, otherwise the
        // first guardian's position, both in pixels.
        float maxLength = isDragonFight ? GamePlace.LengthToPixel(DragonBoss.boss.Position) : VikingGuardian.FirstPosition;
        if (newX > GamePlace.PixelToLength(maxLength)) 
        {
            newX = GamePlace.PixelToLength(maxLength);
            // While held at the limit, the wave pushes the front guardian back, or pushes the
            // dragon at a tenth of that rate.
            if (VikingGuardian.firstPerson != null)
                VikingGuardian.firstPerson.Position += 0.01f * Mathf.Max(actualHeight, 0);
            else if (DragonBoss.boss != null)
                DragonBoss.boss.Position += 0.001f * Mathf.Max(actualHeight, 0);
		}
		for (int a = 0; a < enemyList.Length; a++)
		{
            float waterWidth = 4.2f;
			float waterPosLast = transform.localPosition.x;
			float waterPosFirst = transform.localPosition.x - waterWidth * scale;
			float enemyPosition = enemyList[a].Position;
			// The water spans 4.2*scale behind its x. Depth is the distance to the nearer edge,
			// clamped to 0..1, so persons near either edge take less.
			float depthRatio = Mathf.Min(waterPosLast - enemyPosition, enemyPosition - waterPosFirst);
            depthRatio = Mathf.Max(Mathf.Min(depthRatio, 1), 0);
			// Positive only when the water, plus 0.1, rises above the person's nose height.
			float overNose = depthRatio * (actualHeight + 0.1f - GamePlace.PixelToLength(enemyList[a].ability.noseHeight));
            float pushRatio = Mathf.Max(0, Mathf.Min(1, actualHeight / GamePlace.PixelToLength(enemyList[a].ability.noseHeight)));
            if (overNose > 0)
            {
                float atackVal = (float)(overNose * Wizard.Magic * lastFreshTimeSpan.TotalMilliseconds * 0.005f * (star1 ? 1.25f : 1f));
				// The wave slows by 0.0005 times the value Atacked returns.
				speedFromBack -= 0.0005f * enemyList[a].Atacked((int)AtackType.WATER, atackVal*(val/10));
				if (enemyList[a].ability.moveable)
					enemyList[a].Position += (pushRatio * 0.01f) / enemyList[a].ability.weight;
			}
		}
        
		// Clamped at 0 so the wave never drifts backward.
		newX = newX + Mathf.Max(speedFromBack, 0);
		transform.localPosition = new Vector3(newX, actualHeight, -1);
		if (age.TotalSeconds > 22 || actualHeight < -0.3f)
			Destroy(gameObject);
	}
}

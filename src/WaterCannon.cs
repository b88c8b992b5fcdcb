/*
 * A water jet that grows, pushes and hurts the nearest enemy, then shrinks away. StartWaterCannon
 * waits 0.3 s, clones "WaterCannon", caches its three child parts and renderers, and sets a
 * lifetime from val. Fresh eases actualLength toward a target that falls as the jet ages. It moves
 * the impact point toward the jet tip but lets AtackEnemy pull it back to the nearest enemy, then
 * rescales the parts and sets the crop and alpha. The object is destroyed once its time is up and
 * the length is 0.01 or less.
 */
using UnityEngine;
using System.Collections;

public class WaterCannon : Effect
{
    GameObject waterRay;
    GameObject water1;
    GameObject water2;
    CorpEffect waterRayRen;
    SpriteRenderer water1Ren;
    CorpEffect water2Ren;
    
    const float secondDistance = 5;
    /// <summary>
    /// val drives push power, lifetime and the plain hit; value drives length and base damage.
    /// </summary>
    float val;
    float value;
    public float actualLength;
    System.TimeSpan endTime;
    System.TimeSpan lastFresh;
    float actualAtackPoint;
    static bool star1, star2;
    public static IEnumerator StartWaterCannon(float val, float value)
    {
        star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WATER_CANNON] >= 1;
        star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WATER_CANNON] == 2;
        yield return new WaitForSeconds(0.3f);
        GameObject waterCannonObj = GamePlace.NewPrefabInstance(GameObject.Find("WaterCannon"));
        waterCannonObj.transform.parent = GamePlace.effects.transform;
        WaterCannon waterCannon = waterCannonObj.GetComponent<WaterCannon>();

        waterCannon.waterRay = waterCannon.transform.Find("waterRay").gameObject;
        waterCannon.water1 = waterCannon.transform.Find("water0").gameObject;
        waterCannon.water2 = waterCannon.transform.Find("water1").gameObject;
        
        waterCannon.waterRayRen = waterCannon.waterRay.GetComponent<CorpEffect>();
        waterCannon.water1Ren = waterCannon.water1.GetComponent<SpriteRenderer>();
        waterCannon.water2Ren = waterCannon.water2.GetComponent<CorpEffect>();

        waterCannon.value = 0;
        waterCannon.actualLength = 0;
        waterCannon.actualAtackPoint = -1;
        waterCannon.endTime = System.TimeSpan.FromSeconds(-1);
        waterCannon.transform.localPosition = new Vector3(0, 0, -1);
        waterCannon.transform.localScale = new Vector3(1, 1, 1);
        waterCannon.waterRay.transform.localScale = new Vector3(0, 0, 0);
        waterCannon.water1.transform.localScale = new Vector3(0, 0, 0);
        waterCannon.water2.transform.localScale = new Vector3(0, 0, 0);
        waterCannon.lastFresh = new System.TimeSpan();
		waterCannon.alive = true;
        waterCannon.value = value;
        waterCannon.val = val;
        // Example: val 12 gives sqrt(sqrt(36)) * 1.8 ≈ 4.41 s.
        waterCannon.endTime = System.TimeSpan.FromSeconds(Mathf.Sqrt(Mathf.Sqrt(val*3f)) * 1.8f);
	}
    protected override void Fresh()
    {
        // Fraction of the lifetime used. Past 1, the jet keeps running until it has shrunk.
        float passedTime = (float) (age.TotalSeconds / endTime.TotalSeconds);
        if (passedTime <= 1 || actualLength > 0.01f)
        {
            // Falls linearly to 0 at endTime, and is cut to 75% without star2.
            float pushPower = Mathf.Max(0,val * (1 - passedTime)) * (star2 ? 1 : 0.75f);
            float maxLength = Mathf.Min(Mathf.Sqrt(value) / 7f, star1 ? 1.65f : 1.25f);
            // Example: value 49 gives a cap of min(7/7, 1.25) = 1 and a target of
            // sqrt(7)*0.6*(1-p) ≈ 1.59*(1-p). The jet holds full length until p is about 0.37.
            float targetLength = Mathf.Max(Mathf.Min(Mathf.Sqrt(Mathf.Sqrt(value)) * (1 - passedTime) * (star1 ? 0.85f : 0.6f), maxLength), 0);

            // Real time since the last Fresh; lastFresh starts at 0.
            float fTime = (float)(age - lastFresh).TotalSeconds;
            lastFresh = age;

            float acceleration1 = Mathf.Abs(targetLength - actualLength);
            // Closes 5*fTime of the gap each step, so growth and shrinking slow as the length
            // nears its target.
            actualLength += ((targetLength > actualLength ? 1 : -1) * (fTime * acceleration1 * 5));

            
            // The impact point aims just past the jet tip and moves at twice the rate of the
            // length.
            float targetAtackPoint = 0.57f + actualLength * 0.88f;
            float acceleration2 = Mathf.Abs(targetAtackPoint - actualAtackPoint);
            actualAtackPoint += ((targetAtackPoint > actualAtackPoint ? 2 : -2) * (fTime * acceleration2 * 5));
            // Pulled back to the nearest enemy if that enemy stands in front of the tip.
            actualAtackPoint = AtackEnemy(actualAtackPoint, fTime, pushPower);
            waterRay.transform.localScale = new Vector3(actualLength, Mathf.Max(actualLength, 0.83f), 1);

            float waterScale = 0.5f + actualLength / 2f;
            water1.transform.localScale = new Vector3(waterScale, waterScale, 1);
            float ratio2 = (0.2f + actualLength * 1.2f);
            water2.transform.localScale = new Vector3(ratio2, ratio2, 1);

            // How far the impact point lags its target, relative to length, with a guard against
            // dividing by zero. A blocked jet raises the splash, up to 0.225.
            float actualSize = (targetAtackPoint - actualAtackPoint) / (actualLength == 0 ? 0.00001f : actualLength);
            float newY = 0.005f + (actualSize > 0 ? actualSize * 0.5f : 0);
            newY = Mathf.Min(0.225f, newY);
            actualAtackPoint = Mathf.Max(actualAtackPoint, water1.transform.localPosition.x);

            water2.transform.localPosition = new Vector3(actualAtackPoint, newY, -0.1f);

            waterRayRen.right = actualAtackPoint + 0.1f;
            waterRayRen.bottom = Mathf.Min(newY - 0.005f, 0.125f);
            // Alpha reaches full at a length of 0.125.
            waterRayRen._Alpha = Mathf.Min(1, 8 * actualLength);
            water2Ren._Alpha = Mathf.Min(1, 8 * actualLength); 
            water1Ren.color = new Color(1, 1, 1, 8 * actualLength);
        }
        else
            Destroy(gameObject);
    }

    /// <summary>
    /// Finds the lowest Position among living, visible persons floating below 16. Persons at 350 or
    /// beyond are never chosen. One in front of atackPoint is pushed by pushPower*1.3*dt/weight and
    /// takes a plain hit and a water hit.
    /// </summary>
    private float AtackEnemy(float atackPoint, float freshTime, float dinamicPower)
    {
        float minPosition = 350;
        Person enemy = null;
        foreach (Person e in enemyList)
            if (e.Position < minPosition && e.actualHP > 0 && !e.ability.invisible && e.ability.floating < 16)
            {
                minPosition = e.Position;
                enemy = e;
            }
        if (minPosition < atackPoint)
        {
            enemy.Position += ((dinamicPower) * 1.3f * freshTime) / enemy.ability.weight;
            float atackValue = (dinamicPower + (value * 0.5f)) * freshTime * 0.275f * (star2 ? 1 : 0.75f) * Wizard.Strength / 15;
            // The plain hit is scaled by (val+15)/40; val 25 gives 1.0.
            enemy.Atacked((int)AtackType.PLAIN, atackValue * ((val + 15) / 40));
            enemy.Atacked((int)AtackType.WATER, atackValue);
        }
        // With no target, minPosition stays 350, so the point is unchanged unless it passed 350.
        return Mathf.Min(atackPoint, minPosition); 
    }
}

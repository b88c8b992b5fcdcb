/*
 * Runs a chain of spike bursts that travels along the ground from x 0.40, damaging and pushing
 * enemies near each burst. NewEarthSpikesSpell is called on a template. It reads the upgrade level
 * into the static star flags and creates the first burst. Each burst, after 0.05 s, spawns one
 * successor 0.20 further on, until x reaches 3.2 (with star1) or 2.1. It stops early when the
 * position comes within 25 pixels of VikingGuardian.FirstPosition. For its first 0.5 s, each burst
 * damages enemies within 0.40.
 */
using UnityEngine;

public class EarthSpikes : Effect
{
    private float value;
    private float val;
    private int size;

    static bool star1 = false;
    static bool star2=false;
    bool duplicated;
    /// <summary>
    /// Shared by all bursts. It drops by 0.001 per burst, so later bursts are drawn slightly in
    /// front, and each new spell resets it.
    /// </summary>
    static float pos_Z;

    public void NewEarthSpikesSpell(float val, float value)
    {
        pos_Z = 0;
        star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.EARTH_SPIKES]>=1;
        star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.EARTH_SPIKES] == 2;
        GameObject newObj = GamePlace.NewPrefabInstance(this.gameObject);
        newObj.transform.position = transform.position;
        newObj.transform.parent = effects.transform;
        newObj.transform.localScale = this.gameObject.transform.localScale;
        // The int cast happens before dividing, and the result is clamped to 1..5; for example,
        // val 12 gives size 3.
        int size = Mathf.Max(1, Mathf.Min(5, (int)val / 4));
        newObj.GetComponent<EarthSpikes>().NewEarthSpikes(size, val, value,0.40f);
    }





    public void NewEarthSpikes(int size, float val, float value,float position)
    {
        this.val = val;
        this.value = value;
        this.size = size;

        transform.localPosition = new Vector3(position, 0, pos_Z);
        pos_Z -= 0.001f;
        this.gameObject.GetComponent<Animator>().SetInteger("Power", size);
        this.gameObject.GetComponent<Animator>().SetTrigger("Start");

        PlaySound(Sounds.EARTH_SPIKES);
        // Dust clouds appear only in alternate 0.2-wide bands of position.
        if((int)(position/0.2)%2==1)
        {
            //can set dustCloud but later and less
            GameObject dustCloud = GamePlace.NewPrefabInstance(GameObject.Find("DustCloud"));
            dustCloud.transform.parent = effects.transform;
            dustCloud.transform.localScale = this.gameObject.transform.localScale;
            dustCloud.GetComponent<Animator>().SetTrigger("Start");
            dustCloud.transform.GetChild(0).GetComponent<CorpEffect>().enabled = true;
            dustCloud.transform.localPosition = new Vector3(position, 0, -0.01f);
        }

        duplicated = false;
        alive = true;
    }

    protected override void Fresh()
    {
        if (!duplicated)
        {
            //after 50 ms(just for sound), dulicated this, and go further
            if (age.TotalSeconds > 0.05f)
            {
                if (transform.localPosition.x < (star1?3.2f:2.1f))
                {
                    if (VikingGuardian.FirstPosition > GamePlace.LengthToPixel(transform.localPosition.x)+25)
                    {
                        // Setting the flag before spawning means each burst spawns at most one
                        // successor.
                        duplicated = true;
                        GameObject newObj = GamePlace.NewPrefabInstance(this.gameObject);
                        newObj.transform.position = transform.position;
                        newObj.transform.parent = effects.transform;
                        newObj.transform.localScale = this.gameObject.transform.localScale;
                        newObj.GetComponent<EarthSpikes>().NewEarthSpikes(this.size, this.val, value,transform.localPosition.x+0.20f);
                    }
                }
            }
        }
        const float constVal = 300f / 2f;
        // Damage shrinks as Strength grows; for example, Strength 150 gives 150 / 300 = 0.5.
        float damageScale = constVal / (Wizard.Strength + 150f);
        if (age.TotalSeconds < 0.5)
        {
            //damage every enemy in reach
            for (int i = 0; i < enemyList.Length; i++)
            {
                float distance = enemyList[i].Distance(transform.localPosition.x);
                // Enemies floating at or above size * 4 are out of reach, so larger spells reach
                // higher.
                if (distance < 0.40 && enemyList[i].ability.floating < size * 4f)
                {
                    // Damage is scaled by frame time, so the total over 0.5 s does not depend on
                    // frame rate. It falls linearly to zero at distance 0.4, and star2 raises the
                    // multiplier from 2 to 3.
                    enemyList[i].Atacked(Person.NORMALATACK, damageScale * (val + value / 20f) * 0.075f * Wizard.Strength * (0.4f-distance) * (star2?3:2) * (float)lastFreshTimeSpan.TotalSeconds);
                    if (enemyList[i].ability.moveable)
                    {
                        // The push is applied per frame without time scaling, and heavier enemies
                        // move less.
                        enemyList[i].Position += (size+3) * 0.0003f / enemyList[i].ability.weight;
                    }
                }
            }
        }

    }
}

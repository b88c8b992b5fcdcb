/*
 * Sends a copy of the wizard to dash at enemies and strike up to three times, then fades the copy
 * out. Dance runs only if some Person exists under Enemies. It clones the wizard, removes the
 * clone's children, disables its Wizard script and enables BladeDance on it. Fresh does nothing
 * until 0.25 s have passed since the last strike. After that it picks the living enemy with the
 * highest HP whose position is below 3.45. It strikes at once if that enemy is within 0.1;
 * otherwise it slides toward the enemy over later frames until within 0.05, then picks again. When
 * the strikes are used up, or no enemy is found, alpha drops by 0.5 per second and the clone is
 * destroyed below 0.1.
 */
using UnityEngine;

public class BladeDance : Effect {

    private int allAtack;
    private float value;
    private SpriteRenderer sprite;
    int atackNum;
    float realPos;
    public static void Dance(float value)
    {
        if(GameObject.Find("Enemies").GetComponentInChildren<Person>()!=null)
        {
            GameObject newBlade = Instantiate(wizard.gameObject, wizard.transform.position, wizard.transform.rotation);
            newBlade.transform.parent = effects.transform;
            newBlade.transform.localScale = wizard.transform.localScale;
            GamePlace.KillAllChildren(newBlade);
            newBlade.GetComponent<Animator>().SetInteger("Wizard", _Save.saveData.CurrentEvolution.currentClothe);

            newBlade.GetComponent<Wizard>().enabled = false;
            BladeDance bd = newBlade.GetComponent<BladeDance>();
            bd.enabled = true;
            bd.allAtack = 3;
            bd.atackNum = 0;
            bd.value = value;
            bd.enemy = null;
            bd.sprite = newBlade.GetComponent<SpriteRenderer>();
            // realPos is the clone's logical x. The drawn position adds a direction-dependent
            // offset to it.
            bd.realPos = newBlade.transform.localPosition.x - 0.10f;
            // Backdating by 10 s lets the first strike happen without waiting for the 0.25 s gap.
            bd.atackTime = System.DateTime.Now - new System.TimeSpan(0, 0, 10);
            bd.alive = true;
        }
    }

    private Person enemy = null;
    private System.DateTime atackTime;


    protected override void Fresh()
    {
        //color alpha go down
        //be directed in the enemy
        if (atackNum < allAtack)
        {

            // This gate also covers movement, so the clone stays still for 0.25 s after each
            // strike.
            if ((System.DateTime.Now - atackTime).TotalSeconds >= 0.25)//0.26 = 13/50.. to shoud be when in frame the swort change 13
            {
                
                if (this.enemy == null)
                {
                    Person target = null;
                    for (int i = 0; i < enemyList.Length; i++)
                    {
                        // A candidate replaces the current target only if its HP is higher. The
                        // alive and range checks come after, so the result is the highest-HP valid
                        // enemy whatever order the list has.
                        if (target == null || enemyList[i].actualHP > target.actualHP)
                        {
                            if (enemyList[i].State != Person.DEATH && enemyList[i].Position < 3.45f)
                            {
                                target = enemyList[i];
                            }
                        }
                    }
                    if (target != null)
                    {
                        if (Mathf.Abs(target.Position - realPos)<0.1) //when In this Rengen Atack, alse axtack
                        {
                            // Damage scales with value and wizard strength. For example, value 100
                            // and Strength 50 give 100 * 50 * 0.005 = 25.
                            target.Atacked(Person.NORMALATACK, value * Wizard.Strength * 0.005f);
                            atackTime = System.DateTime.Now;
                            newCut();
                            atackNum++;
                        }
                        else
                        {
                            this.enemy = target;
                        }
                    }
                    else {atackNum = 100; }
                }
                else
                {
                    //lecim vpred..
                    float dist = this.enemy.Position - realPos;
                    bool dir = dist > 0;
                    // Speed is proportional to distance plus 0.15, so the approach slows down near
                    // the target but never stops. For example, dist 1 at 60 fps moves 1/60 * 75 *
                    // 0.13 * 1.15, about 0.187 per frame.
                    realPos += (float)lastFreshTimeSpan.TotalSeconds * 75 * (dir?1:-1) * 0.13f * (Mathf.Abs(dist)+0.15f);
                    transform.localPosition = new Vector3(realPos+(dir?-0.10f:0.35f), 0, -1);
                    // Stretches the clone while it is far away. Dist 1.2 gives 2 * 1.0 + 1 = 3,
                    // and any dist up to 0.2, including negative ones, gives 1.
                    float size = 2 * Mathf.Max(0,dist - 0.2f) + 1;
                    transform.localScale = new Vector3((dir?1:-1) * size, 1, 1);

                    // Alpha rises as the distance shrinks. For example, dist 0.5 gives (0.4 + 1) /
                    // 5 = 0.28, and alpha is capped at 0.85.
                    sprite.color = new Vector4(1, 1, 1, Mathf.Min(0.85f,(0.4f + 0.5f/Mathf.Abs(dist))/ 5));

                    if(Mathf.Abs(this.enemy.Position - realPos)<0.05)
                    {
                        // Clearing enemy makes the next timed pass pick a target again and strike
                        // it through the 0.1 check.
                        this.enemy = null;
                    }

                }
            }

            
        }
        else
        {
            float newAlpha = sprite.color.a;
            newAlpha -= 0.5f * (float)lastFreshTimeSpan.TotalSeconds;
            sprite.color = new Vector4(1,1,1, newAlpha);
            if(newAlpha < 0.1)
            {
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// The slash prefab is parented to the clone so it moves with it.
    /// </summary>
    void newCut()
    {
        GameObject cut= GameObject.Find("BladeDance");

        GameObject newCut = GamePlace.NewPrefabInstance(cut);
        newCut.transform.parent = transform;
        newCut.transform.localScale = cut.transform.localScale;
        newCut.transform.localPosition = new Vector3(0.28f, 0.195f, -0.1f);
        newCut.GetComponent<Animator>().SetTrigger("start");
    }

    /// <summary>
    /// Applies one alpha to the wizard's sprite, stave and weapon together.
    /// </summary>
    private void setWizardAlpha(float alpha)
    {
        wizard.gameObject.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, alpha);
        Wizard.getStave().GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, alpha);
        Wizard.getWeapon().GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, alpha);
    }
}

/*
 * Puts a timed curse on a person. If the curse expires, it just plays out and is removed; if the
 * victim dies first, a skeleton is raised at the victim's position. Encourse clones the prefab
 * under the person, sets victim, duration and side, activates it and scales it to the person's
 * width. Fresh checks expiry before death, and the End coroutine sets ended at once, so only one
 * End runs per curse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class Curse : Effect {
    public System.TimeSpan maxAge;
    public Person p;
    bool enemy;
    public bool Enemy
    {
        get { return enemy; }
        // The setter also pushes the flag to the animator.
        set { enemy=value; GetComponent<Animator>().SetBool("enemy",value);}
    }

    bool ended;
    public void Activate()
    {
        alive = true;
        ended = false;
    }
    protected override void Fresh()
    {
        if(!ended)
        {
            if(maxAge < age)
            {
                StartCoroutine(End(false,0,0,0,0));
            }
            else if(p.actualHP<=0)
            {
                // The victim's position and stats are captured now, before the 1.3 s wait inside
                // End.
                StartCoroutine(End(true,p.Position,p.ability.maxHP,p.ability.strength,p.ability.armor));
            }
        }
    }
    IEnumerator End(bool startSkeleton, float position, float enemyHP, float enemyStrengt, float armor)
    {
        ended = true;
        // Moving the curse under the effects container detaches it from the victim before it
        // waits.
        transform.parent = GamePlace.effects.transform;
        GetComponent<Animator>().SetBool("cursed", false);
        yield return new WaitForSeconds(1.3f);

        if(startSkeleton)
        {

            // Armored victims give a SKELETON_KNIGHT, others a SKELETON; armor is capped at 0.35.
            PersonAbility newAb = PersonAbility.GetPersonAbility(armor>0? Person.SKELETON_KNIGHT : Person.SKELETON);
            newAb.armor = Mathf.Min(armor,.35f);
            if(enemy)
            {
                // Enemy skeletons get 70% of the victim's HP and 25% of its strength, uncapped.
                // Friendly ones are capped at 400 HP and 15 strength. Example: HP 600 and strength
                // 80 give 420/20 for an enemy skeleton and 400/15 for a friendly one.
                newAb.maxHP = enemyHP * 0.7f;
                newAb.strength = enemyStrengt * 0.25f;
            }
            else
            {
                newAb.maxHP = Mathf.Min(400f, enemyHP);
                newAb.strength = Mathf.Min(15, enemyStrengt * 0.25f);
            }
            Person.StartNewPerson(armor > 0 ? Person.SKELETON_KNIGHT:Person.SKELETON,enemy,GamePlace.LengthToPixel(position),newAb);
            _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_ITS_ALIVE, 1);
        }

        Destroy(this.gameObject);

    }
    public static void Encourse(Person person, int time, bool enemy)
    {
        GameObject curse = GamePlace.NewPrefabInstance(GameObject.Find("Curse"));
        curse.transform.parent = person.transform;
        curse.GetComponent<Curse>().p = person;
        curse.GetComponent<Curse>().maxAge = new System.TimeSpan(0, 0, 0, time, 0);
        curse.GetComponent<Curse>().Enemy = enemy;
        curse.GetComponent<Curse>().Activate();
        Vector3 position = new Vector3(0.03f, 0, 0);
        curse.transform.localPosition = position;
        float width = person.ability.width;
        // Width is halved for VIKING_GUARDIAN.
        width *=person.Type==Person.VIKING_GUARDIAN?0.5f:1f;//Robot pri male zmensenem tam je.. ale nechci to minimalne takhle doplnovat
        // The curse's x scale follows the person's width; for example, width 60 gives a scale of
        // 2.
        curse.transform.localScale = new Vector3(width/30,1,1);
        curse.GetComponent<Animator>().enabled = true;
        curse.GetComponent<Animator>().SetBool("cursed", true);
    }

}

/*
 * ShadowMonk is an enemy caster that walks to a stop point staggered from other monks and, when
 * able, gives a nearby unshielded enemy a random shield. StartSettings claims a slot and needs two
 * AudioSources. ChangeState rechecks the slot, decides whether to pray, and drives walking and
 * animation.
 */
using UnityEngine;
using System;

public class ShadowMonk : Person {

    int monkPosition = -1;
    float stopPoint;

    float prayTime = 7;
    float spellTime = 12;
    float startPrayTime = -2;

    AudioSource chant1;
    AudioSource chant2;

    public ShadowMonk()
    {
    }

    /// <summary>
    /// Takes the lowest slot no other monk holds. The stop point is 3 - 1.3·√slot, plus 0.7 after
    /// slot 0, and at least 0.5. Slot 0 gives 3, slot 1 gives 2.4 and slot 4 gives 1.1.
    /// </summary>
    void CalculatePos()
    {
        int slot = -1;
        bool goodPos =false;
        while(!goodPos)
        {
            slot++;
            goodPos = true;
            ShadowMonk[] monks = GamePlace.enemies.GetComponentsInChildren<ShadowMonk>();
            foreach(ShadowMonk monk in monks)
            {
                if(monk == this)
                    continue;
                if(monk.monkPosition == slot)
                {
                    goodPos = false;
                }
            }
        }
        monkPosition = slot;
        stopPoint = 3 - Mathf.Sqrt(monkPosition) * 1.3f + (monkPosition == 0 ? 0 : 0.7f);
        stopPoint = Mathf.Max(stopPoint, 0.5f);
    }

    protected override void StartSettings()
    {
        CalculatePos();
        AudioSource[] auds = GetComponents<AudioSource>();
        chant1 = auds[0];
        chant2 = auds[1];
    }

    void startEffect(Person person)
    {
        int rn = UnityEngine.Random.Range(0, 3);
        // rn 0 gives shield 2, 1 gives shield 4 and 2 gives shield 1, each with a chance of one in
        // three.
        person.shieldType = (rn == 1) ? 4 : (rn == 2) ? 1 : 2;
    }


    /// <summary>
    /// Unlike the base setter, this does not set Direction on INSTANTINATED; ChangeState sets it
    /// instead.
    /// </summary>
    public override int State
    {
        get{ return state;}
        set{ 
            if(state != DEATH){
                state = value;
                animator.SetInteger("life", state);
            }
            StateChanged();
        }
    }
    int chantNum = 0;
    public void Chant()
    {
        chantNum++;
        if (chantNum % 2 == 1)
        {
            chant1.Play();
        }
        else
        {
            chant2.Play();
        }
    }

    public override void ChangeState()
    {
        CalculatePos();
        bool pray = false;
        // startPrayTime starts at -2, so praying can begin after 5 seconds of age and the first
        // shield can be cast after 10.
        if (Age.TotalSeconds - startPrayTime > prayTime)
        {
            Person person = null;
            foreach (Person p in GamePlace.enemies.GetComponentsInChildren<Person>())
            {
                if (p.shieldType == 0 && IsPersonInRange(p, true))
                {
                    person = p;
                    pray = true;
                    break;
                }
            }
            if (person != null && Age.TotalSeconds - startPrayTime > spellTime)
            {
                startPrayTime = (float)Age.TotalSeconds;
                startEffect(person);
            }
        }

        walk = (!pray) && Mathf.Abs(Position - stopPoint) > 0.1;

        float distanceToStop = Position - stopPoint;

        Direction = walk? (distanceToStop > 0) : true;
        int animState = walk ? LIVE : ATACK;
        // Written straight to the animator, so state stays unchanged and StateChanged does not
        // run.
        animator.SetInteger("life", animState);
    }
}

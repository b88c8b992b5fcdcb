/*
 * Runs an enemy unit whose HP dropping below a fifth of its maximum puts it in MAGIC state and
 * makes it immune to transform, freeze and hypnosis. Transform starts a bear phase: the unit
 * ignores damage, regains maxHP spread over transformTime seconds, and darkens the stage and ship
 * sprites. All shamans share a static list and the two sprite references. The shaman whose bear
 * phase started first fades the scene dark, and the one that started last fades it back, so phases
 * that overlap give one darkening. EndTransform restores the immunities and the depth, and
 * BearStateAtack damages friends and the wizard near the shaman.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoulShaman: Person
{
    public const int MAGIC = 5;

    static List<SoulShaman> shamans;
    static SpriteRenderer stage;
    static SpriteRenderer ship;

    private const float toDarkTime = 1;
    private const float fromDarkTime = 0.6f;
    private const float darkBack = 0.3f;
    private const float darkShip = 0.5f;

    private const float transformTime = 2.8f;

    private bool bearState;
    private float startTransformTime;

    /// <summary>
    /// Finds the latest start time among shamans in bear state. If none are in that state, the
    /// result is the -10 floor, which a real start time does not match.
    /// </summary>
    private bool amITheLast
    {
        get
        {
            float last = -10;
            foreach (var shaman in shamans)
                if (shaman != null && shaman.bearState)
                last = Mathf.Max(shaman.startTransformTime, last);

            return last == this.startTransformTime;
        }
    }

    /// <summary>
    /// Finds the earliest start time among shamans in bear state. With a single transforming
    /// shaman, both this and amITheLast are true.
    /// </summary>
    private bool amITheFtirst
    {
        get
        {
            float first = 100000;
            foreach (var shaman in shamans)
            if (shaman.bearState)
                    first = Mathf.Min(shaman.startTransformTime, first);

            return first == this.startTransformTime;
        }
    }

    /// <summary>
    /// Clears the list and sets both sprites back to white. Any exception here, for example before
    /// the sprites have been found, is swallowed.
    /// </summary>
    public static void Restart()
    {
        try
        {
        if (shamans != null)
        {
            shamans.Clear();
            stage.color = new Color(1,1,1);
            ship.color = new Color(1,1,1);
        }
        }
        catch (Exception)
        {
        }
    }

	protected override void StartSettings ()
    {
        // Every shaman looks up both sprites again and overwrites the shared references.
        stage = GameObject.Find("7_Level").GetComponent<SpriteRenderer>();
        ship = GameObject.Find("stage_7_Ship").GetComponent<SpriteRenderer>();

        // The list is created lazily: adding to a null list throws, and the catch creates the list
        // and adds this shaman.
        try
        {
            shamans.Add(this);
        }
        catch
        {
            shamans = new List<SoulShaman>();
            shamans.Add(this);
        }

        bearState = false;
        startTransformTime = -100;
	}

    public override void EnemyChangeState ()
    {
        var possibleFriend = this.FindFriendInRange(false, true);
        oponent = possibleFriend != null && possibleFriend.State != DEATH ? possibleFriend : null;

        if (oponent == null)
        {
            wizardIsOponent = IsWisardInRange(true);
        }

        // Dead friend targets are ignored. The shaman attacks only left of position 3.35 and
        // guards otherwise.
        State = (wizardIsOponent || oponent != null) && Position < 3.35f ? Person.ATACKING : Person.GUARDING;
    }

    public override void FriendChangeState ()
    {
        var possibleOponent = FindEnemyInRange(false);

        // On the friend side, it only engages opponents in ATACKING or GUARDING state. It also
        // leaves any bear phase.
        oponent = possibleOponent != null && (possibleOponent.State == Person.ATACKING || possibleOponent.State == Person.GUARDING) ? possibleOponent: null;
        State = oponent != null ? Person.ATACKING: Person.GUARDING;

        this.bearState = false;
    }

    public void Transform()
    {
        if (actualHP > 0)
        {
            startTransformTime = (float)GamePlace.GetTime().TotalSeconds;
            // Shifts z by -2. EndTransform adds the 2 back, so the two calls must stay paired or
            // the depth drifts.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 2);
            bearState = true;

            GameObject.Find("ThunderSound").GetComponent<AudioSource>().Play();
        }
    }

    public void CS()
    {
        ChangeState();
    }

    protected override void TimeLast (double seconds)
    {
        if (bearState)
        {
            float now = (float)GamePlace.GetTime().TotalSeconds;

            if (this.amITheFtirst)
            {
                float timeDiiference = now - startTransformTime;
                if (timeDiiference < toDarkTime)
                {
                    // Fades over toDarkTime. At 0.5 s the stage is 1 - 0.5*0.7 = 0.65 and the ship
                    // is 0.75; at 1 s they reach 0.3 and 0.5.
                    float intensity = (1 - ((timeDiiference / toDarkTime) * (1 - darkBack)));
                    float intensityShip = (1 - ((timeDiiference / toDarkTime) * (1 - darkShip)));
                    stage.color = new Color(intensity, intensity, intensity);
                    ship.color = new Color(intensityShip, intensityShip, intensityShip);
                }
            }

            if (this.amITheLast)
            {
                float timeDiiference = now - startTransformTime;
                // The fade back runs from 2.2 s to 2.8 s. LinearFuction gets the elapsed time,
                // that window, and the dark and full values.
                if (timeDiiference > transformTime - fromDarkTime)
                {
                    float intensity = BELNODORObject.LinearFuction(timeDiiference, transformTime - fromDarkTime, transformTime,  darkBack, 1);
                    float intensityShip = BELNODORObject.LinearFuction(timeDiiference, transformTime - fromDarkTime, transformTime,  darkShip, 1);
                    stage.color = new Color(intensity, intensity, intensity);
                    ship.color = new Color(intensityShip, intensityShip, intensityShip);
                }
            }

            // Adds maxHP/2.8 per second, so the full maxHP is regained over one transformTime.
            this.actualHP += ((float)seconds * this.ability.maxHP / transformTime);
        }
        else
            base.TimeLast (seconds);
    }

    public void BearStateAtack(int range)
    {
        // Reach is a quarter of range, measured from the shaman's centre (Position plus half its
        // width in length units). At distance 0 the damage is 7/0.5 = 14 times strength, and at
        // 0.5 it is 7 times strength.
        float posSpread = range * 0.25f;

        foreach (var person in GamePlace.friends.GetComponentsInChildren<Person>()) {

            float positionDifference = person.Distance(this.Position + GamePlace.PixelToLength(ability.width/2f));

            if (posSpread >= Mathf.Abs(positionDifference))
                person.Atacked(Person.MAGICATACK, this.ability.strength * 7f/(positionDifference+0.5f), this);
        }

        var dist = this.Position-Wizard.Position;

        if (dist < posSpread)
                Wizard.Atacked(Person.MAGICATACK, this.ability.strength * 5f/(dist+0.5f), this);
    }

    public override float Atacked (int type, float value, Person atacker)
    {
        // In bear state it takes no damage and returns 0. The State check means the MAGIC switch
        // and the loss of immunities happen once.
        if(bearState == false)
        {
            float hpResult = base.Atacked(type, value, atacker);

            if (actualHP < ability.maxHP/5f && actualHP > 0 && State != SoulShaman.MAGIC)
            {
                State = SoulShaman.MAGIC;
                ability.transformable = false;
                ability.freezable = false;
                ability.hypnotisable = false;
            }

            return hpResult;
        }

        return 0;
    }

    void EndTransform()
    {
        ability.freezable = true;
        ability.transformable = true;
        ability.hypnotisable = true;

        bearState = false;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 2);
    }
}

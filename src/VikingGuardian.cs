/*
 * Runs an enemy that stops walking while its position is below a guard line. That line is a random
 * pixel value from 120 to 159, lowered when an attacker hits from beyond its reach. All guardians
 * register in a shared static list, and FirstPosition gives the lowest pixel position of a living
 * enemy guardian.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VikingGuardian: Person
{
    static List<VikingGuardian> guardians;
    static bool setted = false;
    private static DateTime fresh;
    public static VikingGuardian firstPerson;

    int guardPosition;
    int auxGuardPosition;

    /// <summary>
    /// Recomputes at most every 0.2 s and otherwise returns the cached value. It gives 5000 when no
    /// living enemy guardian exists; exceptions, such as a list not yet created, are swallowed.
    /// </summary>
    public static float FirstPosition
    {
        get
        {
            if ((DateTime.Now - fresh).TotalSeconds > 0.2f)
            {
                firstPosition = 5000;
                firstPerson = null;
                try
		{
                    foreach (var per in guardians)
                        if (per.actualHP > 0 && per.Enemy && GamePlace.LengthToPixel(per.Position) < firstPosition)
                        {
                            firstPosition = GamePlace.LengthToPixel(per.Position);
                            firstPerson = per;
                        }

                }
                catch (Exception)
                {
                }

                fresh = DateTime.Now;
            }

            return firstPosition;
        }
    }

    public static void Restart()
    {
        if (guardians != null)
            guardians.Clear();
    }

    void Start()
    {
        // setted stays true for the whole run, so the list is created once; Restart only empties
        // it.
        if (!setted)
        {
            guardians = new List<VikingGuardian>();
            setted = true;
        }
    }

    protected override void StartSettings ()
    {
        guardians.Add(this);

        guardPosition = UnityEngine.Random.Range(120, 160);
        auxGuardPosition = 500;
        fresh = DateTime.Now;
    }

    public override void ChangeState ()
    {
        if (enemy)
        {
            this.EnemyChangeState();
        }
        else
        {
            FriendChangeState();
        }

        // The guard line is the lower of the random line and auxGuardPosition, which starts at 500
        // and so has no effect until this unit is hit.
        bool isGuarding = Position < GamePlace.PixelToLength(Mathf.Min(guardPosition, auxGuardPosition));

        this.Direction = enemy;
        animator.SetBool("enemy", enemy && !isGuarding);
        walk = enemy && !isGuarding;
    }

    public override float Atacked (int type, float value, Person atacker)
    {
        if (atacker != null)
        {
            // An attacker at least one range below this unit's face moves the line to where the
            // attacker can be reached. For an attacker at 100 px and range 30, auxGuardPosition
            // becomes 129, and the line becomes min(guardPosition, 129).
            if (atacker.FacePosition <= this.FacePosition - GamePlace.PixelToLength(ability.range) && atacker.actualHP > 0)
            {
                auxGuardPosition = (int)(GamePlace.LengthToPixel(atacker.FacePosition) + ability.range - 1);
            }
        }

        return base.Atacked(type, value, atacker);
    }

    private static float firstPosition = 500f;
}

/*
 * Captain unit that counts its state changes and roars once the count passes the next multiple of
 * 50. Roar rains 25 arrows over the field and raises that threshold. Only an enemy captain walks,
 * and it attacks only while its position is under 3.35.
 */
using System;
using UnityEngine;

public class Captain : Person  {

    public const int ROAR = 5;

    int roared;
    int changeStateNum;
    protected override void StartSettings()
    {
        roared = 0;
        changeStateNum = 0;
    }

    public override void ChangeState()
    {
        // The call counter drives the roar threshold: the first roar needs more than 50 calls, the
        // next more than 100.
        changeStateNum++;
        if (enemy)
        {
            EnemyChangeState();
        }
        else
        {
            FriendChangeState();
        }

        Direction = enemy;
        animator.SetBool("enemy", enemy);
        // Friendly captains stay in place.
        walk = enemy;
    }
    
    public override void EnemyChangeState()
    {
        Person person = FindFriendInRange(true, false);
        oponent = person != null && person.State != WIN ? person : null;
        if (oponent == null)
            wizardIsOponent = IsWisardInRange(true);

        State = (wizardIsOponent || oponent != null) && Position < 3.35f ? ATACK : WALK;

        if(State == WALK)
        {
            State = changeStateNum > (roared+1)*50? ROAR : WALK;
        }
    }

    public override void FriendChangeState()
    {
        Person person = FindEnemyInRange(true);
        oponent = person != null &&  (person.State == ATACK || person.State == WALK) ? person : null;

        // The friendly side sets an opponent but never enters ATACK, only ROAR or WALK.
        State = changeStateNum > (roared + 1) * 50 ? ROAR : WALK;

        if (State == WALK)
        {
            State = changeStateNum > (roared + 1) * 50 ? ROAR : WALK;
        }
    }

    public void Roar()
    {
        // Each arrow starts at x 4.7 and lands at a random ground x in [0, 3.2), with double the
        // normal attack value.
        for (int i = 0; i < 25; i++)
        {
            Arrow.NewArrow(
                new Vector2(4.7f, 0.27f),
                new Vector2(
                        UnityEngine.Random.Range(0, 3.2f), 0
                    ),
                2 * ability.strength / ability.atackInSeconds,
                UnityEngine.Random.Range(4, 6.5f),
                this);
        }

        roared++;
    }

    public override float AtackOponent()
    {
        return base.AtackOponent();
        
    }
}

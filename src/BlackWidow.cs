/*
 * Enemy spider boss whose EnemyChangeState picks one of SERENITY, OVIPOSIT, ATACK or WALK each
 * time it runs. A timer started in StartSettings gates serenity, and being hit or EndRoar restarts
 * it. A second schedule based on Age gates egg laying. The other public methods carry out or end
 * these states: Oviposit spawns an egg, Roar hits the whole friendly side, and EndOviposit,
 * EndMeditation and EndRoar move the state on, with meditation leading to ROAR and then to WALK.
 */
using System;
using UnityEngine;

public class BlackWidow : Person {
    static bool serenityEnabled = false;
    public const int OVIPOSIT = 5;
    public const int SERENITY = 6;
    public const int ROAR = 7;

    /// <summary>
    /// Milliseconds between egg layings, and the number of laying slots already consumed.
    /// </summary>
    int OvipositTime;
    int OvipositNum;

    TimeSpan noSerenityTime;
    int noSerenitySeconds;

    protected override void StartSettings() {
		OvipositNum = 0;
        // Integer Random.Range excludes the maximum, so the interval is 15000 to 16999 ms.
        OvipositTime = UnityEngine.Random.Range(15000, 17000);
        noSerenitySeconds = UnityEngine.Random.Range(20, 23);
        noSerenityTime = GamePlace.GetTime();
    }

    public override void EnemyChangeState()
    {
        if ((GamePlace.GetTime() - noSerenityTime).TotalSeconds > noSerenitySeconds && serenityEnabled)
        {
            State = SERENITY;
        }
        else
        {

            Person person = FindFriendInRange(false, true);
            oponent = person != null && person.State == ATACK ? person : null;
            if (oponent == null)
                wizardIsOponent = IsWisardInRange(false);

            // The loop skips every slot that has already passed, so a long gap gives one OVIPOSIT,
            // not one per missed slot. Example: interval 16000, OvipositNum 0, Age 33000 raises
            // OvipositNum to 2 and lays once.
            if (Age.TotalMilliseconds >= OvipositTime*(OvipositNum+1)) {
				while(Age.TotalMilliseconds >= OvipositTime*(OvipositNum+1)) {
					OvipositNum++;
				}
				State = OVIPOSIT;
			}
			else
				State = (wizardIsOponent || oponent != null) ? ATACK : WALK;
			    
        }
    }

    public void Oviposit() {
        // Spawns an ice spider egg 0.4 units ahead of the spider.
        Person.StartNewPerson(ICE_SPIDER_EGG, GamePlace.LengthToPixel(Position + 0.4f));
    }

    public override float Atacked(int type, float value, Person atacker)
    {
        // A hit during serenity breaks it and restarts the serenity cooldown.
        if (State == SERENITY)
        {
            State = WALK;
            noSerenityTime = GamePlace.GetTime();
        }
        return base.Atacked(type, value, atacker);
    }

    public void EndOviposit() {
        State = WALK;
    }

    public void EndMeditation()
    {
        State = ROAR;
    }

    public void EndRoar()
    {
        State = WALK;
        noSerenityTime = GamePlace.GetTime();
    }

    public void Roar()
    {
        // Each friend is hit for its full current HP, and afterwards the wizard loses a third of
        // its max HP.
        foreach (Person p in GamePlace.friends.GetComponentsInChildren<Person>())
        {
            GameObject.Find("8_Level").GetComponent<Animation>().Play("red");
            p.Atacked(0, p.actualHP);
        }
        Wizard.Atacked(0, Wizard.Abilities.maxHP/3);
    }


}

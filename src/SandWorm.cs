/*
 * SandWorm is an enemy that switches between a hidden, immune form and an exposed form. Each State
 * assignment makes StateChanged reapply the form, and EnemyChangeState decides at most once every
 * two seconds whether to attack.
 */
using UnityEngine;
using System;

public class SandWorm : Person
{
    private DateTime lastStateChanged;

    /// <summary>
    /// ATACK exposes it with no armor or immunities. Any other state makes it invisible to range
    /// searches, fully armored, and immune to fire and water.
    /// </summary>
    public override void StateChanged()
    {
        if (State == ATACK)
        {
            ability.shockable = true;
            ability.hypnotisable = true;
            ability.invisible = false;
            ability.transformable = true;
            ability.waterImmunity = 0;
            ability.fireImmunity = 0;
            ability.armor = 0;
            ability.noseHeight = 25;
        }
        else
        {
            ability.shockable = false;
            ability.hypnotisable = false;
            ability.invisible = true;
            ability.transformable = false;
            ability.waterImmunity = 1;
            ability.fireImmunity = 1;
            ability.armor = 1;
            ability.noseHeight = 0;
        }
    }

    public override void EnemyChangeState()
    {
        // The two-second wall-clock wait counts from the last real change. Any friend in range is
        // a target, not only one already fighting it.
        if ((DateTime.Now - lastStateChanged).TotalSeconds > 2)
        {
		    oponent = FindFriendInRange(false, false);
            if (oponent == null || oponent.State == DEATH)
            {
                wizardIsOponent = IsWisardInRange(false);
            }
            int newState = (wizardIsOponent || (oponent != null && oponent.State != DEATH)) ? ATACK : LIVE;
            if (newState != State)
                lastStateChanged = DateTime.Now;
            State = (wizardIsOponent || (oponent != null && oponent.State != DEATH)) ? ATACK : LIVE;
        }
    }
}

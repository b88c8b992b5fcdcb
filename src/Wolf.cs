/*
 * Runs the wolf companion on the friend side. StartWolf reuses the existing wolf or spawns one.
 * ChangeState picks a target and switches between ATACKING, GUARDING and RUN: it prefers the
 * nearest of the last five distinct attackers, then the lowest-positioned enemy. TimeLast ramps a
 * signed speed toward ±1 while running or jumping and brakes it otherwise; Move turns that speed
 * into position, or moves along the range-attack jump at a distance-based speed. Upgrades from the
 * saved FENRIR level add healing, a timed extra scratch, blocking, a jump attack and a higher
 * returned damage. The timers and flags are static, so they assume one wolf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wolf: Person
{
    public const int RUN = 5;

    /// <summary>
    /// Newest attacker at index 0. Entries are distinct by ID.
    /// </summary>
    private static Person[] lastAtackers = new Person[LAST_ATACKERS_SIZE];

    private const float guardPosMin = 0.6f;
    private const float guardPosMax = 1.0f;
    private const float resurrectTime = 30;
    private const float longStrikeTime = 20;
    private const float powerAtackTime = 5;

    private static DateTime lastLongStrike;

    private static bool jumping = false;
    private static float jumpBase;

    private static bool defending = false;
    private static DateTime ExrtaStrike;

    public enum FenrirUpgrades
    {
        AUTOHEAL,
        POWER_ATACK,
        BLOCK,
        RANGA_ATACK,
        EXTRA_POWER
    }


    public static bool wolfGemEnable { get; private set; }

    public bool IsFenrirUpgraded(FenrirUpgrades fu)
    {
        // The stored FENRIR upgrade level unlocks upgrades in enum order. A level of 2 enables
        // only AUTOHEAL and POWER_ATACK.
        return (int)fu < _Save.saveData.CurrentEvolution.upgrades[Evolution.FENRIR];
    }

    const int LAST_ATACKERS_SIZE = 5;

    private float speed;

    public static void StartWolf()
    {
        _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_HUMAN_OR_WOLF, 1);

        GameObject wolf;
        float position = 75;

        try
        {
            // If no clone exists, Find returns null and .gameObject throws, so a new wolf is
            // spawned at 75 px. An existing wolf keeps its position.
            wolf = GamePlace.friends.transform.Find("Wolf(Clone)").gameObject;
            position = GamePlace.LengthToPixel(wolf.GetComponent<Person>().Position);
        }
        catch (NullReferenceException)
        {
            wolf = GamePlace.NewPrefabInstance(GameObject.Find("Wolf"));
        }

        Person.StartNewPerson(Person.WOLF, false, position, null, wolf, false);

        wolfGemEnable = false;
        lastLongStrike = DateTime.Now;
        ExrtaStrike = DateTime.Now;

        jumping = false;
        defending = false;


        for (var i = 0; i < lastAtackers.Length; i++)
            lastAtackers[i] = null;

		wolf.transform.Find("wolfGrave").GetComponent<CorpEffect>().enabled = false;
    }

    protected override void StartSettings ()
    {
    }

    public override int State
    {
        get
        {
            return state;
        }
        set
        {
            // Once the state is DEATH, only RUN while wolfGemEnable is true can replace it, and
            // this is how the wolf is revived.
            if (this.state != Person.DEATH || (value == RUN && wolfGemEnable))
            {
                this.state = value;
                animator.SetInteger("life", state);
            }

            if (value == RUN)
                Direction = enemy;

            this.StateChanged();
        }
    }

    /// <summary>
    /// Starts the 30 s timer that sets wolfGemEnable, unless it is already true. The grave effect
    /// is then shown.
    /// </summary>
    protected override void Die ()
    {
        base.Die();

        for (var i = 0; i < lastAtackers.Length; i++)
            lastAtackers[i] = null;

        if (!wolfGemEnable)
            StartCoroutine(RestartableCoroutine());

		transform.Find("wolfGrave").GetComponent<CorpEffect>().enabled = true;
    }

    public override void FastDie ()
    {
        // The coroutine runs on the scene's "Wolf" object, because a coroutine on this object
        // would stop when it is destroyed.
        GameObject.Find("Wolf").GetComponent<MonoBehaviour>().StartCoroutine(RestartableCoroutine());
        this.Destroy();
    }

    public IEnumerator RestartableCoroutine()
    {
        yield return new WaitForSeconds(resurrectTime);
        wolfGemEnable = true;
    }

    public static void RestartGame()
    {
        wolfGemEnable = true;
    }

    public override float Atacked (int type, float value, Person atacker)
    {
        float oldHP = actualHP;

        // With BLOCK, while defending (from an attack start until EndAtack), a quarter of the hit
        // goes back to the attacker and the wolf takes none.
        if (IsFenrirUpgraded(FenrirUpgrades.BLOCK) && defending && atacker != null)
            atacker.Atacked(type, value/4, this);
        else
            base.Atacked(type, value, atacker);

        bool newAtacker = true;
        // Once any slot is filled, a null attacker counts as already known, so null is stored only
        // while the list is empty.
        for (var i = 0; i < lastAtackers.Length && newAtacker; i++)
            if (lastAtackers[i] != null)
                if (atacker == null || lastAtackers[i].ID == atacker.ID)
                    newAtacker = false;

        if (newAtacker)
        {
            // Shifting right drops the oldest entry at index 4.
            for (var i = lastAtackers.Length-1; i >= 1; i--)
                lastAtackers[i] = lastAtackers[i-1];
            lastAtackers[0] = atacker;
        }

        // Gives the HP actually lost, which is 0 when the hit was blocked.
        return oldHP - actualHP;
    }

    public void ChS()
    {
        if (!jumping)
            ChangeState();
    }
    public override void ChangeState ()
    {
        bool oponentIsNear = false;
        if (oponent != null)
        {
            if (oponent.ability.invisible || !oponent.Enemy)
            {
                oponent = null;
            }
            else
            {
                // The opponent is near when the wolf faces forward, the opponent's face is within
                // range plus 0.05 of the wolf's face, and the opponent is no more than 0.2 behind
                // it.
                bool oponentOnMyFaceRange = !Direction && (oponent.FacePosition) < (FacePosition + GamePlace.PixelToLength(ability.range) + 0.05f) && oponent.Position > FacePosition - 0.2f;

                if (oponentOnMyFaceRange)
                    oponentIsNear = true;
            }
        }

        this.State = oponentIsNear ? Person.ATACKING : Person.GUARDING;
        if (oponentIsNear)
            this.Direction = false;

        if (this.State != Person.ATACKING || oponent == null || oponent.State == Person.DEATH)
        {
            float minDistance = 10000;

            for (int i = 0; i < LAST_ATACKERS_SIZE; i++)
            {
                var person = lastAtackers[i];
                if (person != null)
                    if (person.State != Person.DEATH && !person.ability.invisible && person.Enemy && person.Position < 3.30f)

                    {
                        if (minDistance > Math.Abs(person.Position - this.Position))
                        {
                            minDistance = Math.Abs(person.Position - this.Position);
                            oponent = person;
                        }
                    }
                    else
                        person = null;
            }

            // When no recent attacker qualified, the wolf targets the lowest-positioned living
            // enemy below 3.30. If there is none, it guards inside 0.6–1.0 and runs back from
            // outside that band; at 1.3, for example, it runs.
            if (minDistance == 10000)
            {
                float enemyPositionMin = 10000;
                foreach (var person in GamePlace.enemies.GetComponentsInChildren<Person>())
                    if (person != null && person.State != Person.DEATH && person.Position < enemyPositionMin && person.Position < 3.30f)
                    {
                        enemyPositionMin = person.Position;
                        oponent = person;
                    }

                if (enemyPositionMin == 10000f)
                    State = ((Position > guardPosMax || Position < guardPosMin) ? Wolf.RUN : Person.GUARDING);
                else
                    this.State = Wolf.RUN;
            }
            else
                this.State = Wolf.RUN;
        }

        if (this.State == Person.GUARDING)
            this.Direction = false;
        else if (this.State == Person.ATACKING && IsFenrirUpgraded(FenrirUpgrades.POWER_ATACK))
        {
            // The extra scratch fires at most once every 5 s of attacking.
            if ((DateTime.Now - ExrtaStrike).TotalSeconds > powerAtackTime)
            {
                animator.SetTrigger("scratch");
                ExrtaStrike = DateTime.Now;
            }
        }
    }

    protected override void TimeLast (double seconds)
    {
        if (this.IsFenrirUpgraded(FenrirUpgrades.AUTOHEAL) && state != Person.DEATH)
            this.actualHP += (ability.maxHP * (float)seconds * 0.02f);

        if (this.State == Wolf.RUN || jumping)
        {
            // Speed moves toward the sign by instanceSpeed/15 per second and is held to ±1. With
            // instanceSpeed 30 over 0.1 s, the step is 0.2, so 0.9 becomes 1.
            float speedStep = (float)seconds * ability.instanceSpeed / 15;
            int signOfchange = Direction ? -1 : 1;

            speed = Mathf.Abs(speed + speedStep * signOfchange) > 1f ? signOfchange : speed + speedStep * signOfchange;
        }
        else if (speed != 0f)
        {
            // Braking is three times faster and stops at 0 without overshooting.
            float speedStep = (float)seconds * ability.instanceSpeed / 5;
            int signOfchange = (speed > 0) ? -1 : 1;

            speed = speedStep > Math.Abs(speed) ? 0 : speed + speedStep * signOfchange;
        }

        if (speed != 0f || jumping)
            this.Move(seconds);
    }

    protected override void Move (double seconds)
    {
        if (!jumping)
            {
            if (State == Wolf.RUN)
                if (oponent != null && oponent.State != Person.DEATH)
                {
                    // When running at a living opponent, the wolf stays between 0.45 and 0.35
                    // below it; inside that band it keeps its direction.
                    if (Position < oponent.Position - 0.45)
                        Direction = false;
                    else if (Position > (oponent.Position - 0.35))
                        Direction = true;
                }
                else if (Position < guardPosMin)
                    Direction = false;
                else if (Position > guardPosMax)
                    Direction = true;
                
                // Mud.slower applies unless the wolf floats.
                float floatingScale = ability.floating != 0 ? 1f : Mud.slower;
                Position += speed * floatingScale * ((float)seconds * GamePlace.PixelToLength(ability.instanceSpeed));
            }
            else
            {
                float jumpDistance = Mathf.Abs(Position - jumpBase);
                // Speed depends on the distance d from jumpBase. For d < 0.5 it is 1+7d, otherwise
                // 1+max(0, 6-5d); so d=0.2 gives 2.4, d=0.5 gives 4.5, and from d=1.2 on it stays
                // 1.
                float jumpSpeed = 1f + Mathf.Max(0, jumpDistance < 0.5f ? 7f * jumpDistance : 6f - 5f * jumpDistance);
                Position += ((Direction ? -1 : 1) * (float)seconds * jumpSpeed);
            }
    }

    public void ExtraScratch()
    {
        this.AtackOponentNormal(3);
    }

    public override float AtackOponent ()
    {
    	int lvl = _Save.saveData.CurrentEvolution.Level;

      // Level 30 gives a multiplier of 1, and level 0 gives about 0.57.
      float atkmult = (lvl+40)/70f;

        return AtackOponentNormal(atkmult);
    }

    public float AtackOponentNormal(float multiplier)
    {
        // Set even when there is no opponent, so blocking starts as soon as an attack begins.
        defending = true;
        if (oponent != null && oponent.actualHP > 0)
        {
            // Only the returned value is scaled; the damage sent to the opponent is not.
            float extraMult = this.IsFenrirUpgraded(FenrirUpgrades.EXTRA_POWER) ? 1.15f : 0.95f;
            float originalValue = oponent.Atacked(Person.NORMALATACK, Wizard.Stamina * multiplier * ability.strength/ability.atackInSeconds, this);

            if (oponent.actualHP <= 0)
                _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_GOOD_COMPANION, 1);

            return originalValue * extraMult;
        }
        else
            return 0;
    }

    public void EndAtack()
    {
        defending = false;
    }

    public void TryToStartRangeAtack()
    {
        if (IsFenrirUpgraded(FenrirUpgrades.RANGA_ATACK))
        {
            if ((DateTime.Now - lastLongStrike).TotalSeconds >= longStrikeTime)
            {
                // The jump starts only when at least two living enemies are ahead of the wolf
                // within 1 unit, counted in its facing direction.
                int numOfEnemiesNear = 0;
                foreach (Person person in GamePlace.enemies.GetComponentsInChildren<Person>())
                {
                    if (person.State != Person.DEATH)
                    {
                        float differece = Position - person.Position;
                        differece *= Direction ? 1 : -1;
                        if (differece > 0 && differece < 1)
                        {
                            ++numOfEnemiesNear;
                            if (numOfEnemiesNear > 1)
                                break;
                        }
                    }
                }

                if (numOfEnemiesNear > 1)
                    animator.SetTrigger("range");
            }
        }
    }

    public void StartRangeAtack()
    {
        // While jumping is true, ChS makes no state changes and Move follows the jump path.
        jumping = true;
        jumpBase = Position;
        lastLongStrike = DateTime.Now;

        GameObject.Find("BattleWolfAtackSound").GetComponent<AudioSource>().Play();
    }

    public void RangeAtack()
    {
        foreach (Person person in GamePlace.enemies.GetComponentsInChildren<Person>())
        {
            if (person.State != Person.DEATH)
            {
                // Hits living enemies between jumpBase and the current position, with a 0.15
                // margin at the far end, in either direction. Each hit uses twice the base
                // strength term.
                bool rightSide = jumpBase < person.Position && person.Position < (Position + 0.15);
                bool leftSide = (Position - 0.15) < person.Position && person.Position < jumpBase;

                if (rightSide || leftSide)
                {
                    person.Atacked(Person.NORMALATACK, Wizard.Stamina * 2 * ability.strength/ability.atackInSeconds, this);
                    if (person.actualHP <= 0)
                        _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_GOOD_COMPANION, 1);
                }
                defending = true;
            }
        }
    }

    public void EndRangeAtack()
    {
        // Clears jumping, so ChS changes state again and Move returns to speed-based movement.
        jumping = false;
    }
}

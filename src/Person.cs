/*
 * Person is the base component for every fighter on a single horizontal lane, whether it walks in
 * as an enemy or fights beside the wizard as a friend. StartNewPerson builds one: it clones a
 * scene template chosen by type code, fills in and scales a PersonAbility, places and parents the
 * object, sets State to INSTANTINATED and finally calls the StartSettings hook for subclasses.
 * Each frame Update measures wall-clock time, applies the game pause to animators, particles and
 * orbiting shield orbs, and hands the time to TimeLast, which moves walkers. ChangeState picks an
 * opponent by scanning the friends and enemies parents and chooses ATACK or LIVE. Atacked and the
 * actualHP setter apply damage, and Die, Destroy and Resurrect end a life, sometimes leaving a
 * skeleton friend behind.
 */
using UnityEngine;
using System;

public class Person : BELNODORObject
{

    /// <summary>
    /// Found among the children in StartNewPerson. The State setter writes each state into this
    /// animator's "life" integer, so it must be set before State is first assigned.
    /// </summary>
    protected Animator animator;
    /// <summary>
    /// Optional child bar that may be null; the HP setter and Die check for that.
    /// </summary>
    protected LifeBar lifeBar;

    /// <summary>
    /// Cleared to 0 at spawn. If it is positive when Destroy runs, Resurrect raises a skeleton
    /// friend whose stats grow with it, capped at 7.
    /// </summary>
    protected float resurrectPoint;

    /// <summary>
    /// Die sets this for every type except DOOM_DRAGON.
    /// </summary>
    public bool looseStar;

    protected TimeSpan bornTime ;
    /// <summary>
    /// Measured on the game clock from GamePlace.GetTime, unlike the DateTime.Now stamps used for
    /// frame time.
    /// </summary>
    protected TimeSpan Age { get { return GamePlace.GetTime() - bornTime; } }

    /// <summary>
    /// Type codes, used as the key for prefab lookup, abilities and the history's enemies table.
    /// </summary>
    public const int GOBLIN = 0;
    public const int ORC = 1;
    public const int MERCENARY = 2;
    public const int ELITE_MERCENARY = 3;
    public const int GIANT_WASP_SPIDER = 4;
    public const int LITTLE_WASP_SPIDER = 5;

    public const int BLOOD_SHAMAN = 6;

    public const int EXECUTIONER = 7;

    public const int BAT = 8;

    public const int ARCHER = 9;

    public const int RAT = 10;

    public const int SHADOW_MONK = 11;

    public const int EFREETI = 12;

    public const int SKELETON = 13;
    public const int SKELETON_KNIGHT = 14;

    public const int SANDWORM = 15;
    public const int FIRE_SPIDER = 16;

    public const int JACK = 17;
    public const int JIM = 18;
    public const int JOHN = 19;
    public const int CAPTAIN_BILL = 20;

    public const int BOMBER_MAN = 21;
    public const int FAUN = 22;
    public const int DARK_ELF = 23;
    public const int DRUID = 24;
    public const int SHADOW_LION = 25;
    public const int WHITE_BAT = 26;

    public const int VIKING_WARIOR = 27;
    public const int SOUL_SHAMAN = 28;
    public const int VIKING_GUARDIAN = 29;

    public const int ICE_SPIDER = 30;
    public const int BLACK_WIDOW = 31;
    public const int WHITE_WALKER = 32;
    public const int DEMENTOR = 33;

    public const int DOOM_DRAGON = 34;
    public const int BALROG = 35;

    public const int WOLF = 36;

    public const int GOLEM_PERSON = 37;

    public const int CHICKEN = 38;

    /// <summary>
    /// Negative codes mark eggs, a spell, a scarecrow and an enemy fireball; getGameObject maps
    /// them like the positive ones.
    /// </summary>
    public const int WASP_SPIDER_EGG = -1;
    public const int ICE_SPIDER_EGG = -2;
    public const int ICE_MAGIC = -3;
    public const int SCARECROW = -4;

    public const int FIREBALL_ENEMY = -5;

    /// <summary>
    /// One of the type codes above. StartNewPerson sets it, and Atacked, Die and Resurrect compare
    /// against it.
    /// </summary>
    public int Type;

    /// <summary>
    /// Taken from GamePlace.personNum right after that counter is incremented, so with the counter
    /// at 0 the first spawn gets 1. FindFriendInRange matches opponents by this value.
    /// </summary>
    public int ID;

    /// <summary>
    /// Wall-clock stamp of the last Update; the difference to now is the number of seconds passed
    /// to TimeLast.
    /// </summary>
    protected DateTime lastUpdate;

    /// <summary>
    /// Looks up a template object in the scene by name with GameObject.Find and returns a copy made
    /// by GamePlace.NewPrefabInstance. Codes with no case, WOLF for one, return null, so
    /// StartNewPerson must be given an instanceObject for them.
    /// </summary>
    public static GameObject getGameObject(int type)
    {
		switch(type)
		{
            case GOLEM_PERSON:
                return GamePlace.NewPrefabInstance(GameObject.Find("StoneGuardian"));
			case GOBLIN:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Goblin"));
			case ORC:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Ogre"));
			case MERCENARY:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Mercenary"));
			case ELITE_MERCENARY:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Elite"));

            case EXECUTIONER:
                return GamePlace.NewPrefabInstance(GameObject.Find("Executioner"));

			case BLOOD_SHAMAN:
				return GamePlace.NewPrefabInstance (GameObject.Find ("BloodShaman"));

			case GIANT_WASP_SPIDER:
				return GamePlace.NewPrefabInstance (GameObject.Find ("GiantWaspSpider"));
			case LITTLE_WASP_SPIDER:
				return GamePlace.NewPrefabInstance (GameObject.Find ("WaspSpider"));
			case WASP_SPIDER_EGG:
				return GamePlace.NewPrefabInstance (GameObject.Find ("WaspSpiderEggs"));
            case BAT:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Bat"));
			case RAT:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Rat"));
			case SHADOW_MONK:
				return GamePlace.NewPrefabInstance (GameObject.Find ("ShadowMonk"));
			case ARCHER:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Archer"));

			case SKELETON:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Skeleton"));
			case SKELETON_KNIGHT:
				return GamePlace.NewPrefabInstance (GameObject.Find ("SkeletonKnight"));

			case EFREETI:
				return GamePlace.NewPrefabInstance (GameObject.Find ("Efreeti"));

			case SANDWORM:
				return GamePlace.NewPrefabInstance (GameObject.Find ("SandWorm"));

            case CAPTAIN_BILL:
                return GamePlace.NewPrefabInstance(GameObject.Find("Captain"));
            case JACK:
                return GamePlace.NewPrefabInstance(GameObject.Find("Jack"));
            case JIM:
                return GamePlace.NewPrefabInstance(GameObject.Find("Jim"));
            case JOHN:
                return GamePlace.NewPrefabInstance(GameObject.Find("John"));

            case CHICKEN:
                return GamePlace.NewPrefabInstance(GameObject.Find("Chick"));

            case FAUN:
                return GamePlace.NewPrefabInstance(GameObject.Find("Faun"));
            case BOMBER_MAN:
                return GamePlace.NewPrefabInstance(GameObject.Find("Bomber"));
            case DARK_ELF:
                return GamePlace.NewPrefabInstance(GameObject.Find("DarkElf"));
            case DRUID:
                return GamePlace.NewPrefabInstance(GameObject.Find("Druid"));
            case SHADOW_LION:
                return GamePlace.NewPrefabInstance(GameObject.Find("ShadowLion"));

            case ICE_MAGIC:
                return GamePlace.NewPrefabInstance(GameObject.Find("IceMagic"));

            case DOOM_DRAGON:
                return GamePlace.NewPrefabInstance(GameObject.Find("DragonBoss"));

            case WHITE_BAT:
                return GamePlace.NewPrefabInstance(GameObject.Find("WhiteBat"));
            case VIKING_WARIOR:
                return GamePlace.NewPrefabInstance(GameObject.Find("Viking"));
            case VIKING_GUARDIAN:
                return GamePlace.NewPrefabInstance(GameObject.Find("VikingGuardian"));
            case SOUL_SHAMAN:
                return GamePlace.NewPrefabInstance(GameObject.Find("SoulShaman"));
            case DEMENTOR:
                return GamePlace.NewPrefabInstance(GameObject.Find("Dementor"));
            case SCARECROW:
                return GamePlace.NewPrefabInstance(GameObject.Find("ScareCrow"));
            case WHITE_WALKER:
                return GamePlace.NewPrefabInstance(GameObject.Find("WhiteWalker"));
            case BLACK_WIDOW:
                return GamePlace.NewPrefabInstance(GameObject.Find("BlackWidow"));
            case ICE_SPIDER:
                return GamePlace.NewPrefabInstance(GameObject.Find("IceSpider"));
            case ICE_SPIDER_EGG:
                return GamePlace.NewPrefabInstance(GameObject.Find("IceSpiderEggs"));

            case FIREBALL_ENEMY:
                return GamePlace.NewPrefabInstance(GameObject.Find("FireBallEnemy"));
        }
		return null;
    }

    public static void StartNewPerson(int type, bool enemy, float pos, PersonAbility personAbility, GameObject instanceObject, bool star)
    {
        // Marks the type as met in the current game's history. Any exception here is dropped so
        // the spawn goes on.
        try
        {
            _Save.saveData.CurrentGameHistory.enemies[type] = true;
        }
        catch (Exception)
        {
        }

        if (instanceObject == null)
        {
            instanceObject = getGameObject(type);
        }
        Person person = instanceObject.GetComponent<Person>();
        // PersonAbility is a reference type, since it is compared with null. A passed ability is
        // therefore shared, and the scaling below also changes the caller's object.
        if (personAbility != null)
        {
            person.ability = personAbility;
        }
        else
        {
            person.ability = PersonAbility.GetPersonAbility(type);
        }

        // Negative values are made positive before scaling: maxHP -40 with instanceHP -40 becomes
        // 40 and 40.
        if (person.ability.maxHP < 0)
        {
            person.ability.maxHP *= -1;
            person.ability.instanceHP *= -1;
        }
        if (person.ability.strength < 0)
        {
            person.ability.strength *= -1;
        }

        // Only enemies outside the tutorial get the 1.1 boost when the veteran flag is set. Every
        // other spawn, friends included, gets 0.9. Example: strength 50 becomes 55 or 45.
        bool veteranEnemy = _Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_VETERAN] && enemy && GamePlace.Mode != GameMode.TUTORIAL;
        person.ability.strength *= (veteranEnemy ? 1.1f : 0.9f);
        person.ability.maxHP *= (veteranEnemy ? 1.1f : 0.9f);
        person.ability.instanceHP *= (veteranEnemy ? 1.1f : 0.9f);

        // The stage number passed is the zero-based currentStage plus one. The same factor scales
        // HP, strength and gold.
        float stageMultiplier = PersonAbility.GetEnemyStageMultyplier(type, _Save.saveData.CurrentStages.currentStage+1);

        person.ability.maxHP *= stageMultiplier;
        person.ability.instanceHP *= stageMultiplier;
        person.ability.strength *= stageMultiplier;
        // Gold is truncated back to an int: 7 gold with a factor of 1.5 becomes 10.
        person.ability.gold = (int)(person.ability.gold * stageMultiplier);


        // The rest of the method and the State setter use animator without a null check, so the
        // template needs an Animator in its hierarchy.
        person.lifeBar = person.GetComponentInChildren<LifeBar>();
        person.animator = person.GetComponentInChildren<Animator>();
        person.Type = type;
        GamePlace.personNum++;
        try
        {
            // A template without a life bar throws here, and the exception is dropped.
            person.lifeBar.GetComponent<LifeBar>().Visibility = true;
        }
        catch (Exception)
        { }
        person.ID = GamePlace.personNum;
        // Pixel positions from callers are stored in length units, which Position and the range
        // checks use.
        person.position = GamePlace.PixelToLength(pos);
        // Setting Enemy also reparents the object, which puts it into the list that the range
        // searches scan.
        person.Enemy = enemy;
        person.animator.SetBool("enemy", enemy);
        person.walk = false;
        // Clears any mirrored scale from the template; the State setter below then sets the real
        // facing.
        person.transform.localScale = new Vector3(1f, 1, 1);
        person.resurrectPoint = 0;
        // Wolves sit at a fixed depth of -3. Others get a random depth between 0 and -1, moved
        // further back by 1 minus the length of a seventh of noseHeight.
        float posZ = type == WOLF ? -3 : UnityEngine.Random.Range(0, -1f) - (1 - GamePlace.PixelToLength(person.ability.noseHeight / 7));
        person.transform.localPosition = new Vector3(GamePlace.PixelToLength(pos), 0, posZ);
        // Each spawn draws its own speed once, so persons of one type walk at different paces.
        person.ability.instanceSpeed = UnityEngine.Random.Range(person.ability.minSpeed, person.ability.maxSpeed);
        // Goes through the actualHP setter so the life bar is drawn full; instanceHP already holds
        // the scaled maximum.
        person.actualHP = person.ability.maxHP;
        person.oponent = null;
        person.stopped = 0;
        person.wizardIsOponent = false;
        // Stamped here so the first Update measures time from the spawn.
        person.lastUpdate = DateTime.Now;

        // Must come after Enemy and Position are set. The setter uses enemy to set Direction,
        // which places the transform from position and ability.width.
        person.State = INSTANTINATED;

        person.bornTime = GamePlace.GetTime();

        // Champions also get a star from PixelStars.
        if (star)
            PixelStars.StartNewStar(person);

        // Called last so that overrides see a finished person.
        person.StartSettings();
    }

    public static void StartNewPerson(int type, bool enemy, float pos, PersonAbility personAbility = null)
    {
        StartNewPerson(type, enemy, pos, personAbility, null, false);
    }

    /// <summary>
    /// The overloads below spawn an enemy at pixel 365 unless a position is given; the champion and
    /// WidthStar variants also add a star.
    /// </summary>
    public static void StartNewPerson(int type, float position)
    {
        StartNewPerson(type, true, position, null);
    }
    public static void StartNewPerson(int type)
    {
        StartNewPerson(type, true, 365, null);
    }

    public static void StartNewChampion(int type)
    {
        StartNewPerson(type, true, 365, null, null, true);
    }
    public static void StartNewChampion(int type, float position)
    {
        StartNewPerson(type, true, position, null, null, true);
    }
    public static void StartNewChampion(int type, float position, PersonAbility pa)
    {
        StartNewPerson(type, true, position, pa, null, true);
    }

    public static void StartNewPersonWidthStar(int type, PersonAbility personAbility)
    {
        StartNewPerson(type, true, 365, personAbility, null, true);
    }
    public static void StartNewPerson(int type, PersonAbility personAbility)
    {
        StartNewPerson(type, true, 365, personAbility);
    }

    /// <summary>
    /// Empty hook called at the end of StartNewPerson.
    /// </summary>
    protected virtual void StartSettings()
    { 
        
    }

    /// <summary>
    /// Moves the person to LIVE, the state TimeLast requires before a walker moves.
    /// </summary>
    public void Born()
    {
        State = LIVE;
    }

    /// <summary>
    /// Current state, read through State, which also keeps the animator's "life" integer in step.
    /// </summary>
    protected int state;
	public const int PREFAB = 0;
	public const int INSTANTINATED = 1;
	public const int LIVE = 2;
    public const int ATACK = 3;
	public const int DEATH = 4;
	// Other names the subclasses give LIVE and ATACK; their own states are 5-7, Wolf's RUN among them.
	public const int WALK = LIVE;
	public const int ATACKING = ATACK;
	public const int GUARDING = LIVE;
	// A state that no code sets.
	public const int WIN = 9;

	// Damage types of Atacked: 1 mechanic, 2 fire, 3 water, 4 poison, any other unshielded.
	public const int NORMALATACK = 1;
	public const int FIRE = 2;
	public const int POISON = 4;
	public const int MAGICATACK = 5;
	public const int FROM_STRING = 6;

	// Shield types: the damage type whose one hit the shield absorbs.
	public const int BASICSHIELD = 1;
	public const int MAGICSHIELD = 2;

	// Person types that no spawn of this game makes.
	public const int WINDGIANT = 100;
	public const int WIZARD = 101;
	public const int SHIELD = 102;
	public const int THIEFFING = 103;
	public const int THIEFPUNK = 104;
	/// <summary>
	/// Once DEATH is stored, later values change neither state nor the animator. The INSTANTINATED
	/// facing and StateChanged still run on every set, even when the value is unchanged.
	/// </summary>
	public virtual int State
	{
		get{ return state;}
		set{ 
            if(state != DEATH){
			    state = value;
			    animator.SetInteger("life", state);
            }
            if (value == INSTANTINATED)
            {
                Direction = enemy;
            }
            StateChanged();
		}
    }

    /// <summary>
    /// Hook run after every State assignment, so subclasses can react to the new state.
    /// </summary>
    public virtual void StateChanged()
    { 
    }

    protected bool enemy;
    /// <summary>
    /// Move runs only while this is true and the state is LIVE. ChangeState sets it to the value of
    /// enemy, so friends stand still afterwards.
    /// </summary>
    protected bool walk;

    /// <summary>
    /// The parent decides the side: FindEnemyInRange scans GamePlace.enemies and FindFriendInRange
    /// scans GamePlace.friends.
    /// </summary>
    public bool Enemy
    {
        get
        {
            return enemy;
        }
        set
        {
            enemy= value;
            if (enemy)
            {
                transform.parent = GamePlace.enemies.transform;
            }
            else
            {
                transform.parent = GamePlace.friends.transform;
            }
        }
    }

    /// <summary>
    /// 0 means no shield. Any other value is the damage type whose next hit the shield absorbs, and
    /// Update shows orbiting orbs while it is nonzero.
    /// </summary>
    public int shieldType;
    /// <summary>
    /// Orb objects built by Update. The array is set back to null when the shield goes down, so a
    /// new shield builds fresh orbs.
    /// </summary>
    GameObject[] shields = null;

    protected float test;

    /// <summary>
    /// A counter, not a flag: each StopPerson needs its own StartPerson. Any nonzero value freezes
    /// the animator and skips TimeLast.
    /// </summary>
    public void StopPerson()
    {
        stopped++;
    }
    public void StartPerson()
    {
        stopped--;
    }

    /// <summary>
    /// The person being fought, set by ChangeState through its side-specific helpers.
    /// </summary>
    protected Person oponent;
    public Person Oponent
    {
        get { return oponent; }
    }
    /// <summary>
    /// Set by EnemyChangeState when no person is targeted and the wizard is in range; AtackOponent
    /// then hits the wizard.
    /// </summary>
    protected bool wizardIsOponent;
    protected int stopped;
    
    public PersonAbility ability;

    /// <summary>
    /// Lower-x edge of the body in length units; the body spans from position to position plus
    /// ability.width.
    /// </summary>
    private float position;
    public float Position
    {
        get { return position; }
        set
        {
            position = value;
            // The transform sits on the face edge, at position when Direction is true and at the
            // far edge otherwise, so the pivot stays at FacePosition whichever way the person
            // looks.
            transform.localPosition = new Vector3(Direction ? position : (position + GamePlace.PixelToLength(ability.width)),
                                                  transform.localPosition.y,
                                                  transform.localPosition.z);
        }
    }
    /// <summary>
    /// The edge that leads when walking. With Direction true the person moves toward lower
    /// positions (see Move), so the face is the lower edge.
    /// </summary>
    public float FacePosition
    {
        get { return Direction ? position : (position + GamePlace.PixelToLength(ability.width)); }
    }
    public float BackPosition
    {
        get { return Direction ? (position + GamePlace.PixelToLength(ability.width)) : position; }
    }

    /// <summary>
    /// Zero when p lies strictly between face and back, otherwise the gap to the nearer edge.
    /// Example: position 1 and a width of 0.2 in length units with p 1.5 gives min(0.5, 0.3) = 0.3.
    /// </summary>
    public float Distance( float p)
    {
        if ((p < FacePosition && p > BackPosition)||(p >FacePosition && p < BackPosition))
            return 0;
        return Mathf.Min(Mathf.Abs(p - FacePosition), Mathf.Abs(p - BackPosition));
    }

    /// <summary>
    /// True when the x scale is positive. The setter mirrors the scale and moves the transform to
    /// the new face edge, so position and ability must already be set.
    /// </summary>
    public virtual bool Direction
    {
        get{ return transform.localScale.x > 0;}
        set
        {
            transform.localScale = new Vector3(value?1:-1,1,1);
            transform.localPosition = new Vector3(value ? position : (position + GamePlace.PixelToLength(ability.width)),
                                                  transform.localPosition.y,
                                                  transform.localPosition.z);
        }
    }

    /// <summary>
    /// HP is stored in ability.instanceHP. While the wizard's HP is at or below 0, enemies accept
    /// only rises; friends always take the value. Values above maxHP are cut, so maxHP 50 and value
    /// 70 give 50. Die runs when HP reaches 0 or below and the state is not yet DEATH.
    /// </summary>
    public float actualHP
    {
        get { return ability.instanceHP; }
        set
        {

            if (Wizard.ActualHP > 0 || (!enemy || value > ability.instanceHP))
            {
                ability.instanceHP = (value > ability.maxHP) ? (ability.maxHP) : value;

                if (lifeBar != null)
                    lifeBar.setLifebar(ability.maxHP, ability.instanceHP);

                if (ability.instanceHP <= 0 && State != Person.DEATH)
                    Die();
            }
        }
    }

    public virtual float Atacked(int type, float value)
    {
        return Atacked(type, value, null);
    }

    /// <summary>
    /// Returns the HP actually lost. The result is 0 when a shield blocks the hit or the person is
    /// already at 0 or below.
    /// </summary>
    public virtual float Atacked(int type, float value, Person atacker)
    {
        float previousHP = actualHP;
        if (actualHP > 0)
        {
            // Damage to friends is divided by Wizard.Stamina, so a stamina of 2 halves a hit.
            float counterStamina = enemy ? 1 : 1 / Wizard.Stamina;
            switch (type)
            {
                // In cases 1 to 4, a shield of the same type takes the whole hit and is removed. A
                // shield of another type blocks the hit and stays. Armor of 0.25 turns 20 damage
                // into 15.
                case 1:
                    if (shieldType == 1)
                        shieldType = 0;
                    else if (shieldType == 0)
                        actualHP -= value * counterStamina * (1 - ability.armor);
                    break;
                case 2:
                    if (shieldType == 2)
                        shieldType = 0;
                    else if (shieldType == 0)
                    {
                        actualHP -= value * counterStamina * (1 - ability.fireImmunity);
                        // Eggs killed by fire raise ACHI_RIPLEY.
                        if ((Type == ICE_SPIDER_EGG || Type == WASP_SPIDER_EGG) && actualHP <= 0)
                            _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_RIPLEY, 1);
                    }
                    break;
                case 3:
                    if (shieldType == 3)
                        shieldType = 0;
                    else if (shieldType == 0)
                        actualHP -= value * counterStamina * (1 - ability.waterImmunity);
                    break;
                case 4:
                    if (shieldType == 4)
                        shieldType = 0;
                    else if (shieldType == 0)
                    {
                        actualHP -= value * counterStamina * (1 - ability.poisonImmunity);
                        // Any poison kill raises ACHI_GOOD_BORGIA.
                        if (actualHP <= 0)
                            _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_GOOD_BORGIA, 1);
                    }
                    break;
                // Other types, such as 0 and 5, ignore resistances, but any shield still blocks
                // them and stays.
                default:
                    if (shieldType == 0)
                        actualHP -= value * counterStamina;
                    break;
            }

            // Killing blows from an attacker carrying Hypnosis count toward the achievement
            // ACHI_PUPPPET_MASTER.
            if (atacker != null && atacker.GetComponentInChildren<Hypnosis>() != null && actualHP <= 0)
            {
                _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_PUPPPET_MASTER, 1);
            }
        }

        // Runs even when no damage was dealt. Once shieldType is 0, each orb gets its "out"
        // trigger, subclasses are told through ShieldDown, and the array is dropped.
        if (shieldType == 0&&shields!=null)
        {
            for(int i=0;i<shields.Length;i++)
            {
                shields[i].GetComponent<Animator>().SetTrigger("out");
            }
			ShieldDown ();
			shields=null;
        }

        return previousHP - actualHP;
    }

    public virtual void ShieldDown()
    { 
    }

    /// <summary>
    /// Deals one round of damage. The main hit is strength divided by atackInSeconds, so 30 over
    /// 1.5 gives 20, and a second hit uses the special damage type. Against a person, friends scale
    /// both hits by Wizard.Stamina. Poison is instead applied through Poison.PoisonEnemy or
    /// PoisonWizard, using the special strength without dividing it by atackInSeconds.
    /// </summary>
    public virtual float AtackOponent()
    {
        float damage = 0;
        // Type 0 when there is no special damage, which sends the main hit to Atacked's default
        // branch; otherwise type 1, which armor reduces.
        int damageType = ability.specialDamageType == 0 ? 0 : 1;
        if (oponent != null)
        {
            float staminaScale = enemy ? 1 : Wizard.Stamina;
            // Passing this lets Atacked credit attackers that carry Hypnosis.
            damage += oponent.Atacked(damageType, staminaScale * ability.strength / ability.atackInSeconds, this);
            if (ability.specialDamageType != POISON)
                damage += oponent.Atacked(ability.specialDamageType, staminaScale * ability.specialDamageStrength / ability.atackInSeconds, this);
            else
                Poison.PoisonEnemy(oponent, staminaScale * ability.specialDamageStrength, 18, false);
        }
        else if (wizardIsOponent)
        {
            Wizard.Atacked(damageType, ability.strength / ability.atackInSeconds, this);
            if (ability.specialDamageType != POISON)
                damage += Wizard.Atacked(ability.specialDamageType, ability.specialDamageStrength / ability.atackInSeconds, this);
            else
                Poison.PoisonWizard(ability.specialDamageStrength, 18, false);
        }
        return damage;
    }

    /// <summary>
    /// Starts true, so the first Update with the game running takes the resume branch and plays the
    /// particle systems.
    /// </summary>
    bool lastPauseState = true;
    void Update()
    {
		if(State != PREFAB){

			// Wall-clock time, stamped every frame even during pause, so the paused span is not
			// added on resume.
			double elapsedSeconds = (DateTime.Now - lastUpdate).TotalSeconds;
			lastUpdate = DateTime.Now;
	
			// The main animator also stops for a stopped person; the other animators below follow
			// only the pause.
			animator.speed = (GamePlace.Pause || stopped != 0) ? 0 : 1;
	
			if(lastPauseState != GamePlace.Pause){
				OnPause(GamePlace.Pause);

                Animator[] animators = this.gameObject.GetComponentsInChildren<Animator>();
                // Starts at 1 to skip the first animator in the hierarchy, the same one
                // GetComponentInChildren returned for animator.
                for (int i = 1; i < animators.Length; i++)
                    animators[i].speed = GamePlace.Pause ? 0 : 1;

                ParticleSystem[] ps = this.gameObject.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < ps.Length; i++)
                {
                    if (GamePlace.Pause)
                    {
                        ps[i].Pause();
                    }
                    else
                    {
                        ps[i].Play();
                        // Dead persons have their particles stopped instead of resumed.
                        if (State == DEATH)
                        {
                            ps[i].Stop();
                        }
                    }
                }

                lastPauseState = GamePlace.Pause;
            }

            if (shieldType != 0)
            {
                if (this.shields == null)
                    this.shields = new GameObject[3];
                // Three orbs are cloned from the scene's "ShieldFire" object once per shield.
                // Types 1, 3 and 4 swap in their own sprite, while type 2 keeps the template's.
                if (this.shields[0] == null)
                {
                    for (int k = 0; k < shields.Length; k++)
                    {
                        GameObject orb = GameObject.Instantiate(GameObject.Find("ShieldFire"));
                        orb.transform.parent = this.transform;
                        orb.GetComponent<SpriteRenderer>().enabled = true;

                        switch(shieldType)
                        {
                            case 1: orb.GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("shield_mechanic", typeof(Sprite)).asset as Sprite; break;
                            case 3: orb.GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("shield_water", typeof(Sprite)).asset as Sprite; break;
                            case 4: orb.GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("shield_poison", typeof(Sprite)).asset as Sprite; break;
                        }

                        orb.GetComponent<Animator>().enabled = true;

                        orb.GetComponent<Animator>().SetTrigger("in");
                        shields[k] = orb;
                    }
                }
                for (int k = 0; k < shields.Length; k++)
                {
                    float nosH = GamePlace.PixelToLength(ability.noseHeight);

                    float minR = 0.05f;
                    float maxR = 0.15f;

                    // Orbs circle 2π/3 apart at 5 radians per game second. x is 0.05 + 0.15·sin,
                    // ranging from -0.1 to 0.2, and z puts an orb behind (-0.1) for the middle
                    // half of each turn. Example: orb 1 at time 0 has an angle of 2.09, x of about
                    // 0.18 and a turn fraction of 0.33, so it sits behind.
                    float ang = (float)GamePlace.GetTime().TotalSeconds * 5 + (Mathf.PI * 2 * (k / (float)shields.Length));
                    float size = Mathf.Sin(ang);

                    float angInRange = (ang % (Mathf.PI * 2)) / (Mathf.PI * 2);
                    float front = (angInRange > 0.25f && angInRange < 0.75f) ? -0.1f : 0.1f;
                    Vector3 pos = new Vector3(minR + (size * maxR), nosH, front);

                    shields[k].transform.localPosition = pos;
                }
            }
			
            // Time is spent only while the game runs and the person is not stopped. The stamp
            // above has already moved on, so held time is dropped.
            if (!GamePlace.Pause && stopped == 0)
            {
                TimeLast(elapsedSeconds);
            }
		}
    }

    virtual protected void OnPause(bool pause)
    {
    }

    /// <summary>
    /// The base version only walks; subclasses extend it.
    /// </summary>
    virtual protected void TimeLast(double seconds)
    {
        if (walk && state == LIVE)
        {
            this.Move(seconds);
        }
    }

    virtual protected void Move(double seconds)
    {
        // A nonzero floating value gives full speed, while ground walkers are scaled by
        // Mud.slower.
        float floatingScale = ability.floating != 0 ? 1 : Mud.slower;
        // instanceSpeed is in pixels per second, and Direction true moves toward lower positions.
        Position -= (float)(seconds * GamePlace.PixelToLength(ability.instanceSpeed*floatingScale)) * (Direction ? 1 : -1);

        // Anyone leaving the -1 to 4 window is removed through Destroy, which may resurrect it.
        // Otherwise, while the wizard lives, a walker not in tutorialRun is held at the point
        // range minus 2 pixels past the wizard.
        if (Position < -1 || Position > 4)
        {
            Destroy();
        }
        else
        if (ability.tutorialRun == false && Wizard.ActualHP > 0 && Position < GamePlace.PixelToLength(Wizard.PositionInPixel - 2 + ability.range))
        {
            //insert face position
            Position = GamePlace.PixelToLength(Wizard.PositionInPixel - 2 + ability.range);
        }
    }


    /// <summary>
    /// After choosing a target for its side, it sets facing, the animator's enemy flag and walk
    /// from the enemy flag. Enemies with tutorialRun keep their current state.
    /// </summary>
    public virtual void ChangeState()
    {
        if (enemy)
        {
            if (!ability.tutorialRun)
                EnemyChangeState();
        }
        else 
        {
            FriendChangeState();
        }
        Direction = enemy;
        animator.SetBool("enemy", enemy);
        walk = enemy;
    }

    virtual public void EnemyChangeState()
    {
		// Only a friend already fighting this person counts.
		Person oppon = FindFriendInRange(false, true);
        if (oppon!=null && oppon.State != Person.DEATH)
        {
		    oponent = oppon;
		}
		else
		{
			oponent = null;
		}
		if(oponent == null)
        {
		    wizardIsOponent = IsWisardInRange(false);
		}
        // Attacks only in front of 3.35 in length units; farther back it stays LIVE even with a
        // target.
        State = ((wizardIsOponent || oponent!=null) && Position < 3.35f) ? Person.ATACK : Person.LIVE;
    }

    virtual public void FriendChangeState()
    {
		Person candidate = FindEnemyInRange(false);
	    
		// Targets only enemies that are LIVE or ATACK, not ones still INSTANTINATED or dead.
		if (candidate != null && (candidate.State == ATACK || candidate.State == Person.LIVE))
			oponent = candidate;
		else
			oponent = null;
        
        State = (oponent!=null) ? Person.ATACK : Person.LIVE;
    }

    /// <summary>
    /// Resurrect runs first, while this person's fields can still be read; GameObject.Destroy then
    /// removes the object.
    /// </summary>
    public virtual void Destroy()
    {
        if (resurrectPoint > 0)
        {
            Resurrect();
        }
        GameObject.Destroy(this.gameObject);
    }
    public void setFloating( int f)
    {
        ability.floating = f;
    }

    /// <summary>
    /// Skips Die, so there is no gold, star flag or achievement. A positive resurrectPoint still
    /// raises a skeleton.
    /// </summary>
    public virtual void FastDie()
    {
        Destroy();
    }
    protected virtual void Die()
    {
        if(lifeBar != null)
            lifeBar.GetComponent<LifeBar>().Visibility = false;

        // From here on, the State setter keeps DEATH.
        State = Person.DEATH;

        int gold = ability.gold;
        // Coins drop only outside the tutorial and while the wizard lives.
        if (gold > 0 && GamePlace.Mode != GameMode.TUTORIAL && Wizard.ActualHP > 0)
        {
            GameObject coins = GamePlace.NewPrefabInstance(GameObject.Find("Coins"));
            coins.transform.parent = GamePlace.effects.transform;

            // A person with no life bar drops the coins from its own place.
            Transform bar = lifeBar != null ? lifeBar.transform : transform;
            // The coins are shifted 1.6 left and 1 forward, with y capped at 3.9.
            Vector3 pos = new Vector3(bar.position.x - 1.6f, Mathf.Min(3.9f, bar.position.y), bar.position.z - 1);
            coins.transform.position = pos;
            coins.transform.localScale = new Vector3(1, 1, 1);
            // More gold shows more coins. Under 10 hides 3, 10 to 24 hides 2, 25 to 99 hides 1,
            // and 100 or more hides none. For example, 30 gold hides one, and the template needs
            // at least three sprites.
            int hiddenCoins = gold >= 10 ? (gold >= 25 ? (gold >= 100 ? 0 : 1) : 2) : 3;
            SpriteRenderer[] srs = coins.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < hiddenCoins; i++)
            {
                srs[i].enabled = false;
            }
            coins.GetComponent<Animator>().SetBool("started", true);
            Wizard.AddGold(gold,Type);
        }

        if (Type != DOOM_DRAGON)
            looseStar = true;

        if (Type == GOBLIN || Type == ORC)
            _Save.saveData.CurrentGameHistory.IncreaseAchivementValue( GameHistory.ACHI_BEAT_GIMLI , 1 );

        // Tells the tutorial which ID died.
        Stage.Tutorial(TutorialEvent.ENEMY_KILLED, ID);

        if (Type == GOLEM_PERSON)
            GemTable.showSpellIcon(GemTable.GetSpellType());
    }

    private void Resurrect()
    {
        // Caps the factor at 7.
        resurrectPoint = Mathf.Min(resurrectPoint, 7);


        // Armor above 0.1 brings back a SKELETON_KNIGHT, otherwise a SKELETON, and the armor
        // carries over.
        PersonAbility pa = PersonAbility.GetPersonAbility(ability.armor > 0.1f ? SKELETON_KNIGHT : SKELETON);

        // HP and strength grow with the factor and with the dead person's scaled strength, but the
        // wizard caps them. A factor of 7 and strength 30 give maxHP min(42, half the wizard's HP)
        // and strength min(14, Wizard.Strength).
        pa.maxHP = Mathf.Min(resurrectPoint * (ability.strength) / 5, Wizard.ActualHP / 2f);
        pa.instanceHP = pa.maxHP;
        pa.strength = Mathf.Min(resurrectPoint * (ability.strength) / 15, Wizard.Strength);
        pa.gold = 0;
        pa.armor = ability.armor;


        // Spawned as a friend at the same place. StartNewPerson then scales these values again, by
        // 0.9 and by the stage factor.
        StartNewPerson(ability.armor > 0.1f ? SKELETON_KNIGHT : SKELETON, false, GamePlace.LengthToPixel(position), pa);
        _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_ITS_ALIVE, 1);
    }

    /// <summary>
    /// Returns the first match in hierarchy order, not the nearest. A match has its face within
    /// range ahead of this face and its back beyond this face, toward higher positions, and is
    /// visible and alive. Long range uses longRange, plus 5 pixels for friends, and extends the
    /// other's back edge by range.
    /// </summary>
    protected virtual Person FindEnemyInRange(bool longRange)
    {
        float pixelRange = longRange ? ability.longRange + (enemy?0:5) : ability.range;

        Person[] ens = GamePlace.enemies.transform.GetComponentsInChildren<Person>();
        foreach (Person other in ens)
        {
            float otherBack = longRange ? other.BackPosition - GamePlace.PixelToLength(ability.range) : other.BackPosition;

            if (other.FacePosition < FacePosition + GamePlace.PixelToLength(pixelRange) &&
                otherBack > this.FacePosition &&
                !other.ability.invisible &&
                other.actualHP > 0)
            {
                return other;
            }
        }

        return null;
    }

    /// <summary>
    /// The same test as FindEnemyInRange, applied to one given person.
    /// </summary>
    protected bool IsPersonInRange(Person p, bool longRange)
    {
        float otherBack = longRange ? p.BackPosition - GamePlace.PixelToLength(ability.range) : p.BackPosition;
        float pixelRange = longRange ? ability.longRange + (enemy ? 0 : 5) : ability.range;

        return p.FacePosition < FacePosition + GamePlace.PixelToLength(pixelRange) &&
                otherBack > this.FacePosition &&
                !p.ability.invisible &&
                p.actualHP > 0;
    }

    /// <summary>
    /// Mirror of FindEnemyInRange toward lower positions, scanning friends. With JustOpponentOfMe,
    /// only a friend whose oponent has this ID counts.
    /// </summary>
    protected virtual Person FindFriendInRange(bool longRange, bool JustOpponentOfMe)
    {
        float pixelRange = longRange ? ability.longRange : ability.range;
        Person[] friends = GamePlace.friends.transform.GetComponentsInChildren<Person>();
        foreach (Person other in friends)
        {
            float otherBack = longRange ? other.BackPosition + GamePlace.PixelToLength(ability.range) : other.BackPosition;

            if (other.FacePosition > FacePosition - GamePlace.PixelToLength(pixelRange) &&
                otherBack < FacePosition &&
                !other.ability.invisible && other.actualHP > 0)
            {
                if (!JustOpponentOfMe || (other.oponent != null && other.oponent.ID == ID))
                {
                    return other;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// True when the wizard lives and stands less than range behind Position; only that lower bound
    /// is checked.
    /// </summary>
    protected virtual bool IsWisardInRange(bool longRange)
    {
        float pixelRange = longRange ? ability.longRange : ability.range;
        return GamePlace.PixelToLength(Wizard.PositionInPixel) > Position - GamePlace.PixelToLength(pixelRange) && Wizard.ActualHP > 0;
    }
}

public enum PersonState
{
    TRANSFORMED = 12
}

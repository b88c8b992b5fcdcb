/*
 * Describes one kind of combatant: hit points, strength, speed range, attack timing, reach, body
 * size, gold, immunity values, special damage, capability flags, and the name, picture and text
 * lines shown in enemy dialogs. GetPersonAbility turns a Person type number into an instance in
 * two passes. A stats switch builds the object, mostly through the four-value constructor followed
 * by field overrides, and a second switch fills the menu texts; the type number is stored last.
 * Fields a case leaves alone keep their initializer values. GetEnemyStageMultyplier is a separate
 * lookup giving a per-stage factor for a handful of types.
 */
using UnityEngine;
/// <summary>
/// Plain class, not a MonoBehaviour, so instances are made with new and every field is public and
/// can be changed by callers.
/// </summary>
public class PersonAbility {
	 
	/// <summary>
	/// Written only by GetPersonAbility, after both switches; objects from the constructors hold 0
	/// until then.
	/// </summary>
	public int personType;
	
	public int gold = 0;
	
	public float magic = 0;
	/// <summary>
	/// Among the cases here, floating is set for BAT and WHITE_BAT (25), EFREETI (15), and
	/// ICE_MAGIC, DEMENTOR and FIREBALL_ENEMY (10).
	/// </summary>
	public float floating = 0;
	/// <summary>
	/// armor and the three immunities receive values from 0 to 1 in GetPersonAbility, with 1.0 the
	/// highest, which SANDWORM gets for all four.
	/// </summary>
	public float armor = 0;
	public float fireImmunity = 0;
	public float waterImmunity = 0;
	public float poisonImmunity = 0;
	/// <summary>
	/// Pairs with specialDamageType: GIANT_WASP_SPIDER (10) and RAT (20) set both, each with type
	/// Person.POISON.
	/// </summary>
	public float specialDamageStrength = 0;
	/// <summary>
	/// invisible is set only for SANDWORM, and boss only for DOOM_DRAGON.
	/// </summary>
	public bool invisible = false;
	public bool boss = false;
	
	public bool tutorialRun = false;
	
	/// <summary>
	/// name, picture and text1 to text3 start empty and are filled only by the text switch; picture
	/// holds a name such as DialogEnemy_Goblin.
	/// </summary>
	public string name = string.Empty;
	public string picture = string.Empty;
	public string text1 = string.Empty;
	public string text2 = string.Empty;
	public string text3 = string.Empty;
	
	/// <summary>
	/// Filled only through setAbilityTexts.
	/// </summary>
	public string textAbility1 = string.Empty;
	public string textAbility2 = string.Empty;
	public string textAbility3 = string.Empty;
	
	
	/// <summary>
	/// The four-value constructor sets maxHP and instanceHP to the same value, so a fresh object
	/// starts at full health; the 20 here applies only to the parameterless constructor.
	/// </summary>
	public float maxHP = 20;
	public float instanceHP = 20;
	/// <summary>
	/// Some cases write this as a fraction, such as 6.0f/2.0f, which evaluates to 3.0.
	/// </summary>
	public float atackInSeconds = 1;
	public float minSpeed = 10;
	public float maxSpeed = 10;
	/// <summary>
	/// Neither the constructors nor the cases here assign instanceSpeed, so it stays 10 while
	/// minSpeed and maxSpeed vary, for example 25 to 35 for RAT.
	/// </summary>
	public float instanceSpeed = 10;
	/// <summary>
	/// longRange keeps 50 except in the five cases that draw it at random and WOLF, which sets 75.
	/// </summary>
	public float range = 15;
	public float longRange = 50;
	/// <summary>
	/// Defaults 15, 30 and 10 for width, noseHeight and weight apply wherever a case does not set
	/// them, as with width for LITTLE_WASP_SPIDER and ICE_SPIDER.
	/// </summary>
	public float width = 15;
	public float noseHeight = 30;
	public float weight = 10;
	public float strength = 10;
	/// <summary>
	/// Stays -1 unless a case sets it; SHADOW_MONK sets 0 while leaving specialDamageStrength at 0.
	/// </summary>
	public int specialDamageType = -1;
	
	/// <summary>
	/// Capability flags all start true, so a case only lists the ones it turns off; DEMENTOR's
	/// freezable = true repeats the default.
	/// </summary>
	public bool resurrectable = true;
	public bool transformable = true;
	public bool moveable = true;
	public bool freezable = true;
	public bool hypnotisable = true;
	/// <summary>
	/// shockable is turned off only for SANDWORM.
	/// </summary>
	public bool shockable = true;
	
	/// <summary>
	/// Keeps every initializer value; GetPersonAbility returns this form for types without a stats
	/// case.
	/// </summary>
	public PersonAbility ()
	{
	}
	
	 /// <summary>
	 /// Sets only the four given values and copies maxLifePoint into instanceHP; every other field
	 /// keeps its initializer. Example: (5, 3, 10, 12) gives maxHP 5, instanceHP 5, strength 3 and
	 /// speed 10 to 12.
	 /// </summary>
	 public PersonAbility (float maxLifePoint, float strength, float minSpeed, float maxSpeed){
		this.maxHP = maxLifePoint;
		this.instanceHP = maxLifePoint;
		this.strength = strength;
		this.minSpeed = minSpeed;
		this.maxSpeed = maxSpeed;
		
	}
	
	/// <summary>
	/// Overwrites all five display strings at once; the second switch in GetPersonAbility is the
	/// only caller here.
	/// </summary>
	public void setMenuParams(string name, string picture, string text1, string text2, string text3){
		this.name = name;
		this.picture = picture;
		this.text1 = text1;
		this.text2 = text2;
		this.text3 = text3;
	}
	
	/// <summary>
	/// Maps life, strength and shield onto textAbility1, textAbility2 and textAbility3 in that
	/// order.
	/// </summary>
	public void setAbilityTexts(string life, string strength, string shield){
		this.textAbility1 = life;
		this.textAbility2 = strength;
		this.textAbility3 = shield;
	}
	
	/// <summary>
	/// Every case except WOLF creates its object in this call; WOLF's comes from
	/// Points.GetFenrirAbility and is then adjusted.
	/// </summary>
	public static PersonAbility GetPersonAbility(int Type){
	
		// Fallback result: a type with no stats case keeps this default object and only gets its
		// personType set.
		PersonAbility ability = new PersonAbility();
		
		 // C# rejects duplicate constant case labels, so each type matches at most one stats case,
		 // and each case replaces the fallback before adjusting fields.
		 switch (Type) {
                   case Person.GOBLIN:
		 // Example: GOBLIN ends with maxHP 5, strength 3, speed 10 to 12, atackInSeconds 1.0, 5
		 // gold, range 18, width 15, weight 20, and every flag true.
		 ability = new PersonAbility(5, 3, 10,12);
		 ability.atackInSeconds = 1.0f;
		 ability.gold = 5;
		 ability.noseHeight = 17;
		 ability.width = 15;
		 ability.weight = 20;
		 ability.range = 18;
		 break;
                   case Person.ORC:
		 ability = new PersonAbility(25, 10, 5,6);
		 ability.atackInSeconds = 1.333f;
		 ability.gold = 10;
		 ability.noseHeight = 22;
		 ability.width = 15;
		 ability.weight = 30;
		 ability.range = 19;
		 break;
                    case Person.MERCENARY:
				 ability = new PersonAbility(15, 8, 9,11);
		 ability.atackInSeconds = 3.0f;
		 ability.armor = 0.4f;
		 ability.gold = 10;
		 ability.noseHeight = 22;
		 ability.width = 15;
		 ability.weight = 40;
		 ability.range = 30;
		
		 break;
                   case Person.ELITE_MERCENARY:
		 ability = new PersonAbility(25, 15, 7,8);
		 ability.atackInSeconds = 5.0f;
		 ability.gold = 21;
		 ability.noseHeight = 25;
		 ability.width = 15;
		 ability.weight = 50;
		 ability.range = 25;
		 ability.armor = 0.75f;
		 break;
                       case Person.GIANT_WASP_SPIDER:
	 ability = new PersonAbility(20, 10, 8,10);
		 ability.atackInSeconds = 4.28f;
		 ability.gold = 16;
		 ability.noseHeight = 18;
		 ability.width = 40;
		 ability.weight = 40;
		 ability.range = 15;
		 ability.armor = 0.33f;
		 ability.specialDamageStrength = 10.0f;
		 ability.specialDamageType = Person.POISON;
		 ability.resurrectable = false;
		 break;
		 
		 case Person.WASP_SPIDER_EGG:
	 // Zero strength and speed with moveable false; the egg keeps range 15 and atackInSeconds 1
	 // from the initializers.
	 ability = new PersonAbility(8, 0, 0,0);
		 ability.noseHeight = 5;
		 ability.width = 15;
		 ability.gold = 5;
		 ability.waterImmunity = 1.0f;
		 ability.poisonImmunity = 1.0f;
		 
		 ability.moveable = false;
		 ability.resurrectable = false;
		 ability.transformable = false;
		 ability.freezable = false;
		 ability.hypnotisable = false;
		 break;
		 
		  case Person.LITTLE_WASP_SPIDER:
	 ability = new PersonAbility(3, 5, 25,35);
		 ability.atackInSeconds = 1.43f;
		 ability.gold = 3;
		 ability.noseHeight = 3;
		 ability.weight = 8;
		 ability.range = 1;
		 ability.resurrectable = false;
		 break;
		 
		 case Person.BLOOD_SHAMAN:
		 ability = new PersonAbility(15, 5, 9,10);
		 ability.atackInSeconds = 3.75f;
		 ability.gold = 12;
		 // Unity's float Random.Range includes both ends and runs once per call, so each
		 // BLOOD_SHAMAN built gets its own longRange between 80 and 100.
		 ability.longRange = Random.Range(80.0f,100.0f);
		 ability.range = 30;
		 ability.noseHeight = 20;
		 ability.width = 15;
		 ability.weight = 45;
		 break;
		 
		 case Person.EXECUTIONER:
		 ability = new PersonAbility(45, 30, 6,8);
		 ability.gold = 45;
		 ability.range = 25;
		 ability.noseHeight = 40;
		 ability.width = 20;
		 ability.weight = 80;
		 ability.atackInSeconds = 3.0f;
		 break;
		 
		 case Person.BAT:
		 ability = new PersonAbility(25, 10, 15,20);
		 ability.atackInSeconds = 1.6f;
		 ability.gold = 16;
		 ability.noseHeight = 40;
		 ability.width = 30;
		 ability.weight = 10;
		 ability.range = 35;
		 
		 ability.floating = 25.0f;
		 
		 ability.freezable = false;
		 ability.resurrectable = false;
		 break;
		 
		 // ARCHER draws longRange from 90 to 110; DARK_ELF later draws it from 110 to 130.
		 case Person.ARCHER:
		 ability = new PersonAbility(25, 8, 8,10);
		 ability.atackInSeconds = 0.88235f;
		 ability.gold = 22;
		 ability.noseHeight = 19;
		 ability.width = 15;
		 ability.weight = 40;
		 ability.longRange= Random.Range(90.0f,110.0f);
		 ability.range = 35;
		 break;
		 
		 // CHICKEN is the only case that sets ability texts, and it has no entry in the text
		 // switch, so its name and texts stay empty.
		 case Person.CHICKEN:
		 ability = new PersonAbility(20, 11, 10,12);
		 
		 ability.setAbilityTexts("???","???","-");
		 
		 ability.atackInSeconds = 1.6667f;
		 ability.noseHeight = 15;
		 ability.width = 15;
		 ability.weight = 10;
		 ability.range = 2;
		 
		 ability.resurrectable = false;
		 ability.transformable = false;
		 
		 break;
		 
		 case Person.FAUN:
		 // FAUN gets speed 50 to 50 and strength 0, with gold 0 and range 15 coming from the
		 // initializers.
		 ability = new PersonAbility(15, 0, 50,50);
		 ability.hypnotisable = false;
		 ability.noseHeight = 18;
		 ability.width = 10;
		 ability.weight = 30;
		 break;
		 
		 case Person.SKELETON:
		 ability = new PersonAbility(30, 10, 9,11);
		 ability.atackInSeconds = 1.714f;
		 ability.gold = 17;
		 ability.noseHeight = 17;
		 ability.width = 16;
		 ability.weight = 25;
		 ability.range = 18;
		 ability.waterImmunity = 0.8f;
		 break;
		 
		 case Person.SKELETON_KNIGHT:
		 ability = new PersonAbility(30, 10, 8,10);
		 ability.atackInSeconds = 1.714f;
		 ability.gold = 23;
		 ability.noseHeight = 18;
		 ability.width = 16;
		 ability.weight = 45;
		 ability.range = 18;
		 ability.waterImmunity = 0.65f;
		 ability.armor = 0.4f;
		 break;
		 
		 case Person.EFREETI:
		 // EFREETI sets no range or atackInSeconds, so range 15 and atackInSeconds 1 come from the
		 // initializers.
		 ability = new PersonAbility(85, 0, 6,8);
		 ability.gold = 75;
		 ability.noseHeight = 40;
		 ability.width = 22;
		 ability.weight = 85;
		 ability.floating = 15.0f;
		 
		 ability.resurrectable = false;
		 break;
		 // SANDWORM combines moveable false with a stored speed of 12 to 14 and noseHeight 0.
		 case Person.SANDWORM:
		 ability = new PersonAbility(50, 20, 12,14);
		 ability.atackInSeconds = 1.714f;
		 ability.gold = 25;
		 ability.noseHeight = 0;
		 ability.range = 22;
		 ability.width = 35;
		 ability.weight = 80;
		 
		 ability.resurrectable = false;
		 ability.moveable = false;
		 ability.shockable = false;
		 ability.hypnotisable = false;
		 ability.transformable = false;
		 
		 ability.waterImmunity = 1.0f;
		 ability.fireImmunity = 1.0f;
		 ability.armor = 1.0f;
		 ability.poisonImmunity = 1.0f;
		
		ability.invisible = true;
		 
		 break;
		 
		 case Person.RAT:
		 ability = new PersonAbility(10, 10, 25,35);
		 ability.atackInSeconds = 3.3333f;
		 ability.gold = 12;
		 ability.noseHeight = 5;
		 ability.width = 20;
		 ability.weight = 12;
		 ability.range = 1;
		 ability.specialDamageStrength = 20.0f;
		ability.specialDamageType = Person.POISON;
		
		ability.resurrectable = false;
		break;
		
		 // JACK, JIM and JOHN share every value except HP and strength: 52/20, 50/22 and 55/18.
		 case Person.JACK:
		 ability = new PersonAbility(52, 20, 11,13);
		 ability.atackInSeconds = 2.8125f;
		 ability.gold = 25;
		 ability.noseHeight = 16;
		 ability.width = 10;
		 ability.weight = 55;
		 ability.range = 26;
		 ability.waterImmunity = 0.5f;
		 break;
		 
		  case Person.JIM:
		 ability = new PersonAbility(50, 22, 11,13);
		 ability.atackInSeconds = 2.8125f;
		 ability.gold = 25;
		 ability.noseHeight = 16;
		 ability.width = 10;
		 ability.weight = 55;
		 ability.range = 26;
		 ability.waterImmunity = 0.5f;
		 break;
		 
		  case Person.JOHN:
		 ability = new PersonAbility(55, 18, 11,13);
		 ability.atackInSeconds = 2.8125f;
		 ability.gold = 25;
		 ability.noseHeight = 16;
		 ability.width = 10;
		 ability.weight = 55;
		 ability.range = 26;
		 ability.waterImmunity = 0.5f;
		 break;
		 
		  case Person.CAPTAIN_BILL:
		 ability = new PersonAbility(75, 25, 12,13);
		 ability.atackInSeconds = 0.8696f;
		 ability.gold = 45;
		 ability.noseHeight = 18;
		 ability.width = 10;
		 ability.weight = 80;
		 // The int overload of Random.Range excludes its maximum, so longRange is a whole number
		 // from 55 to 59, unlike the float draws in the other cases.
		 ability.longRange = Random.Range(55, 60);
		 ability.range = 10;
		 ability.waterImmunity = 0.5f;
		 break;
		 
		 case Person.BOMBER_MAN:
	 ability = new PersonAbility(1000, 600, 30, 40);
	 ability.atackInSeconds = 5.0f;
	 ability.gold = 45;
	 ability.noseHeight = 40;
	 ability.width = 20;
	 ability.weight = 80;
	 ability.range = -5;
		 break;
		 
		 case Person.DARK_ELF:
		 ability = new PersonAbility(90, 12, 6,7);
		 ability.atackInSeconds = 1.0f;
		 ability.gold = 55;
		 ability.noseHeight = 22;
		 ability.width = 15;
		 ability.weight = 40;
		 ability.longRange= Random.Range(110.0f,130.0f);
		 ability.range = 35;
		 ability.armor = 0.5f;
		 break;
		 
		 case Person.ICE_MAGIC:
	ability = new PersonAbility(0.1f, 0, 80,80);
	ability.waterImmunity = 1.0f;
		 
		 ability.moveable = false;
		ability.resurrectable = false;
		ability.transformable = false;
		ability.freezable = false;
		 ability.hypnotisable = false;
		 
		 ability.floating = 10;
		 
		 break;
		 
		 case Person.DRUID:
		 ability = new PersonAbility(70, 15, 5,6);
		 ability.atackInSeconds = 1.4444f;
		 ability.gold = 60;
		 ability.noseHeight = 19;
		 ability.width = 15;
		 ability.weight = 40;
		 ability.range = 40;
		  
		 break;
		 
		 case Person.WHITE_BAT:
	ability = new PersonAbility(60, 20, 15,18);
		 ability.atackInSeconds = 1.6f;
		 ability.gold = 50;
		 ability.noseHeight = 40;
		 ability.width = 30;
		 ability.weight = 10;
		 ability.range = 35;
		 
		 ability.floating = 25.0f;
		 
		 ability.freezable = false;
		 ability.resurrectable = false;
		 
		 break;
		 
		 case Person.SHADOW_LION:
		 ability = new PersonAbility(90, 30, 30,30);
		 ability.atackInSeconds = 0.857f;
		 ability.gold = 60;
		 ability.noseHeight = 22;
		 ability.width = 45;
		 ability.weight = 50;
		 ability.range = 20;
		 
		 ability.resurrectable = false;
		 
		 break;
		 
		 
		 case Person.VIKING_WARIOR:
		 ability = new PersonAbility(140, 55, 20,25);
		 ability.gold = 70;
		 ability.atackInSeconds = 4.444f;
		 ability.noseHeight = 19;
		 ability.width = 15;
		 ability.weight = 40;
		 ability.range = 25;
		 break;
		 
		 case Person.VIKING_GUARDIAN:
		 // minSpeed 8 is higher than maxSpeed 7, and the same holds for WHITE_WALKER; code that picks
		 // between them has to cope with that order.
		 ability = new PersonAbility(180, 30, 8,7);
		 ability.atackInSeconds = 1.0f;
		 ability.gold = 75;
		 ability.noseHeight = 25;
		 ability.width = 40;
		 ability.weight = 160;
		 ability.range = 10;
		 
		 ability.waterImmunity = 0.6f;
		 ability.armor = 0.75f;
		 break;
		 
		 case Person.SOUL_SHAMAN:
		 ability = new PersonAbility(120, 30, 10,12);
		 ability.atackInSeconds = 1.6f;
		 ability.gold = 100;
		 ability.noseHeight = 17;
		 ability.width = 15;
		 ability.weight = 60;
		 
		 ability.range = 40;
		 break;
		 
		 
		 case Person.ICE_SPIDER:
	 // Same atackInSeconds, noseHeight, weight and range as LITTLE_WASP_SPIDER, but with higher
	 // HP, strength and gold.
	 ability = new PersonAbility(30, 25, 25, 30);
	 ability.atackInSeconds = 1.43f;
	 ability.gold = 15;
	 ability.noseHeight = 3;
	 ability.weight = 8;
	 ability.range = 1;
	 ability.resurrectable = false;
		 break;
		 
		 
		  case Person.ICE_SPIDER_EGG:
	// Same flags and immunities as WASP_SPIDER_EGG, but with 70 HP, 80 gold and width 10.
	ability = new PersonAbility(70, 0, 0,0);
		 ability.gold = 80;
			 ability.noseHeight = 5;
	 ability.width = 10;
		 ability.waterImmunity = 1.0f;
		 ability.poisonImmunity = 1.0f;
		 
		 ability.moveable = false;
		ability.resurrectable = false;
		ability.transformable = false;
		ability.freezable = false;
		 ability.hypnotisable = false;
		 break;
		 
		 case Person.BLACK_WIDOW:
	ability = new PersonAbility(400, 200, 5,6);
		 ability.gold = 300;
		 
		 ability.atackInSeconds = 6.0f/2.0f;
		 ability.noseHeight = 30;
		 ability.width = 55;
		 ability.weight = 150;
		 ability.range = 25;
		 
		 ability.resurrectable = false;
		 
		 break;
		 
		 
		  case Person.WHITE_WALKER:
	// armor, waterImmunity and poisonImmunity are all set to 0.45.
	ability = new PersonAbility(180, 200, 8,7);
		 ability.gold = 135;
		 ability.waterImmunity = 0.45f;
		 ability.poisonImmunity = 0.45f;
		 ability.atackInSeconds = 6.45f;
		 ability.armor = 0.45f;
		 ability.noseHeight = 30;
		 ability.width = 12;
		 ability.weight = 70;
		 ability.range = 30;
		 break;
		 
		 
		 case Person.FIRE_SPIDER:
		 // FIRE_SPIDER sets only the constructor values and resurrectable, so gold 0, range 15,
		 // width 15, noseHeight 30, weight 10 and atackInSeconds 1 all come from the initializers.
		 ability = new PersonAbility(30, 10, 9,11);
		 ability.resurrectable = false;
		 break;
		 
		 case Person.DEMENTOR:
		 ability = new PersonAbility(500, 120, 12,14);
		 ability.atackInSeconds = 6.0f;
		 ability.gold = 100;
		 ability.noseHeight = 30;
		 ability.width = 12;
		 ability.weight = 50;
		 ability.floating = 10;
		 ability.freezable = true;
		 ability.resurrectable = false;
		 break;
		 
		 case Person.DOOM_DRAGON:
		 // Largest values in the table: 4000 HP, 2000 strength, 2000 gold, width 100 and weight
		 // 500.
		 ability = new PersonAbility(4000, 2000, 10,10);
		 ability.atackInSeconds = 2.8125f;
		 ability.gold = 2000;
		 ability.noseHeight = 25;
		 ability.width = 100;
		 ability.weight = 500;
		 ability.range = 50;
		 ability.boss = true;
		 
		 ability.resurrectable = false;
		 ability.hypnotisable = false;
		 ability.freezable = false;
		 ability.transformable = false;
		 
		 ability.poisonImmunity = 0.75f;
		 
		 ability.fireImmunity = 0.2f;
		 break;
		 
		 case Person.SHADOW_MONK:
	ability = new PersonAbility(150, 100, 10,10);
		 ability.atackInSeconds = 6.0f;
		 ability.gold = 50;
		 ability.fireImmunity = 0.8f;
			 ability.longRange= Random.Range(45.0f,60.0f);
		 ability.range = 10;
		 ability.width = 15;
		 ability.weight = 40;
		 ability.noseHeight = 35;
		 ability.hypnotisable = false;
		 ability.specialDamageType = 0;
		 break;
		 
		 case Person.BALROG:
		 // BALROG sets only HP, strength, speed 1.5, gold and flags; range, width, noseHeight,
		 // weight and atackInSeconds keep their initializers.
		 ability = new PersonAbility(1000, 100, 1.5f,1.5f);
		 ability.gold = 1000;
		 
		 ability.resurrectable = false;
		 ability.transformable = false;
		 ability.moveable = false;
		 ability.freezable = false;
		 ability.hypnotisable = false;
		 break;
		 
		 case Person.GOLEM_PERSON:
		 ability = new PersonAbility(-50, -10, 0,0);
		 
		 ability.noseHeight = 26;
		 ability.width = 20;
		 ability.weight = 10;
		 ability.range = 28;
		 
		 ability.resurrectable = false;
		 ability.transformable = false;
		 ability.moveable = false;
		 ability.hypnotisable = false;
		 ability.armor = 0.8f;
		 
		 ability.atackInSeconds = 2.7f;
		 
		 ability.fireImmunity = 0.85f;
		
		 break;
		 
		 case Person.WOLF:
		 // Stats for this type depend on saved progress: they come from the current evolution
		 // level and the current stage in _Save.saveData, so that save data must be loaded before
		 // WOLF is requested.
		 ability = Points.GetFenrirAbility(_Save.saveData.CurrentEvolution.Level, _Save.saveData.CurrentStages.currentStage);
		 // These assignments run after GetFenrirAbility and replace whatever it put in these
		 // fields; longRange and atackInSeconds are overridden as well.
		 ability.noseHeight = 15;
		 ability.width = 22;
		 ability.weight = 50;
		 ability.range = 17;
		 ability.longRange = 75;
		 
		 ability.resurrectable = false;
		 ability.transformable = false;
		 ability.moveable = false;
		 ability.hypnotisable = false;
		 
		 ability.atackInSeconds = 6.0f/2.0f;
		 
		 break;
		 
		 
		 case Person.SCARECROW:
	// SCARECROW has speed 0 but keeps moveable, freezable and shockable true.
	ability = new PersonAbility(10, 0, 0,0);
		 ability.noseHeight = 25;
		 ability.width = 22;
		 ability.weight = 35;
		 ability.resurrectable = false;
		 ability.transformable = false;
		 ability.hypnotisable = false;
		 break;
		 
		 
		 case Person.FIREBALL_ENEMY:
	// Shares ICE_MAGIC's 0.1 HP, speed 80, floating 10 and flags, but has strength 10, range 0,
	// and poison immunity instead of water immunity.
	ability = new PersonAbility(0.1f, 10, 80,80);
	ability.range = 0;
		 ability.poisonImmunity = 1.0f;
		 
		 ability.moveable = false;
		ability.resurrectable = false;
		ability.transformable = false;
		ability.freezable = false;
		 ability.hypnotisable = false;
		 
		 ability.floating = 10;
		 
		 break;
		 
		 
		}
		
		// Types with no case here, such as the negative ones and WOLF, GOLEM_PERSON and CHICKEN, keep empty name,
		// picture and text strings.
		switch (Type) {
                   // Each description is split across text1 to text3 as separate fragments; JOHN
                   // and BLACK_WIDOW leave the first and third empty.
                   case Person.GOBLIN:
		ability.setMenuParams("Goblin","DialogEnemy_Goblin","Small evil creatures.","Not the toughest of warriors,","but there are lots of them.");
		 break;	
		 
		 case Person.ORC:
		ability.setMenuParams("Orc","DialogEnemy_Ogre","Especially ugly humanoids","with weak armor","and even weaker mind.");
		 break;
		 
		 case Person.MERCENARY:
		ability.setMenuParams("Mercenary","DialogEnemy_Mercenary","These thugs are lowly","mercenaries that","enjoy pillaging.");
		 break;
		 
		 case Person.ELITE_MERCENARY:
		ability.setMenuParams("Elite Mercenary","DialogEnemy_Elite","Highly trained, evil knights,","with armor that is almost","impenetrable to swords.");
		 break;
		 
		 case Person.GIANT_WASP_SPIDER:
		ability.setMenuParams("Giant Wasp spider","DialogEnemy_Giant_Spider","Terrible infernal creatures with","venomous claws, they lay eggs on the","paths, spawning spider hatchlings.");
		 break;
		 
		 	
		 case Person.LITTLE_WASP_SPIDER:
		ability.setMenuParams("Little Wasp Spider","DialogEnemy_WaspSpider","Very fast vicious creatures","that can kill you","faster than, you think.");
		 break;
		 
		 case Person.BLOOD_SHAMAN:
		ability.setMenuParams("Blood Shaman","DialogEnemy_Shaman","Vicious magician with ancient"," knowledge that can cast healing","spells for itself or nearby allies.");
		 break;
		 
		 case Person.EXECUTIONER:
		ability.setMenuParams("Executioner","DialogEnemy_Executioner","Almost unstoppable killing force,","a strike from its axe delivers","a swift death.");
		 break;
		 
		 case Person.BAT:
		ability.setMenuParams("Vampire Bat","DialogEnemy_Bat","Giant winged creatures made","out of shadows, stalking the","night in search of prey.");
		 break;
		 
		 case Person.RAT:
		ability.setMenuParams("Rat","DialogEnemy_Rat","Vicious rodents with razor","sharp teeth that can tear","through almost anything.");
		 break;
		 
		 case Person.ARCHER:
		ability.setMenuParams("Archer","DialogEnemy_Archer","Deadly accurate archers that","will shoot at nearby soldiers","in their path.");
		 break;
		 
		 case Person.FAUN:
		ability.setMenuParams("Faun","DialogEnemy_Faun","A very quick creature,","that loves the shimmering of gold more,","than the taste of blood.");
		 break;
		 
		 case Person.SKELETON:
		ability.setMenuParams("Skeleton","DialogEnemy_Skeleton","Mindless automatons that","obey orders given","by their evil masters.");
		 break;
		 
		 case Person.SKELETON_KNIGHT:
		ability.setMenuParams("Knight Skeleton","DialogEnemy_SkeletonKnight","Skeleton Knights are the","reanimated bones of","once great warriors.");
		 break;
		 
		 case Person.EFREETI:
		ability.setMenuParams("Efreeti","DialogEnemy_Efreeti","Efreetis do not grant any wishes,","but summons undead minions","to do their bidding.");
		 break;
		 
		 case Person.SANDWORM:
		ability.setMenuParams("Sandworm","DialogEnemy_Sandworm","Ravenous carnivores, always on","the prowl as they shift through","the sands, like a shark at sea.");
		 break;
		 
		 case Person.JACK:
		ability.setMenuParams("Jack","DialogEnemy_Jack","Everybody calls him Handsome Jack","cause he is the most beautiful","pirate of the seven seas.");
		 break;
		 
		 case Person.JIM:
		ability.setMenuParams("Jim","DialogEnemy_Jim","Not even the captain can look at the","horrible, hideous, deformed face of","Ugly Jim when he gives orders to him.");
		 break;
		 
		 case Person.JOHN:
		 
		 ability.setMenuParams("John","DialogEnemy_John",string.Empty,"John is OK.",string.Empty);
		 
		 break;
		 
		 case Person.CAPTAIN_BILL:
		 ability.setMenuParams("Captain Bill","DialogEnemy_CaptainBill","Once was just sellswords with a sharp","blade, but now He is the commander","of the most feared pirate ship ever.");
		 break;
		 
		 case Person.BOMBER_MAN:
		ability.setMenuParams("Bomber","DialogEnemy_Bomber","Fast, strong and almost unstoppable.","Here's a tip:","He hates fire.");
		 break;
		 
		 case Person.DARK_ELF:
		ability.setMenuParams("Dark Elf","DialogEnemy_DarkElf","Claimed by darkness.","These tested archers can","regenerate their wounds quickly.");
		 break;
		 
		 case Person.DRUID:
		ability.setMenuParams("Druid","DialogEnemy_Druid","Highly skilled black mage,","master of the dark arts,","and lord of ice.");
		 break;
		 
		 case Person.SHADOW_LION:
		ability.setMenuParams("Shadow Lion","DialogEnemy_ShadowLion","Fast and gruesome predator","in the serve of dark elves.","Created only to seek and destroy.");
		 break;
		 
		 case Person.WHITE_BAT:
		ability.setMenuParams("Pale Bat","DialogEnemy_White","Vile winged creatures that can","fly over most spells and","also quickly regenerate themselves.");
		 break;
		 
		 case Person.VIKING_WARIOR:
		ability.setMenuParams("Viking Warrior","DialogEnemy_Viking","Swift & agile.","viking warriors are the bane of","anyone standing in their way.");
		 break;
		 
		 case Person.VIKING_GUARDIAN:
		ability.setMenuParams("Jarl Olaf","DialogEnemy_VikingGuardian","Chief of the tribe","uses his magic shield to protect","the village from danger.");
		 break;
		 
		 case Person.SOUL_SHAMAN:
		ability.setMenuParams("Soul Shaman","DialogEnemy_SoulShaman","Priestesses of Thor, god of thunder.","When at deaths door she summons","ancient and mystic power.");
		 break;
		 
		 case Person.ICE_SPIDER:
		ability.setMenuParams("Ice Spider","DialogEnemy_IceSpider","Little but much more dangerous creatures"," capable of freezing their","victims with even one bite.");
		 break;
		 
		 case Person.BLACK_WIDOW:
		ability.setMenuParams("Black Widow","DialogEnemy_BlackWidow",string.Empty,"You don't want to know. Believe me.",string.Empty);
		 break;
		 
		 case Person.WHITE_WALKER:
		ability.setMenuParams("White Jogger","DialogEnemy_WhiteWalker","Mystic, beautiful blue eyed beings.","On their command the dead come back","to serve them on the battlefield.");
		 break;
		 
		 case Person.FIRE_SPIDER:
		ability.setMenuParams("Fire Spider","DialogEnemy_FireSpider","text1","text2","text3");
		 break;
		 
		 case Person.SHADOW_MONK:
		ability.setMenuParams("Shadow Monk","DialogEnemy_ShadowMonk","Master of the dark arts,","He can summon magical defense to","himself and all the other invaders.");
		 break;
		 
		 case Person.DEMENTOR:
		ability.setMenuParams("Dementor","DialogEnemy_Dementor","Dementors are among the foulest","creatures on Earth. They drain peace, hope,","and happiness out of the air around them.");
		 break;
		 
		 case Person.DOOM_DRAGON:
		ability.setMenuParams("Dragon of Doom","DialogEnemy_Dragon","Teeth like swords, and claws like spears!","His dungeon is full of gold and bones","of the fools, who dared to challenge him.");
		 break;
		 
		  case Person.BALROG:
		ability.setMenuParams("Balrog of Dundarnia","DialogEnemy_Balrog","text1","text2","text3");
		 break;
		}
		
		 // Set after both switches, so even a type with no case returns with personType equal to
		 // the requested number.
		 ability.personType = Type;
		 
		 
		return ability;
	}
	
	/// <summary>
	/// Only the listed type and stage pairs differ from 1.0; any other type or stage returns 1.0.
	/// Example: MERCENARY gives 2.0 on stage 3 and 1.0 on stage 4.
	/// </summary>
	public static float GetEnemyStageMultyplier(int type, int stage){
		switch(type){
			case Person.MERCENARY:
				if(stage == 2) return 1.5f;
				if(stage == 3) return 2.0f;
				if(stage == 8) return 10.0f;
			return 1.0f;
			case Person.ELITE_MERCENARY:
				if(stage == 2) return 1.5f;
				if(stage == 3) return 2.0f;
				if(stage == 4) return 3.0f;
				if(stage == 5) return 4.0f;
				if(stage == 8) return 8.0f;
				// Example: ELITE_MERCENARY on stage 9 gets 15 times its base value, while stages 6 and 7
				// fall through to 1.0.
				if(stage == 9) return 15.0f;
			return 1.0f;
			case Person.EXECUTIONER:
				if(stage == 4) return 2.0f;
				if(stage == 5) return 2.0f;
			return 1.0f;
			case Person.ARCHER:
				if(stage == 5) return 2.0f;
				if(stage == 8) return 8.0f;
			return 1.0f;
			// Among the stage 9 factors, BAT has 12, the two skeleton types 7, and DARK_ELF and
			// SHADOW_LION 4.
			case Person.BAT:
				if(stage == 9) return 12.0f;
			return 1.0f;
			case Person.DARK_ELF:
				if(stage == 9) return 4.0f;
			return 1.0f;
			case Person.SHADOW_LION:
				if(stage == 9) return 4.0f;
			return 1.0f;
			case Person.SKELETON:
				if(stage == 9) return 7.0f;
			return 1.0f;
			case Person.SKELETON_KNIGHT:
				if(stage == 9) return 7.0f;
			return 1.0f;
			// Covers every type without a case, including negative numbers.
			default:
			return 1.0f;
		}
	}
	
}

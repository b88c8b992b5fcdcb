/*
 * Holds the player wizard's state in static fields: HP, shield points, serenity level and a
 * WizardAbility built from save data. Start finds scene objects by name, keeps only the equipped
 * stave and weapon, builds the ability and then calls Restart, so the static methods that touch
 * animators or bars need Start to have run first. Damage enters through Atacked, goes to the
 * shield or to AtackWithoutShield, and reaches the ActualHP setter, which clamps HP, redraws the
 * bar and handles death. StartSpell turns a gem value into spell strength, grants experience and
 * starts animation coroutines on the stored MonoBehaviour. Update drains serenity each unpaused
 * frame, applies its burn and heal, and fades the serenity layers and the stamina bar.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Diagnostics;

public class Wizard : MonoBehaviour
{
	// spells: a spell's type is its upgrade index
	public const int WATERCANON = Evolution.WATER_CANNON;
	public const int FIREBALL = Evolution.FIRE_BALL;
	public const int EARTHSPIKE = Evolution.EARTH_SPIKES;
	public const int WINDWAVE = Evolution.WIND;
	public const int LIFEDRAIN = Evolution.HEAL;
	public const int SWORDCUT = Evolution.WEAPON;
	public const int WATERSHIELD = Evolution.WATER_DRAGON;
	public const int LIGHTNINGSTRIKE = Evolution.LIGHTNING;
	public const int HYPNOSIS = Evolution.HYPNOSIS;
	public const int POISONING = Evolution.POISON;
	public const int SHIELD = Evolution.SHIELD;
	public const int GUARDIANSPIRIT = Evolution.GOLEM_SPELL;
	public const int PHOENIX = Evolution.PHOENIX;
	public const int MUD = Evolution.MUD;
	public const int FREEZE = Evolution.FREEZE;

	// info
	public static bool SerennityStar1= false;
	/// <summary>
	/// Start sets star N when the Evolution.SERENITY upgrade is at least N. Star 2 enables the burn
	/// in Update, star 3 cuts damage taken by 20% while in serenity, star 4 lowers the spell bonus
	/// divisor in StartSpell, and star 5 adds the heal.
	/// </summary>
	public static bool SerennityStar2=false;
	public static bool SerennityStar3= false;
	public static bool SerennityStar4= false;
	public static bool SerennityStar5= false;
	
	// values
	static float lifePoint;
	/// <summary>
	/// Set only by Restart, from maxHP and the shield upgrade. Both ShieldUp and the shield bar
	/// ratio depend on it.
	/// </summary>
	static float shieldMaxPoint;
	public static float shieldPoint;
	/// <summary>
	/// shieldUpStart drives the slide in PositionInPixel. shieldDownStart keeps isShieldOn true for
	/// 0.75 s after the shield is raised or emptied.
	/// </summary>
	static DateTime shieldUpStart, shieldDownStart;
	/// <summary>
	/// Feeds the strike-back glow in Update. Start sets it one minute back so the glow begins fully
	/// transparent.
	/// </summary>
	static DateTime lastAtackedTime;
	/// <summary>
	/// Any positive value counts as being in serenity. Update drains it, and it scales spell
	/// strength, the burn and the heal.
	/// </summary>
	static float serenityRealValue;	
	static float serenityShownValue;
	static WizardAbility ability;
	
	// objects
	static MonoBehaviour staticObject;
	static Animator wizardAnim,staveAnim, weaponAnim;
	static GameObject wizard,stave,weapon;
	public static GameObject Weapons;
	static GameObject staveEffect1;
	static SpriteRenderer serenityLayer1, serenityLayer2,  serenityLayer3, serenityLayer4;
	static EasySprite_Additive serenityFor;
	static Animator serenityAnimator;
	static Animator Shield, ShieldBack;
	static SpriteRenderer ShieldStrikeBack;
	static GameObject wizardBarBack, lifeBar_p, lifeBar_m;
	static GameObject StaminaBar_p, StaminaBar_m;
	static GameObject ShieldBar_m;
	/// <summary>
	/// Instance field that Update measures real elapsed time from.
	/// </summary>
	DateTime lastUpdate;
	/// <summary>
	/// Set by EndGame and cleared by Restart. While set, Atacked returns 0 without touching the
	/// shield or HP.
	/// </summary>
	static bool invulnerable = false;
	// functions
	public static float Stamina 
	{  get
		{ 
			// Training and tutorial run at full stamina no matter how much game time has passed.
			if(GamePlace.Mode==GameMode.TRAINING||  GamePlace.Mode==GameMode.TUTORIAL)
				return 1;
				float seconds=(float)GamePlace.GetTime().TotalSeconds;
				// The stage's stamina time scales every breakpoint. Stamina falls through the
				// values 1, 0.9, 0.7, 0.3 and 0 at 0, 100, 200, 500 and 1000 times ratio seconds.
				// A stamina time of 500 gives ratio 1, so 150 s lies in the 0.9-to-0.7 segment.
				float ratio=StageInformation.stageStaminaTime[_Save.saveData.CurrentStages.currentStage]/500;
				if(seconds<100*ratio)
					return BELNODORObject.LinearFuction(seconds, 0, 100f*ratio, 1, 0.9f);
				else if(seconds<200*ratio)						
					return BELNODORObject.LinearFuction(seconds, 100*ratio, 200*ratio, 0.9f, 0.7f);
				else if(seconds<500*ratio)						
					return BELNODORObject.LinearFuction(seconds, 200*ratio, 500*ratio, 0.7f, 0.3f);
				else
					return BELNODORObject.LinearFuction(seconds, 500*ratio, 1000*ratio, 0.3f, 0f);
		} 
	}
	
	public static float Magic 
	{  get
		{ 
				// Magic and Strength fall with stamina as game time runs. Range is not scaled.
				return Stamina*ability.magic;
		} 
	}
	public static float Strength
	{  get
		{ 
				return Stamina*ability.strength;
		} 
	}
	public static float Range
	{  get
		{ 
				return ability.range;
		} 
	}
	public static WizardAbility Abilities
	{  get
		{ 
			return ability;
		} 
	}

	public static float PositionInPixel
	{  get
		{ 
			if(isShieldOn())
			{
				// While the shield is on, the wizard moves from 30 toward 52 pixels. Mathf.Min
				// caps the elapsed time at 1 s, so the move stops at 52.
				return BELNODORObject.LinearFuction(Mathf.Min (1f,(float)(DateTime.Now-shieldUpStart).TotalSeconds), 0, 1f, 30f, 52f);
			}
			return 30f;
		}
	}

	public static float Position
	{  get
		{ 
			// Converts pixels to units, so 30 becomes 0.3.
			return PositionInPixel/100f;
		} 
	}
	public static GameObject getStave()
	{ return stave;}
	public static GameObject getWeapon()
	{ return weapon;}
	
	public static float ActualHP
	{
		set {
			// Once HP is at or below zero, only a value higher than the current HP is accepted.
			// Further hits on a dead wizard are ignored, but Restart can still set HP back to
			// maxHP.
			if(lifePoint>0 || value>lifePoint)
			{
				lifePoint=value;
				if(lifePoint > ability.maxHP) 
				{
					lifePoint = ability.maxHP;
				}
	            setLifebar(ability.maxHP, lifePoint);
				if(lifePoint<=0) 
				{
                    // Outside training, death ends the game. In training the wizard stays at zero
                    // HP, a LIFEDRAIN spell is cast, and every enemy is set to zero HP instead.
                    if(GamePlace.Mode!=GameMode.TRAINING)
					{
						lifePoint=0;
						wizardAnim.SetBool("Alive",false);
						staveAnim.SetBool("Alive",false);
						weaponAnim.SetBool("Alive",false);
							GamePlace.EndGame();
                    }
					else 
					{
						Spell.NewSpell(LIFEDRAIN,0, 0, 0 );
                        foreach (Person p in GamePlace.enemies.GetComponentsInChildren<Person>())
                            p.actualHP = 0;
					}
				}
			}
		}
		get {			
			return lifePoint;
		}
	}

    /// <summary>
    /// Stops or resumes the gem table and the animators of the Wizard object and the weapon. The
    /// stave animator is not included.
    /// </summary>
    public static void Freeze(bool b)
    {
        GemTable.Freeze(b);
		GameObject.Find("Wizard").GetComponent<Animator>().speed=b?0:1;
		weapon.GetComponent<Animator>().speed=b?0:1;
    }


	void Start () {
		// Static spell methods use this component to run their coroutines.
		staticObject=GameObject.Find("Wizard").GetComponent<MonoBehaviour>();
		wizardAnim=gameObject.GetComponent<Animator>();
		wizard=GameObject.Find("Wizard");
		// Keeps the child whose name contains the stave index and destroys the others. A matching
		// child must exist, because stave is read right after the loop.
		string nameOfStave="Stave_"+_Save.saveData.CurrentEvolution.currentStave.ToString();
		foreach(Transform child in GameObject.Find("Staves").transform)
		{
			var g =child.gameObject;
			if(g.ToString().Contains(nameOfStave)) 
			{
				 g.GetComponent<Renderer>().enabled= true;
				stave=g;
			}
			else
				Destroy(g);
		}
		string nameOfWeapon="Weapon_"+_Save.saveData.CurrentEvolution.currentWeapon.ToString();
		foreach(Transform child in GameObject.Find("Weapons").transform)
		{
			var g =child.gameObject;
			if(g.ToString().Contains(nameOfWeapon)) 
			{
				g.GetComponent<Renderer>().enabled= true;
				weapon=g;
			}
			else
				Destroy(g);
		}
		Weapons= GameObject.Find("Weapons");
		staveAnim= stave.GetComponent<Animator>();
		weaponAnim= weapon.GetComponent<Animator>();
		staveEffect1=GameObject.Find("StaveEffect1");
		       
        // The level is capped by the stage. Level 12 with MaxStageLevel 8 builds the ability at
        // level 8.
        int level = Mathf.Min(_Save.saveData.CurrentEvolution.Level, _Save.saveData.CurrentStages.MaxStageLevel);
		ability = Points.GetAbility(
			level,
			_Save.saveData.CurrentStages.currentStage,
			
			_Save.saveData.CurrentEvolution.currentClothe,
			_Save.saveData.CurrentEvolution.clothes[_Save.saveData.CurrentEvolution.currentClothe],
			
			_Save.saveData.CurrentEvolution.currentWeapon,
			_Save.saveData.CurrentEvolution.weapons[_Save.saveData.CurrentEvolution.currentWeapon],
			
			_Save.saveData.CurrentEvolution.currentStave,
			_Save.saveData.CurrentEvolution.staves[_Save.saveData.CurrentEvolution.currentStave]
			);
		
		// Tints the stave effect for the listed stave indexes. Every other index keeps the scene's
		// settings.
		switch(_Save.saveData.CurrentEvolution.currentStave)
		{
			case 1:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 341.1f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 1.61f;break;
			case 3:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 46.2f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 3.21f; staveEffect1.GetComponent<EasySprite_HSV>()._ValueBrightness = 0.8f; break;
			case 4:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 276.6f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 0.85f; staveEffect1.GetComponent<EasySprite_HSV>()._ValueBrightness = 1.13f; break;
			case 5:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 202.6f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 0.36f; staveEffect1.GetComponent<EasySprite_HSV>()._ValueBrightness = 1.13f; break;
			case 6:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 51.9f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 2.67f; staveEffect1.GetComponent<EasySprite_HSV>()._ValueBrightness = 0.75f; break;
			case 7:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 230.2f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 0.62f; staveEffect1.GetComponent<EasySprite_HSV>()._ValueBrightness = 1.29f; break;
			case 8:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 143.9f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 0.87f; staveEffect1.GetComponent<EasySprite_HSV>()._ValueBrightness = 0.34f; break;
			case 9:staveEffect1.GetComponent<EasySprite_HSV>()._HueShift = 0f;  staveEffect1.GetComponent<EasySprite_HSV>()._Saturation = 0.68f; staveEffect1.GetComponent<EasySprite_HSV>()._ValueBrightness = 1.78f; break;
		}
		wizardAnim.SetInteger("Wizard",_Save.saveData.CurrentEvolution.currentClothe);
		staveAnim.SetInteger("Stave",_Save.saveData.CurrentEvolution.currentStave);
		weaponAnim.SetInteger("Weapon",_Save.saveData.CurrentEvolution.currentWeapon);

		serenityLayer1 = GameObject.Find("Layer1").GetComponent<SpriteRenderer>();
		serenityLayer2 = GameObject.Find("Layer2").GetComponent<SpriteRenderer>();
		serenityLayer3 = GameObject.Find("Layer3").GetComponent<SpriteRenderer>();
		serenityLayer4 = GameObject.Find("Layer4").GetComponent<SpriteRenderer>();

		serenityFor = GameObject.Find("SerenityFor").GetComponent<EasySprite_Additive>();
		
		serenityAnimator = GameObject.Find("SerenityEffect").GetComponent<Animator>();
		wizardBarBack = GameObject.Find("WizardLifeBar");
		lifeBar_p = GameObject.Find("WizardLife+");
		lifeBar_m = GameObject.Find("WizardLife-");
		StaminaBar_p = GameObject.Find("Stamina+");
		StaminaBar_m = GameObject.Find("Stamina-");
		ShieldBar_m = GameObject.Find("ShildBar--");
		Shield = GameObject.Find("Shield").GetComponent<Animator>();
		ShieldBack = GameObject.Find("ShieldBack").GetComponent<Animator>();
		ShieldStrikeBack = GameObject.Find("ShieldStrikeBack").GetComponent<SpriteRenderer>();
		// Start once more than a second back gives the Update glow formula an alpha of 0.
		lastAtackedTime = DateTime.Now-new TimeSpan(0,1,0);
		SerennityStar1=_Save.saveData.CurrentEvolution.upgrades[Evolution.SERENITY]>=1;
		SerennityStar2=_Save.saveData.CurrentEvolution.upgrades[Evolution.SERENITY]>=2;
		SerennityStar3=_Save.saveData.CurrentEvolution.upgrades[Evolution.SERENITY]>=3;
		SerennityStar4=_Save.saveData.CurrentEvolution.upgrades[Evolution.SERENITY]>=4;
		SerennityStar5=_Save.saveData.CurrentEvolution.upgrades[Evolution.SERENITY]>=5;
		// Called last, so that every reset step runs after the lookups above.
		Restart();
	}
	

	
	public static void Restart()
	{
		// Accepted by the setter's guard because maxHP is above the current HP. The call also
		// redraws the life bar.
		ActualHP=ability.maxHP;
		serenityRealValue=0;
		serenityShownValue=0;
		invulnerable = false;
		// The shield capacity is twice maxHP, or three times with the shield upgrade at level 2 or higher.
		// Example: maxHP 100 gives 200 or 300.
		shieldMaxPoint=ability.maxHP * (_Save.saveData.CurrentEvolution.upgrades[Evolution.SHIELD] >= 2 ? 3 : 2);
		// A shield that is still up, or inside its 0.75 s grace window, is emptied and dropped
		// with the quick animation.
		if(isShieldOn())
		{
			shieldPoint=0;
			Shield.speed=1;
			Shield.SetBool("quick",true);
			Shield.SetBool("in",false);
			ShieldBack.speed=1;
			ShieldBack.SetBool("quick",true);
			ShieldBack.SetBool("in",false);
		}

		// A scale of 0 shows no stamina lost yet.
		StaminaBar_m.transform.localScale=new Vector3(0,1,1);
		wizardAnim.SetBool("Alive",true);
		staveAnim.SetBool("Alive",true);
		weaponAnim.SetBool("Alive",true);

		// If the wizard has no Smoke child, GetComponentInChildren returns null. Reading
		// .gameObject then throws, and the empty catch absorbs it. The same holds for Ice below.
		try {
			Destroy ((wizard.GetComponentInChildren(typeof(Smoke))).gameObject);
		} 	catch(Exception){}
		serenityLayer1.color=new Color(1,1,1,0);
		serenityLayer2.color=new Color(1,1,1,0);
		serenityLayer3.color=new Color(1,1,1,0);
		serenityLayer4.color=new Color(1,1,1,0);
		serenityFor._Alpha=0;
		serenityLayer1.enabled=false;serenityLayer2.enabled=false;serenityLayer3.enabled=false;serenityLayer4.enabled=false;
		serenityFor.enabled=false;
		serenityFor.GetComponent<SpriteRenderer>().enabled=false;
		// Resumes the animators and particle systems in case the game ended while paused.
		Pause(false);
		try {
			Destroy ((wizard.GetComponentInChildren(typeof(Ice))).gameObject);
		} 	catch(Exception){}
	}

	public static void ShieldUp(float value)
	{
		// Shield gain scales with magic. Example: value 50 and magic 20 give 30 points at 0.03, or
		// 40 at 0.04 with the shield upgrade at level 2 or higher.
		value *= ability.magic * (_Save.saveData.CurrentEvolution.upgrades[Evolution.SHIELD] >= 2 ? 0.04f : 0.03f);
		// Points add up but never exceed shieldMaxPoint.
		shieldPoint = Mathf.Min(value+shieldPoint, shieldMaxPoint);
		// Resetting shieldDownStart makes isShieldOn true for at least 0.75 s, even when value is
		// zero.
		shieldUpStart = DateTime.Now;
		shieldDownStart = DateTime.Now;
		FreshShield();
		Shield.SetBool("in",true);
		ShieldBack.SetBool("in",true);
	}
	
	static void FreshShield()
	{
		Shield.SetBool("quick",false);
		ShieldBack.SetBool("quick",false);
		// The bar shows the lost fraction. 50 of 200 points gives a scale of 0.75.
		float ratio=1-(shieldPoint/shieldMaxPoint);
		ShieldBar_m.transform.localScale=new Vector3(ratio>1?1:ratio,1,1);
		
		// Depletion is handled once, while "in" is still set. It starts the 0.75 s grace window
		// and destroys every Arrow under the Wizard object.
		if(shieldPoint<=0 && Shield.GetBool("in"))
		{
			shieldPoint=0;
			Shield.SetBool("in",false);
			ShieldBack.SetBool("in",false);
			shieldDownStart=DateTime.Now;	
			foreach (Arrow c in GameObject.Find ("Wizard").GetComponentsInChildren<Arrow>())
				Destroy(c.gameObject);
		}
	}
	
	static void setLifebar(float max, float current)
	{
		// If max is zero this divides to NaN or infinity. The bars are hidden only at zero HP,
		// meaning the ratio is 1, as LifeBar.setLifebar hides a person's bar.
		float ratio= (1 - current/max);
		lifeBar_m.transform.localScale=new Vector3(ratio, 1, 1);
		bool activeLifeBar = ratio < 1; 
		wizardBarBack.GetComponent<Renderer>().enabled = activeLifeBar;
		lifeBar_p.GetComponent<Renderer>().enabled = activeLifeBar;
		lifeBar_m.GetComponent<Renderer>().enabled = activeLifeBar;
		StaminaBar_p.GetComponent<Renderer>().enabled = activeLifeBar;
		StaminaBar_m.GetComponent<Renderer>().enabled = activeLifeBar;
	}
	
	public static void Pause(bool pause)
	{
		wizardAnim.speed= pause?0:1;
		staveAnim.speed= pause?0:1;
		weaponAnim.speed= pause?0:1;
		// The two effect objects are found by name on every call, so both must exist in the scene.
		GameObject.Find("StaveEffect1").GetComponent<Animator>().speed=pause?0:1;
		GameObject.Find("WeaponEffect1").GetComponent<Animator>().speed=pause?0:1;
		var particleSystems = wizard.GetComponentsInChildren<ParticleSystem>();
		foreach( var o in particleSystems ) 
		{
			if( pause )
				o.Pause();
			else
				o.Play();
		}
		
	}
	
	
	/// <summary>
	/// Returns the HP actually lost, which is oldHP minus the new HP.
	/// </summary>
	public static float Atacked(int type, float value, Person p = null)
	{
		if(!invulnerable)
		{
			if(SerennityStar3 && IsInSerenity()) 
				value *=0.8f;
			float oldHP=lifePoint;
			if(isShieldOn())
			{
				// The whole hit goes to the shield even when it is larger than the points left.
				// With 10 points and a hit of 30, the shield drops to 0 and HP is untouched.
				shieldPoint-=value;
				shieldPoint=Mathf.Max(shieldPoint, 0);
				FreshShield();
				// With the shield upgrade, a quarter of the damage absorbed by the shield is reflected to
				// a living attacker. The absorbed damage does not reach HP, so the return value is
				// 0.
				if(_Save.saveData.CurrentEvolution.upgrades[Evolution.SHIELD] >= 1 && p != null && p.State != Person.DEATH) {
					p.Atacked(type, value / 4, p);
				}
			}
			else
				AtackWithoutShield(type, value);
			// Checked after FreshShield, which may already have cleared "in". The glow timestamp
			// moves only once the shield has been up for more than 1 s.
			if(Shield.GetBool("in"))
			{
				if((DateTime.Now-shieldUpStart).TotalSeconds>1)
					lastAtackedTime=DateTime.Now;
			}
	
			return oldHP-lifePoint;
		}
		return 0;
		
	}
	
	static void AtackWithoutShield(int type, float value)
	{
		Sounds.PlaySound(Sounds.HMMM);
		// In the tutorial, a hit that would leave less than 5 HP sets HP to 5 instead. At 20 HP, a
		// hit of 18 gives 5.
		if(GamePlace.Mode == GameMode.TUTORIAL && ActualHP < value + 5)
			ActualHP = 5;
		else switch (type)
		{
			case Person.NORMALATACK:
				// A normal attack is reduced by sqrt(armor)%. Example: armor 400 gives sqrt 20, so 80%
				// of the damage lands. Armor of 10000 or more makes total zero or negative, which
				// heals.
				float total = (1 -(Mathf.Sqrt(ability.armor)/100));
				if(total <= 0)
					UnityEngine.Debug.Log("ERROR");
				ActualHP-=(value * total);
				break;
			// Poison, like the default case, ignores armor.
			case Person.POISON:
					ActualHP-=value;
					break;
			default:
				ActualHP-=value;
				break;
		}
	}
	
	public static void AddGold(int gold, int type)
	{
		if(lifePoint>0)
		{
            if (GamePlace.Mode != GameMode.TUTORIAL && GamePlace.Mode != GameMode.TRAINING)
            {
				// Challenge mode on stage 0 pays 15% of the gold.
				float ratio = (GamePlace.Mode == GameMode.CHALLENGE && _Save.saveData.CurrentStages.currentStage == 0 )? 0.15f : 1;
                // 100 gold at a time multiplier of 2 and ratio 1 adds 50. Achievement counters get
                // this amount truncated to an int.
                float add = (gold / GamePlace.timeMultiplier()) * ratio;
                _Save.saveData.CurrentEvolution.Gold += add;
                
                if (type == Person.CAPTAIN_BILL ||  // the pirates
                    type == Person.JIM ||
                    type == Person.JACK ||
                    type == Person.JOHN
                    )
                    _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_TAKE_WHAT_YA_CAN, (int)add);
                    
                if (type != Person.FAUN)	// not the faun's theft
                    _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_HEAR_ME_ROAR, (int)add);
            }
        }
	}
	
	public static int GetGold()
	{
		// Reads the score board, not the saved gold that AddGold increases.
		return ScoreBoard.getGold();
	}

	public static void StartSpell(int type, int value)
	{
		int baseValue=value;
		if(IsInSerenity())
		{
			// Serenity raises the value. At serenity 300, star 4 gives 300/500 = 0.6, so a value
			// of 10 becomes 16. Without star 4 the divisor is 600, giving 15.
			float spellIncreaseRatio= serenityRealValue/(SerennityStar4?500f:600f);	
			float newValue=value+value*spellIncreaseRatio;
			value=(int)newValue;
		}
		float realValue;
		
		// Value 4 gives 48, value 10 gives 200 and value 30 gives 1000.
		if(value<=5)
			realValue=value*value*3;
		else if(value<=25)
			realValue=10*value+value*value;
		else
			realValue=600+(value-20)*40;
		// Value 10 gives 20 experience. The square is capped at 900, so value 40 gives 40 + 90 =
		// 130.
		float expIncrease=value+Mathf.Min(value*value,900)*0.1f; 
		if(GamePlace.Mode!=GameMode.TUTORIAL)
			_Save.saveData.CurrentEvolution.addEXP(expIncrease);
		
		// The spell receives the unboosted value, the boosted value and the derived strength.
		Spell.NewSpell(type, baseValue, value, realValue);
		// Picks the animation for the spell type. Type 15 and any unlisted type play none.
		switch(type)
		{
		case EARTHSPIKE:staticObject.StartCoroutine(SwordMove2(1, 2));break;
		case LIGHTNINGSTRIKE:staticObject.StartCoroutine(StaveMove2(1.5f,0));break;

		case FIREBALL:staticObject.StartCoroutine(StaveMove2(0.5f,0));break;

		case LIFEDRAIN:StaveMove1();break;
		case WINDWAVE:StaveMove1();break;
		case WATERCANON:
			// Value 12 gives sqrt(sqrt(36)) × 1.8, about 4.41 s, so the stave holds for about 5.16
			// s.
			float time=Mathf.Sqrt(Mathf.Sqrt(value*3))*1.8f;
			staticObject.StartCoroutine(StaveMove2(time+0.75f,0));
			break;
		case WATERSHIELD:staticObject.StartCoroutine(SwordMove2(3, 1));break;
		case SWORDCUT:UseWeapon();break;
		case SHIELD:StaveMove1();break;
		case MUD:StaveMove1();break;
		case FREEZE:staticObject.StartCoroutine(StaveMove2(0.7f, 1));break;
		case HYPNOSIS:staticObject.StartCoroutine(StaveMove2(1.5f, 0));break;
		case POISONING:StaveMove1();break;
		case GUARDIANSPIRIT:staticObject.StartCoroutine(SwordMove2(2, 2));break;
		case 15:break;
		}
	}
	
	public static void StaveMove1()
	{
		staveAnim.SetTrigger("move1");
		staveEffect1.GetComponent<Animator>().SetTrigger("effect1");
		
		GameObject.Find("SpellSound").GetComponent<AudioSource>().Play();
			
	}
	/// <summary>
	/// With repeats 2 the sequence is begin, move2, wait, move2, wait, end.
	/// </summary>
	public static IEnumerator StaveMove2(float time, int repeats)
    {
        staveAnim.SetTrigger("move2begin");
        
        // The wait is skipped after the last trigger so that the single wait below ends the
        // sequence. repeats 0 gives begin, wait, end.
        for(int i = 0; i < repeats; i++)
		{
             staveAnim.SetTrigger("move2");
			if(i != repeats -1)
                yield return new WaitForSeconds(time);
		}
        yield return new WaitForSeconds(time);
        staveAnim.SetTrigger("move2end");

	}
	public static void UseWeapon()
	{
        weaponAnim.SetTrigger("move1");

	}
	
	/// <summary>
	/// The sword holds its pose for 0.5 + 0.35 × repeats seconds, so repeats 3 gives 1.55 s. The
	/// color argument selects the effect number.
	/// </summary>
	public static IEnumerator SwordMove2(int repeats, int color)
    {
		
        weaponAnim.SetBool("move2",true);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("WeaponEffect1").GetComponent<Animator>().SetBool("start",true);
		GameObject.Find("WeaponEffect1").GetComponent<Animator>().SetInteger("effectNum",color);
		yield return new WaitForSeconds(0.35f*repeats);
		GameObject.Find("WeaponEffect1").GetComponent<Animator>().SetBool("start",false);
		weaponAnim.SetBool("move2",false);
		
	}
    /// <summary>
    /// Works like StaveMove2 but waits 0.5 s after the begin trigger. It is an instance method, so
    /// it must run on a Wizard instance.
    /// </summary>
    public IEnumerator StaveShot(float time, int repeats)
    {
        staveAnim.SetTrigger("move2begin");
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < repeats; i++)
        {
            staveAnim.SetTrigger("move2");
            if (i != repeats - 1)
                yield return new WaitForSeconds(time);
        }
        yield return new WaitForSeconds(time);
        staveAnim.SetTrigger("move2end");

    }

    public static void StartSerenity(float smallValue, float bigValue)
    {
        // The gain is added only when the sum would pass 200. From 0, a smallValue of 10 adds
        // nothing (150), while 14 adds 210. From 100, a smallValue of 8 adds 120.
        float plusValue=smallValue*15;
		serenityRealValue +=((plusValue+serenityRealValue>200)?plusValue:0);
	
    }
	
    public static bool IsInSerenity()
    {
        return serenityRealValue > 0f;
    }
	
	public void BadeDance()
	{}
	
	// Update is called once per frame
	void Update () {
		
		serenityAnimator.speed=GamePlace.Pause?0:1;
		// The shield keeps animating during a pause while its quick drop is playing.
		Shield.speed=(GamePlace.Pause && !Shield.GetBool("quick"))?0:1;
		ShieldBack.speed=(GamePlace.Pause && !Shield.GetBool("quick"))?0:1;
		// lastUpdate is refreshed even while paused, so paused time is not counted when play
		// resumes.
		TimeSpan deltaTime=DateTime.Now-lastUpdate;
		if(!GamePlace.Pause)
		{ 


			// Drains 40 per second while the value is positive, and 800 per second once HP is
			// gone. The value can end slightly below zero, where draining stops.
			serenityRealValue-=((float)deltaTime.TotalSeconds)*40 *((0f < serenityRealValue)?1:0)*((lifePoint>0)?1:20);
			
			
			// Above 750 an extra 50 per second drains, for 90 in total.
			if(serenityRealValue >750f)
				serenityRealValue-=((float)deltaTime.TotalSeconds)*50;
			serenityShownValue = serenityRealValue;
            if (SerennityStar2 && IsInSerenity())
            {
                // Burns serenity/1000 × Magic per second. At 500 with Magic 20, one second gives
                // 10. An enemy at position 1 takes (3−1)/3 of that, about 6.67. At position 3 or
                // beyond it takes nothing.
                float damage = ((serenityRealValue / 1000f) * ((float)deltaTime.TotalSeconds) * Magic);
                foreach (Person p in GamePlace.enemies.transform.GetComponentsInChildren<Person>())
				{
					float distanceRatio=(3-p.Position)/3f;
					float enemyDamage = damage*distanceRatio;
					if( enemyDamage >0 && p.Type!=Person.FIREBALL_ENEMY && p.Type!=Person.ICE_MAGIC ) // projectiles are not burnt
						p.Atacked(0, enemyDamage );
				}
				if(SerennityStar5 && lifePoint>0)
				{
					// The fifth star heals serenity/500 times Magic per second, which is twice the
					// burn rate; a dead wizard is not healed.
					float recover = ((serenityRealValue / 500f )* ((float)deltaTime.TotalSeconds) * Magic);
					ActualHP+=recover;
				}
			}
			// Layer 1 is fully shown at 200. Layers 2, 3 and 4 fade in over 200–500, 400–700 and
			// 600–900. Any layer under 5% alpha is hidden, so at 350 layer 1 shows fully, layer 2
			// at 0.5, and layers 3 and 4 are hidden.
			float ratio= Mathf.Min(1,serenityShownValue/200);
			serenityLayer1.color=new Color(1,1,1,ratio);
			serenityLayer1.enabled=(ratio>0.05f);
			ratio= Mathf.Min(1,(serenityShownValue-200)/300);
			serenityLayer2.color=new Color(1,1,1,ratio);
			serenityLayer2.enabled=(ratio>0.05f);
			ratio= Mathf.Min(1,(serenityShownValue-400)/300);
			serenityLayer3.color=new Color(1,1,1,ratio);
			serenityLayer3.enabled=(ratio>0.05f);
			ratio= Mathf.Min(1,(serenityShownValue-600)/300);
			serenityLayer4.color=new Color(1,1,1,ratio);
			serenityLayer4.enabled=(ratio>0.05f);
			
			// The SerenityFor effect is fully shown at 500.
			ratio = Mathf.Min(1,serenityShownValue/500);
			serenityFor._Alpha=ratio;
			serenityFor.GetComponent<SpriteRenderer>().enabled=(ratio>0.05f);
			serenityFor.enabled=ratio>0.05f;
			// The bar shows the stamina lost.
			StaminaBar_m.transform.localScale= new Vector3(1-Stamina,1,1);
		}
		lastUpdate=DateTime.Now;
		if(_Save.saveData.CurrentEvolution.upgrades[Evolution.SHIELD] >= 1 ) 
		{
			// Alpha is 1 right after a hit and fades to 0 within 0.5 s. After 0.25 s it is 0.5.
			float ratio= 1-Mathf.Min(1,2*(float)((DateTime.Now-lastAtackedTime).TotalSeconds));
			ShieldStrikeBack.color=new Color(1,1,1,ratio);
		}
	}
	
	public static bool isShieldOn()
	{
		// Also true in the 0.75 s after ShieldUp or depletion, even with no points left.
		return shieldPoint > 0 || (DateTime.Now-shieldDownStart).TotalSeconds<0.75;
	}

	public static void EndGame()
	{
		// Only blocks damage. Restart clears the flag.
		invulnerable = true;
	}
}

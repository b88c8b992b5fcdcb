/*
 * Holds one player's progress: gold, experience, a star level for each ability, the owned clothes,
 * weapons and staves, and which of each is selected. It is saved and loaded through ISerializable
 * as one named value per field and per array slot. Level is worked out from experience using the
 * Points.LevelMin thresholds. The static helpers do not read the instance they are called on. They
 * read _Save.saveData.CurrentEvolution and the current stages, and from these they work out the
 * star budget, whether an ability is unlocked, and the spawn weights for special gems. addEXP and
 * the Gold setter write the save after each change.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


	[Serializable()]
    public class Evolution :  ISerializable
	{
		/// <summary>
		/// Writing this field directly skips the _Save.Save call that the Gold setter makes.
		/// </summary>
		public float gold = 0;
		private float exp;
		//Tudásfa
		public const int WATER_CANNON = 0;
		public const int FIRE_BALL = 1;
		public const int EARTH_SPIKES = 2;
		public const int WIND = 3;
		public const int HEAL = 4;
		public const int WEAPON = 5;
		public const int WATER_DRAGON = 6;
        public const int LIGHTNING = 7;
        public const int HYPNOSIS = 8;
		public const int POISON = 9;
		public const int SHIELD = 10;
		public const int GOLEM_SPELL = 11;
		public const int PHOENIX = 12;
		public const int MUD = 13;
		public const int FREEZE = 14;

		public const int SERENITY = 15;
		public const int FENRIR = 16;
		public const int UNIVERSAL = 17; 
		/// <summary>
		/// Sets the size of upgrades and the bound of IsSomethingUpgradable's loop. Each index
		/// below it is written to the save as its own "upgrade_" key.
		/// </summary>
		public const int upgradesLength = 18;

		/// <summary>
		/// Gem type ids that SpecilGemProbability compares its argument against. This numbering is
		/// separate from the ability indices, although GOLEM_SPELL is also used as a gem id there.
		/// </summary>
		private const int STONE = 6;
		private const int STAR = 7;
		private const int CRYSTAL = 8;
		private const int HEART = 9;
		private const int COAL = 10;
		private const int NUGGET = 12;

		/// <summary>
		/// Star level spent on each ability. The sum of these levels for the current save is
		/// UsedStars.
		/// </summary>
		public int[] upgrades = new int[upgradesLength];

        /// <summary>
        /// The size of 10 is repeated in the constructors and in GetObjectData, and the save stores
        /// ten keys per array. The size must be changed in all of these places together.
        /// </summary>
        public int[] clothes = new int[10];
        public int[] weapons = new int[10];
        public int[] staves = new int[10];

	    /// <summary>
	    /// Selected slot in the matching array. It starts at 0, the slot the constructor marks as
	    /// owned.
	    /// </summary>
	    public int currentClothe;
		public int currentStave;
	    public int currentWeapon;

		/// <summary>
		/// A new player starts with no gold or experience and owns only slot 0 of each equipment
		/// array, which is also selected.
		/// </summary>
		public Evolution(bool god)
		{
			gold = 0;
			exp = 0;

			foreach (int up in upgrades)
			{
				upgrades[up] = 0;	
			}
			// Starts at 1 because slot 0 is set to owned just below.
			for (int i = 1; i < 10; i++)
			{
				clothes[i] = 0;
				weapons[i] = 0;
				staves[i] = 0;
			}

			//Ezeket mindig viseli a kezdő Wizard
			clothes[0] = 1;
			weapons[0] = 1;
			staves[0] = 1;

			currentClothe = 0;
			currentStave = 0;
			currentWeapon = 0;
		}


        /// <summary>
        /// Deserialization constructor. Its keys must match GetObjectData exactly.
        /// SerializationInfo.GetValue throws when a key is missing, so a save made with fewer
        /// upgrades than upgradesLength fails to load.
        /// </summary>
        public Evolution (SerializationInfo info, StreamingContext ctxt)
        {
			gold = (float) info.GetValue ("gold", typeof(float));
			exp = (float) info.GetValue ("exp", typeof(float));
			
			// The field initializer has already allocated upgrades before this body runs, so
			// Length here is upgradesLength.
			for (int i = 0; i < upgrades.Length; i ++) 
			{
				upgrades[i] =  (int) info.GetValue ("upgrade_" + i, typeof(int));
			}
			for (int i = 0; i < 10; i ++) 
			{
				clothes[i] =  (int) info.GetValue ("clothe_" + i, typeof(int));
				weapons[i] =  (int) info.GetValue ("weapon_" + i, typeof(int));
				staves[i] =  (int) info.GetValue ("staves_" + i, typeof(int));
			}

			currentClothe =(int) info.GetValue ("currentClothe", typeof(int));
			currentStave =(int)  info.GetValue ("currentStave", typeof(int));
			currentWeapon =(int) info.GetValue ("currentWeapon", typeof(int));

        }


		/// <summary>
		/// Returns the first i where exp is still below the threshold of level i + 1. Experience
		/// below LevelMin(1) gives level 0. Experience at or above LevelMin(30) gives the cap of
		/// 30, the same cap getNextLevelMin checks.
		/// </summary>
		public int Level
		{
			get
			{
				for (int i = 0; i < 30; i++)
				{
					if (exp < Points.LevelMin(i + 1))
					{
						return i;
					}
				}
                return 30;
			}
		}

        /// <summary>
        /// Static, so it sums the star levels of the current save's evolution rather than those of
        /// any particular instance.
        /// </summary>
        public static int UsedStars
        {
            get
            {
                int sum = 0;
                foreach (int x in _Save.saveData.CurrentEvolution.upgrades)
                {
                    sum += x;
                }
                return sum;
            }
        }

        public static int FreeStars
        {
            get
            {
                // Stars earned across all stages, minus the stars already spent on upgrades.
                return _Save.saveData.CurrentStages.AllStar - UsedStars;
            }
        }

        /// <summary>
        /// Weight for spawning the given special gem. The UNIVERSAL upgrade level sets a total (0, 2, 3.5
        /// or 5), which is split between STAR, CRYSTAL and HEART in the ratio 0.7 : 0.25 : 0.05
        /// over the unlocked ones. At level 3 that gives about 2.58 and 0.92, summing to 3.5. At
        /// level 5 it gives 3.5, 1.25 and 0.25.
        /// </summary>
        public static float SpecilGemProbability(int gem)
        {
            int stage = _Save.saveData.CurrentStages.currentStage;
            bool tut = GamePlace.Mode == GameMode.TUTORIAL || GamePlace.Mode == GameMode.TUTORIAL;
            if (gem == STAR || gem == CRYSTAL || gem == HEART)
            {
                int universalLevel = _Save.saveData.CurrentEvolution.upgrades[UNIVERSAL];

                // Maps the UNIVERSAL level to the total weight. Level 0 gives 0, level 1 gives 2,
                // levels 2 and 3 give 3.5, and level 4 and above give 5.
                float totalWeight = (universalLevel < 1) ? 0 : (universalLevel < 2) ? (2) : (universalLevel < 4) ? 3.5f : 5;
                bool crystalUnlocked = universalLevel >= 3;
                bool heartUnlocked = universalLevel >= 5;

                // Adds up the ratios of the unlocked gems only, so the unlocked gems together
                // always get the whole total. At levels 1 and 2 the sum is just 0.7, so STAR takes
                // all of it (2 or 3.5). At level 4 the sum is 0.95, which gives STAR about 3.68
                // and CRYSTAL about 1.32.
                float ratioSum = 0.7f + (crystalUnlocked ? 0.25f : 0) + (heartUnlocked ? 0.05f : 0);
                switch (gem)
                {
                    case STAR:
                        if (universalLevel < 1) return 0;
                        else
                            return totalWeight * (0.7f / ratioSum);
                    case CRYSTAL:
                        if (!crystalUnlocked) return 0;
                        else
                            return totalWeight * (0.25f / ratioSum);
                    case HEART:
                        if (!heartUnlocked) return 0;
                        else
                            return totalWeight * (0.05f / ratioSum);
                }
            }
            else
            {
                switch (gem)
                {
                    case STONE:
                        {
                            // On stage 1 of challenge mode, the stone weight is fixed at 30 and
                            // the per-stage table is ignored.
                            if (stage == 1 && GamePlace.Mode == GameMode.CHALLENGE)
                                {
                                    return 30;
                                }
                                return StageInformation.stoneProbability[_Save.saveData.CurrentStages.currentStage];
                        }

                    case COAL:
                        {
                            // In the tutorial no coal appears. The nugget case below does the
                            // same.
                            if (tut) return 0;
                            return StageInformation.coalProbability[_Save.saveData.CurrentStages.currentStage];
                        }
                    case NUGGET:
                        {
                            if (tut) return 0;
                            return StageInformation.goldProbability[_Save.saveData.CurrentStages.currentStage];
                        }
                    case GOLEM_SPELL:
                        {
                            // The golem gem gets a weight of 8 only when FENRIR is unlocked and
                            // the wolf gem is enabled, the stage is 1 or later, the mode is story
                            // or challenge, and no golem gem is already on the field. Because of
                            // the last condition, at most one golem gem is on the field at a time.
                            bool fenrir = IsAbilityUnlocked(Evolution.FENRIR);
                            bool wolf = (Wolf.wolfGemEnable && stage >=1 && (GamePlace.Mode == GameMode.STORY || GamePlace.Mode == GameMode.CHALLENGE) && ! GemFrame.IsGemOnField(Evolution.GOLEM_SPELL));
                            return (fenrir && wolf) ? 8 : 0 ;
                        }
                }
            }
            // Any gem id not handled above gets a weight of 0.
            return 0;
        }

		public float EXP
		{
			get
			{
				return exp;
			}
		}
		
		/// <summary>
		/// Experience does not change, and nothing is saved, in training or in the tutorial. The
		/// score board is refreshed in every case. The gain is scaled by the time multiplier and by
		/// the level multiplier. Level is read before exp grows, so the multiplier comes from the
		/// level the player had before the gain.
		/// </summary>
		public void addEXP(float amount)
		{
            if (GamePlace.Mode != GameMode.TRAINING && GamePlace.Mode != GameMode.TUTORIAL)
            {
                float levelmp = Points.LevelXP_Multiplier(Level, _Save.saveData.CurrentStages.currentStage);
			    exp += amount * GamePlace.timeMultiplier() * levelmp;

				_Save.Save ();
            }
			// GameObject.Find returns null when the scene has no ScoreBoard. The exception that
			// follows is swallowed, so this method can also be called outside the game scene.
			try {
				GameObject.Find("ScoreBoard").GetComponent<ScoreBoard>().ExpChanged();

			} catch (Exception){}
		}
		
		public float Gold
		{
			get
			{
				return gold;
			}
			// Every assignment writes the save, including assignments that do not change the
			// value.
			set
			{
				gold = value;
				_Save.Save ();				
			}
		}
		
		/// <summary>
		/// Lower bound of the current level. Level 0 has a fixed floor of 0. ScoreBoard uses this
		/// and getNextLevelMin as the two ends of its progress bar.
		/// </summary>
		public int getLevelMin()
		{
			if (Level == 0)
				return 0;
			else
				return Points.LevelMin(Level);
		}

        /// <summary>
        /// Returns -1 at the level cap. ScoreBoard checks for a negative value to show the bar as
        /// full.
        /// </summary>
        public int getNextLevelMin()
		{
			if (Level >= 30)
				return -1;
			else
				return Points.LevelMin(Level + 1);
		}

        public static bool IsUpgradable(int upgrade)
        {
            Upgrade u = getUpgrade(upgrade);
            // Upgradable when the ability is unlocked, at least one star is unspent, and the
            // current level is below the ability's maxValue. All three are read from the current
            // save.
            return IsAbilityUnlocked(upgrade) && FreeStars > 0 && u.maxValue > _Save.saveData.CurrentEvolution.upgrades[upgrade];
        }

        public static bool IsSomethingUpgradable()
        {
            // Returns as soon as any ability passes IsUpgradable. Each check builds an Upgrade
            // through getUpgrade.
            for (int i = 0; i < Evolution.upgradesLength; ++i)
            {
                if (IsUpgradable(i))
                    return true;
            }
            return false;
        }

        public static bool IsAbilityUnlocked(int n)
		{
			// An ability unlocks once the stage just before its minStage has at least one star.
			// For example, a minStage of 3 checks GetStageStar(2).
			int stage = getUpgrade (n).minStage - 1;
			bool unlocked = _Save.saveData.CurrentStages.GetStageStar(stage) >= 1;

			// In the tutorial, the ability also counts as unlocked while that stage is the one
			// being played.
			bool unlockOnTutorial = GamePlace.Mode == GameMode.TUTORIAL && stage == _Save.saveData.CurrentStages.currentStage;
			return unlocked || unlockOnTutorial;
		}

        /// <summary>
        /// An index with no case returns a default Upgrade.
        /// </summary>
        public static Upgrade getUpgrade(int i)
        {
            Upgrade u = new Upgrade();
            switch (i)
            {
                // Each call constructs a new Upgrade, so callers that loop over abilities allocate
                // one Upgrade per index they check.
                case WATER_CANNON : u = new Upgrade("WATER CANNON" , "DialogUpgrade_0001"  , "Pushes back and hurts the nearest enemy" , "1 star: Increases attack range" , "2 stars: Increases power & effectiveness" , 1 ); break; 
				case FIRE_BALL : u = new Upgrade("FIREBALL" , "DialogUpgrade_0000"  , "Explodes upon contact with nearest enemy." , "1 star: bigger range of the explosion" , "2 stars: Increases damage" , 1 );	break;
				case EARTH_SPIKES : u = new Upgrade("EARTH SPIKES" , "DialogUpgrade_0002"  , "pointy spikes inflicts mechanical damage." , "1 star: Maximises range" , "2 stars: Increases effectiveness" , 1 );	break;
				case WIND : u = new Upgrade("WIND" , "DialogUpgrade_0003"  , "Slows down or pushes enemies back." , "1 star: the spell begins with a big gust" , "2 stars: Spell has increased effect" , 1 );	break;
				case HEAL : u = new Upgrade("HEAL" , "DialogUpgrade_0004"  , " Restores HP and heals poisoning" , "1 star: Increases effect" , "2 stars: Heals all allies" , 2 );	break;
				case WEAPON : u = new Upgrade("USE WEAPON" , "DialogUpgrade_0006"  , "Inflicts heavy damage near to wizard." , "1 star: long arm" , "2 stars:  blade dance" , 2 );	break;
				case WATER_DRAGON : u = new Upgrade("MIZUCHI" , "DialogUpgrade_0013"  , "Powerful water spirit" , " can be summoned 2 times in 1 battle." , "1 star: stronger   2 stars: 3rd summoning" , 3 );	break;
				case LIGHTNING : u = new Upgrade("LIGHTNING" , "DialogUpgrade_0005"  , "Shock the nearest enemy" , "1 star: Chance of spreading to other enemies" , "2 stars: Increases chance of spreading" , 3 );	break;
				case POISON : u = new Upgrade("POISONOUS GAS" , "DialogUpgrade_0007"  , "Poisoned enemy loses their HP slowly." , "1 star: lower speed & lower armor" , "2 stars: Increases effect duration" , 4 );	break;
				case GOLEM_SPELL : u = new Upgrade("GOLEM" , "DialogUpgrade_0011"  , "Stone guardian, no more than 2" , "allowed on the field at once." , "1 star: 4 golems      2 stars: stronger" , 4 );	break;
				case SHIELD : u = new Upgrade("FORCE SHIELD" , "DialogUpgrade_0010"  , "Offers protection from attacks," , "poisoning and freezing." , "1 star: Returns attack   2 stars: stronger" , 5 );	break;
				case MUD : u = new Upgrade("MYSTIC MUD" , "DialogUpgrade_0014"  , "Makes non flying enemies move slower." , "1 star: Increases duration" , "2 stars: Increases effectiveness" , 6 );	break;
				case PHOENIX : u = new Upgrade("CURSE OF THE PHOENIX" , "DialogUpgrade_0015"  , "Encursed enemies that return after" , "death, to fight by your side." , "1s: Increases duration  2s: hotter fire" , 7 );	break;
				case FREEZE : u = new Upgrade("FREESE" , "DialogUpgrade_0008"  , "Make enemies unfit to fight for a while." , "1 star: Frozen enemies are weaker" , "2 stars: Increases duration" , 8 );	break;
				case HYPNOSIS : u = new Upgrade("HYPNOSIS" , "DialogUpgrade_0012"  , "Forces the nearest enemy to fight for us." , "1 stars: Increases duration" , "2 stars: Chance of dying after the service" , 9 );	break;
				case SERENITY : u = new Upgrade("SERENITY AURA" , "DialogUpgrade_0016"  , "1: Wizard is stronger after big spell" , " 2: Wounds nearby enemies  3: Tougher" , " 4: Increases duration  5: Autoheals"  , 6 , 5 );	break;
				case UNIVERSAL : u = new Upgrade("AMBER" , "DialogUpgrade_0017"  , "Can substitute stones of any colour" , "2 star: more gems   3 star: Ametyst" , "4 star: more gems   5 star: Diamond"  , 4 , 5 );	break;
				case FENRIR : u = new Upgrade("FENRIR THE DIREWOLF" , "DialogUpgrade_0019"  , "loyal friend and powerful ally" , "1 star: Autoheals  2: +Damage  3: block" , " 4: range attack  5: +Strength"  , 3 , 5 );	break;
			}
			return u;
		}	

        /// <summary>
        /// The key names and loop counts must mirror the deserialization constructor, or saved data
        /// will not load.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
			info.AddValue ("gold", gold);
			info.AddValue ("exp", exp);
			
			for (int i = 0; i < upgrades.Length; i++) 
			{
				info.AddValue ("upgrade_"+i, upgrades[i]);
			}
			for (int i = 0; i < 10; i++) 
			{
				info.AddValue ("clothe_"+i, clothes[i]);
				info.AddValue ("weapon_"+i, weapons[i]);
				info.AddValue ("staves_"+i, staves[i]);
			}
			
			info.AddValue ("currentClothe", currentClothe);
			info.AddValue ("currentStave", currentStave);
			info.AddValue ("currentWeapon", currentWeapon);
        }

    }

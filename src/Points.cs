using UnityEngine;
using E = EnemyStarter.EStarter;

/// <summary>
/// The game's balance tables: prices and bonuses of the equipment, the wizard's and Fenrir's stats,
/// the EXP of each level and the enemy waves of every stage.
/// </summary>
public static class Points
{
	// Row (int)Equipment * 10 + item: name and three dialog texts. WizardTable cuts "HIGH " from
	// clothe names and "ORIGINAL " from weapon names.
	static readonly string[,] equipmentTexts = {
		{ "Novice Robe", "Plain grey wool.", "Every wizard", "starts in one." },
		{ "Wanderer Cloak", "Warm and patched.", "Made for long", "roads." },
		{ "Weaver Robe", "Woven of spider silk,", "it turns claws", "and fangs." },
		{ "Night Robe", "Dark as a moonless", "night, light as", "a bat's wing." },
		{ "High Desert Robe", "Keeps out the sun,", "the sand and", "the worms." },
		{ "Sea Coat", "Salt-stained and", "heavy, it has seen", "many boardings." },
		{ "High Elven Robe", "Taken from the dark", "elves, it still", "smells of the forest." },
		{ "Fur Mantle", "Thick furs for the", "northern winters", "and their axes." },
		{ "Frost Robe", "Cold to the touch,", "colder to", "its foes." },
		{ "High Archmage Robe", "Worn only by", "the masters of", "every element." },

		{ "Oak Stave", "A sturdy branch", "of an old oak.", "" },
		{ "Willow Stave", "Bends, never", "breaks.", "" },
		{ "Amber Stave", "An amber stone", "sleeps in its head.", "" },
		{ "Bone Stave", "Carved from the bone", "of a giant bat.", "" },
		{ "Sun Stave", "Holds the heat", "of the desert noon.", "" },
		{ "Coral Stave", "Grown on the", "bottom of the sea.", "" },
		{ "Shadow Stave", "Drinks the light", "around it.", "" },
		{ "Rune Stave", "Its runes wake", "the old gods.", "" },
		{ "Ice Stave", "Never melts,", "not even in fire.", "" },
		{ "Star Stave", "A fallen star", "on a silver rod.", "" },

		{ "Dagger", "Short, sharp", "and always at hand.", "" },
		{ "Short Sword", "A soldier's", "first blade.", "" },
		{ "Hand Axe", "Splits wood", "and shields alike.", "" },
		{ "Sabre", "A curved blade", "for quick cuts.", "" },
		{ "Original Scimitar", "Forged in the", "desert cities.", "" },
		{ "Cutlass", "The pirates'", "favourite.", "" },
		{ "Original Elven Blade", "Light and", "deadly silent.", "" },
		{ "Bearded Axe", "A northern axe", "with a long reach.", "" },
		{ "Ice Blade", "Its cut", "freezes the blood.", "" },
		{ "Original Dragon Sword", "Tempered in", "dragon fire.", "" }
	};

	// Same rows: maxHP, strength, magic, armor, range of the item at level 1.
	static readonly float[,] equipmentBonus = {
		{ 10, 0, 0, 0, 0 }, { 30, 0, 0, 10, 0 }, { 60, 0, 0, 20, 0 }, { 100, 0, 0, 40, 0 }, { 150, 0, 0, 60, 0 },
		{ 210, 0, 0, 90, 0 }, { 280, 0, 0, 120, 0 }, { 360, 0, 0, 160, 0 }, { 450, 0, 0, 200, 0 }, { 600, 0, 0, 300, 0 },

		{ 0, 0, 5, 0, 0 }, { 0, 0, 10, 0, 0 }, { 0, 0, 18, 0, 0 }, { 0, 0, 28, 0, 0 }, { 0, 0, 40, 0, 0 },
		{ 0, 0, 55, 0, 0 }, { 0, 0, 72, 0, 0 }, { 0, 0, 92, 0, 0 }, { 0, 0, 115, 0, 0 }, { 0, 0, 150, 0, 0 },

		{ 0, 5, 0, 0, 10 }, { 0, 10, 0, 0, 12 }, { 0, 18, 0, 0, 14 }, { 0, 28, 0, 0, 16 }, { 0, 40, 0, 0, 18 },
		{ 0, 55, 0, 0, 20 }, { 0, 72, 0, 0, 22 }, { 0, 92, 0, 0, 24 }, { 0, 115, 0, 0, 26 }, { 0, 150, 0, 0, 30 }
	};

	// Gold of buying item 0..9; upgrades cost more at each level.
	static readonly int[] clothePrice = { 100, 300, 600, 1000, 1600, 2400, 3500, 5000, 7000, 10000 };
	static readonly int[] stavePrice = { 80, 250, 500, 800, 1300, 2000, 2900, 4100, 5800, 8000 };

	// EXP needed for levels 0..30.
	static readonly int[] levelMin = { 0, 100, 250, 500, 900, 1400, 2000, 2800, 3800, 5000, 6500,
		8200, 10000, 12500, 15000, 18000, 21500, 25000, 29000, 33500, 38500,
		44000, 50000, 57000, 64000, 72000, 81000, 90000, 100000, 112000, 125000 };

	// Waves of stages 1..10 (EnemyStarter.EStarter: type, first, loop, last, count, duration,
	// multiplier, champion). Each stage ends with a negative type and its last three rows are the
	// champions that bring the three stars, late in the stage's loop (Stage.Normal) so that the
	// champions of the challenges come first.
	static readonly E[] enemyStarters = {
		// 1: goblins, orcs and mercenaries
		new E(0, 3, 12, 0, 2, 2, 1, false), new E(1, 40, 25, 0, 1, 1, 1, false), new E(0, 60, 30, 0, 3, 1, 1, false),
		new E(2, 100, 40, 0, 1, 1, 1, false), new E(3, 200, 45, 0, 1, 1, 1, false),
		new E(1, 265, 0, 0, 1, 1, 1, true), new E(2, 280, 0, 0, 1, 1, 1, true), new E(3, 295, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 2: wasp spiders, blood shamans, executioners
		new E(0, 3, 15, 0, 3, 2, 1, false), new E(1, 20, 25, 0, 2, 3, 1, false), new E(4, 45, 40, 0, 1, 1, 1, false),
		new E(6, 70, 45, 0, 1, 1, 1, false), new E(2, 100, 50, 0, 1, 1, 1, false), new E(7, 150, 60, 0, 1, 1, 1, false),
		new E(6, 290, 0, 0, 1, 1, 1, true), new E(4, 305, 0, 0, 1, 1, 1, true), new E(7, 320, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 3: rats, bats, archers
		new E(10, 3, 15, 0, 3, 1, 1, false), new E(8, 25, 30, 0, 2, 3, 1, false), new E(9, 45, 35, 0, 1, 1, 1, false),
		new E(2, 80, 45, 0, 1, 1, 1, false), new E(3, 160, 60, 0, 1, 1, 1, false),
		new E(8, 315, 0, 0, 1, 1, 1, true), new E(2, 330, 0, 0, 1, 1, 1, true), new E(9, 345, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 4: the desert: shadow monks, sandworms, efreetis
		new E(3, 5, 30, 0, 1, 1, 1, false), new E(7, 20, 40, 0, 1, 1, 1, false), new E(11, 40, 45, 0, 1, 1, 1, false),
		new E(15, 60, 50, 0, 1, 1, 1, false), new E(12, 90, 60, 0, 1, 1, 1, false),
		new E(7, 340, 0, 0, 1, 1, 1, true), new E(11, 355, 0, 0, 1, 1, 1, true), new E(12, 370, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 5: the pirates
		new E(19, 3, 20, 0, 2, 3, 1, false), new E(17, 15, 30, 0, 1, 1, 1, false), new E(18, 30, 30, 0, 1, 1, 1, false),
		new E(9, 50, 40, 0, 2, 2, 1, false), new E(7, 80, 50, 0, 1, 1, 1, false), new E(3, 120, 60, 0, 1, 1, 1, false),
		new E(20, 200, 80, 0, 1, 1, 1, false),
		new E(17, 365, 0, 0, 1, 1, 1, true), new E(18, 380, 0, 0, 1, 1, 1, true), new E(20, 395, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 6: the dark elves and their beasts
		new E(26, 3, 20, 0, 2, 3, 1, false), new E(23, 20, 30, 0, 1, 1, 1, false), new E(25, 45, 40, 0, 1, 1, 1, false),
		new E(24, 70, 50, 0, 1, 1, 1, false), new E(21, 150, 120, 0, 1, 1, 1, false),
		new E(25, 365, 0, 0, 1, 1, 1, true), new E(23, 380, 0, 0, 1, 1, 1, true), new E(24, 395, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 7: the vikings
		new E(27, 3, 20, 0, 2, 3, 1, false), new E(28, 40, 45, 0, 1, 1, 1, false), new E(27, 60, 40, 0, 3, 2, 1, false),
		new E(29, 150, 90, 0, 1, 1, 1, false),
		new E(27, 365, 0, 0, 1, 1, 1, true), new E(28, 380, 0, 0, 1, 1, 1, true), new E(29, 395, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 8: ice and snow
		new E(30, 3, 15, 0, 3, 1, 1, false), new E(2, 20, 30, 0, 1, 1, 1, false), new E(9, 40, 40, 0, 1, 1, 1, false),
		new E(32, 60, 45, 0, 1, 1, 1, false), new E(33, 90, 60, 0, 1, 1, 1, false), new E(3, 120, 60, 0, 1, 1, 1, false),
		new E(31, 200, 120, 0, 1, 1, 1, false),
		new E(32, 390, 0, 0, 1, 1, 1, true), new E(33, 405, 0, 0, 1, 1, 1, true), new E(31, 420, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 9: the dragon's land; the dragon itself comes only in the challenge
		new E(8, 3, 20, 0, 2, 3, 1, false), new E(13, 15, 25, 0, 2, 2, 1, false), new E(23, 30, 35, 0, 1, 1, 1, false),
		new E(14, 50, 40, 0, 1, 1, 1, false), new E(25, 70, 45, 0, 1, 1, 1, false), new E(3, 100, 60, 0, 1, 1, 1, false),
		new E(25, 390, 0, 0, 1, 1, 2, true), new E(23, 405, 0, 0, 1, 1, 2, true), new E(3, 420, 0, 0, 1, 1, 1, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false),
		// 10: the first enemies, twice as strong
		new E(0, 3, 10, 0, 3, 2, 2, false), new E(1, 20, 20, 0, 2, 3, 2, false), new E(2, 40, 30, 0, 2, 2, 2, false),
		new E(3, 60, 40, 0, 1, 1, 2, false),
		new E(1, 390, 0, 0, 1, 1, 2, true), new E(2, 405, 0, 0, 1, 1, 2, true), new E(3, 420, 0, 0, 1, 1, 2, true),
		new E(-1, 0, 0, 0, 0, 1, 1, false)
	};

	/// <summary>
	/// Gold of buying (level 0) or upgrading the item; buying costs the base price and each
	/// upgrade half of it more than the one before. Level 4 is the top, so its price is out of
	/// reach.
	/// </summary>
	public static int GetEquipmentPoint(int item, int level, Equipment equipment, Property property)
	{
		if (level >= 4)
			return int.MaxValue;
		int price = equipment == Equipment.Clothe ? clothePrice[item] : stavePrice[item];
		return price * (2 + level) / 2;
	}

	/// <summary>
	/// The item's name, texts, price and bonuses; each level above 1 adds a quarter of the level 1
	/// bonus, and level 0 (not owned yet) shows what buying gives. The flag is false at every call
	/// and changes nothing.
	/// </summary>
	public static WizardAbility GetEquipmentAbilities(Equipment equipment, int item, int level, bool flag)
	{
		int row = (int)equipment * 10 + item;
		WizardAbility wa = new WizardAbility(equipmentTexts[row, 0], equipmentTexts[row, 1],
			equipmentTexts[row, 2], equipmentTexts[row, 3], equipmentBonus[row, 4]);
		float rate = (3 + Mathf.Max(level, 1)) / 4f;
		wa.maxHP = (int)(equipmentBonus[row, 0] * rate);
		wa.strength = (int)(equipmentBonus[row, 1] * rate);
		wa.magic = (int)(equipmentBonus[row, 2] * rate);
		wa.armor = (int)(equipmentBonus[row, 3] * rate);
		wa.price = GetEquipmentPoint(item, level, equipment, Property.Price);
		return wa;
	}

	/// <summary>
	/// The wizard's stats: his level's base plus what the three items give. Wizard caps the level
	/// by the stage before calling, so the stage (-1 in the menu) changes nothing here.
	/// </summary>
	public static WizardAbility GetAbility(int level, int stage, int clothe, int clotheLevel, int weapon, int weaponLevel, int stave, int staveLevel)
	{
		WizardAbility wa = new WizardAbility();
		wa.maxHP = 100 + 20 * level;
		wa.strength = 20 + 3 * level;
		wa.magic = 20 + 3 * level;
		WizardAbility[] items = {
			GetEquipmentAbilities(Equipment.Clothe, clothe, clotheLevel, false),
			GetEquipmentAbilities(Equipment.Weapon, weapon, weaponLevel, false),
			GetEquipmentAbilities(Equipment.Stave, stave, staveLevel, false)
		};
		foreach (WizardAbility item in items)
		{
			wa.maxHP += item.maxHP;
			wa.strength += item.strength;
			wa.magic += item.magic;
			wa.armor += item.armor;
			wa.range += item.range;
		}
		return wa;
	}

	public static int LevelMin(int level)
	{
		return levelMin[level];
	}

	/// <summary>
	/// A wizard past the level cap of the stage (StageInformation.MaxStageLevel) earns half EXP.
	/// </summary>
	public static float LevelXP_Multiplier(int level, int stage)
	{
		return level < (stage + 1) * 4 ? 1f : 0.5f;
	}

	/// <summary>
	/// Fenrir grows with the wizard's level, capped by the stage like the wizard's own.
	/// </summary>
	public static PersonAbility GetFenrirAbility(int level, int stage)
	{
		level = Mathf.Min(level, (stage + 1) * 4);
		return new PersonAbility(150 + 30 * level, 15 + 3 * level, 40, 40);
	}

	/// <summary>
	/// Index of the first wave of stage 1..10: the row after the stage - 1 th end mark.
	/// </summary>
	public static int EnemyStarterBegin(int stage)
	{
		int begin = 0;
		for (int s = 1; s < stage; begin++)
			if (enemyStarters[begin].enemyType < 0)
				s++;
		return begin;
	}

	public static E GetEnemyStarters(int index)
	{
		return enemyStarters[index];
	}
}

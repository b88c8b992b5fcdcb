/*
 * Checks prices, levels and stats on the menu's tables through a new save's Evolution. Buy opens
 * an item's dialog and presses its buy button. The battle test rebuilds by hand the hierarchy the
 * battle code looks for, then ticks the stage seconds directly.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PointsTests
{
	/// <summary>
	/// Hides Game.NewSave here so that each test gets the new save's Evolution and can change it
	/// directly.
	/// </summary>
	static Evolution NewSave() { Game.NewSave(); return _Save.saveData.CurrentEvolution; }

	/// <summary>
	/// Opens the item's dialog from its button in the column and presses the dialog's buy button.
	/// </summary>
	static void Buy(MenuColumn column, string item)
	{
		GameObject button = ButtonUnder(item, column);
		GameObject getIt = ButtonUnder("DialogButtonGetIt", GameObject.Find("MenuDialog").GetComponent<MenuDialog>());
		// One frame runs between placing the buttons and clicking them.
		EngineHost.RunFrame();
		Click(button);
		Click(getIt);
	}

	[Fact]
	public void BuyingAClotheAndAWeaponTakesTheirPriceAndTooLittleGoldBuysNothing()
	{
		Evolution evolution = NewSave();
		_Save.saveData.CurrentStages.CurrentStageStar = 3;
		int clothePrice = Points.GetEquipmentPoint(1, 0, Equipment.Clothe, Property.Price);
		int weaponPrice = Points.GetEquipmentPoint(1, 0, Equipment.Weapon, Property.Price);
		// Gold is exactly the two prices together; with prices of 100 and 200, for example, 300
		// gold becomes 200 after the clothe and 0 after the weapon.
		evolution.Gold = clothePrice + weaponPrice;
		ClothesTable clothes = GameObject.Find("ClothesTable").GetComponent<ClothesTable>();
		WeaponTable weapons = GameObject.Find("WeaponsTable").GetComponent<WeaponTable>();

		Buy(clothes, "1_Clothe");
		Assert.Equal(1, evolution.clothes[1]);
		Assert.Equal(1, evolution.currentClothe);
		Assert.Equal(weaponPrice, evolution.Gold);

		Buy(weapons, "1_WeaponButton");
		Assert.Equal(1, evolution.weapons[1]);
		Assert.Equal(0, evolution.Gold);

		// A second buy of the same clothe at 0 gold changes nothing: the level stays 1 and the
		// gold stays 0.
		Buy(clothes, "1_Clothe");
		Assert.Equal(1, evolution.clothes[1]);
		Assert.Equal(0, evolution.Gold);
	}

	[Fact]
	public void AnItemAtTheTopLevelIsNotBoughtAgain()
	{
		Evolution evolution = NewSave();
		// Level 4 counts as the top here: with plenty of gold, the buy must leave both level and
		// gold as they were.
		evolution.clothes[0] = 4;
		evolution.Gold = 1000000;
		Buy(GameObject.Find("ClothesTable").GetComponent<ClothesTable>(), "0_Clothe");
		Assert.Equal(4, evolution.clothes[0]);
		Assert.Equal(1000000, evolution.Gold);
	}

	[Fact]
	public void TheWizardPageShowsTheStatsOfTheEquippedItems()
	{
		Evolution evolution = NewSave();
		evolution.clothes[2] = 3;
		evolution.currentClothe = 2;
		evolution.staves[1] = 2;
		evolution.currentStave = 1;
		WizardTable table = GameObject.Find("WizardTable").GetComponent<WizardTable>();
		EngineHost.RunFrame();

		// The slide-in draws the page's texts from the equipped clothe 2 (level 3) and stave 1
		// (level 2).
		table.SlideIn();

		WizardAbility wa = Points.GetAbility(0, -1, 2, 3, 0, 1, 1, 2);
		// Checking first that the equipment raises maxHP over the base items keeps the text checks
		// from passing on default figures.
		Assert.True(wa.maxHP > Points.GetAbility(0, -1, 0, 1, 0, 1, 0, 1).maxHP);
		// The stats are shown cut to whole numbers, e.g. 123.9 shows as 123.
		Assert.Equal(((int)wa.maxHP).ToString(), GameObject.Find("WizardTableHP").GetComponent<TextMesh>().text);
		Assert.Equal(((int)wa.magic).ToString(), GameObject.Find("WizardTableMagic").GetComponent<TextMesh>().text);
		Assert.Equal(((int)wa.armor).ToString(), GameObject.Find("WizardTableArmor").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ExpPastTheNextLevelMinimumRaisesTheLevel()
	{
		Evolution evolution = NewSave();
		// Mode and stars are static, so both are set before any EXP is added.
		GamePlace.Mode = GameMode.NORMAL;
		PixelStars.Stars = 0;
		// One point short of LevelMin(1) keeps level 0, and one more point reaches level 1, whose
		// next minimum is LevelMin(2).
		evolution.addEXP(Points.LevelMin(1) - 1);
		Assert.Equal(0, evolution.Level);
		evolution.addEXP(1);
		Assert.Equal(1, evolution.Level);
		Assert.Equal(Points.LevelMin(2), evolution.getNextLevelMin());
	}

	/// <summary>
	/// Finds an object by name, puts it under parent and returns it.
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = GameObject.Find(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void ANormalBattleSpawnsTheWavesAndTheThreeChampionStarsEndIt()
	{
		NewSave();
		GamePlace.Mode = GameMode.NORMAL;
		GamePlace.enemies = GameObject.Find("Enemies");
		GamePlace.friends = GameObject.Find("Friends");
		GamePlace.effects = GameObject.Find("Effects");
		// The scene's parts the battle uses: the enemies' life bars, the dropped coins, the
		// wizard's stave and weapon.
		foreach (string prefab in new[] { "Goblin", "Ogre", "Mercenary", "Elite" })
		{
			GameObject bar = Child(prefab + "Bar", GameObject.Find(prefab));
			bar.GetComponent<LifeBar>();
			Child(prefab + "Red", bar).GetComponent<SpriteRenderer>();
		}
		for (int i = 0; i < 3; i++)
			Child("Coin" + i, GameObject.Find("Coins")).GetComponent<SpriteRenderer>();
		Child("Stave_0", GameObject.Find("Staves"));
		Child("Weapon_0", GameObject.Find("Weapons"));
		GameObject.Find("Wizard").GetComponent<Wizard>();
		GameObject.Find("Sounds").GetComponent<Sounds>();
		GameObject.Find("Stage").GetComponent<Stage>();
		GameObject.Find("PixelStars").GetComponent<PixelStars>();
		EngineHost.RunFrame();
		// A new battle resets the stars and the wizard as Dialog.newGame does, and runs unpaused (a
		// battle before may have ended or paused them).
		PixelStars.Restart();
		Wizard.Restart();
		GamePlace.PauseOff();
		Stage.SetStage(0);
		EnemyStarter.Set(1);

		// Seconds 1 to 299 are ticked straight through with no frames between them, then one frame
		// runs.
		for (int second = 1; second < 300; second++)
			Stage.newSecond(second);
		EngineHost.RunFrame();

		Person[] enemies = GamePlace.enemies.GetComponentsInChildren<Person>();
		Assert.Contains(enemies, p => p.Type == Person.GOBLIN);
		// Every spawned enemy belongs to stage 0's enemy list, and all three StarFull renderers
		// are on.
		Assert.All(enemies, p => Assert.Contains(p.Type, Stage.levelEnemies[0]));
		for (int i = 1; i <= 3; i++)
			Assert.True(GameObject.Find("StarFull" + i).GetComponent<Renderer>().enabled);

		// -1 means the battle has not ended. Killing every enemy and running 3 s must give three
		// stars and set an end time.
		GamePlace.endTime = -1;
		foreach (Person p in enemies)
			p.actualHP = 0;
		EngineHost.RunFor(3);
		Assert.Equal(3, PixelStars.Stars);
		Assert.NotEqual(-1, GamePlace.endTime);
	}
}

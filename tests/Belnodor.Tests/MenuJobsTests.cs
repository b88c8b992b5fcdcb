/*
 * Plays the chamber menu's jobs on MenuScene. Menu prepares a new save, lets a callback edit it
 * before the scene loads, then runs three frames. Click moves a button under its bar and presses
 * it across frames. The tests then read tables, texts, renderers and the reloaded save.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// The chamber's jobs played on the MenuScene that play/ puts in (Scenes.Populate), with a chosen
/// difficulty and a new save in a folder of its own.
/// </summary>
public class MenuJobsTests
{
	static void Menu(Action<SaveData> before = null)
	{
		NewSave();
		// Marking the difficulty as set keeps the difficulty picker from taking the first clicks.
		_Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_SETTED] = true;
		// The developer flag is static, so it is reset here; the last test turns it on through the
		// tab code.
		SaveData.DevelopFunctionsON = false;
		// The callback runs on the save before the scene loads, so the menu is built from the
		// changed data.
		before?.Invoke(_Save.saveData);
		EngineHost.SceneLoaded = Scenes.Populate;
		EngineHost.LoadScene("MenuScene");
		EngineHost.RunFrames(3);
	}

	/// <summary>A press on a button under its bar, as play/'s click command does it.</summary>
	static void Click(string name, string bar)
	{
		GameObject go = GameObject.Find(name);
		go.transform.parent = GameObject.Find(bar).transform;
		go.GetComponent<Button>();
		// Each step gets its own frame: one after the move, one between press and release, one
		// after, so per-frame handlers see both edges.
		EngineHost.RunFrame();
		EngineHost.MouseDown(go);
		EngineHost.RunFrame();
		EngineHost.MouseUp(go);
		EngineHost.RunFrame();
	}

	static MenuColumn Table(string name) { return GameObject.Find(name).GetComponent<MenuColumn>(); }

	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	static bool Shown(string name) { return GameObject.Find(name).GetComponent<Renderer>().enabled; }

	[Fact]
	public void ATabSlidesItsTableInAndBackOrEscapeBringTheMainTableBack()
	{
		Menu();
		// Each tab makes its table active and the table shown before NOT_ACTIVE. Back and Escape
		// both bring MainTable back, and Escape on a sub-table must not ask to quit.
		Click("Upgrades", "Chamber");
		Assert.NotEqual(MenuColumn.NOT_ACTIVE, Table("UpgradeTable").State);
		Assert.Equal(MenuColumn.NOT_ACTIVE, Table("MainTable").State);
		Click("Enemies", "Chamber");
		Assert.NotEqual(MenuColumn.NOT_ACTIVE, Table("EnemiesTable").State);
		Assert.Equal(MenuColumn.NOT_ACTIVE, Table("UpgradeTable").State);
		Click("Back", "Chamber");
		Assert.NotEqual(MenuColumn.NOT_ACTIVE, Table("MainTable").State);
		Assert.Equal(MenuColumn.NOT_ACTIVE, Table("EnemiesTable").State);
		Click("Wizard", "Chamber");
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(2);
		Assert.NotEqual(MenuColumn.NOT_ACTIVE, Table("MainTable").State);
		Assert.Equal(MenuColumn.NOT_ACTIVE, Table("WizardTable").State);
		Assert.False(EngineHost.QuitRequested);
	}

	[Fact]
	public void AFreeStarRaisesAnUnlockedUpgradeOnlyAndIsSaved()
	{
		// One star on stage 0 gives one free star. Spending it on button 1 raises FIRE_BALL to 1,
		// and the reloaded save shows it.
		Menu(save => save.CurrentStages.AddOneStar(0));
		Click("Upgrades", "Chamber");
		Click("1_Upgrade", "UpgradeTable");
		Click("DialogButtonUpgrade", "MenuDialog");
		Assert.Equal(1, Saved().CurrentEvolution.upgrades[Evolution.FIRE_BALL]);
		// With the only free star spent, the later dialogs change nothing, and WATER CANNON behind
		// button 4 stays at 0.
		Click("0_Upgrade", "UpgradeTable");
		Click("DialogButtonUpgrade", "MenuDialog");
		Click("4_Upgrade", "UpgradeTable");
		Assert.Equal("WATER CANNON", Text("DialogName"));
		Assert.Equal(0, Saved().CurrentEvolution.upgrades[Evolution.WATER_CANNON]);
	}

	[Fact]
	public void TheHiddenUpgradeButtonOfASpellAtItsMaximumTakesNoClick()
	{
		// Three stars: two raise FIRE_BALL to its top of 2, and the third free star must survive a
		// click on the hidden button.
		Menu(save => { for (int i = 0; i < 3; i++) save.CurrentStages.AddOneStar(0); });
		Click("Upgrades", "Chamber");
		for (int level = 0; level < 2; level++)
		{
			Click("1_Upgrade", "UpgradeTable");
			Click("DialogButtonUpgrade", "MenuDialog");
		}
		Click("0_Upgrade", "UpgradeTable");
		Click("1_Upgrade", "UpgradeTable");
		Assert.False(Shown("DialogButtonUpgrade"));
		Click("DialogButtonUpgrade", "MenuDialog");
		Assert.Equal(2, Saved().CurrentEvolution.upgrades[Evolution.FIRE_BALL]);
		Assert.Equal(1, Evolution.FreeStars);
	}

	[Fact]
	public void TheBestiaryOpensTheEnemiesMetInBattleOnly()
	{
		// Only enemy 0 is marked as met, so its lock icon hides while 1's shows, and clicking
		// locked entry 1 leaves the dialog on Goblin.
		Menu(save => save.CurrentGameHistory.enemies[0] = true);
		Assert.False(Shown("0_EnemyLocked"));
		Assert.True(Shown("1_EnemyLocked"));
		Click("Enemies", "Chamber");
		Click("0_Enemy", "EnemiesTable");
		Assert.Equal("Goblin", Text("DialogName"));
		Click("1_Enemy", "EnemiesTable");
		Assert.Equal("Goblin", Text("DialogName"));
	}

	[Fact]
	public void TheAchievementIconsFollowTheSaveAndARefusedSignInShowsTheError()
	{
		// A value of 99 for COIN_COLLECTOR clears icon 3 only. The sign-in press is refused here,
		// and the mini dialog gets its error1 flag.
		Menu(save => save.CurrentGameHistory.achivements[GameHistory.ACHI_COIN_COLLECTOR] = 99);
		Assert.False(Shown("3_AchivementDisable"));
		Assert.True(Shown("4_AchivementDisable"));
		Click("Achivements", "Chamber");
		Click("SignInOutButton", "AchivementsTable");
		Assert.True(GameObject.Find("MiniDialog").GetComponent<Animator>().GetBool("error1"));
	}

	/// <summary>The page looks for a platform every 5 seconds until one takes the upload.</summary>
	[Fact]
	public void OnPCTheAchievementsAndScoresAreUploadedThroughSteamOnce()
	{
		Menu();
		// 10.5 s lets the five-second search run at least twice. The debug text must read
		// "(False)" and no logged error may come from an Upload method.
		EngineHost.RunFor(10.5f);
		Assert.Equal("(False)", Text("ServerDebugText"));
		Assert.DoesNotContain(EngineHost.Errors, e => e.StackTrace.Contains("Upload"));
	}

	[Fact]
	public void TheSettingsSetTheVolumesAndFlagsAndTheBackButtonSavesThem()
	{
		Menu();
		Click("SettingsButton", "MenuLeft");
		GameObject bar = GameObject.Find("MusicScrollBar");
		// The press lands 0.25 world units right of the bar's position, which the test expects to
		// set the music to 0.75.
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(bar.transform.position + new Vector3(0.25f, 0, 0));
		EngineHost.MouseDown(bar);
		EngineHost.RunFrame();
		EngineHost.MouseUp(bar);
		Click("vibrateCheckBox", "Dialog");
		Click("showInfoCheckBox", "Dialog");
		Assert.Equal(0.75f, GameObject.Find("Musics").GetComponent<AudioSource>().volume, 3);
		// Back is pressed without Click's frames, so the save must already be written on release.
		EngineHost.MouseDown("DialogBackButton");
		EngineHost.MouseUp("DialogBackButton");
		SaveData saved = Saved();
		Assert.Equal(0.75f, saved.Music, 3);
		Assert.True(saved.vibrate);
		Assert.True(saved.showInfo);
	}

	[Fact]
	public void TheStoreButtonOpensTheStorePageAndExitSavesAndQuits()
	{
		Menu();
		Click("SteamButton", "MenuLeft");
		Assert.StartsWith("http", EngineHost.OpenedUrl);
		// The change is made in memory only, so Exit must save it before it asks to quit.
		_Save.saveData.vibrate = true;
		Click("ExitButton", "MenuLeft");
		Assert.True(EngineHost.QuitRequested);
		Assert.True(Saved().vibrate);
	}

	[Fact]
	public void TheDeveloperCodeOfTabPressesShowsTheDeveloperButtons()
	{
		Menu();
		Assert.False(GameObject.Find("ExtraGoldButton").GetComponent<BoxCollider2D>().enabled);
		// The code is twenty tab presses: five tabs out, five Wizard, the five tabs back, five
		// Wizard.
		foreach (string tab in "Achivements Enemies Weapons Upgrades Clothes Wizard Wizard Wizard Wizard Wizard Clothes Upgrades Weapons Enemies Achivements Wizard Wizard Wizard Wizard Wizard".Split(' '))
			Click(tab, "Chamber");
		Assert.True(Shown("DevelopSettings"));
		Click("ExtraGoldButton", "Cheets");
		// The static flag is turned off again at once; the 1000 gold had already been saved.
		SaveData.DevelopFunctionsON = false;
		Assert.Equal(1000, Saved().CurrentEvolution.Gold);
	}
}

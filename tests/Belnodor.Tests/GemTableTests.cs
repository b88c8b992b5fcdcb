using UnityEngine;
using Xunit;
using static Game;

// The gem table (jobs G4, G5): a started game of stage 1 as GamePlace joins GemFrame, GemTable,
// Wizard and Spell; the player's clicks on board gems, the table, the undo and the spells button.
public class GemTableTests
{
	/// <summary>
	/// A started Normal game on stage 1, the first stages with a star each. The board's rows
	/// alternate Air and Lightning, Gem20 (row 2, column 4) holds a Fire of 3 and every new gem is
	/// a Water of 1, so nothing joins.
	/// </summary>
	static void StartedGame(int starredStages)
	{
		NewSave();
		for (int stage = starredStages - 1; stage >= 0; stage--)
		{
			_Save.saveData.CurrentStages.currentStage = stage;
			_Save.saveData.CurrentStages.CurrentStageStar = 1;
		}
		Scenes.Populate("GameScene");
		GameObject.Find("Wizard").GetComponent<Wizard>();
		EngineHost.RunFrames(2);
		// As Dialog.newGame does: nothing of an earlier game holds the board or the table.
		GameObject.Find("GemFrame").GetComponent<GemFrame>().Restart();
		GameObject.Find("GemTable").GetComponent<GemTable>().Restart();
		GemInfo[,] board = new GemInfo[4, 13];
		for (int line = 0; line < 4; line++)
			for (int unit = 0; unit < 13; unit++)
				board[line, unit] = new GemInfo((line + unit) % 2 == 1 ? GemInfo.Types.Air : GemInfo.Types.Lightning, 1);
		board[2, 4] = new GemInfo(GemInfo.Types.Fire, 3);
		GameObject.Find("GemFrame").GetComponent<GemFrame>().FillGemFrame(board);
		GemFrame.newGemDelegate = (up, firstFill, joinOrSelect) => new GemInfo(GemInfo.Types.Water, 1);
		GamePlace.StartGame();
		EngineHost.RunFrames(2);
	}

	[Fact]
	public void ClickedGemsGoToTheTableAndAClickOnItCastsTheirSpell()
	{
		StartedGame(1);
		PersonAbility tough = PersonAbility.GetPersonAbility(Person.GOBLIN);
		tough.maxHP = 1000;
		Person.StartNewPerson(Person.GOBLIN, true, 120, tough);
		Gem gem = GameObject.Find("Gem20").GetComponent<Gem>();

		Click("Gem20");
		Assert.Equal(Wizard.FIREBALL, GemTable.GetSpellType());
		Assert.Equal(new GemInfo(GemInfo.Types.Water, 1), gem.gemInfo);
		Click("UndoButton");
		Assert.Equal(-1, GemTable.GetSpellType());
		Assert.Equal(new GemInfo(GemInfo.Types.Fire, 3), gem.gemInfo);

		Click("Gem20");
		GemTable.Lock();
		Click("GemTable");
		Assert.Equal(Wizard.FIREBALL, GemTable.GetSpellType());
		GemTable.Unlock();
		Click("GemTable");
		Assert.Equal(-1, GemTable.GetSpellType());
		SaveData saved = Saved();
		Assert.True(saved.CurrentEvolution.EXP > 0);
		Person goblin = GamePlace.enemies.GetComponentsInChildren<Person>()[0];
		EngineHost.RunFor(1.5f);
		Assert.True(goblin.actualHP < goblin.ability.maxHP);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TwoElementsMakeTheirPairsSpellThreeMakeNone()
	{
		StartedGame(1);
		Click("Gem20");
		Click("Gem20");
		// Fire and Water heal, which stage 2 opens: the click on the table leaves the gems.
		Assert.Equal(Wizard.LIFEDRAIN, GemTable.GetSpellType());
		Click("GemTable");
		Assert.Equal(Wizard.LIFEDRAIN, GemTable.GetSpellType());
		Click("Gem21");
		Assert.Equal(-1, GemTable.GetSpellType());
	}

	[Fact]
	public void HoldingTheSpellsButtonShowsTheUnlockedSpellsAndPauses()
	{
		StartedGame(2);
		EngineHost.MouseDown("SpellsButton");
		// Stages 1 and 2 open the spells up to the weapon.
		for (int i = 0; i < 15; i++)
			Assert.Equal(i <= Evolution.WEAPON, GameObject.Find("DialogUpgrade_" + i).GetComponent<Renderer>().enabled);
		Assert.True(GamePlace.Pause);
		EngineHost.MouseUp("SpellsButton");
		Assert.False(GamePlace.Pause);
	}
}

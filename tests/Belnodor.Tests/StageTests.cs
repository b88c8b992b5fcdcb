/*
 * Plays particular stages in GameScene. Battle sets the stage and stars on a new save before
 * loading. The tests then cover the tutorial skip, training's enemy order, the final dragon
 * through to the credits, and a board-value challenge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class StageTests : IDisposable
{
	public void Dispose() { EngineHost.SceneLoaded = null; }

	/// <summary>GameScene on a new save, on that stage with that many stars.</summary>
	static void Battle(int stage, int stars)
	{
		NewSave();
		_Save.saveData.CurrentStages.currentStage = stage;
		_Save.saveData.CurrentStages.CurrentStageStar = stars;
		EngineHost.SceneLoaded = Scenes.Populate;
		EngineHost.LoadScene("GameScene");
	}

	[Fact]
	public void AStageTutorialBringsTheStagesEnemiesAndItsSkipGivesTheFirstStar()
	{
		// Stage 3 with no stars opens as a tutorial whose first enemy is the first in that stage's
		// list.
		Battle(3, 0);
		RunUntil(() => Enemies().Length == 1, 12);
		Assert.Equal(GameMode.TUTORIAL, GamePlace.Mode);
		Assert.Equal(Stage.levelEnemies[3][0], Enemies()[0].Type);

		Click("SkipTutorial", "ScoreBoard");
		// The skip gives the stage its first star, and the save holds it for stage 3.
		RunUntil(() => _Save.saveData.CurrentStages.CurrentStageStar == 1, 4);
		SaveData saved = Saved();
		Assert.Equal(1, saved.CurrentStages.GetStageStar(3));
	}

	[Fact]
	public void TrainingOnStageFiveSendsTheNextEnemyOfTheListOnceTheFieldIsClearAndItsTryAgainOpensTrainingAgain()
	{
		// Index 4 is the fifth stage; one star brings up the mode page, where Training is chosen.
		Battle(4, 1);
		Click("TrainingButton", "Dialog");
		Click("GameButton", "Dialog");
		RunUntil(() => Enemies().Length == 1, 6);
		List<int> list = Stage.levelEnemies[4];
		Person first = Enemies()[0];
		EngineHost.RunFor(1.5f);
		Assert.Single(Enemies());

		// The body goes, as at the end of a death animation.
		first.Destroy();
		RunUntil(() => Enemies().Length == 1 && Enemies()[0] != first, 3);
		// The next enemy is the next in the list, wrapping around: the last of four, at index 3,
		// gives (3+1)%4 = 0.
		Assert.Equal(list[(list.IndexOf(first.Type) + 1) % list.Count], Enemies()[0].Type);

		// Once ended, the end page's try-again opens the Training page again.
		GamePlace.EndGame();
		EngineHost.RunFor(2.5f);
		Click("GameButton", "Dialog");
		Assert.True(GameObject.Find("TrainingDialog").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void TheLastChallengesDragonWalksInHurtsTheWizardAndKilledBySpellsLeadsToTheFinaleWhichTheCreditsThenOpen()
	{
		// Index 8 with four stars lets Challenge through.
		Battle(8, 4);
		Click("ChallengeButton", "Dialog");
		Click("GameButton", "Dialog");
		// A sturdier wizard lives through the dragon's first blows.
		Wizard.Abilities.maxHP = 5000;
		Wizard.ActualHP = 5000;
		RunUntil(() => DragonBoss.boss != null, 12);
		float hp = Wizard.ActualHP;
		RunUntil(() => DragonBoss.boss.Position < 3, 15);
		RunUntil(() => Wizard.ActualHP < hp, 20);

		DragonBoss dragon = DragonBoss.boss;
		dragon.actualHP = 1;
		dragon.shieldType = 0;
		// A fireball is cast on every check until the dragon, at 1 HP with no shield, dies.
		RunUntil(() => {
			Wizard.StartSpell(Wizard.FIREBALL, 20);
			return dragon.State == Person.DEATH;
		}, 10);
		RunUntil(() => PixelStars.Stars == 1 && GamePlace.endTime >= 0, 4);
		EngineHost.RunFor(2.5f);
		Click("MenuButton", "Dialog");
		RunUntil(() => SceneManager.GetActiveScene().name == "CongratulationScene", 3);

		// The kill is saved, and from then on the settings' credits open the finale.
		EngineHost.RunFor(1);
		// Reloading the save from disk shows the kill was stored and not just held in memory.
		_Save.saveData = Saved();
		Assert.True(_Save.saveData.CurrentGameHistory.bossKilled);
		EngineHost.LoadScene("MenuScene");
		EngineHost.RunFor(1);
		Click("SettingsButton", "MenuLeft");
		Click("CreditsButton", "Dialog");
		RunUntil(() => SceneManager.GetActiveScene().name == "CongratulationScene", 3);
	}

	[Fact]
	public void StageEightsChallengeStarIsWonOnceTheBoardIsWorthAHundred()
	{
		Battle(7, 4);
		Click("ChallengeButton", "Dialog");
		Click("GameButton", "Dialog");
		RunUntil(() => Stage.latestSecond >= 1, 8);
		EngineHost.RunFor(0.5f);
		Assert.Equal(0, PixelStars.Stars);

		// Four Fire gems worth 25 each on row 1, at x 3 to 6, total 100. FreshSummaValueNum
		// recounts the board so the star can follow.
		for (int x = 3; x < 7; x++)
			GemFrame.SetGem(x, 1, new GemInfo(GemInfo.Types.Fire, 25));
		GemFrame.FreshSummaValueNum();
		RunUntil(() => PixelStars.Stars == 1 && GamePlace.endTime >= 0, 4);
	}
}

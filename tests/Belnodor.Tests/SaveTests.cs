/*
 * Checks save slots, star-based unlocking and enemy wave timing through the save round trip,
 * StageInformation and EnemyStarter.EStarter.
 */
using UnityEngine;
using Xunit;
using static Game;

public class SaveTests
{
	[Fact]
	public void SlotProgressIsSavedAndReadBackApartFromTheOtherSlots()
	{
		NewSave();
		_Save.saveData.CurrentGame = 2;
		_Save.saveData.CurrentEvolution.Gold = 120;
		_Save.saveData.CurrentEvolution.upgrades[Evolution.FIRE_BALL] = 1;
		_Save.saveData.CurrentStages.CurrentStageStar = 3;
		_Save.saveData.CurrentGameHistory.achivements[GameHistory.ACHI_COIN_COLLECTOR] = 1;
		_Save.saveData.setMusic(0.4f);
		_Save.Save();

		SaveData loaded = Saved();
		Assert.Equal(2, loaded.CurrentGame);
		Assert.Equal(120, loaded.CurrentEvolution.Gold);
		Assert.Equal(1, loaded.CurrentEvolution.upgrades[Evolution.FIRE_BALL]);
		Assert.Equal(3, loaded.CurrentStages.CurrentStageStar);
		Assert.Equal(1, loaded.CurrentGameHistory.achivements[GameHistory.ACHI_COIN_COLLECTOR]);
		Assert.Equal(0.4f, loaded.Music);
		// GetEvolution(1) and GetStages(1) read slot 1, which stays empty while slot 2 holds the
		// changes.
		Assert.Equal(0, loaded.GetEvolution(1).Gold);
		Assert.Equal(0, loaded.GetStages(1).AllStar);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(2, 0)]
	[InlineData(3, 1)]
	[InlineData(13, 3)]
	[InlineData(14, 4)]
	[InlineData(45, 8)]
	public void TotalStarsUnlockStages(int stars, int unlocked)
	{
		StageInformation stages = new StageInformation(false);
		// Stages fill in order with up to five stars each: 13 becomes 5, 5, 3 and unlocks 3; 14
		// becomes 5, 5, 4 and unlocks 4.
		for (int stage = 0; stars > 0; stage++)
		{
			stages.currentStage = stage;
			stages.CurrentStageStar = Mathf.Min(5, stars);
			stars -= stages.CurrentStageStar;
		}
		Assert.Equal(unlocked, stages.UnlockedStage);
	}

	[Fact]
	public void TheTenthStageStarsDoNotCount()
	{
		StageInformation stages = new StageInformation(false);
		// Index 9 is the tenth stage.
		stages.currentStage = 9;
		stages.CurrentStageStar = 5;
		Assert.Equal(0, stages.AllStar);
	}

	[Fact]
	public void AWaveSpawnsItsEnemiesApartAndRepeatsEachLoop()
	{
		EnemyStarter.EStarter e = new EnemyStarter.EStarter(Person.GOBLIN, 10, 20, 0, 3, 2, 1, false);
		// Starting at 10, three enemies come two seconds apart, and the wave repeats every 20 s:
		// 10, 12, 14, then 30, 32, 34, then 50.
		int[] due = { 10, 12, 14, 30, 32, 34, 50 };
		for (int sec = 0; sec <= 50; sec++)
			Assert.Equal(System.Array.IndexOf(due, sec) >= 0, e.isIn(sec));
	}

	[Fact]
	public void AStarterEndsAtItsLastTimeAndOneWithoutLoopRunsOnce()
	{
		// The first starter is due at 30 but not at 50. The one without a loop is due at 5 and 8
		// only, so 11 and 4 are both false.
		EnemyStarter.EStarter ending = new EnemyStarter.EStarter(Person.GOBLIN, 10, 20, 30, 1, 1, 1, false);
		Assert.True(ending.isIn(30));
		Assert.False(ending.isIn(50));
		EnemyStarter.EStarter once = new EnemyStarter.EStarter(Person.GOBLIN, 5, 0, 0, 2, 3, 1, false);
		Assert.True(once.isIn(8));
		Assert.False(once.isIn(11));
		Assert.False(once.isIn(4));
	}
}

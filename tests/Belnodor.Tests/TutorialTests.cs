using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

// The scripted lessons of stages 1 to 3 (job G9), followed the way a player follows the hand.
public class TutorialTests
{
	/// <summary>
	/// Drags the gem the arrow starts on along the arrow (the board's y grows downwards on the screen).
	/// </summary>
	static void FollowArrow()
	{
		GemPosition from = Arrow("arrowMoveFrom"), to = Arrow("arrowMoveTo");
		Vector3 by = GemFrame.positionArray[to.y][to.x] - GemFrame.positionArray[from.y][from.x];
		by.y = -by.y;
		Drag(GemFrame.moovableGem.gameObject, by, 8);
	}

	static GemPosition Arrow(string end)
	{
		return (GemPosition)typeof(GemFrame).GetField(end, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	/// <summary>Waits for the hand on a gem, clicks it and then the table the hand moves to.</summary>
	static int CastTheHandsGem()
	{
		RunUntil(() => GemFrame.tutorialClickEnable && GemFrame.clickableGem != null, 8);
		Click(GemFrame.clickableGem.gameObject);
		int spell = GemTable.GetSpellType();
		Click(GameObject.Find("GemTable"));
		return spell;
	}

	[Fact]
	public void StageOnesLessonCastsTheLightningGemItJoinsAndTheWeakScarecrowDies()
	{
		NewSave();
		EngineHost.SceneLoaded = Scenes.Populate;
		EngineHost.LoadScene("GameScene");
		RunUntil(() => GemFrame.tutorialSlideEnable, 10);
		FollowArrow();
		Assert.Equal(Wizard.FIREBALL, CastTheHandsGem());
		RunUntil(() => GemFrame.tutorialSlideEnable, 8);
		FollowArrow();
		Assert.Equal(Wizard.EARTHSPIKE, CastTheHandsGem());
		// The weak scarecrow's death shows the next arrow.
		RunUntil(() => GemFrame.tutorialSlideEnable && Enemies().Length == 0, 8);
		Assert.Equal(new GemPosition(3, 1), Arrow("arrowMoveTo"));
		EngineHost.SceneLoaded = null;
	}

	[Fact]
	public void StageThreesLessonCastsTheJoinedLightningAndEarthGemsTheHandShows()
	{
		NewSave();
		for (int stage = 0; stage < 2; stage++)
		{
			_Save.saveData.CurrentStages.currentStage = stage;
			_Save.saveData.CurrentStages.CurrentStageStar = 1;
		}
		_Save.saveData.CurrentStages.currentStage = 2;
		EngineHost.SceneLoaded = Scenes.Populate;
		EngineHost.LoadScene("GameScene");
		// The scripted board joins its Lightning and its Earth gems, then the hand shows the first.
		for (int i = 0; i < 300 && !GemFrame.tutorialClickEnable; i++)
			EngineHost.RunFor(0.05f);
		Assert.Equal(new GemInfo(GemInfo.Types.Lightning, 10), GemFrame.clickableGem.gemInfo);
		Click(GemFrame.clickableGem.gameObject);
		Assert.Equal(new GemInfo(GemInfo.Types.Earth, 10), GemFrame.clickableGem.gemInfo);
		Click(GemFrame.clickableGem.gameObject);
		Assert.Equal(Wizard.WATERSHIELD, GemTable.GetSpellType());

		Click(GameObject.Find("GemTable"));
		Assert.Equal(-1, GemTable.GetSpellType());
		// Mizuchi and the wizard beat the first enemies; the sixth one's death shows the next gem.
		GemFrame.clickableGem = null;
		for (int i = 0; i < 300 && GemFrame.clickableGem == null; i++)
			EngineHost.RunFor(0.05f);
		Assert.NotNull(GemFrame.clickableGem);
		Assert.Empty(EngineHost.Errors);
	}
}

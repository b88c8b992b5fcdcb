using UnityEngine;
using Xunit;
using static Game;

// The scripted lessons of stages 1 to 3 (job G9), followed the way a player follows the hand.
public class TutorialTests
{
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

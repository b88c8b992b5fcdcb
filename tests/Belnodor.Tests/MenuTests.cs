/*
 * Checks the difficulty picker on a new save: Veteran then Select saves history flags 1 and 2,
 * starts the Table animation and switches off the DisableTuch collider.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void ChoosingVeteranSavesTheChoiceAndSlidesTheTableIn()
	{
		NewSave();
		Component bar = GameObject.Find("DifficultySelection").GetComponent<DifficultySelection>();
		GameObject veteran = ButtonUnder("VeteranDifficulty", bar);
		GameObject select = ButtonUnder("SelectDifficultyButton", bar);
		EngineHost.RunFrame();

		Click(veteran);
		Click(select);

		SaveData saved = Saved();
		Assert.True(saved.CurrentGameHistory.otherDatas[1]);
		Assert.True(saved.CurrentGameHistory.otherDatas[2]);
		Assert.True(GameObject.Find("Table").GetComponent<Animation>().isPlaying);
		Assert.False(GameObject.Find("DisableTuch").GetComponent<BoxCollider2D>().enabled);
	}
}

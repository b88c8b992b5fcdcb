using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void NewSave()
	{
		EngineHost.Reset();
		EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory().FullName;
		_Save.saveData = new SaveData();
	}

	static GameObject ButtonUnder(string name, GameObject bar)
	{
		GameObject go = GameObject.Find(name);
		go.transform.parent = bar.transform;
		go.GetComponent<Button>();
		return go;
	}

	static void Click(GameObject go)
	{
		EngineHost.MouseDown(go);
		EngineHost.RunFrame();
		EngineHost.MouseUp(go);
		EngineHost.RunFrame();
	}

	[Fact]
	public void ChoosingVeteranSavesTheChoiceAndSlidesTheTableIn()
	{
		NewSave();
		GameObject bar = GameObject.Find("DifficultySelection");
		bar.GetComponent<DifficultySelection>();
		GameObject veteran = ButtonUnder("VeteranDifficulty", bar);
		GameObject select = ButtonUnder("SelectDifficultyButton", bar);
		EngineHost.RunFrame();

		Click(veteran);
		Click(select);

		SaveData saved = new SaveData();
		saved.Load();
		Assert.True(saved.CurrentGameHistory.otherDatas[1]);
		Assert.True(saved.CurrentGameHistory.otherDatas[2]);
		Assert.True(GameObject.Find("Table").GetComponent<Animation>().isPlaying);
		Assert.False(GameObject.Find("DisableTuch").GetComponent<BoxCollider2D>().enabled);
	}
}

/*
 * Follows whole scene flows. Each test records every loaded scene name while still populating the
 * scene, then compares that list with the expected path. One test starts play.dll as a child
 * process on its own data folder.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class SceneFlowTests : System.IDisposable
{
	/// <summary>
	/// Scene names in the order they were loaded, filled by the hook that Begin sets.
	/// </summary>
	readonly List<string> loaded = new List<string>();

	public void Dispose() { EngineHost.SceneLoaded = null; }

	/// <summary>A fresh engine and save whose difficulty is chosen and whose first stage has three stars.</summary>
	void Begin(string scene)
	{
		NewSave();
		EngineHost.SceneLoaded = s => { loaded.Add(s); Scenes.Populate(s); };
		_Save.saveData.CurrentGameHistory.otherDatas[1] = true;
		_Save.saveData.CurrentStages.CurrentStageStar = 3;
		_Save.saveData.CurrentEvolution.Gold = 500;
		EngineHost.LoadScene(scene);
		EngineHost.RunFor(1);
	}

	static void Click(string name, string bar)
	{
		Game.Click(name, bar);
		// Waits the transfer screen's closing time plus 0.5 s, so that any scene change the click
		// starts has finished.
		EngineHost.RunFor(TransferScreen.closeTime + 0.5f);
	}

	[Fact]
	public void StartingTheGameShowsTheMenuWithTheSavedGold()
	{
		EngineHost.Reset();
		// The in-process save and the child process, through --data, both use this new temp
		// folder.
		string data = EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory().FullName;
		SaveData save = new SaveData();
		save.CurrentEvolution.Gold = 1234;
		save.Save();
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "play.dll --data \"" + data + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = System.AppContext.BaseDirectory };
		Process play = Process.Start(start);
		play.StandardInput.Write("wait 1.5\nshow GoldText\nshow TransferTop\nquit\n");
		// Closing stdin ends the script. Reading all output before WaitForExit keeps the child
		// from stalling on a full pipe.
		play.StandardInput.Close();
		string output = play.StandardOutput.ReadToEnd();
		play.WaitForExit();

		// Gold is shown with a space between thousands: 1234 becomes "1 234".
		Assert.Contains("GoldText (active) | TextMesh \"1 234\"", output);
		Assert.Contains("TransferTop (active) | TransferScreen | SpriteRenderer off", output);
		Assert.Equal(0, play.ExitCode);
	}

	[Fact]
	public void TheCubeComesInWithItsStagesMedalAndSelectGameStartsAnUnlockedStageAndRefusesALockedOne()
	{
		Begin("MenuLoadScene");
		// A star saved once the menu is up and its medal shown, as the developer buttons give it, shows as
		// the cube comes in.
		EngineHost.RunFor(2);
		_Save.saveData.CurrentStages.CurrentStageStar = 4;
		Click("StartGameButton", "Chamber");
		RunUntil(() => GameObject.Find("LittleGold").GetComponent<Renderer>().enabled, 2);
		// Stage 2 is still locked, so Select leaves the menu up. One step back to stage 1, which
		// is open, goes through GameLoadScene into GameScene.
		Click("ArrowRight", "Cube");
		Click("ArrowRight", "Cube");
		Assert.Equal(2, LevelSelectCube.SelectedStage());
		Click("SelectGameButton", "MenuRight");
		Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);

		Click("ArrowLeft", "Cube");
		Click("SelectGameButton", "MenuRight");
		Assert.Equal(new[] { "MenuLoadScene", "MenuScene", "GameLoadScene", "GameScene" }, loaded);
		Assert.Equal(1, _Save.saveData.CurrentStages.currentStage);
	}

	[Fact]
	public void ClosingTheSlotPageAfterChoosingSlotTwoPlaysAndSavesIt()
	{
		Begin("MenuLoadScene");
		Click("SettingsButton", "MenuLeft");
		Click("ChangeCampaignButton", "Dialog");
		Click("Slot2", "SlotDialog");
		// Back is pressed directly, then the wait lets the transfer to MenuScene finish.
		EngineHost.MouseDown("DialogBackButton");
		EngineHost.MouseUp("DialogBackButton");
		EngineHost.RunFor(TransferScreen.closeTime + 0.5f);

		SaveData saved = Saved();
		Assert.Equal(2, saved.CurrentGame);
		// Slot 1 keeps the 500 gold and three stars that Begin set, while CurrentGame is 2 both on
		// disk and in memory.
		Assert.Equal(500, saved.GetEvolution(1).Gold);
		Assert.Equal(3, saved.GetStages(1).AllStar);
		Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
		Assert.Equal(2, _Save.saveData.CurrentGame);
	}

	[Fact]
	public void TheFinaleShowsItsTitlesInTurnAndTheThanksAndAButtonLeadsBackToTheMenuLoader()
	{
		Begin("CongratulationScene");
		foreach (string title in new[] { "BELNODOR", "BPE", "MCS", "STT" })
		{
			// Each title must show and then hide, in turn, before the next one is checked.
			RunUntil(() => GameObject.Find(title).GetComponent<Renderer>().enabled, 7);
			RunUntil(() => !GameObject.Find(title).GetComponent<Renderer>().enabled, 9);
		}
		RunUntil(() => GameObject.Find("ThankYou").GetComponent<Animator>().GetBool("start"), 2);
		Assert.True(GameObject.Find("FireWork").GetComponent<ParticleSystem>().isPlaying);
		Click("Skip", "Finale");
		Assert.Equal(new[] { "CongratulationScene", "MenuLoadScene", "MenuScene" }, loaded);
	}
}

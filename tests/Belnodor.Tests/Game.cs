using System;
using System.IO;
using UnityEngine;
using Xunit;

// What the tests share: a new save in a folder of its own, the player's clicks and drags, the enemies,
// waits for the game.
static class Game
{
	/// <summary>A fresh engine and a new save in a folder of its own.</summary>
	public static void NewSave()
	{
		EngineHost.Reset();
		EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory().FullName;
		_Save.saveData = new SaveData();
	}

	/// <summary>The save as it is on disk.</summary>
	public static SaveData Saved()
	{
		SaveData saved = new SaveData();
		saved.Load();
		return saved;
	}

	public static void Click(GameObject go)
	{
		EngineHost.MouseDown(go);
		EngineHost.RunFrame();
		EngineHost.MouseUp(go);
		EngineHost.RunFrame();
	}

	public static void Click(string name) { Click(GameObject.Find(name)); }

	/// <summary>A click on a button put under its bar, which its Button takes as Button.Start does.</summary>
	public static void Click(string name, string bar)
	{
		GameObject go = GameObject.Find(name);
		go.transform.parent = GameObject.Find(bar).transform;
		Button button = go.GetComponent<Button>();
		button.buttonBar = button.getButtonBar(go.transform.parent);
		Click(go);
	}

	/// <summary>The button under that bar, its Button on; Button.Start takes the bar in the next frame.</summary>
	public static GameObject ButtonUnder(string name, Component bar)
	{
		GameObject go = GameObject.Find(name);
		go.transform.parent = bar.transform;
		go.GetComponent<Button>();
		return go;
	}

	/// <summary>The enemies on the battle field.</summary>
	public static Person[] Enemies() { return GamePlace.enemies.GetComponentsInChildren<Person>(); }

	/// <summary>Mouse down on the gem, then moved by that many pixels in even steps a frame each, then up.</summary>
	public static void Drag(GameObject gem, Vector3 by, int steps)
	{
		Vector3 start = new Vector3(500, 100, 0);
		EngineHost.MousePosition = start;
		EngineHost.MouseDown(gem);
		for (int i = 1; i <= steps; i++)
		{
			EngineHost.MousePosition = start + by * ((float)i / steps);
			EngineHost.MouseDrag(gem);
			EngineHost.RunFrame();
		}
		EngineHost.MouseUp(gem);
	}

	/// <summary>Runs frames until the game gets there, for at most that many seconds.</summary>
	public static void RunUntil(Func<bool> there, float seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!there() && DateTime.Now < end)
			EngineHost.RunFor(0.05f);
		Assert.True(there());
	}
}

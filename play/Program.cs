using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the engine's part on the stand-in and no more. Loads MenuLoadScene with the save in
/// the data folder (--data DIR, else the engine's default under the user's home), runs frames in real
/// time and takes commands from standard input, one a line; Application.Quit or the input's end stops it.
/// </summary>
public static class Program
{
	const string usage = "commands: click NAME [PARENT], drag NAME DX DY, key NAME, wait SECONDS, show NAME, quit";
	// Seconds of frames after each command, and the frames a drag takes.
	const float settle = 0.25f;
	const int dragSteps = 8;

	public static int Main(string[] args)
	{
		EngineHost.Reset();
		int data = Array.IndexOf(args, "--data");
		if (data >= 0)
			EngineHost.PersistentDataPath = args[data + 1];
		EngineHost.SceneLoaded += Scenes.Populate;
		EngineHost.LoadScene("MenuLoadScene");
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => {
			for (string line; (line = Console.ReadLine()) != null; )
				lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		while (!EngineHost.QuitRequested && !lines.IsCompleted) {
			if (lines.TryTake(out string line, 10))
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			else
				EngineHost.RunFrame();
		}
		return 0;
	}

	static void Run(string[] w)
	{
		if (w.Length == 0)
			return;
		Console.WriteLine("> " + string.Join(" ", w));
		try {
			switch (w[0]) {
				case "click":
					if (w.Length > 2)
						UnderBar(w[1], w[2]);
					Taken(w[1], EngineHost.MouseDown(w[1]));
					EngineHost.RunFrame();
					EngineHost.MouseUp(w[1]);
					break;
				case "drag":
					Drag(w[1], new Vector3(Number(w[2]), Number(w[3]), 0));
					break;
				case "key":
					EngineHost.PressKey(Enum.Parse<KeyCode>(w[1], true));
					break;
				case "wait":
					EngineHost.RunFor(Number(w[1]));
					return;
				case "show":
					Console.WriteLine(EngineHost.Show(w[1]));
					return;
				case "quit":
					Application.Quit();
					return;
				default:
					Console.WriteLine(usage);
					return;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine(e.Message);
			Console.WriteLine(usage);
			return;
		}
		EngineHost.RunFor(settle);
	}

	/// <summary>
	/// The scenes' hierarchy is not written: the button goes under the bar, and a Button that has no
	/// bar yet takes the first one up from there, as Button.Start does.
	/// </summary>
	static void UnderBar(string name, string bar)
	{
		GameObject go = GameObject.Find(name);
		go.transform.parent = GameObject.Find(bar).transform;
		Button button = go.GetComponent<Button>();
		if (button.buttonBar == null)
			button.buttonBar = button.getButtonBar(go.transform.parent);
	}

	static void Drag(string name, Vector3 by)
	{
		Vector3 from = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		EngineHost.MousePosition = from;
		Taken(name, EngineHost.MouseDown(name));
		for (int i = 1; i <= dragSteps; i++) {
			EngineHost.RunFor(0.02f);
			EngineHost.MousePosition = from + by * ((float)i / dragSteps);
			EngineHost.MouseDrag(name);
		}
		EngineHost.RunFrame();
		EngineHost.MouseUp(name);
	}

	static void Taken(string name, bool taken)
	{
		if (!taken)
			Console.WriteLine(name + " takes no mouse now (its colliders are off)");
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}

using UnityEngine;
using Xunit;
using static Game;

// The gem board (jobs G2, G3): GemFrame set up as GamePlace joins it, the player's mouse on a Gem.
// Cells are [row, column]; a cell points up when row+column is odd. The background has no
// triangle: up cells are type 3, down cells type 4, and new gems come the same way; those a join
// makes are types 2, 5, 2, 5, ...
public class GemBoardTests
{
	static int fresh;

	static void Board(int value, params int[] cells)
	{
		NewSave();
		GamePlace.Mode = GameMode.NORMAL;
		GemFrame frame = GameObject.Find("GemFrame").GetComponent<GemFrame>();
		EngineHost.RunFrame();
		// The board alone: GamePlace's own start (the battle around the board) stays out.
		GameObject.Find("Gameplace").GetComponent<GamePlace>().enabled = false;
		frame.SetSize();
		frame.Restart();
		fresh = 0;
		GemFrame.newGemDelegate = (up, firstFill, joinOrSelect) => new GemInfo(joinOrSelect ? 2 + 3 * (fresh++ % 2) : up ? 3 : 4, 1);
		GemInfo[,] board = new GemInfo[4, 13];
		for (int i = 0; i < 52; i++)
			board[i / 13, i % 13] = new GemInfo((i / 13 + i % 13) % 2 == 1 ? 3 : 4, value);
		// cells: row, column, type, value
		for (int i = 0; i < cells.Length; i += 4)
			board[cells[i], cells[i + 1]] = new GemInfo(cells[i + 2], cells[i + 3]);
		frame.FillGemFrame(board);
		// GamePlace.StartGame opens the board.
		GameObject.Find("DialogShadow").GetComponent<BoxCollider2D>().enabled = false;
		EngineHost.RunFor(1.2f);
	}

	static Gem At(int row, int column)
	{
		Vector3 cell = GemFrame.positionArray[row][column];
		foreach (string name in new[] { "Gem", "AuxUpGem", "AuxDownGem" })
			for (int n = 1; n <= 40; n++)
			{
				GameObject go = GameObject.Find(name + n);
				Gem gem = go.GetComponent<Gem>();
				if (Mathf.Abs(gem.virtualPos.x - cell.x) + Mathf.Abs(gem.virtualPos.y - cell.y) < 1)
					return gem;
			}
		return null;
	}

	// Drags the gem at (row, column) by steps along its row (one step is two cells; negative is left).
	static void DragRow(int row, int column, int steps)
	{
		Drag(At(row, column).gameObject, new Vector3(steps * 2 * GemFrame.distanceHorizontalPix, 0, 0), 4);
		EngineHost.RunFor(0.8f);
	}

	static GemInfo HelpBoard(int row, int column)
	{
		object order = typeof(GemFrame).Assembly.GetType("HelpSystem").GetField("currentOrder",
			System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		return ((GemInfo[,])order)[row, column];
	}

	[Fact]
	public void G2_OneStepBringsATriangleTogetherAndItJoins()
	{
		// Row 1 holds type 1 at columns 6..8 and row 0 at column 5; a step left makes the triangle
		// (1,4) (1,5) (1,6) under (0,5). Row 2 gets a marker of value 5 at column 3.
		Board(1, 1, 6, 1, 7, 1, 7, 1, 8, 1, 8, 1, 6, 0, 5, 1, 9, 2, 3, 3, 5);
		DragRow(2, 3, 1);
		Assert.Equal(5, At(2, 5).Value);
		Assert.Equal(1, At(2, 3).Value);
		Assert.Equal(8, At(1, 7).Value);

		DragRow(1, 8, -1);
		Assert.Equal(new GemInfo(1, 25), At(1, 5).gemInfo);
		Assert.Equal(new GemInfo(2, 1), At(1, 4).gemInfo);
		Assert.Equal(new GemInfo(5, 1), At(1, 6).gemInfo);
		Assert.Equal(new GemInfo(2, 1), At(0, 5).gemInfo);
		Assert.Equal(new GemInfo(1, 25), HelpBoard(1, 5));
	}

	[Fact]
	public void G3_ALockedGemIsNotJoinedAndStopsItsLine()
	{
		// As in G2, but the top of the triangle is the only plain gem of value 1, so it is locked.
		Board(2, 1, 6, 1, 2, 1, 7, 1, 2, 1, 8, 1, 2, 0, 5, 1, 1);
		GemFrame.NewLock(0);
		Assert.True(GemLock.IsLocked(0, 5));
		DragRow(1, 8, -1);
		Assert.Equal(new GemInfo(1, 2), At(1, 5).gemInfo);

		// A click on the locked gem neither slides its line nor takes it away.
		GameObject locked = At(0, 5).gameObject;
		EngineHost.MouseDown(locked);
		EngineHost.MouseUp(locked);
		EngineHost.RunFor(0.3f);
		Assert.Equal(locked, At(0, 5).gameObject);

		// Three steps left, but the lock stops row 0 after one (two cells).
		DragRow(0, 9, -3);
		Assert.Equal(locked, At(0, 3).gameObject);
		Assert.True(GemLock.IsLocked(0, 3));
		Assert.False(GemLock.IsLocked(0, 5));
	}

	[Fact]
	public void G3_Type10GainsThreeUpTo13AndThenWaves()
	{
		// A type 10 of value 11 at (1,5) between two type 1; a step left brings type 1 over it.
		Board(1, 1, 4, 1, 1, 1, 5, 10, 11, 1, 6, 1, 1, 0, 7, 1, 1);
		DragRow(0, 7, -1);
		EngineHost.RunFor(0.5f);
		Assert.Equal(new GemInfo(10, 13), At(1, 5).gemInfo);
		Assert.True(GameObject.Find("BlackExp").GetComponent<AudioSource>().isPlaying);
		// The wave releases the join's hold on the board.
		Assert.False(GameObject.Find("DialogShadow").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void G3_TheFenrirGemComesInNormalBattlesOnceFenrirIsUnlockedButNotInTraining()
	{
		Board(1);
		_Save.saveData.CurrentStages.currentStage = 1;
		Wolf.RestartGame();
		Assert.Equal(0, Evolution.SpecilGemProbability(Evolution.GOLEM_SPELL));
		_Save.saveData.CurrentStages.AddOneStar(2);
		Assert.Equal(8, Evolution.SpecilGemProbability(Evolution.GOLEM_SPELL));
		GamePlace.Mode = GameMode.TRAINING;
		Assert.Equal(0, Evolution.SpecilGemProbability(Evolution.GOLEM_SPELL));
	}
}

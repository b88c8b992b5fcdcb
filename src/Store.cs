/// <summary>
/// Purchases of the game.
/// </summary>
public static class Store
{
	public static void SuccessfulTransaction_FullGame()
	{
		_Save.saveData.isDemo = false;
		_Save.Save();
	}
}

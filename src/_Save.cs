/// <summary>
/// The one save of the game, made and loaded the first time it is used.
/// </summary>
public static class _Save
{
	public static SaveData saveData = Load();

	static SaveData Load()
	{
		SaveData data = new SaveData();
		data.Load();
		return data;
	}

	public static void Save()
	{
		saveData.Save();
	}
}

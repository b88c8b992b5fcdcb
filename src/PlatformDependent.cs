/*
 * Answers platform questions for the game: any platform but Android and iPhone counts as PC,
 * document files go under the persistent data path, and only phones vibrate.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// What differs between the PC and the phones.
/// </summary>
public static class PlatformDependent
{
	public static bool IsOnPC()
	{
		return Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer;
	}

	public static string PathForDocumentsFile(string filename)
	{
		// The folder is created first so the returned path can be written at once; an existing
		// folder is left as it is.
		Directory.CreateDirectory(Application.persistentDataPath);
		return Path.Combine(Application.persistentDataPath, filename);
	}

	public static void Vibrate(float seconds)
	{
		if (!IsOnPC())
			Handheld.Vibrate();
	}
}

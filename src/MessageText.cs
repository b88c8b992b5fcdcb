/*
 * Keeps an on-screen debug log. Write appends a line and drops the oldest lines beyond maxLine.
 * Each frame, Update copies the shared static text into the TextMesh, which shows only while
 * development functions are on and the log is not hidden.
 */
using UnityEngine;

public class MessageText : ButtonBar
{
	static string text = string.Empty;
	public static int maxLine = 25;
	bool hidden;
	public MessageText()
	{
		
	}

    void Start()
    {       
    }

	void Update ()
	{
		GetComponent<TextMesh> ().text = text;
		GetComponent<Renderer> ().enabled = SaveData.DevelopFunctionsON && !hidden;
	}

	public static void Write(string line)
	{
		text = text + line + "\n";
		removeFirstLine (maxLine);
	}

	/// <summary>
	/// Counts newlines, which equals the number of complete lines. It removes the first line and
	/// recurses until at most max remain.
	/// </summary>
	static void removeFirstLine(int max)
	{
		int count =	text.Split (new char[]{ '\n' }).Length - 1;

		if (count > max) {
			int pos =text.IndexOf ("\n");
			text = text.Substring (pos + 1);
			removeFirstLine(max);
		}

	}

	public override void ButtonUp (string buttonName , GameObject go)
	{
		// Records whether the log was visible before the renderer is toggled.
		hidden = GetComponent<Renderer> ().enabled;
		GetComponent<Renderer> ().enabled = ! GetComponent<Renderer> ().enabled && SaveData.DevelopFunctionsON;

	}

	public static void Clear()
	{
		text = string.Empty;
	}
}

/// <summary>
/// The kind of battle GamePlace runs, chosen on the Dialog's mode page.
/// </summary>
public enum GameMode
{
	NORMAL,
	TRAINING,
	TUTORIAL,
	CHALLENGE,
	// The story mode is what Dialog starts as NORMAL.
	STORY = NORMAL
}

/*
 * Sends leaderboard scores one at a time. UpdateScore queues an updater and starts it only when
 * none is running. Finished then clears the running slot and starts the next queued updater.
 */
using System.Collections.Generic;

/// <summary>
/// Sends scores to the leaderboards one LeaderBoardUpdater at a time.
/// </summary>
public static class SteamLeaderboards
{
	static Queue<LeaderBoardUpdater> waiting = new Queue<LeaderBoardUpdater>();
	static LeaderBoardUpdater running;

	public static void UpdateScore(string id, int value, bool upperIsBetter)
	{
		waiting.Enqueue(new LeaderBoardUpdater(id, value, upperIsBetter));
		if (running == null)
			StartNext();
	}

	public static void Finished(LeaderBoardUpdater updater)
	{
		// A Finished call from any updater but the running one is ignored, so it can never start a
		// second upload.
		if (updater == running)
		{
			running = null;
			StartNext();
		}
	}

	static void StartNext()
	{
		if (waiting.Count > 0)
		{
			running = waiting.Dequeue();
			running.StartUpdateScoreProgress();
		}
	}
}

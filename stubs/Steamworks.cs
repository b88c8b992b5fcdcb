// Stand-in for the Steam client library's C# bindings, written for this project from the calls in src/:
// Steam is never running, so stat calls return false, call handles are blank and every CallResult calls
// its handler back at once with the I/O failure flag set.
namespace Steamworks
{
	public struct SteamAPICall_t { }
	public struct SteamLeaderboard_t { }
	public struct SteamLeaderboardEntries_t { }
	public struct CSteamID { }

	public enum ELeaderboardDataRequest { k_ELeaderboardDataRequestGlobalAroundUser }
	public enum ELeaderboardUploadScoreMethod { k_ELeaderboardUploadScoreMethodForceUpdate }

	public struct LeaderboardFindResult_t { public SteamLeaderboard_t m_hSteamLeaderboard; }
	public struct LeaderboardScoresDownloaded_t { public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries; public int m_cEntryCount; }
	public struct LeaderboardScoreUploaded_t { public byte m_bSuccess; }
	public struct LeaderboardEntry_t { public int m_nScore; }

	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);
		APIDispatchDelegate func;

		public CallResult(APIDispatchDelegate func = null) { this.func = func; }

		/// <summary>The call never completes: the handler is called back now with an empty result and failure.</summary>
		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null) this.func = func;
			if (this.func != null) this.func(default(T), true);
		}
	}

	public static class SteamUserStats
	{
		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName) { return new SteamAPICall_t(); }
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd) { return new SteamAPICall_t(); }
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount) { return new SteamAPICall_t(); }

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			pLeaderboardEntry = new LeaderboardEntry_t();
			return false;
		}

		public static bool SetAchievement(string pchName) { return false; }
		public static bool StoreStats() { return false; }
	}

	public static class SteamUser
	{
		public static CSteamID GetSteamID() { return new CSteamID(); }
	}

	public static class SteamFriends
	{
		public static void ActivateGameOverlayToUser(string pchDialog, CSteamID steamID) { }
	}
}

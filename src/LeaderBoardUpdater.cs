/*
 * Submits a score to a named Steam leaderboard, but only when it beats the player's stored entry.
 * StartUpdateScoreProgress starts a chain of three asynchronous Steam calls: find the board,
 * download the player's own entry, then upload. Each result arrives in its own callback, which
 * starts the next step. Every path, whether it fails, skips or uploads, ends by passing this
 * object to SteamLeaderboards.Finished. The state_ flags record how far the chain got, so the
 * caller can inspect them there.
 */
using UnityEngine;
using Steamworks;

public class LeaderBoardUpdater
{
    public string leaderboardName;
    public int leaderboardScore;
    public int oldScore;
    public bool biggerIsBetter;
    public int rank;

    /// <summary>
    /// Progress flags start false and are only ever set to true by the callbacks. They are read
    /// after SteamLeaderboards.Finished is called, to tell which step was reached.
    /// </summary>
    public bool state_LeaderboardFinded;
    public bool state_GetOldScore;
    public bool state_NoOldScore;
    public bool state_BetterThanOldScore;
    public bool state_UploadedSuccessfully;

    /// <summary>
    /// ForceUpdate makes Steam keep the uploaded value even when it is worse than the stored one.
    /// The better-score comparison in OnLeaderboardDownloadResult is therefore the only thing that
    /// keeps worse scores off the board.
    /// </summary>
    const ELeaderboardUploadScoreMethod s_leaderboardMethod = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate;
    SteamLeaderboard_t s_currentLeaderboard;


    public LeaderBoardUpdater(string leaderboardName, int leaderboardScore, bool upperIsBetter)
    {
        biggerIsBetter = upperIsBetter;
        this.leaderboardName = leaderboardName;
        this.leaderboardScore = leaderboardScore;
    }

    public void StartUpdateScoreProgress()
    {
        Steamworks.SteamAPICall_t handle = SteamUserStats.FindLeaderboard(leaderboardName);
        // The handle is bound to m_findResult, so OnLeaderboardFindResult runs when Steam
        // dispatches the result, not inside this call.
        m_findResult.Set(handle, OnLeaderboardFindResult);
    }

    private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool failure)
    {
        if (failure == true)
        {
            SteamLeaderboards.Finished(this);
            return;
        }

        s_currentLeaderboard = pCallback.m_hSteamLeaderboard;
        state_LeaderboardFinded = true;
        DownloadMaxpoint();
    }


    private void DownloadMaxpoint()
    {
        ELeaderboardDataRequest eLeaderboardDataRequest = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
        // A GlobalAroundUser request with range 0 to 0 asks for just the current player's own row.
        // A player with no entry yet gets zero entries back.
        SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntries(s_currentLeaderboard, eLeaderboardDataRequest, 0, 0);
        m_getScoreResult.Set(handle, OnLeaderboardDownloadResult);
    }


    private void OnLeaderboardDownloadResult(Steamworks.LeaderboardScoresDownloaded_t pCallback, bool failure)
    {
        if (failure == true)
        {
            SteamLeaderboards.Finished(this);
            return;
        }


        state_GetOldScore = true;
        Steamworks.LeaderboardEntry_t pLeaderboardEntry;
        bool isBetter;

        if (pCallback.m_cEntryCount >= 1)
        {
            SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, 0, out pLeaderboardEntry, null, 0);
            oldScore = pLeaderboardEntry.m_nScore;

            // Equal scores count as not better, so no upload happens. For example, with
            // biggerIsBetter false, a new 40 against an old 55 counts as better and is uploaded.
            isBetter = (leaderboardScore > oldScore && biggerIsBetter) || (leaderboardScore < oldScore && !biggerIsBetter);
            if (isBetter)
            {
                state_BetterThanOldScore = true;
            }
        }
        else
        {
            state_NoOldScore = true;
            isBetter = true;
        }

        if (isBetter)
        {
            RealUpdateScore();
        }
        else
        {
            SteamLeaderboards.Finished(this);
        }
    }

    private void RealUpdateScore()
    {
        SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(s_currentLeaderboard, s_leaderboardMethod, leaderboardScore, null, 0);
        m_uploadResult.Set(handle, OnLeaderboardUploadResult);
    }

    private void OnLeaderboardUploadResult(LeaderboardScoreUploaded_t pCallback, bool failure)
    {
        // m_bSuccess is a numeric flag, so any value above zero means Steam accepted the score.
        // Finished is called whether or not it did.
        if ((failure == false) && (pCallback.m_bSuccess > 0))
        {
            state_UploadedSuccessfully = true;
        }
        
        SteamLeaderboards.Finished(this);
    }



    /// <summary>
    /// These CallResult objects live as long as the updater does, so their callbacks stay
    /// registered until Steam delivers each result.
    /// </summary>
    private CallResult<LeaderboardFindResult_t> m_findResult = new CallResult<LeaderboardFindResult_t>();
    private CallResult<LeaderboardScoresDownloaded_t> m_getScoreResult = new CallResult<LeaderboardScoresDownloaded_t>();
    private CallResult<LeaderboardScoreUploaded_t> m_uploadResult = new CallResult<LeaderboardScoreUploaded_t>();
}

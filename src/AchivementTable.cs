/*
 * Runs the achievement table menu. StartUp recomputes the score- and battle-based achievements
 * from the save, shows or hides each achievement button's locked overlay, and fills the total
 * score and battle count texts. It then starts a coroutine that checks every five seconds until
 * Google Play is authenticated or the game runs on PC. At that point it reports unlocked
 * achievements and leaderboard scores to that one platform. The button handlers open the Google
 * Play achievement or leaderboard views, sign in or out, or open the Steam overlay. The static
 * cacelled flag, set by CancelTransaction and cleared by the three Google Play buttons, blocks
 * sign-in, uploads and error dialogs while it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;

//Different kind of achivements need to be represented with different text identification number.
public class AchivementTable : MenuColumn {

	/// <summary>
	/// Shows authentication state. Autenticated writes "AU: True" or "AU: False", and the coroutine
	/// appends "(True)" or "(False)" on each check, so the text grows by one entry every five
	/// seconds until an upload starts.
	/// </summary>
	public TextMesh ServerDebugText;

	/// <summary>
	/// Parent objects of the Google Play and Steam button groups; StartUp sets their local
	/// positions.
	/// </summary>
	public GameObject GooglePlayMenu;
	public GameObject SteamMenu;
    /// <summary>
    /// Selects which service an upload goes to; the coroutine picks Google Play whenever it is
    /// authenticated, even on PC.
    /// </summary>
    private enum Platform
    {
		GooglePlay,
        Steam
    }

    /// <summary>
    /// Maps an index into the save's achievement array to its Google Play ID. Indexes 0 to 29 map
    /// one to one, and any other index returns an empty string, which UploadAchivement skips.
    /// </summary>
    private static string GetGooglePlayAchivementID(int achivementNum)
    {
        switch(achivementNum)
        {
            case 0:
                return "GPGS_ACHIEVEMENT_ID_0";
            case 1:
                return "GPGS_ACHIEVEMENT_ID_1";
            case 2:
                return "GPGS_ACHIEVEMENT_ID_2";
            case 3:
                return "GPGS_ACHIEVEMENT_ID_3";
            case 4:
                return "GPGS_ACHIEVEMENT_ID_4";
            case 5:
                return "GPGS_ACHIEVEMENT_ID_5";
            case 6:
                return "GPGS_ACHIEVEMENT_ID_6";
            case 7:
                return "GPGS_ACHIEVEMENT_ID_7";
            case 11:
                return "GPGS_ACHIEVEMENT_ID_11";
            case 9:
                return "GPGS_ACHIEVEMENT_ID_9";
            case 10:
                return "GPGS_ACHIEVEMENT_ID_10";
            case 8:
                return "GPGS_ACHIEVEMENT_ID_8";
            case 12:
                return "GPGS_ACHIEVEMENT_ID_12";
            case 13:
                return "GPGS_ACHIEVEMENT_ID_13";
            case 14:
                return "GPGS_ACHIEVEMENT_ID_14";
            case 15:
                return "GPGS_ACHIEVEMENT_ID_15";
            case 16:
                return "GPGS_ACHIEVEMENT_ID_16";
            case 17:
                return "GPGS_ACHIEVEMENT_ID_17";
            case 18:
                return "GPGS_ACHIEVEMENT_ID_18";
            case 19:
                return "GPGS_ACHIEVEMENT_ID_19";
            case 20:
                return "GPGS_ACHIEVEMENT_ID_20";
            case 21:
                return "GPGS_ACHIEVEMENT_ID_21";
            case 22:
                return "GPGS_ACHIEVEMENT_ID_22";
            case 23:
                return "GPGS_ACHIEVEMENT_ID_23";
            case 24:
                return "GPGS_ACHIEVEMENT_ID_24";
            case 25:
                return "GPGS_ACHIEVEMENT_ID_25";
            case 26:
                return "GPGS_ACHIEVEMENT_ID_26";
            case 27:
                return "GPGS_ACHIEVEMENT_ID_27";
            case 28:
                return "GPGS_ACHIEVEMENT_ID_28";
            case 29:
                return "GPGS_ACHIEVEMENT_ID_29";

            default:
                    return string.Empty;
        }

    }

	/// <summary>
	/// Maps a 1-based stage number and the difficulty to a Google Play leaderboard ID;
	/// UploadLeaderBoards passes its loop index plus one. Stage numbers outside 1 to 9 return an
	/// empty string.
	/// </summary>
	private static string GetGooglePlayLeaderboardID(int stage, bool veteran)
	{
		if (veteran) {
			switch (stage) {
			case 1:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_1";
			case 2:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_2";
			case 3:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_3";
			case 4:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_4";
			case 5:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_5";
			case 6:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_6";
			case 7:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_7";
			case 8:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_8";
			case 9:
				return "GPGS_LEADERBOARD_VETERAN_STAGE_9";
			default:
				return string.Empty;
			}
		} else {
			switch (stage) {
			case 1:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_1";
			case 2:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_2";
			case 3:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_3";
			case 4:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_4";
			case 5:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_5";
			case 6:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_6";
			case 7:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_7";
			case 8:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_8";
			case 9:
				return "GPGS_LEADERBOARD_NORMAL_STAGE_9";
			default:
				return string.Empty;
			}
		}
        
    }

	/// <summary>
	/// Steam counterpart of GetGooglePlayAchivementID, but several Steam suffixes do not follow the
	/// index: index 8 maps to the ID ending in 11, index 15 to the one ending in 10 and index 19 to
	/// the one ending in 8. Edit this table entry by entry rather than by pattern.
	/// </summary>
	private static string GetSteamAchivemenID(int achivementNum)
	{
		switch(achivementNum)
		{
		case 0:
			return "NEW_ACHIEVEMENT_1_0";
		case 1:
			return "NEW_ACHIEVEMENT_1_1";
		case 2:
			return "NEW_ACHIEVEMENT_1_2";
		case 3:
			return "NEW_ACHIEVEMENT_1_3";
		case 4:
			return "NEW_ACHIEVEMENT_1_4";
		case 5:
			return "NEW_ACHIEVEMENT_1_5";
		case 6:
			return "NEW_ACHIEVEMENT_1_6";
		case 7:
			return "NEW_ACHIEVEMENT_1_7";
		case 11:
			return "NEW_ACHIEVEMENT_1_17";
		case 9:
			return "NEW_ACHIEVEMENT_1_18";
		case 10:
			return "NEW_ACHIEVEMENT_1_15";
		case 8:
			return "NEW_ACHIEVEMENT_1_11";
		case 12:
			return "NEW_ACHIEVEMENT_1_12";
		case 13:
			return "NEW_ACHIEVEMENT_1_13";
		case 14:
			return "NEW_ACHIEVEMENT_1_14";
		case 15:
			return "NEW_ACHIEVEMENT_1_10";
		case 16:
			return "NEW_ACHIEVEMENT_1_19";
		case 17:
			return "NEW_ACHIEVEMENT_1_9";
		case 18:
			return "NEW_ACHIEVEMENT_1_16";
		case 19:
			return "NEW_ACHIEVEMENT_1_8";
		case 20:
			return "NEW_ACHIEVEMENT_1_20";
		case 21:
			return "NEW_ACHIEVEMENT_1_21";
		case 22:
			return "NEW_ACHIEVEMENT_1_22";
		case 23:
			return "NEW_ACHIEVEMENT_1_23";
		case 24:
			return "NEW_ACHIEVEMENT_1_24";
		case 25:
			return "NEW_ACHIEVEMENT_1_25";
		case 26:
			return "NEW_ACHIEVEMENT_1_26";
		case 27:
			return "NEW_ACHIEVEMENT_1_27";
		case 28:
			return "NEW_ACHIEVEMENT_1_28";
		case 29:
			return "NEW_ACHIEVEMENT_1_29";

		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// These names are the keys passed to SteamLeaderboards.UpdateScore, so each string must match
	/// the Steam leaderboard name exactly. Stage numbers outside 1 to 9 return an empty string.
	/// </summary>
	private static string GetSteamLeaderboardID(int stage, bool veteran)
	{
		if (veteran) {
			switch (stage) {
			case 1:
				return "Veteran mode, stage 1 score";
			case 2:
				return "Veteran mode, stage 2 score";
			case 3:
				return "Veteran mode, stage 3 score";
			case 4:
				return "Veteran mode, stage 4 score";
			case 5:
				return "Veteran mode, stage 5 score";
			case 6:
				return "Veteran mode, stage 6 score";
			case 7:
				return "Veteran mode, stage 7 score";
			case 8:
				return "Veteran mode, stage 8 score";
			case 9:
				return "Veteran mode, stage 9 score";
			default:
				return string.Empty;
			}
		} else {
			switch (stage) {
			case 1:
				return "Normal mode, stage 1 score";
			case 2:
				return "Normal mode, stage 2 score";
			case 3:
				return "Normal mode, stage 3 score";
			case 4:
				return "Normal mode, stage 4 score";
			case 5:
				return "Normal mode, stage 5 score";
			case 6:
				return "Normal mode, stage 6 score";
			case 7:
				return "Normal mode, stage 7 score";
			case 8:
				return "Normal mode, stage 8 score";
			case 9:
				return "Normal mode, stage 9 score";
			default:
				return string.Empty;
			}
		}
	}

	private void Autenticated(bool b)
	{
		ServerDebugText.text = "AU: " + b;
	}

	//This method is used by a menu to set it up.
	public override void StartUp ()
	{
		bool androidMode = Application.platform == RuntimePlatform.Android;


		GooglePlayMenu.transform.localPosition = new Vector3 (0f, 0f, 0f);
		// On Android the Steam group shares the Google Play group's origin; on other platforms it
		// is moved 23.86 units down so both groups are laid out apart.
		SteamMenu.transform.localPosition = new Vector3 (0f, (androidMode)?0f:-23.86f, 0f);



		//Achivments setup.
		SetupAchivementIcons ();
		// Each StartUp call starts a new polling coroutine, and it uploads whatever achievement
		// values SetupAchivementIcons has just written.
		StartCoroutine (TryUploadAchivementAndLeaderboardData ());
	}

	/// <summary>
	/// Setups the achivement icons.
	/// </summary>
	void SetupAchivementIcons()
	{
		// Runs before the loop so the unlocked flags read below already reflect the current total
		// score and battle count.
		SetGamePlayAchivements ();
		// Walks the direct children of this menu. Achievement buttons are named with a one- or
		// two-digit index followed by an underscore. Children whose name contains "board" keep
		// index -1 and are skipped.
		foreach (Transform button in transform) {
			GameObject go = button.gameObject;
			int achiveNumber = -1;
			string name = go.ToString(); //MAGIC with gameobject ToString: it gives back the objects name as "name (Gameobject)"

			GameObject.Find ("TotalScore").GetComponent<TextMesh>().text =
				_Save.saveData.CurrentStages.GetTotalScore().ToString("0.##");
			// When no battle is recorded but AllStar is above 1, both counts show "?". Otherwise
			// the end count also shows "?" until it is above zero. For example, battleCount 5 with
			// battleCountAtEnd 0 gives "5 (?)", and 5 with 3 gives "5 (3)".
			bool noBattleYet = _Save.saveData.CurrentGameHistory.battleCount==0
				&& _Save.saveData.CurrentStages.AllStar>1;
			string battleCount = (noBattleYet)?
				"?":_Save.saveData.CurrentGameHistory.battleCount.ToString();
			string battleCountAtEndText = (noBattleYet)? "?" : ((_Save.saveData.CurrentGameHistory.battleCountAtEnd>0)?
				_Save.saveData.CurrentGameHistory.battleCountAtEnd.ToString():"?");
			GameObject.Find ("BattleCount").GetComponent<TextMesh>().text =
				battleCount + " (" + battleCountAtEndText + ")";

			if (!name.Contains ("board")) {
				// The underscore position gives the digit count: "3_x" has it at index 1, so
				// Remove(1) leaves "3", while "12_x" leaves "12" after Remove(2). Any other name
				// is parsed from its first two characters, and int.Parse throws if they are not
				// digits.
				achiveNumber = (name.IndexOf ('_') == 1) ? 
						int.Parse(name.Remove (1)) : int.Parse (name.Remove (2));
			}

			//If its a enemy button then the enemy icon cannot be displayed her. This should be displayed on the discripery Dialog.
			if (achiveNumber >= 0) {
				// A child whose name contains "Disable" is the overlay: its renderer is enabled
				// while the achievement is locked and disabled once it is unlocked.
				bool notAchived = (!_Save.saveData.CurrentGameHistory.GetAchivement (achiveNumber).unlocked);

				foreach (Transform part in go.transform) {
					GameObject bgo = part.gameObject;
					
					if (bgo.ToString ().Contains ("Disable")) {
						if (notAchived) {
							bgo.GetComponent<Renderer> ().enabled = true;
						} else {
							bgo.GetComponent<Renderer> ().enabled = false;
						}
					}
				}
			}
		}
		
		try
		{
			// StoreStats sends changed Steam stats and achievements to the Steam server; it runs
			// on every setup, and any exception it throws is swallowed.
			Steamworks.SteamUserStats.StoreStats ();
		}
		catch (System.Exception)
		{
		}
		
	}

	/// <summary>
	/// Shows the dialog.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="button">Button.</param>
	protected override void ShowDialog (string buttonName, GameObject button)
	{
		// Parses the index the same way as SetupAchivementIcons; a name containing "board" leaves
		// -1, which is passed to GetAchivement as it is.
		int achiveNumber = -1;

		if (!buttonName.Contains ("board")) {
			achiveNumber = (buttonName.IndexOf ('_') == 1) ? 
						int.Parse(buttonName.Remove (1)) : int.Parse (buttonName.Remove (2));
		}
		Debug.Log(achiveNumber);
		Achivement achivement = _Save.saveData.CurrentGameHistory.GetAchivement (achiveNumber);

		// Hear Me Roar is shown divided by 100, and current progress is capped at 999 for
		// display.
		MenuDialog.ShowAchivementDialog (this, buttonName, achivement.name,
				achivement.picture,
				Mathf.Min(999,(achiveNumber == GameHistory.ACHI_HEAR_ME_ROAR)? achivement.currentPoint/100 : achivement.currentPoint),
				(achiveNumber == GameHistory.ACHI_HEAR_ME_ROAR)? achivement.minimumPoint/100 : achivement.minimumPoint, 
		                                 achivement.shortText1, achivement.shortText2, achivement.text1, achivement.text2, achivement.text3);
	}

	/// <summary>
	/// Buttons the down.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="go">Go.</param>
	public override void ButtonDown (string buttonName, GameObject go)
	{
		//All button in this meny should have a special feature: The menu button.
		if (buttonName.Contains ("Button")) {
			// Pressed menu buttons shrink to 95 percent; ButtonDrag keeps that scale and ButtonUp
			// restores full size.
			go.transform.localScale = new Vector3 (0.95f, 0.95f, 0.95f);
		} else {
			base.ButtonDown (buttonName, go);
		}
	}

	/// <summary>
	/// Buttons the drag.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="go">Go.</param>
	public override void ButtonDrag (string buttonName, GameObject go)
	{
		//All button in this meny should have a special feature: The menu button.
		if (buttonName.Contains ("Button")) {
			go.transform.localScale = new Vector3 (0.95f, 0.95f, 0.95f);
		} else {
			base.ButtonDrag (buttonName, go);
		}
	}

	/// <summary>
	/// Buttons the up.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="go">Go.</param>
	public override void ButtonUp (string buttonName, GameObject go)
	{
		//All button in this meny should have a special feature: The menu button.
		if (buttonName.Contains ("Button")) {
			go.transform.localScale = new Vector3 (1f, 1f, 1f);

			if (buttonName == "AchivementsButton") {
				// Clearing cacelled re-enables sign-in, uploads and the error dialog after a
				// CancelTransaction.
				cacelled = false;
				// The Google Play views open only when authenticated; otherwise Error triggers the
				// error dialog and closes the loading animation.
				if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
				{
					
					Social.ShowAchievementsUI();
				}
				else
				{
					Error();
				}
			} else if (buttonName == "RankingsButton") {
				cacelled = false;
				if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
				{
					Social.ShowLeaderboardUI();
				}
				else
				{
					Error();
				}
				
			} else if (buttonName == "SignInOutButton") {
				cacelled = false;
				// Works as a toggle. When signed in, it signs out and shows the PlayOff icon. When
				// signed out, it calls SingIn, whose callback updates the icon.
				if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
				{
					GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
					SetLogedInIcon (false);
				}
				else
				{
					SingIn();
				}
				
			} else if (buttonName == "OpenSteamMenuButton") {
				// Opens the Steam overlay on the local user's profile page.
				Steamworks.SteamFriends.ActivateGameOverlayToUser("steamid", Steamworks.SteamUser.GetSteamID());
			}

		} else {
			base.ButtonUp (buttonName, go);
		}
	}

	/// <summary>
	/// Static, so it is shared by all instances and also read by CancelTransaction. It is set when
	/// a cancel closes the loading animation.
	/// </summary>
	private static bool cacelled = false;
	private void SingIn()
	{
		if (!cacelled) {
			// On success the icon follows the actual authentication state. On failure Error shows
			// the dialog, unless cacelled was set in the meantime.
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					FreshLogedIn ();
				} else {
					Error();
				}
			});
		}
	}

	private void FreshLogedIn()
	{
		SetLogedInIcon (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
	}

	private void SetLogedInIcon(bool logedIn)
	{
		// Loads the PlayOn or PlayOff sprite from Resources and assigns it to the object named
		// SignInOutButton.
		GameObject.Find ("SignInOutButton").GetComponent<SpriteRenderer> ().sprite = Resources.LoadAsync<Sprite >((logedIn)?"PlayOn":"PlayOff").asset as Sprite;
	}

	void SetGamePlayAchivements()
	{
		// The veteran mode flag.
		bool veteran = _Save.saveData.CurrentGameHistory.otherDatas [GameHistory.DATA_DIFFICULTY_VETERAN];
		// Battle count at the end drives the dragon achievements; 0 means none recorded, so those
		// values are not written at all.
		int battleCount = _Save.saveData.CurrentGameHistory.battleCountAtEnd;
		float totalScore = _Save.saveData.CurrentStages.GetTotalScore ();

		// Score thresholds are 3000, 7000 and 10000. false: no on-screen notice.
		_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_SCORE_3000, (totalScore>=3000)?1:0, false);
		_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_SCORE_7000, (totalScore>=7000)?1:0, false);
		_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_SCORE_10000, (totalScore>=10000)?1:0, false);
		if (battleCount > 0) {
			_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_DRAGON_KILLED, 1, false);
			// Exactly 12 battles sets the fast-kill value to 1; any other positive count writes 0.
			_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_DRAGON_KILLED_FAST, (battleCount == 12) ? 1 : 0, false);
		}


		//In veteran mode
		if (veteran) {
			// Veteran runs also write the veteran copies with the same thresholds. A veteran total
			// of 7000 sets the normal and veteran 3000 and 7000 values to 1 and both 10000 values
			// to 0.
			_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_SCORE_3000_VETERAN, (totalScore>=3000)?1:0, false);
			_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_SCORE_7000_VETERAN, (totalScore>=7000)?1:0, false);
			_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_SCORE_10000_VETERAN, (totalScore>=10000)?1:0, false);
			if (battleCount > 0) {
				_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_DRAGON_KILLED_VETERAN, 1, false);
				_Save.saveData.CurrentGameHistory.SetAchivementValue (GameHistory.ACHI_DRAGON_KILLED_FAST_VETERAN, (battleCount == 12) ? 1 : 0, false);
			}
		}
	}

	//This Coroutine platform independet, and it try to get on the current user platform...
	IEnumerator TryUploadAchivementAndLeaderboardData()
	{
		bool success = false;
		while (!success) {
			// Checks every 5 seconds. On PC the game is on Steam, so the loop ends after one
			// upload there; elsewhere only once Google Play is authenticated.
			yield return new WaitForSeconds(5f);
			
			bool GooglePlay = GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
			bool Steam = PlatformDependent.IsOnPC();

			ServerDebugText.text += "(" + GooglePlay + ")";
			success = GooglePlay || Steam;

			if (success)
			{
				// Google Play wins when both conditions hold, so a PC build signed in to Google
				// Play uploads there and not to Steam.
				UploadAchivements((GooglePlay)?Platform.GooglePlay:Platform.Steam);
				UploadLeaderBoards((GooglePlay)?Platform.GooglePlay:Platform.Steam);
			}
		}
	}

	//This methon will upload every achivement that has reached its minimum point.
	void UploadAchivements(Platform p)
	{
		if (!cacelled) {
			// Walks every achievement slot, but only those whose currentPoint has reached
			// minimumPoint are reported, so partial progress is never sent. Indexes with no ID
			// come back as empty strings.
			for (int i = 0; i < _Save.saveData.CurrentGameHistory.achivements.Length; i++) {
				Achivement check =
							_Save.saveData.CurrentGameHistory.GetAchivement (i);
							
				if (check.currentPoint >= check.minimumPoint) {
					switch (p) {
					case Platform.GooglePlay:
						string googlePlayId = GetGooglePlayAchivementID (i);
						UploadAchivement (Platform.GooglePlay, googlePlayId);
						break;
					case Platform.Steam:
						string steamId = GetSteamAchivemenID (i);
						UploadAchivement (Platform.Steam, steamId);
						break;
					}
				}

			}
		}
	}

	//This methon will upload the stage highscores, the total score and the battle count.
	void UploadLeaderBoards(Platform p)
	{
		if (!cacelled) {
			bool veteran = _Save.saveData.CurrentGameHistory.otherDatas [GameHistory.DATA_DIFFICULTY_VETERAN];
			//Stage highscores: 9
			for (int i = 0; i < 9; i++) {
				// Stage scores are scaled by 1000 in two steps: multiplied by 100 and truncated
				// here, then multiplied by 10 on upload. For example, 12.345 becomes 1234 and is
				// sent as 12340. A stage whose value is 0 or less is not sent.
				int value = (int)(100 * _Save.saveData.CurrentStages.stageHighScore [i]);

				string GPlayID = GetGooglePlayLeaderboardID (i + 1, veteran);
				string steamId = GetSteamLeaderboardID (i + 1, veteran);

				if (value > 0) {
					switch (p) {
						case Platform.GooglePlay:
							UploadLeaderboard (Platform.GooglePlay, GPlayID, value*10, true);
							break;
						case Platform.Steam:
							UploadLeaderboard (Platform.Steam, steamId, value*10, true);
							break;
					}
				}
			}


			// The total is scaled the same way as stage scores, but it is sent even when it is
			// zero.
			int totalScore = (int)(100 * _Save.saveData.CurrentStages.GetTotalScore ());
			switch (p) {
				case Platform.GooglePlay:
					string GPlayID = (veteran) ? "GPGS_LEADERBOARD_VETERAN_TOTAL_SCORE" : "GPGS_LEADERBOARD_NORMAL_TOTAL_SCORE";
					UploadLeaderboard (Platform.GooglePlay, GPlayID, totalScore*10, true);
					break;
				case Platform.Steam:
					string steamIdTotal = (veteran) ? "Total score in veteran mode" : "Total score in normal mode";
					UploadLeaderboard (Platform.Steam, steamIdTotal, totalScore*10, true);
					break;
			}
			
			
			int bossrebirth = _Save.saveData.CurrentGameHistory.battleCountAtEnd;
			// The battle count is sent unscaled with lower-is-better, and only once it reaches 12.
			if (bossrebirth >= 12) {
				switch (p) {
					case Platform.GooglePlay:
						string GPlayIDBoss = (veteran) ? "GPGS_LEADERBOARD_VETERAN_NEED_FOR_BATTLE" : "GPGS_LEADERBOARD_NORMAL_NEED_FOR_BATTLE";
						UploadLeaderboard (Platform.GooglePlay, GPlayIDBoss, bossrebirth, false);
						break;
					case Platform.Steam:
						string steamIdBoss = (veteran) ? "Count of battles needed to kill the beast in veteran mode" : "Count of battles needed to kill the beast";
						UploadLeaderboard (Platform.Steam, steamIdBoss, bossrebirth, false);
						break;
				}
			}
		}
	}

	//Platform independet achivement upoload. The progress is always 100.
	void UploadAchivement(Platform platform, string id)
	{
		// Empty IDs are skipped. Google Play gets 100 percent progress, which unlocks the
		// achievement, and the result callback does nothing.
		if (id != string.Empty) {
			switch (platform) {
			case Platform.GooglePlay:
				Social.ReportProgress (id, 100.0f, (bool success) => {
				});
				break;
			case Platform.Steam:
				try
				{
					// Exceptions from Steam are swallowed here, as in SetupAchivementIcons.
					Steamworks.SteamUserStats.SetAchievement (id);
				}
				catch (System.Exception)
				{
				}
				break;
			}
		}	
	}

	//Platform independet leaderboard upload.
	void UploadLeaderboard(Platform platform, string id, int value, bool upperIsBetter)
	{
		switch (platform) {
		case Platform.GooglePlay:
			// The result callback is empty, so a failed score report is not retried; upperIsBetter
			// is used only on the Steam path.
			Social.ReportScore(value, id, (bool success) => {
			});
			break;
		case Platform.Steam:
			SteamLeaderboards.UpdateScore(id, value, upperIsBetter);
			break;
		}
	}



	public void Error()
	{
		if (!cacelled) {
			// Both objects are found by name on each call, so the scene must contain MiniDialog
			// and Loading. The error trigger and closing the loading animation always go together.
			GameObject.Find ("MiniDialog").GetComponent<Animator> ().SetTrigger("error1");
			GameObject.Find ("Loading").GetComponent<Animator> ().SetBool ("in", false);

		}
	}

	//This method is veriy important. Call it after google play sing in, logout, or achivement dialog.
	//@return True, if you have cacelled the sign in process.
	public static bool CancelTransaction()
	{
		// Cancels only while the loading animation is shown. It then closes the animation and sets
		// cacelled, which stays set until a Google Play button is released.
		if (GameObject.Find ("Loading").GetComponent<Animator> ().GetBool ("in")) {
			GameObject.Find ("Loading").GetComponent<Animator> ().SetBool ("in", false);
			AchivementTable.cacelled = true;
			return true;
		}
		return false;
	}
}

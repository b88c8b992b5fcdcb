using UnityEngine;

//This class special for buttons on the decking bay and two side of the screen. This is not from ButtonBar but from this
//class!!!
/// <summary>
/// Menu button bar.
/// </summary>
public class MenuButtonBar : ButtonBar {

	public bool left;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start(){
		//This for the payment feature.
		if (left)
		{
			// The payment animation is enabled everywhere except on PC, and only the left bar does
			// this, so it runs once.
			bool isPC = PlatformDependent.IsOnPC();
			GetComponent<Animator>().SetBool("EneblePayment", !isPC);
			// Starting the menu always leaves demo mode, so the demo branch in FreshButtons only
			// applies if something sets the flag again later.
			_Save.saveData.isDemo = false;
		}
	}

	/// <summary>
	/// Buttons the down.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="go">Go.</param>
	public override void ButtonDown (string buttonName, GameObject go)
	{
		// Shrinks the pressed button to 95%; ButtonUp sets it back to full size.
		go.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
	}

	/// <summary>
	/// Buttons the up.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="go">Go.</param>
	public override void ButtonUp (string buttonName, GameObject go)
	{
		go.transform.localScale = new Vector3 (1f, 1f, 1f);

		// Contains rather than Equals, so any button with "Settings" in its name opens the settings page.
		if (buttonName.Contains ("Settings")) {
			GameObject.Find ("Dialog").GetComponent<MenuBigDialog> ().DialogSlideIn (MenuBigDialog.SETTINGS);
		} else if (buttonName.Equals("SteamButton")){
			Application.OpenURL ("http://store.steampowered.com/app/653780/Defend_Your_Kingdom/");
		} else if (buttonName.Equals("ExitButton")){
			// Saves before quitting so progress made in the menu is not lost.
			_Save.Save();
			Application.Quit();
		} else if(buttonName.Equals("SelectGameButton"))
        {
            startGame();
        }
	}

	/// <summary>
	/// Frehs the buttons.
	/// </summary>
	public static void FreshButtons(){
		// Only the stage selection menu drives the start button; the other menus leave it
		// unchanged.
		if (Chamber.selectedMenu == Chamber.LEVELS_MENU) {
			//If you have unlocked the next stage or you are in demo mode and you are not in the demo game then the start
            //button will be visible and availble.
			bool startAvailable = LevelSelectCube.Unlocked() || (_Save.saveData.isDemo && !LevelSelectCube.InDemoGame());
			// Animator state 2 shows the start button and state 3 hides it.
			GameObject.Find ("MenuRight").GetComponent<Animator>().SetInteger ("state", (startAvailable) ? 2 : 3);
		}
	}

    private void startGame()
    {
        int selectedStage = LevelSelectCube.SelectedStage();
        // A stage above the unlocked one does nothing, so a locked stage cannot be started.
        if (_Save.saveData.CurrentStages.UnlockedStage>=selectedStage)
        {
            _Save.saveData.CurrentStages.currentStage = selectedStage;
            _Save.saveData.CurrentStages.selectedStage = selectedStage;
            // Saves before leaving the scene so the game scene starts on the stage chosen here.
            _Save.Save();
            StartCoroutine(TransferScreen.ExitScreen("GameScene"));
        }
    }
}

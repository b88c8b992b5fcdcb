/*
 * Runs the menu's large dialog, which shows one page at a time (settings, credits or slot change)
 * over a full-screen shadow. DialogSlideIn shows the frame, back button and shadow, starts their
 * "in" animations and calls setPageEnabled. setPageEnabled hides the old page's renderers and
 * colliders and shows the new page's. The static state holds the current page for GetState.
 * DialogSlideOut starts the "out" animations and applies slot changes; DialogOut then disables the
 * whole object and resets state. Button releases open credits or the slot page, or toggle the
 * vibrate and info settings.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class MenuBigDialog : ButtonBar 
{
	/// <summary>
	/// Static, so GetState can report the page without an instance. It holds one of the constants
	/// below, and NO_STATE after Start or DialogOut.
	/// </summary>
	private static int state;
	//1 - SETTINGS
	// ReSharper disable once InconsistentNaming
	public const int NO_STATE 	= 0;
	// ReSharper disable once InconsistentNaming
	public const int SETTINGS  	= 1;
    // ReSharper disable once InconsistentNaming
    public const int CREDITS = 3;
    // ReSharper disable once InconsistentNaming
    public const int CHANGE_SLOT = 4;
	
	//Components
	BELNODORObject shadow;
	GameObject dialogPlace;
	GameObject settingDialog;
	GameObject soundScrollBar;
	GameObject musicScrollBar;
	GameObject creditsButton;
    GameObject campaignButton;
    GameObject creditsDialog;

	public static int GetState(){
		return state;
	}

    void Start()
    {
		// Runs the base ButtonBar setup before the dialog looks up its parts.
		base.Start ();
        shadow = GameObject.Find("DialogShadow").GetComponent<BELNODORObject>();
		dialogPlace = GameObject.Find("DialogPalce");
		settingDialog = GameObject.Find("SettingsDialog");
		soundScrollBar = GameObject.Find("SoundScrollBar");
		musicScrollBar = GameObject.Find("MusicScrollBar");
		creditsButton = GameObject.Find("CreditsButton");
        campaignButton = GameObject.Find("ChangeCampaignButton");
        creditsDialog = GameObject.Find("CreditsDialog");
		state = NO_STATE;
		setSize ();
    }
	
	public void setSize(){
		// The shadow starts half a screen before the origin and spans twice the screen size,
		// leaving a margin around the visible area.
		shadow.setScreenSpace(-BELNODORObject.screenWidth/2f, -BELNODORObject.screenHeight/2f, BELNODORObject.screenWidth*2f, BELNODORObject.screenHeight*2f);
		dialogPlace.transform.localScale = new Vector3(BELNODORObject.screenHeight/BELNODORObject.screenHeight, BELNODORObject.screenHeight/BELNODORObject.screenHeight, 1f);
    }

    public void DialogIn()
    {

    }

	public void DialogSlideIn(int state){
        GetComponent<Renderer>().enabled = true;
        GameObject.Find("DialogBackButton").GetComponent<Renderer>().enabled = true;
        GameObject.Find("DialogBackButton").GetComponent<BoxCollider2D>().enabled = true;
	    GetComponent<Animator> ().SetBool ("in", true);
		shadow.GetComponent<Animator> ().SetBool("in", true);
		shadow.GetComponent<BoxCollider2D>().enabled = true;
		shadow.GetComponent<Renderer> ().enabled = true;
		StartCoroutine(MenuDialog.DialogSound ());
        setPageEnabled(state);
	}

    public void setPageEnabled(int newState)
    {
        // A new page hides the old one only while the animator's "in" flag is set. Opening from
        // NO_STATE hits no case, so nothing is hidden. Picking the current page again does
        // nothing, except CHANGE_SLOT, which is shown again.
        if (state != newState)
        {
            if (GetComponent<Animator>().GetBool("in"))
                setPageEnabled(state, false);
            setPageEnabled(newState, true);
            state = newState;
        }
        else if (newState == CHANGE_SLOT)
            setPageEnabled(newState, true);
    }

    private void setPageEnabled(int state, bool enabled)
    {
        // A value without a case, such as NO_STATE, changes nothing.
        switch (state)
        {
            case SETTINGS:
                {
                    settingDialog.GetComponent<Renderer>().enabled = enabled;
            foreach (SpriteRenderer sr in settingDialog.GetComponentsInChildren<SpriteRenderer>())
                        sr.enabled = enabled;
                    soundScrollBar.GetComponent<Collider2D>().enabled = enabled;
                    musicScrollBar.GetComponent<Collider2D>().enabled = enabled;
                    // The scroll bars are reset from the saved music and sound levels on both show
                    // and hide.
                    musicScrollBar.GetComponent<ScrollBar>().SetValue(_Save.saveData.Music);
                    soundScrollBar.GetComponent<ScrollBar>().SetValue(_Save.saveData.Sounds);
                    creditsButton.GetComponent<Collider2D>().enabled = enabled;
                    campaignButton.GetComponent<Collider2D>().enabled = enabled;
                    creditsButton.GetComponent<Button>().Fresh();
                    campaignButton.GetComponent<Button>().Fresh();
                    break;
                }
            case CREDITS:
                {
                    creditsDialog.GetComponent<Renderer>().enabled = enabled;
                    break;
                }
            case CHANGE_SLOT:
                {
                    GameObject.Find("SlotDialog").GetComponent<SlotDialog>().setVisibility(enabled);
                    break;
                }
        }
    }
				
	/// <summary>
	/// Called by an animation event at the end of the slide-out clip; resets state so the next DialogSlideIn always changes
	/// page.
	/// </summary>
	public void DialogOut(){
 	    // After disabling the object and its children, clearing the shadow collider also stops
 	    // Update's Escape handling.
 	    BELNODORObject.SetEnableWithChildren(gameObject, false);
	    state = NO_STATE;
		shadow.GetComponent<BoxCollider2D>().enabled = false;
    }
	
	public void DialogSlideOut(){
	    shadow.GetComponent<Animator> ().SetBool ("in", false);
	    GetComponent<Animator> ().SetBool ("in", false);
		// Slot changes are applied as the dialog starts closing, while state still says
		// CHANGE_SLOT and before DialogOut resets it.
		if (state == CHANGE_SLOT)
			GameObject.Find("SlotDialog").GetComponent<SlotDialog>().useChanges();
	    StartCoroutine (MenuDialog.DialogSound ());
	}

    void Update()
    {
        // The shadow collider acts as the open flag: DialogSlideIn enables it and DialogOut
        // disables it.
        if (Input.GetKeyDown(KeyCode.Escape) && shadow.GetComponent<BoxCollider2D>().enabled)
            DialogSlideOut();
    }

	public override void ButtonDown(string buttonName, GameObject go){
		// Dividing by the parent's x scale makes the pressed size 0.95 of the unscaled size,
		// whatever the parent's scale.
		float scale = 0.95f/go.transform.parent.localScale.x;
		go.transform.localScale = new Vector3 (scale, scale, scale);
	}

	public override void ButtonDrag(string buttonName, GameObject go){
		
	}
	
	public override void ButtonUp(string buttonName, GameObject go){
		float scale = 1f/go.transform.parent.localScale.x;
		go.transform.localScale = new Vector3 (scale, scale, scale);
		if (buttonName == "CreditsButton")
		{
            // Once the boss is killed, the credits button goes to CongratulationScene instead of
            // the credits page.
            if (_Save.saveData.CurrentGameHistory.bossKilled)
                StartCoroutine(TransferScreen.ExitScreen("CongratulationScene"));
            else
                GameObject.Find("Dialog").GetComponent<MenuBigDialog>().setPageEnabled(CREDITS);
		}
        else if (buttonName == "ChangeCampaignButton")
        {
            GameObject.Find("Dialog").GetComponent<MenuBigDialog>().DialogSlideIn(CHANGE_SLOT);
		}
        else if (buttonName == "vibrateCheckBox")
        {
            // Flips the setting and its check mark. A short vibration confirms it when it is
            // turned on.
            _Save.saveData.vibrate = !_Save.saveData.vibrate;
            GameObject.Find("vibrateChecked").GetComponent<Renderer>().enabled = _Save.saveData.vibrate;
            if (_Save.saveData.vibrate)
                PlatformDependent.Vibrate(0.75f);
        }
        else if (buttonName == "showInfoCheckBox")
        {
            _Save.saveData.showInfo = !_Save.saveData.showInfo;
            GameObject.Find("showInfoChecked").GetComponent<Renderer>().enabled = _Save.saveData.showInfo;
            // The info panel is refreshed right away so it follows the new showInfo value.
            GameObject.Find("MobileInfo").GetComponent<MobileInfoPanel>().FreshPanel();
        }
	}
}

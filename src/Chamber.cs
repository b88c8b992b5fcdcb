/*
 * Runs the chamber menu screen. Start lays out the wall, menu tables, level cube and side button
 * bars from screen and renderer sizes, then BeginCoroutine brings the main table in once a
 * difficulty has been set. Button releases reach ButtonUp, which slides the matching MenuColumn
 * in, slides the rest out and records the tab in selectedMenu; Back and Escape return to the main
 * title. Update walks the wizard sprite back and forth through a four-state cycle with random
 * pauses. Cheets watches the same tab presses for button sequences and shows or hides develop-only
 * buttons that add gold, experience or stars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All layout fields are static and are filled only in Start, so ButtonUp, Back and Update depend
/// on Start having run in this scene.
/// </summary>
public class Chamber : ButtonBar
{
	private static BELNODORObject backWall;
	private static BELNODORObject separator;

	private static MenuColumn mainTable;
	private static MenuColumn clothesTable;
	private static MenuColumn upgradesTable;
	private static MenuColumn weaponsTable;
	private static MenuColumn enemiesTable;
	private static MenuColumn achivementsTable;
	private static MenuColumn wizardTable;

	private static GameObject leftButtonBar;
	private static GameObject rightButtonBar;

	private static LevelSelectCube cube;

	public static SpriteRenderer clothesSelected;
	public static SpriteRenderer upgradesSelected;
	public static SpriteRenderer weaponsSelected;
	public static SpriteRenderer enemiesSelected;
	public static SpriteRenderer achivementSelected;
	public static SpriteRenderer wizardSelected;

	/// <summary>
	/// Holds one of the menu constants below; ButtonUp checks it so an open tab is not slid in
	/// again, and Escape quits only while it is MAIN_TITLE.
	/// </summary>
	public static int selectedMenu;

	public const int MAIN_TITLE = 0;
	public const int CLOTHES_MENU = 1;
	public const int UPGRADES_MENU = 2;
	public const int WEAPONS_MENU = 3;
	public const int ENEMIES_MENU = 4;
	public const int ACHIVEMENT_MENU = 5;
	public const int WIZARD_MENU = 6;
	public const int FENRIR_MENU = 7;
	public const int LEVELS_MENU = 8;

	/// <summary>
	/// Computed once in Start and shared by every MenuColumn, so all tables get the same scale and
	/// the same base position.
	/// </summary>
	private static Vector3 tablePos;
	private static float tableScale;
	private static float tableWidth;
	private static float tableHeight_Main;

	private static GameObject Wizard;
	private static Animator WizardAnim;

	private static GameObject Left;
	private static Animator LeftAnim;

	/// <summary>
	/// Starts at 0, which no case in Update matches, so the wizard stands still until TableIn sets
	/// RIGHTWALK.
	/// </summary>
	private static int wizardWalkState;
	public const int RIGHTWALK = 1;
	public const int RIGHTSTAND = 2;
	public const int LEFTWALK = 3;
	public const int LEFTSTAND = 4;

	/// <summary>
	/// Moment a standing wizard starts walking again; lastFresh is the time of the previous Update
	/// and turns wall-clock time into movement.
	/// </summary>
	private DateTime nextMoveTime;
	private static DateTime lastFresh;

	void Start()
	{
		base.Start();
		GameObject.Find("TransferTop").GetComponent<TransferScreen>().StartUp();
		selectedMenu = MAIN_TITLE;
		// Static fields outlive a scene load, so lastFresh is reset here to keep the first Update
		// step from covering the time spent in an earlier scene.
		lastFresh = DateTime.Now;

		clothesSelected = GameObject.Find("ClothesSelected").GetComponent<SpriteRenderer>();
		upgradesSelected = GameObject.Find("UpgradesSelected").GetComponent<SpriteRenderer>();
		weaponsSelected = GameObject.Find("WeaponSelected").GetComponent<SpriteRenderer>();
		enemiesSelected = GameObject.Find("EnemiesSelected").GetComponent<SpriteRenderer>();
		achivementSelected = GameObject.Find("AchivementsSelected").GetComponent<SpriteRenderer>();
		wizardSelected = GameObject.Find("WizardSelected").GetComponent<SpriteRenderer>();

		Rect r1 = getScreenSpace();
		// Height is r1.height scaled by screenWidth / r1.width, so the bar keeps its aspect while
		// spanning the full width; a 200x50 rect on a 1000-wide screen gives 250.
		setScreenSpace(0, r1.height * BELNODORObject.screenWidth / r1.width - 1, BELNODORObject.screenWidth, r1.height * BELNODORObject.screenWidth / r1.width);

		float x1 = this.GetComponent<Renderer>().bounds.extents.x, x2;
		float y1 = this.GetComponent<Renderer>().bounds.extents.y, y2;

		// WallBackground
		backWall = GameObject.Find("WallBackground").GetComponent<BELNODORObject>();
		backWall.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 100);
		x2 = backWall.GetComponent<Renderer>().bounds.extents.x;
		y2 = backWall.GetComponent<Renderer>().bounds.extents.y;
		// Scale factors are ratios of this bar's half extents to the wall's, so the wall's width
		// follows this bar's and its height follows the orthographic height left above the bar.
		backWall.transform.localScale = new Vector3(2 * x1 / x2, 2 * (BELNODORObject.orthographicHeight - y1) / y2, 0);

		separator = GameObject.Find("Separator").GetComponent<BELNODORObject>();
		Rect r = separator.getScreenSpace();
		separator.setScreenSpace(BELNODORObject.screenWidth / 2, r1.height, BELNODORObject.screenWidth, r.height * BELNODORObject.screenWidth / r.width);
		separator.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -5);

		// Gold
		GameObject gold;
		gold = GameObject.Find("Gold");
		gold.transform.localScale = new Vector3(this.transform.localScale.x * 0.2f, this.transform.localScale.x * 0.2f, 1);
		gold.transform.localPosition = new Vector3(BELNODORObject.orthographicWidth, this.transform.localPosition.y, 1);

		GameObject levelPoints;
		levelPoints = GameObject.Find("LevelPointsContainer");
		levelPoints.transform.localScale = new Vector3(this.transform.localScale.x * 0.2f, this.transform.localScale.x * 0.2f, 1);
		levelPoints.transform.localPosition = new Vector3(-BELNODORObject.orthographicWidth, this.transform.localPosition.y, 1);

		// ----------------------------------- Main Title Panel ------------------------------------

		mainTable = GameObject.Find("MainTable").GetComponent<MenuColumn>();
		// Shared anchor for every table; each Set call below pushes it 20 further back in z.
		tablePos = new Vector3(0, backWall.transform.localPosition.y, 4);

		x2 = mainTable.GetComponent<Renderer>().bounds.extents.x;
		y2 = mainTable.GetComponent<Renderer>().bounds.extents.y;

		// Fits the table to 1.2 times the free height, then caps it so half the table width stays
		// within 65% of the orthographic half width. Example: free height 4, y2 2, x2 1.5 gives
		// scale 2.4 and half width 3.6; with orthographicWidth 5 the cap 3.25 wins and the scale
		// becomes 3.25 / 1.5 ≈ 2.17.
		tableScale = (BELNODORObject.orthographicHeight - y1) / y2 * 1.2f;
		tableWidth = x2 * 2 * tableScale;
		if(tableWidth / 2  > BELNODORObject.orthographicWidth * 0.65) {
			tableScale = (BELNODORObject.orthographicWidth * 0.65f) / x2;
		}
		tableWidth = x2 * 2 * tableScale;
		// Divides the 1.2 back out, so tableHeight_Main is the table height without the
		// enlargement factor; the other columns use multiples of it.
		tableHeight_Main = y2 * 2 * tableScale / 1.2f;
		// y2 is reused from here on as the wall's full height, which is the first argument of
		// every Set call.
		y2 = backWall.GetComponent<Renderer>().bounds.size.y;

		mainTable.transform.localScale = new Vector3(tableScale, tableScale, 1);
		mainTable.Set((y2),
			tableHeight_Main + BELNODORObject.gameOffsetOrtographic * 2,
			tablePos + new Vector3(0, 0, 20));
		
		// Places the main table one table height below the anchor before activating it.
		mainTable.transform.localPosition = new Vector3(0, tablePos.y - tableHeight_Main, 0);
		mainTable.Activate();

		// ---------------------------------- Clothes Menu Title -------------------------------------

		clothesTable = GameObject.Find("ClothesTable").GetComponent<MenuColumn>();
		clothesTable.transform.localScale = new Vector3(tableScale, tableScale, 1);
		clothesTable.Set(y2,
			tableHeight_Main * 1.025f + BELNODORObject.gameOffsetOrtographic * 2,
			tablePos + new Vector3(0, 0, 20));

		// ---------------------------------- Upagraded Menu Title -------------------------------------

		upgradesTable = GameObject.Find("UpgradeTable").GetComponent<MenuColumn>();
		upgradesTable.transform.localScale = new Vector3(tableScale, tableScale, 1);
		upgradesTable.Set(y2,
			tableHeight_Main * 2.06f + BELNODORObject.gameOffsetOrtographic * 2,
			tablePos + new Vector3(0, 0, 20));

		// ---------------------------------- Weapons Menu Title -------------------------------------

		weaponsTable = GameObject.Find("WeaponsTable").GetComponent<MenuColumn>();
		weaponsTable.transform.localScale = new Vector3(tableScale, tableScale, 1);
		weaponsTable.Set(y2,
			tableHeight_Main * 1.705f + BELNODORObject.gameOffsetOrtographic * 2,
			tablePos + new Vector3(0, 0, 20));

		// ---------------------------------- Enemies Menu Title -------------------------------------

		enemiesTable = GameObject.Find("EnemiesTable").GetComponent<MenuColumn>();
		enemiesTable.transform.localScale = new Vector3(tableScale, tableScale, 1);
		enemiesTable.Set(y2,
			tableHeight_Main * 2.895f + BELNODORObject.gameOffsetOrtographic * 2,
			tablePos + new Vector3(0, 0, 20));

		// ---------------------------------- Achivements Menu Title -------------------------------------

		achivementsTable = GameObject.Find("AchivementsTable").GetComponent<MenuColumn>();
		achivementsTable.transform.localScale = new Vector3(tableScale, tableScale, 1);
		achivementsTable.Set(y2,
			tableHeight_Main * 2.808f + BELNODORObject.gameOffsetOrtographic * 2,
			tablePos + new Vector3(0, 0, 20));

		// ---------------------------------- Wizard Menu Title -------------------------------------

		wizardTable = GameObject.Find("WizardTable").GetComponent<MenuColumn>();
		wizardTable.transform.localScale = new Vector3(tableScale, tableScale, 1);
		wizardTable.Set(y2,
			tableHeight_Main * 1.025f + BELNODORObject.gameOffsetOrtographic * 2,
			tablePos + new Vector3(0, 0, 20));

		// The delegates write slider changes back into the save data, and SetValue starts each
		// slider at the saved level.
		GameObject.Find("MusicScrollBar").GetComponent<ScrollBar>().action = _Save.saveData.setMusic;
		GameObject.Find("SoundScrollBar").GetComponent<ScrollBar>().action = _Save.saveData.setSound;
		GameObject.Find("MusicScrollBar").GetComponent<ScrollBar>().SetValue(_Save.saveData.Music);
		GameObject.Find("SoundScrollBar").GetComponent<ScrollBar>().SetValue(_Save.saveData.Sounds);

		// -------------------------------------- Level Select Cube -------------------------------------

		GameObject.Find("MainTitle").GetComponent<Renderer>().enabled = false;

		GameObject.Find("Dialog").GetComponent<Renderer>().enabled = false;

		cube = GameObject.Find("Cube").GetComponent<LevelSelectCube>();

		// x2 and y2 are now half the wall's localScale, not renderer extents, so the cube and both
		// side bars are sized relative to the wall.
		y2 = backWall.GetComponent<SpriteRenderer>().transform.localScale.y / 2;
		x2 = backWall.GetComponent<SpriteRenderer>().transform.localScale.x / 2;
		cube.transform.localScale = new Vector3(y2 * 1.6f, y2 * 1.6f, 3);
		y1 = BELNODORObject.LinearFuction(BELNODORObject.screenWidth / BELNODORObject.screenHeight, 2.316f, 1.5f, -1.8f, -0.8f);
		cube.transform.localPosition = new Vector3(0, y1, 6);
	
		leftButtonBar = GameObject.Find("MenuLeft");
		y1 = BELNODORObject.LinearFuction(BELNODORObject.screenWidth / BELNODORObject.screenHeight, 2.316f, 1.5f, -2.85f, -1.68f);
		// On screens narrower than 1.53 width per height the bars are squeezed to 0.9
		// horizontally; below 1.68 they sit at ±7.4 half-wall units instead of ±7.15, mirrored
		// left and right at the same height.
		leftButtonBar.transform.localScale = new Vector3(y2 * (BELNODORObject.screenWidth / BELNODORObject.screenHeight < 1.53f ? .9f : 1), y2, 1);
		leftButtonBar.transform.localPosition = new Vector3(x2 * (BELNODORObject.screenWidth / BELNODORObject.screenHeight < 1.68f ? -7.4f : -7.15f), y1, 0);

		rightButtonBar = GameObject.Find("MenuRight");
		rightButtonBar.transform.localScale = new Vector3(y2 * (BELNODORObject.screenWidth / BELNODORObject.screenHeight < 1.53f ? .9f : 1), y2, 1);
		rightButtonBar.transform.localPosition = new Vector3(x2 * (BELNODORObject.screenWidth / BELNODORObject.screenHeight < 1.68f ? 7.4f : 7.15f), y1, 0);

		UpdateMaterials();

		GameObject go = GameObject.Find("Table");
		go.GetComponent<Renderer>().enabled = false;

		Wizard = GameObject.Find("Wizard");
		WizardAnim = Wizard.GetComponent<Animator>();

		Left = GameObject.Find("Left");
		LeftAnim = Left.GetComponent<Animator>();

		MenuColumn.ShowGold();

		// Same visibility rule that Cheets.FreshDevelopMode applies when develop mode is toggled.
		GameObject.Find("DevelopSettings").GetComponent<Renderer>().enabled = SaveData.DevelopFunctionsON;
		StartCoroutine(BeginCoroutine());
	}

	public static void UpdateMaterials()
	{
		// Gold is truncated to int before display; from 1000 up the custom format puts a space
		// before the last three digits, so 12345 shows as "12 345".
		int gold = (int)_Save.saveData.CurrentEvolution.Gold;
		string goldStr;
		if(gold < 1000) {
			goldStr = gold.ToString();
		}
		else {
			goldStr = gold.ToString("0 000");
		}
		GameObject.Find("GoldText").GetComponent<TextMesh>().text = goldStr;
		GameObject.Find("LevelPointsTextFree").GetComponent<TextMesh>().text = Evolution.FreeStars.ToString();
		GameObject.Find("LevelPointsTextAll").GetComponent<TextMesh>().text = "(" + _Save.saveData.CurrentStages.AllStar + ")";
	}

	public static void PointGold()
	{
		// Plays the pointObject clip on the Gold display.
		GameObject.Find("Gold").GetComponent<Animation>().Play("pointObject");
	}

	public static IEnumerator BeginCoroutine()
	{
		// Waits half a second before starting the scene transfer.
		yield return new WaitForSeconds(0.5f);
		TransferScreen.StartScene();

		// Without the difficulty flag the table, title and wizard walk stay off until TableIn is
		// called.
		if(_Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_SETTED]) {
			TableIn();
		}
	}

	public static void TableIn()
	{
		GameObject.Find("MainTitle").GetComponent<Animator>().SetTrigger("start");
		GameObject.Find("MainTitle").GetComponent<Renderer>().enabled = true;

		GameObject tableObject = GameObject.Find("Table");
		tableObject.GetComponent<Animation>().Play("mainTatableIn");
		tableObject.GetComponent<Renderer>().enabled = true;
		GameObject.Find("DisableTuch").GetComponent<BoxCollider2D>().enabled = false;
		// Setting RIGHTWALK is what starts the walk cycle in Update.
		wizardWalkState = RIGHTWALK;
	}

	void Update()
	{
		// Moves 0.2 units per elapsed second; at 60 frames per second that is about 0.0033 per
		// frame, independent of frame rate.
		float step = (float)(DateTime.Now - lastFresh).TotalSeconds * 0.2f;
		lastFresh = DateTime.Now;
		switch(wizardWalkState) {
			case RIGHTWALK:
				Wizard.transform.localScale = new Vector3(1, 1, 1);
				Wizard.transform.localPosition = new Vector3(Wizard.transform.localPosition.x + step, 0, -1.5f);
				// The random stop window is only 0.008 wide, which at typical frame rates the
				// wizard crosses in a few frames; which window is used depends on whether the
				// FastAttack upgrade level is above 0.
				if(Wizard.transform.localPosition.x > 1.12f && Wizard.transform.localPosition.x <= 1.128f && _Save.saveData.CurrentEvolution.upgrades[(int)wizardsUpgrades.FastAttack] > 0
				|| Wizard.transform.localPosition.x > 1.35f && Wizard.transform.localPosition.x <= 1.358f && _Save.saveData.CurrentEvolution.upgrades[(int)wizardsUpgrades.FastAttack] == 0) {
					// The int overload of Random.Range excludes its maximum, so this is 1 or 2, a
					// 50% chance per frame inside the window.
					if(UnityEngine.Random.Range(1, 3) == 1) {
						wizardWalkState = RIGHTSTAND;
						// Pause of 5 to 9 whole seconds.
						nextMoveTime = DateTime.Now + new TimeSpan(0, 0, UnityEngine.Random.Range(5, 10));
						WizardAnim.SetBool("Walking", false);
						LeftAnim.SetBool("Walk", false);
					}
				}
				// Hard right limit; the wizard always stops here if no random stop happened.
				if(Wizard.transform.localPosition.x > 2.58f) {
					wizardWalkState = RIGHTSTAND;
					nextMoveTime = DateTime.Now + new TimeSpan(0, 0, UnityEngine.Random.Range(5, 10));
					WizardAnim.SetBool("Walking", false);
					LeftAnim.SetBool("Walk", false);
				}
				break;
			case RIGHTSTAND:
				if(DateTime.Now > nextMoveTime) {
					wizardWalkState = LEFTWALK;
					WizardAnim.SetBool("Walking", true);
					LeftAnim.SetBool("Walk", true);
					Wizard.transform.localScale = new Vector3(-1, 1, 1);
					// Turning left flips the sprite and shifts it 0.34 right; turning right shifts
					// 0.32 left, so each full turn pair moves it 0.02 leftward on top of the
					// walking.
					Wizard.transform.localPosition = new Vector3(Wizard.transform.localPosition.x + 0.34f, 0, -1.5f);
				}
				break;
			case LEFTWALK:
				Wizard.transform.localScale = new Vector3(-1, 1, 1);
				Wizard.transform.localPosition = new Vector3(Wizard.transform.localPosition.x - step, 0, -1.5f);
				// Random stop window on the way back, between 1.42 and 1.428.
				if(Wizard.transform.localPosition.x > 1.42) {
					if(Wizard.transform.localPosition.x <= 1.428f && UnityEngine.Random.Range(1, 3) == 1) {
						wizardWalkState = LEFTSTAND;
						nextMoveTime = DateTime.Now + new TimeSpan(0, 0, UnityEngine.Random.Range(5, 10));
						WizardAnim.SetBool("Walking", false);
						LeftAnim.SetBool("Walk", false);
					}
				}
				// Hard left limit that always ends the left walk.
				if(Wizard.transform.localPosition.x < 0.79f) {
					wizardWalkState = LEFTSTAND;
					nextMoveTime = DateTime.Now + new TimeSpan(0, 0, UnityEngine.Random.Range(5, 10));
					WizardAnim.SetBool("Walking", false);
					LeftAnim.SetBool("Walk", false);
				}
				break;
			case LEFTSTAND:
				if(DateTime.Now > nextMoveTime) {
					wizardWalkState = RIGHTWALK;
					WizardAnim.SetBool("Walking", true);
					LeftAnim.SetBool("Walk", true);
					Wizard.transform.localScale = new Vector3(1, 1, 1);
					Wizard.transform.localPosition = new Vector3(Wizard.transform.localPosition.x - 0.32f, 0, -1.5f);
				}
				break;
		}
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape is first offered to the achievement table; only when CancelTransaction
			// returns false does it save and quit on the main title or go back otherwise.
			if(!AchivementTable.CancelTransaction()) {
				if(selectedMenu == MAIN_TITLE) {
					_Save.Save();
					Application.Quit();
				}
				else {
					Back();
				}
			}
		}
	}

	public override void ButtonDown(string buttonName, GameObject go)
	{
		// Wizard buttons are excluded from the press enlargement, and ButtonUp skips the matching
		// reset for them.
		if(!buttonName.Contains("Wizard")) {
			go.transform.localScale = new Vector3(1.05f, 1.05f, 1);
		}
	}

	public override void ButtonUp(string buttonName, GameObject go)
	{
		// Computed first because every slide-out below passes !StartGame.
		bool StartGame = buttonName.Contains("StartGame");
		mainTable.SlideOut(!StartGame);
		if(!buttonName.Contains("Wizard")) {
			go.transform.localScale = new Vector3(1f, 1f, 1);
		}

		// Buttons are matched by substring, so any name containing Clothes counts; the cheat press
		// is recorded even when the tab is already open.
		if(buttonName.Contains("Clothes")) {
			Cheets.CheetCodes(CheetButton.Clothes);
			// Pressing the open tab again changes nothing, so the selection and highlight stay.
			if(selectedMenu != CLOTHES_MENU) {
				clothesSelected.enabled = true;
				selectedMenu = CLOTHES_MENU;

				clothesTable.SlideIn();
			}
		}
		else {
			clothesSelected.enabled = false;
			clothesTable.SlideOut(!StartGame);
		}

		// Back resets every tab; any other press takes the left bar out of its main state.
		if(buttonName.Contains("Back")) {
			Back();
		}
		else {
			mainTable.SlideOut(!StartGame);
			leftButtonBar.GetComponent<Animator>().SetBool("inMain", false);
		}

		if(StartGame) {
			// The level cube slides in only when switching to LEVELS_MENU; every other press sends
			// it out and resets the right bar.
			if(selectedMenu != LEVELS_MENU) {
				selectedMenu = LEVELS_MENU;
				GameObject.Find("Cube").GetComponent<Animator>().SetBool("in", true);
			}
		}
		else {
			GameObject.Find("Cube").GetComponent<Animator>().SetBool("in", false);
			rightButtonBar.GetComponent<Animator>().SetInteger("state", 0);
		}

		if(buttonName.Contains("Upgrades")) {
			Cheets.CheetCodes(CheetButton.Upgrades);
			if(selectedMenu != UPGRADES_MENU) {
				upgradesSelected.enabled = true;
				selectedMenu = UPGRADES_MENU;

				upgradesTable.SlideIn();
			}
		}
		else {
			upgradesSelected.enabled = false;
			upgradesTable.SlideOut(!StartGame);
		}

		if(buttonName.Contains("Weapon")) {
			Cheets.CheetCodes(CheetButton.Weapons);
			if(selectedMenu != WEAPONS_MENU) {
				weaponsSelected.enabled = true;
				selectedMenu = WEAPONS_MENU;

				weaponsTable.SlideIn();
			}
		}
		else {
			weaponsSelected.enabled = false;
			weaponsTable.SlideOut(!StartGame);
		}

		if(buttonName.Contains("Enemies")) {
			Cheets.CheetCodes(CheetButton.Enemies);
			if(selectedMenu != ENEMIES_MENU) {
				enemiesSelected.enabled = true;
				selectedMenu = ENEMIES_MENU;

				enemiesTable.SlideIn();
			}
		}
		else {
			enemiesSelected.enabled = false;
			enemiesTable.SlideOut(!StartGame);
		}

		if(buttonName.Contains("Achivements")) {
			Cheets.CheetCodes(CheetButton.Achievements);
			if(selectedMenu != ACHIVEMENT_MENU) {
				achivementSelected.enabled = true;
				selectedMenu = ACHIVEMENT_MENU;

				achivementsTable.SlideIn();
			}
		}
		else {
			achivementSelected.enabled = false;
			achivementsTable.SlideOut(!StartGame);
		}

		if(buttonName.Contains("Wizard")) {
			Cheets.CheetCodes(CheetButton.Wizard);
			if(selectedMenu != WIZARD_MENU) {
				wizardSelected.enabled = true;
				selectedMenu = WIZARD_MENU;

				wizardTable.SlideIn();
			}
		}
		else {
			wizardSelected.enabled = false;
			wizardTable.SlideOut(!StartGame);
		}
	}

	private void Back()
	{
		selectedMenu = MAIN_TITLE;
		mainTable.SlideIn();
		leftButtonBar.GetComponent<Animator>().SetBool("inMain", true);
		GameObject.Find("Cube").GetComponent<Animator>().SetBool("in", false);
		// Any exception from DialogOut is swallowed so the rest of the reset still runs.
		try {
			MenuDialog.DialogOut();
		}
		catch(Exception) {
		}
		clothesSelected.enabled = false;
		// Passing true to every SlideOut, unlike ButtonUp, which passes !StartGame.
		clothesTable.SlideOut(true);

		wizardSelected.enabled = false;
		wizardTable.SlideOut(true);

		achivementSelected.enabled = false;
		achivementsTable.SlideOut(true);

		enemiesSelected.enabled = false;
		enemiesTable.SlideOut(true);

		weaponsSelected.enabled = false;
		weaponsTable.SlideOut(true);

		upgradesSelected.enabled = false;
		upgradesTable.SlideOut(true);

		rightButtonBar.GetComponent<Animator>().SetInteger("state", 0);

	}
}

/// <summary>
/// Cheats keyed to chamber tab presses plus develop-mode buttons; ButtonUp feeds it through
/// CheetCodes.
/// </summary>
class Cheets : ButtonBar
{
	/// <summary>
	/// Rolling record of recent presses, kept trimmed by CheetCodes so it is always a prefix of at
	/// least one code, or empty.
	/// </summary>
	private static List<CheetButton> buttons = new List<CheetButton>();

	private static readonly CheetButton[] fullGameCheetCode = new CheetButton[]{CheetButton.Clothes, CheetButton.Upgrades, CheetButton.Wizard, CheetButton.Wizard, CheetButton.Weapons, CheetButton.Enemies,
		CheetButton.Upgrades, CheetButton.Achievements, CheetButton.Wizard, CheetButton.Weapons, CheetButton.Clothes, CheetButton.Upgrades, CheetButton.Clothes, CheetButton.Achievements, CheetButton.Achievements, CheetButton.Achievements};

	private static readonly CheetButton[] changeDevelopModeCheetCode = new CheetButton[]{CheetButton.Achievements, CheetButton.Enemies, CheetButton.Weapons, CheetButton.Upgrades, CheetButton.Clothes,
		CheetButton.Wizard, CheetButton.Wizard, CheetButton.Wizard, CheetButton.Wizard, CheetButton.Wizard, CheetButton.Clothes, CheetButton.Upgrades, CheetButton.Weapons, CheetButton.Enemies, CheetButton.Achievements,
		CheetButton.Wizard, CheetButton.Wizard, CheetButton.Wizard, CheetButton.Wizard, CheetButton.Wizard};

	/// <summary>
	/// Pairs each press sequence with the action run when the recorded presses end with it.
	/// </summary>
	private static readonly Cheet[] cheetList = new Cheet[] {new Cheet(fullGameCheetCode, FullGame), new Cheet(changeDevelopModeCheetCode, ChangeDevelopMode)};
	
	public GameObject ExtraGoldButton;
	public GameObject ExtraExpButton;
	public GameObject ExtraStarButton;

	/// <summary>
	/// Set in Start; FreshDevelopMode reads the three button fields through it, so it fails if
	/// called before this component has started.
	/// </summary>
	private static Cheets staticCheet;

	void Start()
	{
		base.Start();
		staticCheet = this;
		FreshDevelopMode();
	}

	static string ButtonsToString()
	{
		string str = string.Empty;
		foreach(CheetButton but in buttons) {
			// Joins the recorded presses with ", ", leaving a trailing separator.
			str += but + ", ";
		}
		return str;
	}

	public static void FullGame()
	{
		Store.SuccessfulTransaction_FullGame();
	}

	public static void ChangeDevelopMode()
	{
		// Flips the flag and immediately applies it to the develop buttons.
		SaveData.DevelopFunctionsON = !SaveData.DevelopFunctionsON;
		FreshDevelopMode();
	}

	public static void FreshDevelopMode()
	{
		GameObject.Find("DevelopSettings").GetComponent<Renderer>().enabled = SaveData.DevelopFunctionsON;
		for(int i = 0; i < 3; i++) {
			// Index 0, 1 and 2 select the gold, experience and star buttons; each has its child
			// renderers and its collider switched together, so hidden buttons cannot be pressed.
			GameObject go = i == 0 ? staticCheet.ExtraGoldButton : i == 1 ? staticCheet.ExtraExpButton : staticCheet.ExtraStarButton;
			foreach(Renderer ren in go.GetComponentsInChildren<Renderer>()) {
				ren.enabled = SaveData.DevelopFunctionsON;
			}
			go.GetComponent<BoxCollider2D>().enabled = SaveData.DevelopFunctionsON;
		}
	}

	/// <summary>
	/// One cheat: the press sequence and the parameterless action to run on a full match.
	/// </summary>
	private struct Cheet
	{
		public CheetButton[] cheetCode;
		public Action action;

		public delegate void Action();

		public Cheet(CheetButton[] c, Action a)
		{
			this.cheetCode = c;
			this.action = a;
		}

		/// <summary>
		/// Compares the code backwards against the last presses. Example: presses [Wizard, Clothes,
		/// Upgrades] end with a code [Clothes, Upgrades]; a list shorter than the code never
		/// matches.
		/// </summary>
		public bool EndOf(List<CheetButton> buttons)
		{
			bool matches = true;
			if(buttons.Count >= cheetCode.Length) {
				for(int i = 1; i <= cheetCode.Length; i++) {
					if(cheetCode[cheetCode.Length - i] != buttons[buttons.Count - i]) {
						matches = false;
						break;
					}
				}
			}
			else {
				matches = false;
			}
			if(matches) {
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>
		/// True when the list is a prefix of this code; an empty list is a prefix of every code,
		/// and a list longer than the code never is.
		/// </summary>
		public bool BeginsWith(List<CheetButton> cheetBegin)
		{
			bool matches = true;
			if(cheetBegin.Count <= cheetCode.Length) {
				for(int i = 0; i < cheetBegin.Count; i++) {
					if(cheetCode[i] != cheetBegin[i]) {
						matches = false;
						break;
					}
				}
			}
			else {
				matches = false;
			}
			if(matches) {
				return true;
			}
			else {
				return false;
			}
		}

		public override string ToString()
		{
			string str = string.Empty;
			foreach(CheetButton but in cheetCode) {
				str += but + ", ";
			}
			return str;
		}
	}

	public static void CheetCodes(CheetButton c)
	{
		buttons.Add(c);
		bool goIn;
		// Drops the oldest press until the list is a prefix of some code; this always ends because
		// the empty list qualifies. Example: presses Wizard then Clothes give [Wizard], which
		// starts neither code, so it empties; then [Clothes] is kept as the start of the full-game
		// code.
		do {
			goIn = true;
			if(isCodeBeginWith(buttons)) {
				goIn = false;
			}
			if(goIn) {
				buttons.RemoveAt(0);
			}
		}
		while(goIn);

		// After trimming, any code the list now ends with has its action run.
		foreach(Cheet ch in cheetList) {
			if(ch.EndOf(buttons)) {
				ch.action();
			}
		}
	}

	static bool isCodeBeginWith(List<CheetButton> cheetBegin)
	{
		foreach(Cheet ch in cheetList) {
			if(ch.BeginsWith(cheetBegin)) {
				return true;
			}
		}
		return false;
	}

	public override void ButtonDown(string buttonName, GameObject go)
	{
		// The extra buttons react only while develop mode is on.
		if(SaveData.DevelopFunctionsON) {
			if(buttonName == ExtraGoldButton.name) {
				_Save.saveData.CurrentEvolution.Gold += 1000;
			}
			else if(buttonName == ExtraExpButton.name) {
				_Save.saveData.CurrentEvolution.addEXP(50);
				// This second call reads EXP after the first call has run, so its 10% is taken
				// from that later value.
				_Save.saveData.CurrentEvolution.addEXP(_Save.saveData.CurrentEvolution.EXP * 0.1f);
			}
			else if(buttonName == ExtraStarButton.name) {
				// Gives one star per press to the first of stages 0 to 9 not at CHALLENGE_DONE; if
				// all ten are done nothing changes.
				for(int i = 0; i < 10; i++) {
					if(_Save.saveData.CurrentStages.GetStageStar(i) != StageInformation.CHALLENGE_DONE) {
						_Save.saveData.CurrentStages.AddOneStar(i);
						break;
					}
				}
			}
		}
	}
}

/// <summary>
/// The chamber tabs whose presses make up the cheat codes.
/// </summary>
enum CheetButton
{
	Clothes,
	Upgrades,
	Weapons,
	Enemies,
	Achievements,
	Wizard
}

/// <summary>
/// Upgrades the chamber's wizard shows off.
/// </summary>
enum wizardsUpgrades
{
	/// <summary>
	/// Used in Update as an index into the upgrades array, taking its value from Evolution.WEAPON.
	/// </summary>
	FastAttack = Evolution.WEAPON
}

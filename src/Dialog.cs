/*
 * Drives the in-scene dialog: the four mode-selection pages (normal, training, tutorial,
 * challenge), the pause page, the end-of-battle page and the spells page, all stacked on one
 * animated panel with a shadow behind it. The active page lives in the static state field.
 * DialogSlideIn routes every page change through setPageEnabled, which hides the old page's
 * objects and shows the new ones, then slides the panel in. ButtonUp turns taps into page changes,
 * scene exits or a call to newGame, which resets the gem and score managers and starts the
 * countdown. When the end-of-battle page opens, the EndGame coroutine updates the saved stars and
 * high score and plays the medal animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ---------------------------------------------------------------------------
// Dialog.cs– Main in-scene menus (incl. pause)

public class Dialog : ButtonBar
{
    /// <summary>
    /// Shadow sprite behind the dialog; setSize stretches it past the screen edges and its collider
    /// is enabled while the dialog is shown.
    /// </summary>
    static BELNODORObject shadow;
    static GameObject dialogPlace;
    static SpriteRenderer dialogSprite = null;
    static SpriteRenderer shadowSprite;
    static BoxCollider2D shadowBoxCollider;
    /// <summary>
    /// Set by DialogSlideIn(ENDBATTLE) and cleared by newGame; bigTipsButton skips pausing while it
    /// is set.
    /// </summary>
    static bool endGame;
    /// <summary>
    /// True after the pause page has been shown, false after the end-of-battle page; mode pages
    /// then show CancelButton (back to pause) instead of MenuButton.
    /// </summary>
    static bool cancelable;

    // Buttons of dialog
    static GameObject StartButton;
    static GameObject ContinueButton;
    static GameObject MenuButton;
    static GameObject CancelButton;
    /// <summary>
    /// Choosen is the highlight that SetChosen moves onto the selected mode button.
    /// </summary>
    static GameObject NormalButton, TrainingButton, TutorialButton, ChallengeButton,  Choosen;

    // Links to dialog's blocks GOs
    static GameObject NormalDialog, TrainingDialog, TutorialDialog, ChallengeDialog;    // mode select / intro page dialogs
    static MeshRenderer ChallengeDialogText1, ChallengeDialogText2;
    static GameObject pauseDialog, soundBarButton, musicBarButton;                      // (5) pause dialog block & audio toggle buttons
    static TextMesh pauseModeText, pauseDifficultyText;                                 // status text during pause: gamemode & difficulty
    /// <summary>
    /// Fifteen upgrade icons found by name in Start; the spells page shows each one only if
    /// Evolution reports that ability unlocked.
    /// </summary>
    static GameObject[] Spells;
    static GameObject endBattleDialog;                                                  // (6) end of battle dialog block (win or lose)
    static TextMesh endBattleText1, endBattleText2, endBattleText3;
    static SpriteRenderer endBattleMedalPlace;
    static GameObject medalBronze, medalSilver, medalGold;
    static SpriteRenderer goldSprite, silverSprite, bronzeSprite;
    static GameObject shiningBronze, shiningSilver, shiningGold;
    static GameObject newLevelUnlocked, upgradeYourself;                                // unlocked level/feature indicators

    // Refs to Gem and Effect managing scripts
    static ScoreBoard scoreBoard;
    static GamePlace gamePlace;
    static GemFrame gemFrame;
    static GemTable gemTable;
    
    // Game mode indicators
    public const int NORMAL = 1;
    public const int TRAINING = 2;
    public const int TUTORIAL = 3;
    public const int CHALLENGE = 4;
    public const int PAUSE = 5;
    public const int ENDBATTLE = 6;
    public const int SPELLS = 7;

    /// <summary>
    /// Changed by the NextInfo and PrewInfo buttons before ShowInfo is called.
    /// </summary>
    static int tipNum;
    /// <summary>
    /// Id of the page currently shown; it stays 0 until Start picks the first page, so nothing is
    /// hidden on the first switch.
    /// </summary>
    static int state;
    /// <summary>
    /// Mode the player has picked on the mode pages; newGame copies it into GamePlace.Mode.
    /// </summary>
    static GameMode selectedMode;

    // ---------------------------------------------------------------------------
    void Start()
    {
        base.Start();
        
        // Reset before any page is built so the first mode page shows MenuButton rather than
        // CancelButton.
        cancelable = false;

        // Get links to components
        shiningBronze = GameObject.Find("ShiningBronze");
        shiningSilver = GameObject.Find("ShiningSilver");
        shiningGold = GameObject.Find("ShiningGold");
        dialogSprite = (SpriteRenderer)gameObject.GetComponent("SpriteRenderer");
        shadow = GameObject.Find("DialogShadow").GetComponent<BELNODORObject>();
        shadowSprite = (SpriteRenderer)shadow.gameObject.GetComponent("SpriteRenderer");
        shadowBoxCollider = (BoxCollider2D)shadow.gameObject.GetComponent("BoxCollider2D");
        dialogPlace = GameObject.Find("DialogPalce");
        scoreBoard = GameObject.Find("ScoreBoard").GetComponent<ScoreBoard>();
        gamePlace = GameObject.Find("Gameplace").GetComponent<GamePlace>();
        gemFrame = GameObject.Find("GemFrame").GetComponent<GemFrame>();
        gemTable = GameObject.Find("GemTable").GetComponent<GemTable>();

        // Get all the game objects
        StartButton = GameObject.Find("GameButton");
        ContinueButton = GameObject.Find("ContinueButton");
        MenuButton = GameObject.Find("MenuButton");
        CancelButton = GameObject.Find("CancelButton");
        NormalButton = GameObject.Find("NormalButton");
        ChallengeButton = GameObject.Find("ChallengeButton");
        TrainingButton = GameObject.Find("TrainingButton");
        TutorialButton = GameObject.Find("TutorialButton");
        Choosen = GameObject.Find("Choosen");
        
        NormalDialog = GameObject.Find("NormalDialog");
        
        ChallengeDialog = GameObject.Find("ChallengeDialog");
        ChallengeDialogText1 = GameObject.Find("ChallengeText1").GetComponent<MeshRenderer>();
        ChallengeDialogText2 = GameObject.Find("ChallengeText2").GetComponent<MeshRenderer>();

        TrainingDialog = GameObject.Find("TrainingDialog");
        TutorialDialog = GameObject.Find("TutorialDialog");

        pauseDialog = GameObject.Find("PauseDialog");
        soundBarButton = GameObject.Find("SoundScrollBar");
        musicBarButton = GameObject.Find("MusicScrollBar");
        pauseModeText = GameObject.Find("PauseModeText").GetComponent<TextMesh>();
        pauseDifficultyText = GameObject.Find("PauseDifficultyText").GetComponent<TextMesh>();

        endBattleDialog = GameObject.Find("EndBattleDialog");
        endBattleText1 = GameObject.Find("EndGameText1").GetComponent<TextMesh>();
        endBattleText2 = GameObject.Find("EndGameText2").GetComponent<TextMesh>();
        endBattleText3 = GameObject.Find("EndGameText3").GetComponent<TextMesh>();
        
        medalBronze = GameObject.Find("MedalBronze");
        medalSilver = GameObject.Find("MedalSilver");
        medalGold = GameObject.Find("MedalGold");
        goldSprite = medalGold.gameObject.GetComponent<SpriteRenderer>();
        silverSprite = medalSilver.gameObject.GetComponent<SpriteRenderer>();
        bronzeSprite = medalBronze.gameObject.GetComponent<SpriteRenderer>();
         endBattleMedalPlace = GameObject.Find("MedalsPlace").GetComponent<SpriteRenderer>();

        newLevelUnlocked = GameObject.Find("NewLevelUnlocked");
        upgradeYourself = GameObject.Find("UpgradeYourself");

        // Objects are named DialogUpgrade_0 to DialogUpgrade_14, matching the 15 indices checked
        // on the spells page.
        Spells = new GameObject[15];
        for (int i = 0; i < 15; i++) {
            Spells[i] = GameObject.Find("DialogUpgrade_" + i);
        }

        // Players with at least one star start on the normal page; with zero stars, normal and
        // training are locked, so the tutorial page is shown. state is still 0 here, so the
        // two-argument overload is used directly and nothing is hidden first.
        if (_Save.saveData.CurrentStages.CurrentStageStar >= 1) {
            setPageEnabled(NORMAL, true);
            state = NORMAL;
            selectedMode = GameMode.NORMAL;
            SetChosen(GameMode.NORMAL);
        } else {
            setPageEnabled(TUTORIAL, true);
            state = TUTORIAL;
            selectedMode = GameMode.TUTORIAL;
            SetChosen(GameMode.TUTORIAL);
        }

        cancelable = false;

        // The score board is reset before the player starts a battle from the menu.
        scoreBoard.Restart();

        // Set and scale
        setSize();

        // Stuff for main menu
        if (_Save.saveData.CurrentStages.CurrentStageStar == 0) {
            // With zero stars the panel and shadow animators get "in" set to false right away.
            dialogSprite.gameObject.GetComponent<Animator>().SetBool("in", false);
            shadowSprite.gameObject.GetComponent<Animator>().SetBool("in", false);
        }
    }
    
    // ---------------------------------------------------------------------------
    static void SetChosen(GameMode mode) {
        // Moves the highlight onto the chosen mode button at the same local position, offset -0.1
        // on z. Any other mode leaves it where it is.
        switch(mode)
        {
            case GameMode.TUTORIAL:
                Choosen.transform.localPosition = TutorialButton.transform.localPosition + new Vector3(0, 0, -0.1f);
                break;
            case GameMode.NORMAL:
                Choosen.transform.localPosition = NormalButton.transform.localPosition + new Vector3(0, 0, -0.1f);
                break;
            case GameMode.TRAINING:
                Choosen.transform.localPosition = TrainingButton.transform.localPosition + new Vector3(0, 0, -0.1f);
                break;
            case GameMode.CHALLENGE:
                Choosen.transform.localPosition = ChallengeButton.transform.localPosition + new Vector3(0, 0, -0.1f);
                break;
        }
    }

    // ---------------------------------------------------------------------------
    public static void ShowTipsScreen(List<int> infoList, bool popUp) {
        
    }

    // ---------------------------------------------------------------------------
    public static void ShowInfo() {
        
    }

    // ---------------------------------------------------------------------------
    public void setSize() {
        // Pins the dialog at a fixed world position independent of the screen size.
        transform.position = new Vector3(0, 0.8f, -10);
        
        // The shadow starts half a screen left of and below the origin and spans twice the screen
        // size. For a 10-by-6 screen, it covers x from -5 over a width of 20 and y from -3 over a
        // height of 12.
        shadow.setScreenSpace(
            -BELNODORObject.screenWidth / 2.0f, -BELNODORObject.screenHeight / 2.0f,
            BELNODORObject.screenWidth * 2, BELNODORObject.screenHeight * 2);

        dialogPlace.transform.localScale = new Vector3(BELNODORObject.screenHeight / BELNODORObject.screenHeight,
            BELNODORObject.screenHeight / BELNODORObject.screenHeight, 1);
    }

    // ---------------------------------------------------------------------------
    public override void ButtonDown(string buttonName, GameObject go)
    {
        // Gives pressed buttons a press effect by scaling to 95%; the challenge button shrinks
        // only once it is unlocked at four stars, so a locked button does not react.
        if (buttonName.Equals("ChallengeButton")) {
            if (_Save.saveData.CurrentStages.CurrentStageStar >= 4) {
                go.transform.localScale = new Vector3(1, 1, 1) * 0.95f;
            }
        } else {
            go.transform.localScale = new Vector3(1, 1, 1) * 0.95f;
        }
    }

    // ---------------------------------------------------------------------------
    public override void ButtonUp(string buttonName, GameObject go)
    {
        // Undoes the 95% press scale from ButtonDown before the button's action runs.
        go.transform.localScale = new Vector3(1, 1, 1);
        // Progress is saved before leaving the scene. After the dragon is beaten in challenge mode
        // (IsFinale), these buttons lead to the congratulation scene instead of the menu.
        if (buttonName.Equals("MenuButton") || buttonName.Equals("UpgradeYourself") || buttonName.Equals("NewLevelUnlocked")) {
            _Save.Save();
            if (IsFinale) {
                StartCoroutine(TransferScreen.ExitScreen("CongratulationScene"));
            }
            else {
                StartCoroutine(TransferScreen.ExitScreen("MenuScene"));
            }
        }
        else if (buttonName.Equals("GameButton")) {
            if (IsFinale) {
                StartCoroutine(TransferScreen.ExitScreen("CongratulationScene"));
            } else if (state == ENDBATTLE && GamePlace.Mode != GameMode.TUTORIAL) {
                // After a battle, the start button returns to the mode page of the selected mode.
                // Normal and training map to their own pages; any other mode goes to the challenge
                // page.
                int newState = selectedMode == GameMode.NORMAL ? NORMAL : selectedMode == GameMode.TRAINING ? TRAINING : CHALLENGE;
                DialogSlideIn(newState);
            } else {
                // EndGame saves at least one star when a tutorial ends, so a finished tutorial
                // switches the next game to normal mode before newGame runs.
                if (GamePlace.Mode == GameMode.TUTORIAL && state == ENDBATTLE && _Save.saveData.CurrentStages.CurrentStageStar > 0) {
                    GamePlace.Mode = GameMode.NORMAL;
                    selectedMode = GameMode.NORMAL;
                }
                newGame();
            }
        }

        else if (buttonName.Equals("CancelButton")) {
            // Cancel is only shown after a pause (cancelable), so it always leads back to the
            // pause page.
            DialogSlideIn(PAUSE);
        }
        else if (buttonName.Equals("ContinueButton")) {
            // Continue slides the dialog out and unpauses after a short delay in WaitAndEndPause;
            // the settings are saved right away.
            StartCoroutine(WaitAndEndPause());
            _Save.Save();
        }
        else if (buttonName.Equals("TutorialButton")) {
            selectedMode = GameMode.TUTORIAL;
            SetChosen(GameMode.TUTORIAL);
            DialogSlideIn(TUTORIAL);
        }
        else if (buttonName.Equals("NormalButton")) {
            // Repeats the star check from setPageEnabled: normal and training need one star,
            // challenge (below) needs four. Taps on locked buttons do nothing.
            if (_Save.saveData.CurrentStages.CurrentStageStar >= 1) {
                selectedMode = GameMode.NORMAL;
                SetChosen(GameMode.NORMAL);
                DialogSlideIn(NORMAL);
            }
        }
        else if (buttonName.Equals("TrainingButton")) {
            if (_Save.saveData.CurrentStages.CurrentStageStar >= 1) {
                selectedMode = GameMode.TRAINING;
                SetChosen(GameMode.TRAINING);
                DialogSlideIn(TRAINING);
            }
        }
        else if (buttonName.Equals("ChallengeButton")) {
            if (_Save.saveData.CurrentStages.CurrentStageStar >= 4) {
                selectedMode = GameMode.CHALLENGE;
                SetChosen(GameMode.CHALLENGE);
                DialogSlideIn(CHALLENGE);
            }
        }
        else if (buttonName.Equals("GuideButton")) {
            ShowTipsScreen(GameHistory.getUnlockedTutorialList(), false);
        }
        else if (buttonName.Equals("NewGameButton")) {
            // Reopens the mode page that matches the current selectedMode, mapping each mode to
            // its own page.
            DialogSlideIn(selectedMode == GameMode.NORMAL ? NORMAL : selectedMode == GameMode.TRAINING ? TRAINING : selectedMode == GameMode.TUTORIAL ? TUTORIAL : CHALLENGE);
        }
        else if (buttonName.Equals("SpellsButton")) {
            DialogSlideIn(SPELLS);
        }
        else if (buttonName.Equals("BackButton")) {
            // Back follows the same logic as the Escape key; the tutorial event lets any running
            // tutorial react to leaving the help page.
            Back();
            Stage.Tutorial(TutorialEvent.BACK_FROM_HELP, null);
        }
        else if (buttonName.Equals("NextInfo")) {
            // Moves through the tip pages; ShowInfo is expected to show the page for the new
            // tipNum.
            tipNum++;
            ShowInfo();
        }
        else if (buttonName.Equals("PrewInfo")) {
            tipNum--;
            ShowInfo();
        }
    }
    
    // ---------------------------------------------------------------------------
    void Back()
    {
        // Escape or Back while paused and with battle time left resumes play. During the countdown
        // the press is ignored. In a running battle with the wizard alive, it pauses and shows the
        // pause page. Otherwise it leaves to the menu scene.
        if (GamePlace.Pause &&
            GamePlace.GetTime().TotalSeconds > 0) {
            if (state != SPELLS) {
                StartCoroutine(WaitAndEndPause());
            } else {
                StartCoroutine(WaitAndEndPause());
            }
        } else if (CountDown.countigDown) {
            // skip back button
        } else if (Wizard.ActualHP > 0 &&
                   GamePlace.GetTime().TotalSeconds > 0) {
            GamePlace.PauseOn();
            DialogSlideIn(PAUSE);
        } else {
            StartCoroutine(TransferScreen.ExitScreen("MenuScene"));
        }
    }

    // ---------------------------------------------------------------------------
    bool IsFinale { get { return _Save.saveData.CurrentStages.currentStage == 8 && GamePlace.Mode == GameMode.CHALLENGE
            && Wizard.ActualHP > 0 && DragonBoss.boss != null && DragonBoss.boss.actualHP <= 0; } }

    /// <summary>
    /// Pauses through GamePlace.PauseOn(false) unless a battle has already ended.
    /// </summary>
    public static void bigTipsButton(bool musicStop) {
        if (!endGame) {
            GamePlace.PauseOn(false);
        }
    }

    /// <summary>
    /// GamePlace.Mode must be set before the managers restart, since the checks below read it. The
    /// countdown coroutine gets true for tutorial and training, so those modes skip the gem-frame
    /// fill and the countdown in StartCountDown.
    /// </summary>
    public void newGame() {
        GamePlace.Mode = selectedMode;
        scoreBoard.Restart();
        gamePlace.Restart();
        gemFrame.Restart();
        gemTable.Restart();
        StartCoroutine(
            StartCountDown(
                GamePlace.Mode == GameMode.TUTORIAL ||
                GamePlace.Mode == GameMode.TRAINING));

        // Stop staring cutscene if necessary
        if (GamePlace.Mode != GameMode.TUTORIAL &&
            GamePlace.Mode != GameMode.TRAINING) {
            // Only normal and challenge battles fade out the start music over one second.
            Audio.FadeOut(GamePlace.startMusic, 1, true);
        }

        // Training fills the gem frame here, because StartCountDown skips the fill for training,
        // and then starts ShowGemsFirst on the frame.
        if (GamePlace.Mode == GameMode.TRAINING) {
            GemFrame script = GameObject.Find("GemFrame").GetComponent<GemFrame>();
            script.FillGemFrame(null);
            script.StartCoroutine(script.ShowGemsFirst());
        }

        NewTipButton.Clear();
        // Clears the end-of-battle flag so bigTipsButton can pause again.
        endGame = false;
    }

    /// <summary>
    /// Static so other scripts can open a page. Because a static method has no instance to run
    /// coroutines on, EndGame is started on the MonoBehaviour of the scene object named Dummy.
    /// </summary>
    public static void DialogSlideIn(int page)
    {
        if (page == ENDBATTLE) {
            endGame = true;
        }
        setPageEnabled(page);
        dialogSprite.gameObject.GetComponent<Animator>().SetBool("in", true);
        shadowSprite.gameObject.GetComponent<Animator>().SetBool("in", true);
        // The shadow's collider stays enabled while the dialog is shown; WaitAndEndPause is what
        // turns it off again.
        shadowBoxCollider.enabled = true;

        // setPageEnabled has just stored page in state, so this runs exactly when the
        // end-of-battle page was requested. PixelStars.Stars and GamePlace.endTime are read at
        // this moment.
        if (state == ENDBATTLE) {
            UnityEngine.GameObject.Find("Dummy").GetComponent<UnityEngine.MonoBehaviour>().StartCoroutine(EndGame(PixelStars.Stars, GamePlace.endTime));
        }
    }

    // ---------------------------------------------------------------------------
    public static void setPageEnabled(int page) { // 1...4 - mode, 5 - pause, 6 - end of battle, 7 - spells
        // Hides the old page before showing the new one. When the same page is requested again it
        // is only re-enabled, which rebuilds its text and sprites.
        if (page != state) {
            setPageEnabled(state, false);
        }
        state = page;
        setPageEnabled(page, true);
    }
    
    // ---------------------------------------------------------------------------
    public static void setPageEnabled(int page, bool enabled) {

        switch(page)
        {
                    // All four mode pages share one layout; the ternary picks which intro block to
                    // toggle, and the buttons and stars below are common.
                    case NORMAL: case TRAINING: case CHALLENGE: case TUTORIAL:
                    BELNODORObject.SetEnableWithChildren(  
                        page == NORMAL ?  NormalDialog 
                        : page == TRAINING ? TrainingDialog
                        : page == TUTORIAL ? TutorialDialog
                        : ChallengeDialog,
                        enabled                  
                    );

                    // Menu and Cancel are exclusive: Cancel appears only after a pause
                    // (cancelable), so the player can return to the paused battle instead of
                    // leaving.
                    BELNODORObject.SetEnable(MenuButton, !cancelable && enabled);

                    BELNODORObject.SetEnable(StartButton, enabled);
                    StartButton.GetComponent<SpriteRenderer>().sprite = 
                            Resources.LoadAsync("StartGame", typeof(Sprite)).asset as Sprite;
                    
                    BELNODORObject.SetEnable(CancelButton, cancelable && enabled);
                    BELNODORObject.SetEnable(NormalButton, enabled);
                    BELNODORObject.SetEnable(TrainingButton, enabled);
                    BELNODORObject.SetEnable(TutorialButton, enabled);
                    BELNODORObject.SetEnable(ChallengeButton, enabled);
                    Choosen.GetComponent<Renderer>().enabled = enabled;
                    SetChosen(selectedMode);

                    // Locking rules from saved stars: one star opens normal and training, four
                    // open challenge. Disabled variants of the sprites are loaded for locked
                    // buttons.
                    int stars = _Save.saveData.CurrentStages.CurrentStageStar;
                    bool normalIsActive = stars >= 1;
                    string sprite = normalIsActive ? "ButtonNormal" : "ButtonNormalDisable";
                    NormalButton.GetComponent<SpriteRenderer>().sprite =
                        Resources.LoadAsync(sprite, typeof(Sprite)).asset as Sprite;
                    NormalButton.GetComponent<Collider2D>().enabled = normalIsActive;
                    sprite = normalIsActive ? "ButtonTraining" : "ButtonTrainingDisable";
                    TrainingButton.GetComponent<SpriteRenderer>().sprite =
                        Resources.LoadAsync(sprite, typeof(Sprite)).asset as Sprite;
                    TrainingButton.GetComponent<Collider2D>().enabled = normalIsActive;
                    bool challengeIsActive = stars >= 4;
                    sprite = challengeIsActive ? "ButtonChallenge" : "ButtonChallengeDisable";
                    ChallengeButton.GetComponent<SpriteRenderer>().sprite =
                        Resources.LoadAsync(sprite, typeof(Sprite)).asset as Sprite;
                    ChallengeButton.GetComponent<Collider2D>().enabled = challengeIsActive;
                    GameObject.Find("NormalHighScore").GetComponent<TextMesh>().text = "High Score: " +
                           _Save.saveData.CurrentStages.CurrentStageHighScore.ToString("0.00") + " s";
                    // Star icons 1_Star to 5_Star are lit up to the saved count. For example, 3
                    // stars lights icons 1 to 3, and all are hidden when the page is disabled.
                    for (int i = 1; i <= 5; i++) {
                        GameObject.Find(i + "_Star").GetComponent<Renderer>().enabled = stars >= i && enabled;
                    }
                    if (page == NORMAL) {
                        // Stage pictures are named from a 1-based index, so currentStage 0 loads
                        // "st1" (or "ch1" for challenge).
                        string imageName = "st" + (_Save.saveData.CurrentStages.currentStage + 1);
                        GameObject.Find("NormalPic").GetComponent<SpriteRenderer>().sprite =
                            Resources.LoadAsync(imageName, typeof(Sprite)).asset as Sprite;
                    }
                    else if (page == CHALLENGE) {
                        string imageName = "ch" + (_Save.saveData.CurrentStages.currentStage + 1);
                        GameObject.Find("ChallengePic").GetComponent<SpriteRenderer>().sprite =
                            Resources.LoadAsync(imageName, typeof(Sprite)).asset as Sprite;
                    }
                    break;
                case PAUSE:
                    // Once the pause page has been shown, mode pages show Cancel instead of Menu
                    // until an end-of-battle page resets the flag.
                    cancelable = true;
                    BELNODORObject.SetEnableWithChildren(pauseDialog, enabled);
                    GameObject.Find("NewGameButton").GetComponent<Button>().Fresh();
                    // The audio scroll bars are refreshed from saved values each time the pause
                    // page is toggled, so they match the stored settings.
                    musicBarButton.GetComponent<ScrollBar>().SetValue(_Save.saveData.Music);
                    soundBarButton.GetComponent<ScrollBar>().SetValue(_Save.saveData.Sounds);
                    BELNODORObject.SetEnable(MenuButton, enabled);
                    BELNODORObject.SetEnable(ContinueButton, enabled);
                    StartButton.GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("StartGame", typeof(Sprite)).asset as Sprite;
					// Any mode other than tutorial, training or normal is shown as challenge.
					pauseModeText.text =
						GamePlace.Mode == GameMode.TUTORIAL ? "tutorial mode" :
						GamePlace.Mode == GameMode.TRAINING ? "training mode" :
						GamePlace.Mode == GameMode.NORMAL ? "normal mode" :
						"challenge mode";
					pauseDifficultyText.text =
						(_Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_VETERAN] ? "Veteran" : "Standard") + " Difficulty";
                    break;

                case ENDBATTLE:
                    cancelable = false;
                    BELNODORObject.SetEnableWithChildren(endBattleDialog, enabled);
                    // Reset on every toggle; EndGame replaces it for challenge and tutorial, so
                    // training keeps "0 s".
                    endBattleText1.text = "0 s";
                    // When the page is hidden, the medal particle systems are emptied and stopped
                    // so the shine does not continue or show up on the next result.
                    if (!enabled) {
                        ParticleSystem.Particle[] particle = new ParticleSystem.Particle[0];
                        shiningBronze.GetComponent<ParticleSystem>().SetParticles(particle, 10);
                        shiningSilver.GetComponent<ParticleSystem>().SetParticles(particle, 10);
                        shiningGold.GetComponent<ParticleSystem>().SetParticles(particle, 10);
                        shiningBronze.GetComponent<ParticleSystem>().Stop();
                        shiningSilver.GetComponent<ParticleSystem>().Stop();
                        shiningGold.GetComponent<ParticleSystem>().Stop();
                    }
                    BELNODORObject.SetEnable(MenuButton, enabled);
                    BELNODORObject.SetEnable(StartButton, enabled);
                    // Some hack for tutorial mode: if completed, the restart button should start a tutorial again

                    if (GamePlace.Mode != GameMode.TUTORIAL) {
                        StartButton.GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("TryAgain", typeof(Sprite)).asset as Sprite;
                    }
                    else {
                        StartButton.GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("StartGame", typeof(Sprite)).asset as Sprite;
                    }
                    break;
                            
                case SPELLS:
                    for (int i = 0; i < 15; i++) {
                        Spells[i].GetComponent<Renderer>().enabled = enabled && Evolution.IsAbilityUnlocked(i);
                    }
                    break;
        }
        // The two challenge texts show only on the challenge page and only when the selected stage
        // is not 8.
        ChallengeDialogText1.enabled =  
            _Save.saveData.CurrentStages.selectedStage != 8
            && (page == CHALLENGE);
        ChallengeDialogText2.enabled = 
            _Save.saveData.CurrentStages.selectedStage != 8
            && (page == CHALLENGE);

        // Runs after the switch for every page, so the mode buttons' BoxCollider2D is enabled only
        // while a mode page is shown and cannot be tapped through the pause, result or spells
        // pages.
        var allowModeSelection = (page == NORMAL || page == TRAINING || page == CHALLENGE || page == TUTORIAL);
        NormalButton.GetComponent<BoxCollider2D>().enabled = allowModeSelection;
        TrainingButton.GetComponent<BoxCollider2D>().enabled = allowModeSelection;
        TutorialButton.GetComponent<BoxCollider2D>().enabled = allowModeSelection;
        ChallengeButton.GetComponent<BoxCollider2D>().enabled = allowModeSelection;
    }

    /// <summary>
    /// Opposite of DialogSlideIn's animator step; it clears "in" on both animators but leaves the
    /// shadow collider alone.
    /// </summary>
    void DialogSlideOut()
    {
        dialogSprite.GetComponent<Animator>().SetBool("in", false);
        shadowSprite.GetComponent<Animator>().SetBool("in", false);
    }
    
    void DialogOut()
    {
        SetEnableWithChildren(false);
    }
    
    void DialogIn() 
    {
        GetComponent<Renderer>().enabled = true;
    }
    
    void Update() {
        // The Escape key (the Android back button) follows the same path as the BackButton.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Back();
        }
    }
    
    /// <summary>
    /// Disables the start button until the end so a new game cannot begin while the result
    /// animation runs. The indicators, medals, particles and swords are first hidden so nothing
    /// remains from the previous result.
    /// </summary>
    static IEnumerator EndGame(int starNum, float scoreSeconds) {
        // Hide New Level Unlocked, Animations and dialog
        StartButton.GetComponent<Collider2D>().enabled = false;
        newLevelUnlocked.GetComponent<Renderer>().enabled = false;
        newLevelUnlocked.GetComponent<CircleCollider2D>().enabled = false;
        upgradeYourself.GetComponent<Renderer>().enabled = false;
        upgradeYourself.GetComponent<CircleCollider2D>().enabled = false;
        upgradeYourself.GetComponent<Animator>().SetBool("in", false);
        newLevelUnlocked.GetComponent<Animator>().SetBool("in", false);

        ParticleSystem.Particle[] particle = new ParticleSystem.Particle[0];
        shiningBronze.GetComponent<ParticleSystem>().SetParticles(particle, 10);
        shiningSilver.GetComponent<ParticleSystem>().SetParticles(particle, 10);
        shiningGold.GetComponent<ParticleSystem>().SetParticles(particle, 10);
        shiningBronze.GetComponent<ParticleSystem>().Stop();
        shiningSilver.GetComponent<ParticleSystem>().Stop();
        shiningGold.GetComponent<ParticleSystem>().Stop();
        bronzeSprite.enabled = false;
        silverSprite.enabled = false;
        goldSprite.enabled = false;

        GameObject.Find("DialogSword").GetComponent<Renderer>().enabled = false;
        GameObject.Find("DialogSword2").GetComponent<Renderer>().enabled = false;

        int oldUnlockedStages = _Save.saveData.CurrentStages.UnlockedStage;
        int oldStars = _Save.saveData.CurrentStages.CurrentStageStar;
        int currentStars = PixelStars.Stars;

        // Forcing a win on tutorial
        if (GamePlace.Mode == GameMode.TUTORIAL) {
            // A tutorial always counts as one star, whatever PixelStars reported.
            starNum = 1;
            currentStars = 1;
        }

        // Calculate number of stars (medals) to add to the box
        if (GamePlace.Mode == GameMode.TUTORIAL && currentStars > oldStars) {
            _Save.saveData.CurrentStages.CurrentStageStar = currentStars;
            _Save.Save();
        }
        else if (GamePlace.Mode == GameMode.NORMAL && currentStars > oldStars - 1) {
            _Save.saveData.CurrentStages.CurrentStageStar = currentStars + 1;
            _Save.Save();
        }
        else if (GamePlace.Mode == GameMode.CHALLENGE && currentStars > oldStars - 4) {
            _Save.saveData.CurrentStages.CurrentStageStar = currentStars + 4;
            _Save.Save();
        }

        // True when the star update above changed UnlockedStage.
        bool showNewLevelUnlocked = !(oldUnlockedStages == _Save.saveData.CurrentStages.UnlockedStage);

        // New high score, or exit if fail
        if (GamePlace.Mode == GameMode.NORMAL) {
            endBattleText2.text = scoreSeconds.ToString("0.00") + " sec";
            
            // In normal mode more seconds is better: the old record stays unless the new time
            // beats it. With a previous 30.00 and a new 42.50, "new high score" is shown and 42.50
            // is saved.
            float prevRecord = _Save.saveData.CurrentStages.CurrentStageHighScore;

            if (prevRecord >= scoreSeconds) {
                endBattleText3.text = "high score: " + prevRecord.ToString("0.00") + " sec";
            }
            else {
                endBattleText3.text = "new high score";
                _Save.saveData.CurrentStages.CurrentStageHighScore = scoreSeconds;
                _Save.Save();
            }

            endBattleText1.GetComponent<Renderer>().enabled = false;
            endBattleText2.GetComponent<Renderer>().enabled = true;
            endBattleText3.GetComponent<Renderer>().enabled = true;
            endBattleMedalPlace.sprite = Resources.LoadAsync("MedalPlace2", typeof(Sprite)).asset as Sprite;
        }
        else {
            // Challenge, tutorial and training use the single-line layout with MedalPlace1.
            // Challenge counts as a victory with at least one star.
            endBattleText1.GetComponent<Renderer>().enabled = true;
            endBattleText2.GetComponent<Renderer>().enabled = false;
            endBattleText3.GetComponent<Renderer>().enabled = false;
            endBattleMedalPlace.sprite = Resources.LoadAsync("MedalPlace1", typeof(Sprite)).asset as Sprite;
            if (GamePlace.Mode == GameMode.CHALLENGE) {
                endBattleText1.text = starNum >= 1 ? "VICTORY!" : "DEFEAT";
            }
            else if (GamePlace.Mode == GameMode.TUTORIAL) {
                endBattleText1.text = "TUTORIAL COMPLETE";
            }
        }
        
        // Animate them
        for (float i = 0; i <= starNum; ++i) {     // Starts animaton even when starNum = 0 (died on 1st-2nd waves)
            yield return new WaitForSeconds(0.35f);
            if (GamePlace.Mode == GameMode.NORMAL) {
                if (i == 1) {
                    bronzeSprite.enabled = true;
                    bronzeSprite.GetComponent<Animation>().Play("getmedal");
                    shiningBronze.GetComponent<ParticleSystem>().Play();
                }
                if (i == 2) {
                    silverSprite.enabled = true;
                    silverSprite.GetComponent<Animation>().Play("getmedal");
                    shiningSilver.GetComponent<ParticleSystem>().Play();
                }
                if (i == 3) {
                    goldSprite.enabled = true;
                    goldSprite.GetComponent<Animation>().Play("getmedal2");
                    shiningGold.GetComponent<ParticleSystem>().Play();
                }
            }
            // Challenge, training and tutorial animation
            else if (i == 1) {
                if (GamePlace.Mode == GameMode.CHALLENGE) {
                    GameObject.Find("DialogSword").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("DialogSword").GetComponent<Animation>().Play("dialogSwordIn");
                    GameObject.Find("DialogSword2").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("DialogSword2").GetComponent<Animation>().Play("dialogSwordIn2");
                }
                goldSprite.enabled = true;
                goldSprite.GetComponent<Animation>().Play("getmedal2");
                shiningGold.GetComponent<ParticleSystem>().Play();
                if (_Save.saveData.CurrentStages.currentStage == 8) {      // dragon stage
                    // On stage 8 the battle count is stored as battleCountAtEnd only once, while
                    // it is still 0, and not when battleCount is 0 while AllStar is above 1.
                    bool historyGoodEnoughForFinale = !(_Save.saveData.CurrentGameHistory.battleCount == 0 && _Save.saveData.CurrentStages.AllStar > 1);
                    bool alreadyTracked = _Save.saveData.CurrentGameHistory.battleCountAtEnd > 0;
                    if (historyGoodEnoughForFinale && !alreadyTracked) {
                        _Save.saveData.CurrentGameHistory.battleCountAtEnd = _Save.saveData.CurrentGameHistory.battleCount;
                        _Save.saveData.Save();
                    }
                }
            }
        }

        // After a non-tutorial battle, one of two prompts is offered: the new-level indicator if a
        // stage was unlocked, which also selects that stage, or else the upgrade prompt if
        // anything can be bought or upgraded. Both lead to the menu through ButtonUp.
        if (GamePlace.Mode != GameMode.TUTORIAL) {
            if (!showNewLevelUnlocked) {
                if (WeaponTable.canYouBuyAnyStaveOrWeapon() ||
                    ClothesTable.canBuyNewClothe() ||
                    Evolution.IsSomethingUpgradable()) {
                    upgradeYourself.GetComponent<Renderer>().enabled = true;
                    upgradeYourself.GetComponent<CircleCollider2D>().enabled = true;
                    upgradeYourself.GetComponent<Animator>().SetBool("in", true);
                }
            }
            if (showNewLevelUnlocked) {
                newLevelUnlocked.GetComponent<Renderer>().enabled = true;
                newLevelUnlocked.GetComponent<CircleCollider2D>().enabled = true;
                newLevelUnlocked.GetComponent<Animator>().SetBool("in", true);
                _Save.saveData.CurrentStages.selectedStage = _Save.saveData.CurrentStages.UnlockedStage;
            }
        }

        // Restart is allowed again only after all medal steps have played.
        StartButton.GetComponent<Collider2D>().enabled = true;
    }
    /// <summary>
    /// The parameter is true for tutorial and training (from newGame); those modes skip the
    /// gem-frame fill and the countdown, but still fire the STAGE_LOADED tutorial event.
    /// </summary>
    IEnumerator StartCountDown(bool tutorial = false) {
        DialogSlideOut();       // For some not clear reason it closes Dialog properly
                                // only when call at the first frame of function
        if (!tutorial) {
            gemFrame.FillGemFrame(null);
        }

        Stage.Tutorial(TutorialEvent.STAGE_LOADED, null);

        // Half a second passes between the slide-out and the countdown.
        yield return new WaitForSeconds(0.5f);

        if (!tutorial) {
            GameObject.Find("Countdown").GetComponent<CountDown>().StartCountDown();
        }
    }

    /// <summary>
    /// The shadow collider stays active for 0.2 seconds while the dialog slides out, and only then
    /// is the game unpaused.
    /// </summary>
    IEnumerator WaitAndEndPause() {
        DialogSlideOut();
        yield return new WaitForSeconds(0.2f);
        shadowBoxCollider.enabled = false;
        GamePlace.PauseOff();
    }
}

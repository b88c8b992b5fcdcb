/*
 * Runs one pop-up menu panel that four kinds of content share: equipment, upgrades, enemies and
 * achievements. Start finds every scene object by name once and caches it in static fields, so the
 * static Show methods work only after Start has run on some instance. Each Show method plays a
 * sound if the panel is closed and calls HideEverything to reset the shared layout. It then brings
 * its own panel forward, records the calling column and item key, sets the Animator's
 * "menuDialogIn" flag and fills in the texts. ButtonUp later reads that column and key, either to
 * close the panel through DialogOut or to hand the item to the column's PushBigButton.
 */
using System.Collections;
using UnityEngine;

public class MenuDialog : ButtonBar {

    // Game objects on screen
    private static GameObject dialog;
    private static GameObject getItButton;
    private static GameObject upgradeButton;
    private static TextMesh dialogName;
    private static GameObject dialogPicture;
    private static GameObject dialogTexts;
    private static TextMesh dialogText1;
    private static TextMesh dialogText2;
    private static TextMesh dialogText3;
    /// <summary>
    /// First of the four content panels, along with dialogUpgrade, dialogEnemy and
    /// dialogAchivement; each is shown by moving it to z = -0.1 and hidden by HideEverything moving
    /// it to z = 10, never by deactivating it.
    /// </summary>
    private static GameObject dialogEquipment;
    private static TextMesh equipmentPrice;
    private static TextMesh equipmentArmor;
    private static TextMesh equipmenHP;
    private static TextMesh equipmnetMagic;
    private static TextMesh equipmentStrentg;
    private static GameObject dialogUpgrade;
    private static GameObject upgradeLevelPoint;
    private static TextMesh upgradeLevelPointText;
    private static GameObject dialogEnemy;
    private static TextMesh enemyLifePoints;
    private static TextMesh enemyStrength;
    private static TextMesh enemyArmor;
    private static GameObject dialogAchivement;
    private static TextMesh achivementShortText1;
    private static TextMesh achivementShortText2;
    private static TextMesh achivementValue1;
    private static TextMesh achivementValue2;
    private static TextMesh achivementValue3;
    private static TextMesh achivementValueMin;


    // Column that opened the dialog
    private static MenuColumn menuColumn;

    // Item for dialog
    private static string item;

    // Dialog mode
    public const int NO_BUTTON = 0;
    /// <summary>
    /// Values for the DialogType parameter; ShowEquipmentDialog has a case for all three, but
    /// ShowUpgradeDialog handles only NO_BUTTON and UPGRADE, so GET_IT there falls through the
    /// switch and keeps HideEverything's layout with no button.
    /// </summary>
    public const int GET_IT = 1;
    public const int UPGRADE = 2;

    /// <summary>
    /// GameObject.Find returns null for a name it cannot find or for an inactive object, and the
    /// chained GetComponent then throws, so every listed object must exist and be active when Start
    /// runs.
    /// </summary>
    void Start () {
        dialog = GameObject.Find("MenuDialog");
        getItButton = GameObject.Find("DialogButtonGetIt");
        upgradeButton = GameObject.Find("DialogButtonUpgrade");
        dialogName = GameObject.Find("DialogName").GetComponent<TextMesh>();
        dialogPicture = GameObject.Find("DialogPictuer");
        dialogTexts = GameObject.Find("DialogTexts");
        dialogText1 = GameObject.Find("DialogText1").GetComponent<TextMesh>();
        dialogText2 = GameObject.Find("DialogText2").GetComponent<TextMesh>();
        dialogText3 = GameObject.Find("DialogText3").GetComponent<TextMesh>();
        dialogEquipment = GameObject.Find("DialogEquipment");
        equipmentPrice = GameObject.Find("DialogEquipmentGoldText").GetComponent<TextMesh>();
        equipmentArmor = GameObject.Find("DialogEquipmentArmor").GetComponent<TextMesh>();
        equipmenHP = GameObject.Find("DialogEquipmentHP").GetComponent<TextMesh>();
        equipmnetMagic = GameObject.Find("DialogEquipmentMagic").GetComponent<TextMesh>();
        equipmentStrentg = GameObject.Find("DialogEquipmentStrength").GetComponent<TextMesh>();
        dialogUpgrade = GameObject.Find("DialogUpgrade");
        upgradeLevelPoint = GameObject.Find("DialogUpgradeLevelPoint");
        upgradeLevelPointText = GameObject.Find("DialogUpgradeLevelPointValueText").GetComponent<TextMesh>();
        dialogEnemy = GameObject.Find("DialogEnemy");
        enemyLifePoints = GameObject.Find("DialogEnemyLifePoints").GetComponent<TextMesh>();
        enemyStrength = GameObject.Find("DialogEnemyStrength").GetComponent<TextMesh>();
        enemyArmor = GameObject.Find("DialogEnemyArmor").GetComponent<TextMesh>();
        dialogAchivement = GameObject.Find("DialogAchivement");
        achivementShortText1 = GameObject.Find("DialogAchivementText1").GetComponent<TextMesh>();
        achivementShortText2 = GameObject.Find("DialogAchivementText2").GetComponent<TextMesh>();
        achivementValue1 = GameObject.Find("DialogAchivementNum1").GetComponent<TextMesh>();
        achivementValue2 = GameObject.Find("DialogAchivementNum2").GetComponent<TextMesh>();
        achivementValue3 = GameObject.Find("DialogAchivementNum3").GetComponent<TextMesh>();
        achivementValueMin = GameObject.Find("DialogAchivementNumAll").GetComponent<TextMesh>();
    }

    /// <summary>
    /// Plays dialog sound.
    /// </summary>
    /// <returns>The sound.</returns>
    public static IEnumerator DialogSound() {
        // Yielding a zero-second wait moves the Play call out of the caller and into a later
        // resume of the coroutine.
        yield return new WaitForSeconds(0);
        // The audio object is looked up by name on each call instead of being cached in Start.
        GameObject.Find ("PaperSound").GetComponent<AudioSource> ().Play ();
    }

    /// <summary>
    /// Show the equipment dialog.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="ItemName">Item name.</param>
    /// <param name="DialogType">Dialog button type.</param>
    /// <param name="picture">Picture.</param>
    /// <param name="name">Item name.</param>
    /// <param name="text1">Text 1.</param>
    /// <param name="text2">Text 2.</param>
    /// <param name="text3">Text 3.</param>
    /// <param name="price">Price.</param>
    /// <param name="hp">Hp.</param>
    /// <param name="strength">Strength.</param>
    /// <param name="mp">Magic.</param>
    /// <param name="armor">Armor.</param>
    /// <param name="clothe">Is clothe.</param>
    public static void ShowEquipmentDialog(
        MenuColumn sender, string ItemName, int DialogType, string picture,
        string name , string text1 , string text2, string text3,
        float price, float hp, float strength , float mp, float armor, bool clothe) {

        // Sound
        if (!dialog.GetComponent<Animator>().GetBool("menuDialogIn")) {
            // Reached only while the open flag is false, so swapping content in an already open
            // panel stays silent; the coroutine runs on the first MonoBehaviour found on the panel
            // root.
            dialog.GetComponent<MonoBehaviour> ().StartCoroutine (DialogSound ());
        }
        // Set variables
        HideEverything ();
        // HideEverything has just reset the picture scale to 1, so only clothing is shrunk, to
        // 0.85, and the next call starts from 1 again.
        if (clothe) {
            dialogPicture.transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
        }
        // Brings the equipment panel in front by overriding the z = 10 set by HideEverything; x
        // and y are kept here, and the switch below moves x.
        dialogEquipment.transform.localPosition = new Vector3 (dialogEquipment.transform.localPosition.x, dialogEquipment.transform.localPosition.y, -0.1f);
        dialogName.GetComponent<MeshRenderer>().enabled = true;
        dialogPicture.GetComponent<Renderer>().enabled = true;
        // Stored for ButtonUp and DialogOut; a later Show call overwrites both values.
        menuColumn = sender;
        item = ItemName;
        // Activate dialog
        dialog.GetComponent<Animator>().SetBool("menuDialogIn", true);
        // Set layout
        switch (DialogType) {
        // Without a button the panel, texts, name and picture shift right, and every renderer
        // under the price, text and icons alike, is switched off because nothing is offered.
        case NO_BUTTON:
            dialogEquipment.transform.localPosition = 
                new Vector3 (10.1f,
                             dialogEquipment.transform.localPosition.y, -0.1f);
            dialogTexts.transform.localPosition = 
                new Vector3 (11.3f, 1.5f, -0.1f);

            dialogName.transform.localPosition = 
                new Vector3 (9f,
                             dialogName.transform.localPosition.y, -0.1f);
            dialogPicture.transform.localPosition = 
                new Vector3 (5.0f,
                             dialogPicture.transform.localPosition.y, -0.2f);
            foreach (Renderer r in equipmentPrice.GetComponentsInChildren<Renderer>()) {
                r.enabled = false;
            }
            break;
        // The price's TextMesh renderer and its sprite children are switched back on here, undoing
        // the NO_BUTTON branch of an earlier call; the name keeps HideEverything's x of 8.2.
        case GET_IT:
            dialogEquipment.transform.localPosition = 
                new Vector3 (9.1f,
                             dialogEquipment.transform.localPosition.y, -0.1f);
            dialogTexts.transform.localPosition = 
                new Vector3 (10.25f, 1.5f, -0.1f);

            getItButton.GetComponent<Renderer>().enabled = true;
            getItButton.GetComponent<Collider2D>().enabled = true;
            equipmentPrice.GetComponent<Renderer>().enabled = true;
            foreach (SpriteRenderer r in equipmentPrice.GetComponentsInChildren<SpriteRenderer>()) {
                r.enabled = true;
            }
            break;
        // Same layout as GET_IT; only the enabled button differs, and ButtonUp routes both to
        // PushBigButton.
        case UPGRADE:
            dialogEquipment.transform.localPosition = 
                new Vector3 (9.1f,
                             dialogEquipment.transform.localPosition.y, -0.1f);
            dialogTexts.transform.localPosition = 
                new Vector3 (10.25f, 1.5f, -0.1f);
            upgradeButton.GetComponent<Renderer>().enabled = true;
            upgradeButton.GetComponent<Collider2D>().enabled = true;
            equipmentPrice.GetComponent<Renderer>().enabled = true;
            foreach (SpriteRenderer r in equipmentPrice.GetComponentsInChildren<SpriteRenderer>()) {
                r.enabled = true;
            }
            break;
        }
        //Set Text And Texture
        dialogName.text = name;
        // picture is a path under a Resources folder; the "as Sprite" cast yields null if the
        // asset there is not a sprite.
        dialogPicture.GetComponent<SpriteRenderer>().sprite =
            Resources.LoadAsync(picture, typeof(Sprite)).asset as Sprite;
        dialogText1.text = text1.ToUpper();
        dialogText2.text = text2.ToUpper();
        dialogText3.text = text3.ToUpper();
        // The cast truncates toward zero, so a price of 12.9 shows "12".
        equipmentPrice.text = ((int)price).ToString();
        // Zero shows a bare "0", and other values get a plus sign from float-to-string
        // concatenation, e.g. armor 5 gives "+5 %" and hp 2.5 gives "+2.5".
        equipmentArmor.text = armor == 0 ? "0": "+" + armor + " %";
        equipmenHP.text = hp == 0 ? "0" : "+" + hp;
        equipmnetMagic.text = mp == 0 ? "0":"+" + mp;
        equipmentStrentg.text = strength == 0 ? "0":"+" + strength;



    }

    /// <summary>
    /// Show the upgrade dialog.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="ItemName">Item name.</param>
    /// <param name="DialogType">Dialog button type.</param>
    /// <param name="picture">Picture.</param>
    /// <param name="name">Item name.</param>
    /// <param name="text1">Text 1.</param>
    /// <param name="text2">Text 2.</param>
    /// <param name="text3">Text 3.</param>
    /// <param name="value">Current upgrade level.</param>
    /// <param name="iconScale">Icon scale.</param>
    public static void ShowUpgradeDialog(
        MenuColumn sender, string ItemName, int DialogType, string picture,
        string name , string text1 , string text2, string text3, int value, float iconScale) {
        
        // Sound
        if (!dialog.GetComponent<Animator>().GetBool("menuDialogIn")) {
            dialog.GetComponent<MonoBehaviour> ().StartCoroutine (DialogSound ());
        }
        // Set variables
        HideEverything ();
        // Brings the upgrade panel in front; the switch below sets its x.
        dialogUpgrade.transform.localPosition = new Vector3 (dialogUpgrade.transform.localPosition.x, dialogUpgrade.transform.localPosition.y, -0.1f);
        dialogName.GetComponent<MeshRenderer>().enabled = true;
        dialogPicture.GetComponent<Renderer>().enabled = true;
        // Replaces the scale of 1 from HideEverything with the caller's icon scale.
        dialogPicture.transform.localScale = new Vector3 (iconScale, iconScale, iconScale);
        menuColumn = sender;
        item = ItemName;
        // Activate dialog
        dialog.GetComponent<Animator>().SetBool("menuDialogIn", true);
        // Set layout
        switch (DialogType) {
        case NO_BUTTON:
            // The x moves to 10.1, and y is copied from dialogEquipment's current position.
            dialogUpgrade.transform.localPosition = 
                new Vector3 (10.1f,
                             dialogEquipment.transform.localPosition.y, -0.1f);
            
            dialogName.transform.localPosition = 
                new Vector3 (9.6f,
                             dialogName.transform.localPosition.y, -0.1f);
            dialogPicture.transform.localPosition = 
                new Vector3 (5.3f,
                             dialogPicture.transform.localPosition.y, -0.2f);
            dialogTexts.transform.localPosition = 
                new Vector3 (9.6f,
                             1.623549f, -0.1f);
                
            // Hides the level-point box and its text, since no button is offered.
            foreach (Renderer r in upgradeLevelPoint.GetComponentsInChildren<Renderer>()) {
                r.enabled = false;
            }
            break;
        // Name and texts move left to 8.33 so the level-point box fits beside them.
        case UPGRADE:
            dialogUpgrade.transform.localPosition = 
                new Vector3 (9.1f,
                             dialogEquipment.transform.localPosition.y, -0.1f);

            dialogTexts.transform.localPosition = 
                new Vector3 (8.33f, 1.623549f, -0.1f);
            dialogName.transform.localPosition = 
                new Vector3 (8.33f, 2.3f, -0.1f);
            upgradeButton.GetComponent<Renderer>().enabled = true;
            upgradeButton.GetComponent<Collider2D>().enabled = true;
            foreach (Renderer r in upgradeLevelPoint.GetComponentsInChildren<Renderer>()) {
                r.enabled = true;
            }
            // The passed value is shown with a "price: " prefix, e.g. 3 gives "price: 3".
            upgradeLevelPointText.text = "price: " + value;
            break;
        }
        //Set Text And Texture
        dialogName.text = name;
        dialogPicture.GetComponent<SpriteRenderer>().sprite =
            Resources.LoadAsync(picture, typeof(Sprite)).asset as Sprite;
        dialogText1.text = text1.ToUpper();
        dialogText2.text = text2.ToUpper();
        dialogText3.text = text3.ToUpper();
    }

    /// <summary>
    /// Show the enemy dialog.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="ItemName">Item name.</param>
    /// <param name="picture">Picture.</param>
    /// <param name="name">Enemy name.</param>
    /// <param name="lifePoints">Life points.</param>
    /// <param name="strength">Strength.</param>
    /// <param name="armor">Armor.</param>
    /// <param name="text1">Text 1.</param>
    /// <param name="text2">Text 2.</param>
    /// <param name="text3">Text 3.</param>
    public static void ShowEnemyDialog(MenuColumn sender, string ItemName, string picture, 
                                       string name , string lifePoints , string strength, string armor,
                                       string text1, string text2, string text3) {
        
        // Sound
        if (!dialog.GetComponent<Animator>().GetBool("menuDialogIn")) {
            dialog.GetComponent<MonoBehaviour> ().StartCoroutine (DialogSound ());
        }
        // Set variables
        HideEverything ();
        // Unlike the other panels, the enemy panel gets an absolute position, not just a new z;
        // this dialog has no DialogType, so no button is ever enabled.
        dialogEnemy.transform.localPosition = new Vector3 (0, 0.05f, -0.1f);
        dialogName.GetComponent<MeshRenderer>().enabled = true;
        dialogPicture.GetComponent<Renderer>().enabled = true;
        menuColumn = sender;
        item = ItemName;
        // Activate dialog
        dialog.GetComponent<Animator>().SetBool("menuDialogIn", true);
        //Set Text And Texture
        dialogPicture.GetComponent<SpriteRenderer>().sprite =
            Resources.LoadAsync(picture, typeof(Sprite)).asset as Sprite;
        dialogName.transform.localPosition = 
            new Vector3 (10.4f, 2.3f, -0.1f);
        dialogName.text = name;
        dialogTexts.transform.localPosition = 
            new Vector3 (10.4f, 1.5f, -0.1f);
        dialogText1.text = text1.ToUpper();
        dialogText2.text = text2.ToUpper();
        dialogText3.text = text3.ToUpper();
        // Concatenating with an empty string shows a null stat as an empty text.
        enemyLifePoints.text = ""+ lifePoints;
        enemyStrength.text = ""+ strength;
        enemyArmor.text = ""+ armor;
        // Strings of up to 4 characters keep width 0.1, and longer ones shrink so width times
        // length stays 0.4, e.g. "12345" gives 0.08; the same rule follows for strength and armor.
        float scale = lifePoints.Length > 4 ? 0.4f / lifePoints.Length : 0.1f;
        enemyLifePoints.transform.localScale =
            new Vector3 (scale, 0.1f, 0.1f);
        scale = strength.Length > 4 ? 0.4f / strength.Length : 0.1f;
        enemyStrength.transform.localScale =
            new Vector3 (scale, 0.1f, 0.1f);
        scale = armor.Length > 4 ? 0.4f / armor.Length : 0.1f;
        enemyArmor.transform.localScale =
            new Vector3 (scale, 0.1f, 0.1f);


    }

    /// <summary>
    /// Show the achivement dialog.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="ItemName">Item name.</param>
    /// <param name="name">Achivement name.</param>
    /// <param name="picture">Picture.</param>
    /// <param name="points">Current score.</param>
    /// <param name="minimumPoints">Minimum points.</param>
    /// <param name="pointName1">Score name 1.</param>
    /// <param name="pointName2">Score name 2.</param>
    /// <param name="text1">Text 1.</param>
    /// <param name="text2">Text 2.</param>
    /// <param name="text3">Text 3.</param>
    public static void ShowAchivementDialog(MenuColumn sender, string ItemName,
                                          string name, string picture, int points, int minimumPoints,
                                          string pointName1, string pointName2, 
                                          string text1, string text2, string text3) {
        
        // Sound
        if (!dialog.GetComponent<Animator>().GetBool("menuDialogIn")) {
            dialog.GetComponent<MonoBehaviour> ().StartCoroutine (DialogSound ());
        }
        // Set variables
        HideEverything ();
        dialogAchivement.transform.localPosition = new Vector3 (dialogAchivement.transform.localPosition.x, dialogAchivement.transform.localPosition.y, -0.1f);
        dialogName.GetComponent<MeshRenderer>().enabled = true;
        dialogPicture.GetComponent<Renderer>().enabled = true;
        menuColumn = sender;
        item = ItemName;
        // Activate dialog
        dialog.GetComponent<Animator>().SetBool("menuDialogIn", true);

        //Set Text And Texture
        float nameScale = 1 - (name.Length > 17 ? name.Length - 17 : 0) * 0.05f;
        // minimumPoints == 1 selects the layout without a counter, with name and texts at x 9.4;
        // otherwise they move left to 7.9 to make room for the counter.
        dialogName.transform.localPosition = 
            new Vector3 (minimumPoints != 1 ? 7.9f:9.4f, 2.3f, -0.1f);
        // This multiplies the current x scale, which HideEverything has just reset to 0.165, so
        // shrinking does not compound across calls; 0.165 * 0.85 = 0.14025.
        dialogName.transform.localScale =
            new Vector3 (dialogName.transform.localScale.x*nameScale , dialogName.transform.localScale.y, 0.01f);
        dialogName.text = name;
        // While the score is below the minimum, a placeholder sprite replaces the achievement
        // picture.
        picture = (points < minimumPoints ? "UnknownDialogAchivement": picture);
        dialogPicture.GetComponent<SpriteRenderer>().sprite =
            Resources.LoadAsync(picture, typeof(Sprite)).asset as Sprite;
        dialogTexts.transform.localPosition = 
            new Vector3 (minimumPoints != 1 ? 7.9f:9.4f, 1.6f, -0.1f);
        dialogText1.text = text1.ToUpper();
        dialogText2.text = text2.ToUpper();
        dialogText3.text = text3.ToUpper();

        // With no counter, the counter texts keep their previous values; the renderer lines below
        // hide them.
        if (minimumPoints == 1) {

        } else {
            achivementShortText1.text = pointName1.ToUpper();
            achivementShortText2.text = pointName2.ToUpper();
            // Splits the score into hundreds, tens and ones, e.g. 347 gives "3", "4", "7" and 5
            // gives "0", "0", "5"; with 1234 the first field takes "12".
            achivementValue1.text = (points / 100).ToString();
            achivementValue2.text = ((points / 10) % 10).ToString();
            achivementValue3.text = (points % 10).ToString();
            // Shown after the digits as the target, e.g. "/500".
            achivementValueMin.text = "/" + minimumPoints;
        }

        // Every part of the counter, including the foreground found by name here, shares one
        // condition, so it is visible only when minimumPoints is not 1.
        GameObject.Find("DialogAchivementForground").GetComponent<Renderer>().enabled = minimumPoints != 1;
        dialogAchivement.GetComponent<Renderer>().enabled = minimumPoints != 1;
        achivementShortText1.GetComponent<Renderer>().enabled = minimumPoints != 1;
        achivementShortText2.GetComponent<Renderer>().enabled = minimumPoints != 1;
        achivementValue1.GetComponent<Renderer>().enabled = minimumPoints != 1;
        achivementValue2.GetComponent<Renderer>().enabled = minimumPoints != 1;
        achivementValue3.GetComponent<Renderer>().enabled = minimumPoints != 1;
        achivementValueMin.GetComponent<Renderer>().enabled = minimumPoints != 1;
    }

    /// <summary>
    /// Makes the dialog invisible
    /// </summary>
    public static void DialogOut() {
        // Needs an earlier Show call, because menuColumn is null until one runs and Deselect would
        // throw. The sound plays on every close, with no flag check.
        dialog.GetComponent<MonoBehaviour> ().StartCoroutine (DialogSound ());
        dialog.GetComponent<Animator>().SetBool("menuDialogIn", false);
        menuColumn.Deselect();
        // Only the colliders are switched off here; the button renderers stay as they were until
        // the next HideEverything.
        getItButton.GetComponent<Collider2D>().enabled = false;
        upgradeButton.GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// Enlarges the pressed object by 10% in x and y and forces z to 1; ButtonUp divides by the
    /// same factor, so a press and release return, e.g., 0.5 to 0.55 and back to 0.5.
    /// </summary>
    public override void ButtonDown(string buttonName, GameObject go) {
        go.transform.localScale = 
            new Vector3 (
                go.transform.localScale.x * 1.1f, 
                go.transform.localScale.y * 1.1f, 
                1);

    }

    /// <summary>
    /// Dragging has no effect; the enlarged scale stays until ButtonUp.
    /// </summary>
    public override void ButtonDrag(string buttonName, GameObject go) {

    }

    /// <summary>
    /// Undoes the 10% enlargement from ButtonDown before acting on the button.
    /// </summary>
    public override void ButtonUp(string buttonName, GameObject go) {
        go.transform.localScale = 
            new Vector3 (
                go.transform.localScale.x / 1.1f, 
                go.transform.localScale.y / 1.1f, 
                1);
        
        // Only the exit button closes the panel; any other button name passes the stored item key
        // to the stored column and leaves the panel open.
        if (buttonName == "DialogExit"){
            DialogOut();
        } else {//buy or get it
            menuColumn.PushBigButton(item);
        }
    }

    /// <summary>
    /// Resets the shared layout before each Show method. It pushes all four panels back to z = 10,
    /// hides the name, the picture and the buttons (renderers and colliders), and restores the
    /// default name, picture and text positions and scales. Callers apply their own layout
    /// afterwards, so this must always run first.
    /// </summary>
    private static void HideEverything () {
        // z = 10 puts each panel behind the visible layer while keeping its x and y.
        dialogEquipment.transform.localPosition = new Vector3 (dialogEquipment.transform.localPosition.x, dialogEquipment.transform.localPosition.y, 10f);
        dialogUpgrade.transform.localPosition = new Vector3 (dialogUpgrade.transform.localPosition.x, dialogUpgrade.transform.localPosition.y, 10f);
        dialogEnemy.transform.localPosition = new Vector3 (dialogEnemy.transform.localPosition.x, dialogEnemy.transform.localPosition.y, 10f);
        dialogAchivement.transform.localPosition = new Vector3 (dialogAchivement.transform.localPosition.x, dialogAchivement.transform.localPosition.y, 10f);
        
        dialogName.GetComponent<MeshRenderer>().enabled = false;
        dialogPicture.GetComponent<Renderer>().enabled = false;
        // The default name position is kept by the GET_IT and UPGRADE equipment layouts, which do
        // not move the name.
        dialogName.transform.localPosition = 
            new Vector3 (8.2f, 2.3f, -0.1f);
        dialogName.transform.localScale = 
            new Vector3 (0.165f, 0.14f, 0.01f);
        // The default picture position is kept by every layout except the NO_BUTTON ones, which
        // move it right.
        dialogPicture.transform.localPosition = 
            new Vector3 (4.2f,
                         1.45f, -0.2f);
        // Only the scale of the texts is reset here; their position stays as the previous call
        // left it unless the caller sets it.
        dialogTexts.transform.localScale = 
            new Vector3 (0.092f, 0.08f, 1);
        
        getItButton.GetComponent<Renderer>().enabled = false;
        upgradeButton.GetComponent<Renderer>().enabled = false;
        getItButton.GetComponent<Collider2D>().enabled = false;
        upgradeButton.GetComponent<Collider2D>().enabled = false;
        // Starting from 1 lets the clothing branch and iconScale apply a known absolute scale.
        dialogPicture.transform.localScale = 
            new Vector3 (1, 1, 1);
    }
}

/*
 * Shows the difficulty choice when a save has no difficulty set and no stars; otherwise it marks
 * the choice as made, starts the Chamber's opening and removes itself. Pressing the standard or
 * veteran button swaps both buttons' sprites and text colours and sets the veteran field.
 * Releasing the confirm button writes both flags to the save, saves, calls Chamber.TableIn and
 * enables the Animator. IsOut destroys the object when it is called.
 */
using UnityEngine;

public class DifficultySelection : ButtonBar
{

    /// <summary>
    /// Defaults to standard. ButtonDown changes it, and it reaches the save only when the confirm
    /// button is released.
    /// </summary>
    bool veteran = false;
    // Use this for initialization
    void Start()
    {
        // DATA_DIFFICULTY_SETTED in otherDatas marks that a difficulty was chosen; DATA_DIFFICULTY_VETERAN
        // holds the veteran flag written on confirm.
        if (_Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_SETTED] || _Save.saveData.CurrentStages.AllStar > 0)
        {
            // Setting the flag here as well means a save that only has stars is treated as having
            // a difficulty from now on, though nothing is saved at this point.
            _Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_SETTED] = true;
            // The coroutine is started on the Chamber component, not on this object, so it keeps
            // running after the Destroy on the next line.
            GameObject.Find("Chamber").GetComponent<Chamber>().StartCoroutine(Chamber.BeginCoroutine());
            Destroy(gameObject);
        }
        else
            transform.localPosition = new Vector3(0, 0, 10);
    }

    public override void ButtonDown(string buttonName, GameObject go)
    {
        if (buttonName == "StandardDifficulty")
        {
            veteran = false;
            // The chosen option gets its Enable sprite and light text, and the other option gets
            // its Disable sprite and dark brown text.
            GameObject.Find("StandardDifficulty").GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("StandardDifEnable", typeof(Sprite)).asset as Sprite;
            GameObject.Find("StandardText").GetComponent<TextMesh>().color = new Color(254f / 255f, 232f / 255f, 138f / 255f);
            GameObject.Find("VeteranDifficulty").GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("VeteranDifDisable", typeof(Sprite)).asset as Sprite;
            GameObject.Find("VeteranText").GetComponent<TextMesh>().color = new Color(97f / 255f, 80f / 255f, 60f / 255f);
        }
        else if (buttonName == "VeteranDifficulty")
        {
            veteran = true;
            GameObject.Find("StandardDifficulty").GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("StandardDifDisable", typeof(Sprite)).asset as Sprite;
            GameObject.Find("StandardText").GetComponent<TextMesh>().color = new Color(97f / 255f, 80f / 255f, 60f / 255f);
            GameObject.Find("VeteranDifficulty").GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("VeteranDifEnable", typeof(Sprite)).asset as Sprite;
            GameObject.Find("VeteranText").GetComponent<TextMesh>().color = new Color(254f / 255f, 232f / 255f, 138f / 255f);
        }
        // This is a separate if, not an else-if. Pressing confirm only shrinks the button; the
        // choice is stored on release.
        if (buttonName == "SelectDifficultyButton")
        {
            GameObject.Find("SelectDifficultyButton").transform.localScale = new Vector3(0.85f, 0.859f, 0.85f);
        }
    }

    public override void ButtonUp(string buttonName, GameObject go)
    {
        if (buttonName == "SelectDifficultyButton")
        {
            _Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_SETTED] = true;
            _Save.saveData.CurrentGameHistory.otherDatas[GameHistory.DATA_DIFFICULTY_VETERAN] = veteran;
            // Both flags are set before Save, so the saved file holds the confirmed choice.
            _Save.Save();
            GameObject.Find("SelectDifficultyButton").transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            Chamber.TableIn();
            // The Animator plays the exit. The object stays alive until IsOut destroys it.
            GetComponent<Animator>().enabled = true;
        }
    }

    public void IsOut()
    {
        Destroy(gameObject);
    }

}

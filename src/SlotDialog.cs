using UnityEngine;

/// <summary>
/// The save slot page of the menu's big dialog (MenuBigDialog.CHANGE_SLOT). The buttons Slot1..Slot3
/// sit under it; SlotText1..3 show each slot's wizard level and stars and SlotChosen1..3 mark the
/// slot chosen. Closing the dialog plays the chosen slot.
/// </summary>
public class SlotDialog : ButtonBar
{
	int chosen;

	public void setVisibility(bool visible)
	{
		if (visible)
			chosen = _Save.saveData.CurrentGame;
		Show(visible);
	}

	void Show(bool visible)
	{
		for (int i = 1; i <= 3; i++) {
			GameObject.Find("SlotText" + i).GetComponent<TextMesh>().text = !_Save.saveData.IsOpened(i) ? "New game"
				: "Level " + _Save.saveData.GetEvolution(i).Level + "\n" + _Save.saveData.GetStages(i).AllStar + " stars";
			BELNODORObject.SetEnable(GameObject.Find("Slot" + i), visible);
			GameObject.Find("SlotText" + i).GetComponent<Renderer>().enabled = visible;
			GameObject.Find("SlotChosen" + i).GetComponent<Renderer>().enabled = visible && i == chosen;
		}
	}

	public override void ButtonUp(string buttonName, GameObject go)
	{
		chosen = int.Parse(buttonName.Substring("Slot".Length));
		Show(true);
	}

	/// <summary>
	/// Makes the chosen slot the current game and saves; another slot than before reloads the menu
	/// so that every table shows it.
	/// </summary>
	public void useChanges()
	{
		bool changed = chosen != _Save.saveData.CurrentGame;
		_Save.saveData.CurrentGame = chosen;
		_Save.Save();
		if (changed)
			StartCoroutine(TransferScreen.ExitScreen("MenuScene"));
	}
}

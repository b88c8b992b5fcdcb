using System.Collections.Generic;
using UnityEngine;

//This class handle the enemies menu.
public class EnemiesTable : MenuColumn{
	
	/// <summary>
	/// Start up this instance.
	/// </summary>
	public override void StartUp ()
	{
		//Foreach all the button in this menu.
		foreach (Transform child in transform) {
			GameObject button = child.gameObject;
			int enemyNumber = -1;
			// ToString gives "name (GameObject)", so the number prefix is still at the start.
			string name = button.ToString(); //MAGIC with gameobject ToString: it gives back the objects name as "name (Gameobject)"
			if (!name.Contains ("board")) {
				// "3_x" gives enemy 3 and "12_x" gives enemy 12. Names containing "board" are
				// skipped.
				enemyNumber = (name.IndexOf ('_') == 1) ? 
						int.Parse(name.Remove (1)) : int.Parse (name.Remove (2));
			}
			
			//If its a enemy button then the enemy icon cannot be displayed her. This should be displayed on the discripery Dialog.
			if (enemyNumber >= 0) {

				bool notEncountered = !_Save.saveData.CurrentGameHistory.enemies[enemyNumber];
				// Enemies not yet met cannot be opened and keep their "Locked" overlay.
				button.GetComponent<Button>().selectable = !notEncountered;

				foreach (Transform lockt in button.transform) {
					GameObject lockObj = lockt.gameObject;

					if (lockObj.ToString ().Contains ("Locked")) {
						lockObj.GetComponent<Renderer> ().enabled = notEncountered;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the dialog.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="button">Button game onject.</param>
	protected override void ShowDialog (string buttonName, GameObject button)
	{
		int enemyNumber = -1;
		
		//Enemies button do not climb through the button click chain.
		if (!buttonName.Contains ("board")) {
			enemyNumber = (buttonName.IndexOf ('_') == 1) ? 
						int.Parse(buttonName.Remove (1)) : int.Parse (buttonName.Remove (2));
		} 
		
		PersonAbility ability = PersonAbility.GetPersonAbility (enemyNumber);

		MenuDialog.ShowEnemyDialog(this, buttonName,
		                           ability.picture,
		                           ability.name,
		                           (ability.textAbility1 != string.Empty) ? ability.textAbility1 : ((int)ability.maxHP).ToString (),
		                           (ability.textAbility2 != string.Empty) ? ability.textAbility2 : ((int)ability.strength).ToString (),
		                           (ability.textAbility3 != string.Empty) ? ability.textAbility3 : (ability.armor*100f)+ " %",
		                           ability.text1,
		                           ability.text2,
		                           ability.text3);

	}
}

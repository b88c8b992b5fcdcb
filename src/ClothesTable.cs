using System.Collections.Generic;
using UnityEngine;

//This menu handle the evolution of the wizard.
public class ClothesTable : MenuColumn {

	private GameObject selected;
	private GameObject chlotesNew;
	private Animator wizard;
	/// <summary>
	/// Rebuilds every clothe button from the save, so it is also called again after each purchase.
	/// </summary>
	public override void StartUp ()
	{
		//Connect the shining thing to the current used chloth.
		selected = GameObject.Find ("ChoosenClothe");
		chlotesNew = GameObject.Find ("ChlotesNew");
		wizard = GameObject.Find ("Wizard").GetComponent<Animator> ();
		wizard.SetInteger ("Type", _Save.saveData.CurrentEvolution.currentClothe);

		//This is important for buymenu...
		bool newOne = false;

		string buttonName = _Save.saveData.CurrentEvolution.currentClothe + "_Clothe";
		// The highlight sits 0.1 in front of the current clothe button on z so it is drawn above
		// it.
		selected.transform.localPosition = GameObject.Find (buttonName).transform.localPosition
			+ new Vector3 (0f, 0f, -0.1f);


		//Get the informations of the level of every clothe from the save.
		for (int i = 0; i < 10; i++) {


			GameObject button = GameObject.Find (i + "_Clothe");
			GameObject locked = GameObject.Find (i + "_Clothe_Locked");
			GameObject disabled = GameObject.Find (i + "_Clothe_Disable");

			GameObject Up1 = GameObject.Find (i + "_Clothe_Up1");
			GameObject Up2 = GameObject.Find (i + "_Clothe_Up2");
			GameObject Up3 = GameObject.Find (i + "_Clothe_Up3");

			// Four or more stars on stage index 8 unlock clothe 9 regardless of the unlocked
			// stage.
			int lastStageStars = _Save.saveData.CurrentStages.GetStageStar (8);
			bool clothe9Unlocked = ((i == 9) && !(lastStageStars < 4));

			//If the stage of this equipment is not unlocked, then the lock sign shoul be displayed.
			if (_Save.saveData.CurrentStages.UnlockedStage < i && !clothe9Unlocked) {
				locked.GetComponent<Renderer> ().enabled = true;
				disabled.GetComponent<Renderer> ().enabled = true;
				//And the player could not select this button.
				button.GetComponent<Button>().selectable = false;
			} else {
				button.GetComponent<Button>().selectable = true;
				//If the current level of this clothes is 0 then this cloth should be not displayed.
				if (_Save.saveData.CurrentEvolution.clothes [i] <= 0) {
					disabled.GetComponent<Renderer> ().enabled = true;
					//And the if there is a cloth that not unlocked then it is time to show the carenation on the button.
					newOne = true;
				} else {
					Up1.GetComponent<Renderer> ().enabled = false;
					Up2.GetComponent<Renderer> ().enabled = false;
					Up3.GetComponent<Renderer> ().enabled = false;

					disabled.GetComponent<Renderer> ().enabled = false;
					// Levels 2 to 4 show Up1 to Up3. Level 1 shows no upgrade mark.
					if (_Save.saveData.CurrentEvolution.clothes [i] == 2) {
						Up1.GetComponent<Renderer> ().enabled = true;
					} else if (_Save.saveData.CurrentEvolution.clothes [i] == 3) {
						Up2.GetComponent<Renderer> ().enabled = true;
					} else if (_Save.saveData.CurrentEvolution.clothes [i] == 4) {
						Up3.GetComponent<Renderer> ().enabled = true;
					}
				}
			}
		}

		//The carnation should be displayed on the evo button if there is a evo button with 0 state from a class, that user unlocked [Analogy]...
		chlotesNew.GetComponent<Renderer> ().enabled = newOne;

	}

	/// <summary>
	/// Level 4 is the maximum and can never be bought again. Four stars on stage index 8 lift the
	/// stage lock here, as StartUp unlocks clothe 9.
	/// </summary>
	public static bool CanYouBuyClothe(int i)
	{
		int price = Points.GetEquipmentPoint(i, _Save.saveData.CurrentEvolution.clothes [i], Equipment.Clothe, Property.Price);
		bool stageLocked = ((i > _Save.saveData.CurrentStages.UnlockedStage));
		if (_Save.saveData.CurrentStages.GetStageStar (8) >= 4) {
			stageLocked = false;
		}
		return _Save.saveData.CurrentEvolution.Gold >= price && _Save.saveData.CurrentEvolution.clothes[i]!=4
			&& !stageLocked;
	}

	//If the button with the index of _Save.saveData.CurrentStages.UnlockedStage, can be bought.
	public static bool canBuyNewClothe()
	{
		int index = _Save.saveData.CurrentStages.UnlockedStage;
		if (_Save.saveData.CurrentStages.GetStageStar (8) >= 4) {
			index = 9;
		}
		return CanYouBuyClothe (index);
	}

	//To buy equpiment the player should push the equpiment button, then the dialog with detailed information o
	//n the equpiment will appear. On this dialog there is a basket button on the top right of the dialog.
	//By pushing this button the equpiment will be bought--but only if the player has enaough gold for it.
	public override void PushBigButton (string Item)
	{
		// Only the first character is parsed as the index, so clothe indices are 0 to 9.
		int evoindex = int.Parse (Item.Remove(1));
		int price = Points.GetEquipmentPoint(evoindex, _Save.saveData.CurrentEvolution.clothes [evoindex], Equipment.Clothe, Property.Price);
		if (_Save.saveData.CurrentEvolution.Gold >= price) {
			_Save.saveData.CurrentEvolution.Gold -= price;
			_Save.saveData.CurrentEvolution.clothes [evoindex]++;
			_Save.saveData.CurrentEvolution.currentClothe = evoindex;
			_Save.Save ();
			MenuDialog.DialogOut ();
			GameObject.Find (Item).GetComponent<Button>().PlayEffect();
			Chamber.UpdateMaterials ();
			StartUp ();
			// StartUp and ShowGold run after the save so the buttons and gold reflect the
			// purchase.
			ShowGold ();
		} else {
			Chamber.PointGold();
		}
	}

	/// <summary>
	/// Shows the dialog.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	/// <param name="button">Button.</param>
	protected override void ShowDialog (string buttonName, GameObject button)
	{
		//The cloth name is the button name at the first position... "0_Cloth..."
		int evoindex = (int.Parse (buttonName.Remove (1)));
		int currentClothLevel = _Save.saveData.CurrentEvolution.clothes [evoindex];
		WizardAbility talents = Points.GetEquipmentAbilities(Equipment.Clothe, evoindex, currentClothLevel, false);

        // Opening the dialog of an owned clothe also equips it and saves the choice.
        bool owned = _Save.saveData.CurrentEvolution.clothes[evoindex] != 0;

        if (owned)
        {
            selected.transform.localPosition = button.transform.localPosition
                + new Vector3(0f, 0f, -0.1f);
            wizard.SetInteger("Type", evoindex);
            _Save.saveData.CurrentEvolution.currentClothe = evoindex;
            _Save.Save();
        }
		// The dialog type is GET_IT to buy (level 0), NO_BUTTON when maxed out (level 4), and UPGRADE otherwise.
		int type = ((currentClothLevel == 0)?MenuDialog.GET_IT:((currentClothLevel==4)?MenuDialog.NO_BUTTON:MenuDialog.UPGRADE));//Proceed Upgrade Isntead Of Buy

		MenuDialog.ShowEquipmentDialog (this, buttonName, type, 
		                                "DialogEquipment "+talents.name,
		                                talents.name,
		                                talents.text1,
		                                talents.text2,
		                                talents.text3,
		                                talents.price,
		                                talents.maxHP,
		                                talents.strength,
		                                talents.magic,
		                                talents.armor,
		                                true);
	}
}

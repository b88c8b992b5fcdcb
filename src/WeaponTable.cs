/*
 * Equipment menu column for ten staves and ten weapons, indexed 0–9 by the leading digit of object
 * names. StartUp shows the pictures of the current items, puts the two selection markers on their
 * buttons, and sets each item's disabled or level overlay from the saved levels. SlideIn locks
 * items whose clothes entry at the same index is not positive. Selecting an owned item equips and
 * saves it. The dialog's big button spends gold to buy or upgrade, and the static checks feed
 * MenuColumn.ShowGold.
 */
using UnityEngine;
using System;


public class WeaponTable : MenuColumn
{
    GameObject choosenWeapon;
    GameObject choosenStave;

    GameObject[] staveImages;
    GameObject[] weaponImages;
    /// <summary>
    /// Type codes, picked by whether a button name contains "Stave".
    /// </summary>
    public const int STAVE = 0;
    public const int WEAPON = 1;

    public override void StartUp()
    {
        choosenWeapon = GameObject.Find("ChoosenWeapon");
        choosenStave = GameObject.Find("ChoosenStave");
        // Rebuilt on every StartUp, which PushBigButton runs again after a purchase.
        staveImages = new GameObject[10];
        weaponImages = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            staveImages[i] = GameObject.Find(i + "_Stave");
            weaponImages[i] = GameObject.Find(i + "_Weapon");
            // Only the picture at the current index stays visible.
            if (_Save.saveData.CurrentEvolution.currentStave == i)
                staveImages[i].GetComponent<Renderer>().enabled = true;
            else
                staveImages[i].GetComponent<Renderer>().enabled = false;

            if (_Save.saveData.CurrentEvolution.currentWeapon == i)
                weaponImages[i].GetComponent<Renderer>().enabled = true;
            else
                weaponImages[i].GetComponent<Renderer>().enabled = false;

        }
        String stave = _Save.saveData.CurrentEvolution.currentStave + "_StaveButton";
        String weapon = _Save.saveData.CurrentEvolution.currentWeapon + "_WeaponButton";

        // Each marker sits on its button, offset 0.1 toward negative z.
        choosenStave.transform.localPosition = GameObject.Find(stave).transform.localPosition + new Vector3(0, 0, -0.1f);
        choosenWeapon.transform.localPosition = GameObject.Find(weapon).transform.localPosition + new Vector3(0, 0, -0.1f);

        for (int i = 0; i < 10; i++)
        {
            GameObject staveDisable = GameObject.Find(i + "_StaveButton_Disable");
            GameObject staveUp1 = GameObject.Find(i + "_StaveButton_Up1");
            GameObject staveUp2 = GameObject.Find(i + "_StaveButton_Up2");
            GameObject staveUp3 = GameObject.Find(i + "_StaveButton_Up3");

            GameObject weaponDisable = GameObject.Find(i + "_WeaponButton_Disable");
            GameObject weaponUp1 = GameObject.Find(i + "_WeaponButton_Up1");
            GameObject weaponUp2 = GameObject.Find(i + "_WeaponButton_Up2");
            GameObject weaponUp3 = GameObject.Find(i + "_WeaponButton_Up3");
            // A level of 0 or less shows the disabled overlay. Level 1 shows no overlay, and
            // levels 2, 3 and 4 show Up1, Up2 and Up3. For example, a stave at level 3 shows Up2.
            if (_Save.saveData.CurrentEvolution.staves[i] <= 0)
                staveDisable.GetComponent<Renderer>().enabled = true;
            else
            {
                staveDisable.GetComponent<Renderer>().enabled = false;
                staveUp1.GetComponent<Renderer>().enabled = false;
                staveUp2.GetComponent<Renderer>().enabled = false;
                staveUp3.GetComponent<Renderer>().enabled = false;
                if (_Save.saveData.CurrentEvolution.staves[i] == 2)
                    staveUp1.GetComponent<Renderer>().enabled = true;
                else if (_Save.saveData.CurrentEvolution.staves[i] == 3)
                    staveUp2.GetComponent<Renderer>().enabled = true;
                else if (_Save.saveData.CurrentEvolution.staves[i] == 4)
                    staveUp3.GetComponent<Renderer>().enabled = true;
            }

            // Same level-to-overlay rule as for the staves above.
            if (_Save.saveData.CurrentEvolution.weapons[i] <= 0)
                weaponDisable.GetComponent<Renderer>().enabled = true;
            else
            {
                weaponUp1.GetComponent<Renderer>().enabled = false;
                weaponUp2.GetComponent<Renderer>().enabled = false;
                weaponUp3.GetComponent<Renderer>().enabled = false;
                weaponDisable.GetComponent<Renderer>().enabled = false;

                if (_Save.saveData.CurrentEvolution.weapons[i] == 2)
                    weaponUp1.GetComponent<Renderer>().enabled = true;
                else if (_Save.saveData.CurrentEvolution.weapons[i] == 3)
                    weaponUp2.GetComponent<Renderer>().enabled = true;
                else if (_Save.saveData.CurrentEvolution.weapons[i] == 4)
                    weaponUp3.GetComponent<Renderer>().enabled = true;
            }

        }
    }
    
    /// <summary>
    /// Runs on every slide-in, so the locks follow the clothes saved at that moment.
    /// </summary>
    public override void SlideIn()
    {

        base.SlideIn();

        // Starts at 1, so the items at index 0 are never locked here.
        for (int i = 1; i < 10; i++)
        {
            GameObject st = GameObject.Find(i + "_StaveButton");
            GameObject stLocked = st.transform.Find("Locked").gameObject;
            GameObject we = GameObject.Find(i + "_WeaponButton");
            GameObject weLocked = we.transform.Find("Locked").gameObject;

            // A stave or weapon is locked while the clothe with the same index has level 0 or
            // less.
            bool locked = _Save.saveData.CurrentEvolution.clothes[i] <= 0;

            weLocked.GetComponent<Renderer>().enabled = locked;
            we.GetComponent<BoxCollider2D>().enabled = !locked;

            stLocked.GetComponent<Renderer>().enabled = locked;
            st.GetComponent<BoxCollider2D>().enabled = !locked;
            
        }
    }

    public override void PushBigButton(String Item)
    {
        int type = Item.Contains("Stave") ? STAVE : WEAPON;
        // Only the first character is parsed, so item ids are single digits.
        int id = int.Parse(Item.Remove(1));
        if (type == STAVE)
        {
            // The price depends on the current level. Buying raises the level by one and equips
            // the item.
            int itemPrice = Points.GetEquipmentPoint(id, _Save.saveData.CurrentEvolution.staves[id], Equipment.Stave, Property.Price);
            if (_Save.saveData.CurrentEvolution.Gold >= itemPrice)
            {
                _Save.saveData.CurrentEvolution.Gold -= itemPrice;
                _Save.saveData.CurrentEvolution.staves[id]++;
                _Save.saveData.CurrentEvolution.currentStave = id;
                _Save.Save();
                MenuDialog.DialogOut();

                GameObject.Find(Item).GetComponent<Button>().PlayEffect();

                Chamber.UpdateMaterials();
                // Rebuilds the overlays and the gold markers after the gold change.
                StartUp();
                ShowGold();
            }
            else
                Chamber.PointGold();
        }
        else
        {

            int itemPrice = Points.GetEquipmentPoint(id, _Save.saveData.CurrentEvolution.weapons[id], Equipment.Weapon, Property.Price);
            if (_Save.saveData.CurrentEvolution.Gold >= itemPrice)
            {
                _Save.saveData.CurrentEvolution.Gold -= itemPrice;
                _Save.saveData.CurrentEvolution.weapons[id]++;
                _Save.saveData.CurrentEvolution.currentWeapon = id;
                _Save.Save();
                MenuDialog.DialogOut();

                GameObject.Find(Item).GetComponent<Button>().PlayEffect();

                Chamber.UpdateMaterials();
                StartUp();
                ShowGold();
            }
            else
                Chamber.PointGold();

        }
    }
/// <summary>
/// True only when the gold covers the price, the level is not 4 (the top level in ShowDialog), and
/// the matching clothe is not zero.
/// </summary>
public static bool CanYouBuyStave( int i){
        

        bool locked = _Save.saveData.CurrentEvolution.clothes[i] == 0;
        int itemPrice = Points.GetEquipmentPoint(i, _Save.saveData.CurrentEvolution.staves[i], Equipment.Stave, Property.Price);
        return _Save.saveData.CurrentEvolution.Gold >= itemPrice && _Save.saveData.CurrentEvolution.staves[i] != 4 && !locked;
    }

    public static bool CanYouBuyWeapon(int i)
    {
         bool locked = _Save.saveData.CurrentEvolution.clothes[i] == 0;

        int itemPrice = Points.GetEquipmentPoint(i, _Save.saveData.CurrentEvolution.weapons[i], Equipment.Weapon, Property.Price);
        return _Save.saveData.CurrentEvolution.Gold >= itemPrice && _Save.saveData.CurrentEvolution.weapons[i] != 4 && !locked;
    }

    /// <summary>
    /// Only one index is checked: the highest in 1–9 with a nonzero clothe, or 0 if none. For
    /// example, clothes at 2 and 5 check index 5.
    /// </summary>
    public static bool canYouBuyAnyStaveOrWeapon()
    {
        int highest = 0;
        for (int j = 1; j < 10; j++)
        {

            // Later indices overwrite earlier ones, so the highest matching index is kept.
            highest = _Save.saveData.CurrentEvolution.clothes[j] != 0 ? j: highest;
        }
        return CanYouBuyStave(highest) || CanYouBuyWeapon(highest);
    }

    /// <summary>
    /// Equips and saves only an owned item. An unowned one just opens its dialog with a GET_IT
    /// button.
    /// </summary>
    protected override void ShowDialog(String buttonName, GameObject button)
    {
        int id = int.Parse(buttonName.Remove(1));
        int type = buttonName.Contains("Stave") ? STAVE : WEAPON;
        // Hides all stave pictures, then shows the chosen one and moves the marker onto the
        // pressed button.
        if (type == STAVE && _Save.saveData.CurrentEvolution.staves[id] != 0)
        {
            foreach (GameObject go in staveImages)
                go.GetComponent<Renderer>().enabled = false;
            choosenStave.transform.localPosition = button.transform.localPosition + new Vector3(0, 0, -0.1f);
            staveImages[id].GetComponent<Renderer>().enabled = true;
            _Save.saveData.CurrentEvolution.currentStave = id;
            _Save.Save();
        }

        if (type == WEAPON && _Save.saveData.CurrentEvolution.weapons[id] != 0)
        {
            foreach (GameObject go in weaponImages)
                go.GetComponent<Renderer>().enabled = false;
            choosenWeapon.transform.localPosition = button.transform.localPosition + new Vector3(0, 0, -0.1f);
            weaponImages[id].GetComponent<Renderer>().enabled = true;
            _Save.saveData.CurrentEvolution.currentWeapon = id;
            _Save.Save();
        }



        int dialogType;
        String resorceName;
        WizardAbility wa;
        int level;
        // The dialog shows the abilities and price for the item's current saved level.
        if (type == STAVE)
        {
            wa = Points.GetEquipmentAbilities(Equipment.Stave, id, _Save.saveData.CurrentEvolution.staves[id], false);
            resorceName = id + "_DialogEquipment_Stave";
            level = _Save.saveData.CurrentEvolution.staves[id];
        }
        else
        {
            wa = Points.GetEquipmentAbilities(Equipment.Weapon, id, _Save.saveData.CurrentEvolution.weapons[id], false);
            resorceName = id + "_DialogEquipment_Weapon";
            level = _Save.saveData.CurrentEvolution.weapons[id];
        }


        // Level 0 uses the GET_IT dialog, level 4 (maxed) uses NO_BUTTON, and any other level uses UPGRADE.
        switch (level)
        {
            case 0:
                dialogType = MenuDialog.GET_IT;
                break;
            case 4:
                dialogType = MenuDialog.NO_BUTTON;
                break;
            default:
                dialogType = MenuDialog.UPGRADE;
                break;
        }
        MenuDialog.ShowEquipmentDialog(this, buttonName, dialogType, resorceName, wa.name, wa.text1, wa.text2, wa.text3, wa.price, wa.maxHP,  wa.strength, wa.magic, wa.armor,false);
    }
}

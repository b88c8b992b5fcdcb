/*
 * Upgrade menu column. StartUp toggles indicator renderers from Evolution, marks each numbered
 * upgrade button locked or selectable, and sets its star sprites from the saved level. Buttons and
 * stars are identified by the leading one- or two-digit number that beginNumber reads from their
 * names. The dialog's big button raises the upgrade when a free star is available, then saves and
 * reruns StartUp.
 */
using UnityEngine;
using System;
public class UpdadeTable : MenuColumn
{
    GameObject Ball1;
    GameObject Ball2;
    GameObject Fenrir;
    GameObject HighlightWiz;
    /// <summary>
    /// PushBigButton calls this again, so the whole display is rebuilt from the saved data.
    /// </summary>
    public override void StartUp()
    {
        Ball1 = GameObject.Find("UpgradesNew");
        Ball2 = GameObject.Find("UpgradesNew2");
        Fenrir = GameObject.Find("Fenrir");
        HighlightWiz = GameObject.Find("Upgrades").transform.Find("Highlight").Find("HighlightSprite").gameObject;
        HighlightWiz.GetComponent<Renderer>().enabled = Evolution.IsSomethingUpgradable();
        Ball2.GetComponent<Renderer>().enabled = Evolution.FreeStars >= 2;
        Ball1.GetComponent<Renderer>().enabled = Evolution.FreeStars >= 1;
        Fenrir.GetComponent<Renderer>().enabled = Evolution.IsAbilityUnlocked(Evolution.FENRIR);
        
        foreach (Transform upgradeButton in transform)
        {
            GameObject go = upgradeButton.gameObject;
            // Children without a leading number give −1 and are skipped.
            int number = beginNumber(go);
            if (number >= 0)
            {
                bool locked = isLocked(go);
                go.GetComponent<Button>().selectable = !locked;
                if (locked)
                {
                    go.GetComponent<SpriteRenderer>().sprite = (UnityEngine.Sprite)Resources.LoadAsync("Ability_Locked", typeof(Sprite)).asset;
                }
                else
                {
                    int upgradeValue = _Save.saveData.CurrentEvolution.upgrades[number];

                    foreach (Transform child in go.transform)
                    {
                        int starNumber = beginNumber(child.gameObject);
                        if (starNumber >= 0)
                        {
                            // Example: upgradeValue 2 lights stars 1 and 2 with UpgradeStar1; star
                            // 0 and star 3 get UpgradeStar0.
                            child.GetComponent<SpriteRenderer>().sprite = (starNumber > 0 && starNumber <= upgradeValue) ? (UnityEngine.Sprite)Resources.LoadAsync("UpgradeStar1", typeof(Sprite)).asset : (UnityEngine.Sprite)Resources.LoadAsync("UpgradeStar0", typeof(Sprite)).asset;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Example: "7_Speed" gives 7 and "12_Armor" gives 12. Names starting with '-' and any parse
    /// failure give −1.
    /// </summary>
    static int beginNumber(String s)
    {
        int number = -1;
        try
        {
            int index = s.IndexOf('-');
            if (index != 0)
            {
                if (s.IndexOf('_') == 1)
                    number = int.Parse(s.Remove(1));
                else
                    number = int.Parse(s.Remove(2));
            }
        }
        catch(Exception)
        { }
        return number;
    }

    /// <summary>
    /// GameObject.ToString starts with the object's name, so the same parsing applies.
    /// </summary>
    static int beginNumber(GameObject upgrade)
    {
        return beginNumber(upgrade.ToString());
    }

    /// <summary>
    /// Locked while the stage before the upgrade's minStage has no star. For example, minStage 3
    /// checks stage index 2.
    /// </summary>
    protected override bool isLocked(GameObject go)
    {
        int id = beginNumber(go);
		int stageNumber = Evolution.getUpgrade(id).minStage - 1;
        int star = _Save.saveData.CurrentStages.GetStageStar(stageNumber);
        if (star == 0)
            return true;
        else
            return false;
    }

    public override void PushBigButton(String Item)
    {
        int id = beginNumber(Item);
        // Without a free star, nothing changes and the LevelPointsContainer animation plays.
        if (Evolution.FreeStars >= 1)
        {
            _Save.saveData.CurrentEvolution.upgrades[id]++;

            _Save.Save();
            MenuDialog.DialogOut();
            
            GameObject.Find( Item).GetComponent<Button>().PlayEffect();


            Chamber.UpdateMaterials();
            StartUp();
        }
        else
        {
            GameObject.Find("LevelPointsContainer").GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Parses the id with the same one- or two-digit rule. The upgrade button is offered only below
    /// maxValue.
    /// </summary>
    protected override void ShowDialog(String buttonName, GameObject button)
    {
        String idText = buttonName.IndexOf('_') == 1 ? buttonName.Remove(1) : buttonName.Remove(2);
        int idNumber = int.Parse(idText);
        Upgrade upgrade = Evolution.getUpgrade(idNumber);
        bool haveToUnLockDetail = _Save.saveData.CurrentEvolution.upgrades[idNumber] < Evolution.getUpgrade(idNumber).maxValue;
        int dialogType = haveToUnLockDetail ? MenuDialog.UPGRADE : MenuDialog.NO_BUTTON;
        // Ids up to 23 get a 1.7 picture scale, and later ids get 1.0.
        float scale = idNumber <= 23 ? 1.7f : 1.0f;
        MenuDialog.ShowUpgradeDialog(this, buttonName, dialogType, upgrade.Picture, upgrade.Name, upgrade.Txt1, upgrade.Txt2, upgrade.Txt3, 1, scale);
    }
}

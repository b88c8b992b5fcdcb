/*
 * Read-only wizard stats column. StartUp caches text and sprite renderers by object name, and
 * every SlideIn refills them from the saved evolution. It shows experience, level, the next-level
 * threshold, the combined stats from Points.GetAbility, and the name, level and picture of the
 * current clothe, stave and weapon.
 */
using UnityEngine;
using System;

public class WizardTable : MenuColumn
{
    TextMesh XP;
    TextMesh Level;
    TextMesh NextLev;
    TextMesh HP;
    TextMesh Magic;
    TextMesh Strength;
    TextMesh Armor;
    TextMesh Clothe;
    TextMesh Stave;
    TextMesh Weapon;
    TextMesh ClotheLev;
    TextMesh StaveLev;
    TextMesh WeaponLev;
    SpriteRenderer ClotheSprite;
    SpriteRenderer StaveSprite;
    SpriteRenderer WeaponSprite;

    /// <summary>
    /// SlideIn uses these references, so this must run first; MenuColumn.Start calls it.
    /// </summary>
    public override void StartUp()
    {
        XP = GameObject.Find("WizardTableXP").GetComponent<TextMesh>();
        Level = GameObject.Find("WizardTableLevel").GetComponent<TextMesh>();
        NextLev = GameObject.Find("WizardTableNextLev").GetComponent<TextMesh>();
        HP = GameObject.Find("WizardTableHP").GetComponent<TextMesh>();
        Magic = GameObject.Find("WizardTableMagic").GetComponent<TextMesh>();
        Strength = GameObject.Find("WizardTableStrength").GetComponent<TextMesh>();
        Armor = GameObject.Find("WizardTableArmor").GetComponent<TextMesh>();
        Clothe = GameObject.Find("WizardTableClothe").GetComponent<TextMesh>();
        Stave = GameObject.Find("WizardTableStave").GetComponent<TextMesh>();
        Weapon = GameObject.Find("WizardTableWeapon").GetComponent<TextMesh>();

        ClotheLev = GameObject.Find("WizardTableClotheLevel").GetComponent<TextMesh>();
        StaveLev = GameObject.Find("WizardTableStaveLevel").GetComponent<TextMesh>();
        WeaponLev = GameObject.Find("WizardTableWeaponLevel").GetComponent<TextMesh>();

        ClotheSprite = GameObject.Find("WizardTableClotheImage").GetComponent<SpriteRenderer>();
        StaveSprite = GameObject.Find("WizardTableStaveImege").GetComponent<SpriteRenderer>();
        WeaponSprite = GameObject.Find("WizardTableWeaponImage").GetComponent<SpriteRenderer>();
	}


    /// <summary>
    /// Refreshes on every slide-in, so values changed in other columns appear here.
    /// </summary>
    public override void SlideIn()
    {
        base.SlideIn();

        int exp = (int)_Save.saveData.CurrentEvolution.EXP;
        int level = _Save.saveData.CurrentEvolution.Level;
        
        int clotheActive = _Save.saveData.CurrentEvolution.currentClothe;
        int staveActive = _Save.saveData.CurrentEvolution.currentStave;
        int weaponActive = _Save.saveData.CurrentEvolution.currentWeapon;

        int clothelevel = _Save.saveData.CurrentEvolution.clothes[clotheActive];
        int stavelevel = _Save.saveData.CurrentEvolution.staves[staveActive];
        int weaponlevel = _Save.saveData.CurrentEvolution.weapons[weaponActive];

        // "{0:0,0}" groups thousands and pads to at least two digits. Where the culture separator
        // is a comma, 12345 becomes "12 345", and 5 becomes "05".
        String temp = string.Format("{0:0,0}", exp); 
        XP.text = temp.Replace(',', ' ') + " xp";
        Level.text = "Level: " + level;
        // A threshold of zero or less shows "-" instead of a number.
        if (_Save.saveData.CurrentEvolution.getNextLevelMin() > 0)
        {
            NextLev.text =  "Next Level: " + _Save.saveData.CurrentEvolution.getNextLevelMin() + " xp";
        }
        else
        {
            NextLev.text = "Next Level: -";
        }

        // The combined stats come from the level and all equipped items. The stage is -1 in the
        // menu.
        WizardAbility wa = Points.GetAbility(level, -1, clotheActive, clothelevel, weaponActive, weaponlevel, staveActive, stavelevel);

        HP.text = ((int)wa.maxHP).ToString();
        Magic.text = ((int)wa.magic).ToString();
        Strength.text = ((int)wa.strength).ToString();
        Armor.text = ((int)wa.armor).ToString();

		// Names come from the level-0 entries and are uppercased, with the "HIGH " and "ORIGINAL "
		// prefixes removed.
		Clothe.text = (Points.GetEquipmentAbilities (Equipment.Clothe, clotheActive, 0, false).name).ToUpper().Replace("HIGH ", String.Empty);
        Stave.text = (Points.GetEquipmentAbilities(Equipment.Stave, staveActive, 0, false).name).ToUpper();
        Weapon.text = (Points.GetEquipmentAbilities(Equipment.Weapon, weaponActive, 0, false).name).ToUpper().Replace("ORIGINAL ", String.Empty);


        ClotheLev.text = "LVL " + clothelevel;
        StaveLev.text = "LVL " + stavelevel;
        WeaponLev.text = "LVL " + weaponlevel;

        

        String spritePrefix = "WizardTable_";

		// Sprite names use four padded digits, with clothes offset by 10, staves by 0 and weapons
		// by 20. For example, weapon 3 loads "WizardTable_0023".
		ClotheSprite.sprite = (UnityEngine.Sprite)Resources.LoadAsync(spritePrefix + (clotheActive + 10).ToString("D4"), typeof(Sprite)).asset;
        StaveSprite.sprite = (UnityEngine.Sprite)Resources.LoadAsync(spritePrefix + staveActive.ToString("D4"), typeof(Sprite)).asset;
		WeaponSprite.sprite = (UnityEngine.Sprite)Resources.LoadAsync(spritePrefix + (weaponActive + 20).ToString("D4"), typeof(Sprite)).asset;

    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Declarations of the called members of classes whose issues have not landed yet. Each block
// goes when its class lands.

// --- GemTable (issue: the gem table)
public class GemTable : BELNODORObject
{
	public static void AddGem(Gem gem) { throw new NotImplementedException(); }
	public static void Cancel() { throw new NotImplementedException(); }
	public static void Freeze(bool freeze) { throw new NotImplementedException(); }
	public static int GetSpellType() { throw new NotImplementedException(); }
	public static void Lock() { throw new NotImplementedException(); }
	public static void Unlock() { throw new NotImplementedException(); }
	public static void showSpellIcon(int spellType) { throw new NotImplementedException(); }
	public void Restart() { throw new NotImplementedException(); }
	public void SetSize() { throw new NotImplementedException(); }
}
// --- end GemTable

// --- Points (issue: Points and Starter)
public static class Points
{
	public static int EnemyStarterBegin(int stage) { throw new NotImplementedException(); }
	public static EnemyStarter.EStarter GetEnemyStarters(int index) { throw new NotImplementedException(); }
	public static WizardAbility GetAbility(int level, int stage, int clothe, int clotheLevel, int weapon, int weaponLevel, int stave, int staveLevel) { throw new NotImplementedException(); }
	public static WizardAbility GetEquipmentAbilities(Equipment equipment, int item, int level, bool flag) { throw new NotImplementedException(); }
	public static int GetEquipmentPoint(int item, int level, Equipment equipment, Property property) { throw new NotImplementedException(); }
	public static PersonAbility GetFenrirAbility(int level, int stage) { throw new NotImplementedException(); }
	public static int LevelMin(int level) { throw new NotImplementedException(); }
	public static float LevelXP_Multiplier(int level, int stage) { throw new NotImplementedException(); }
}

public static class Starter
{
	public static void Set(int stage) { throw new NotImplementedException(); }
	public static void StartSecond(int second, int loop) { throw new NotImplementedException(); }
}
// --- end Points

// --- Stage4..Stage9 (issue: the level scripts)
public class Stage4 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage5 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage6 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage7 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage8 { public static GameObject SnowFlakes; public static void SummaGemValue(int sum) { throw new NotImplementedException(); } public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage9 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
// --- end Stage4..Stage9

// --- TransferScreen, SlotDialog (issue: the start and the scene flow)
public class TransferScreen : MonoBehaviour
{
	public static IEnumerator ExitScreen(string scene) { throw new NotImplementedException(); }
	public static void StartScene() { throw new NotImplementedException(); }
	public void Scale() { throw new NotImplementedException(); }
	public void StartUp() { throw new NotImplementedException(); }
}

public class SlotDialog : MonoBehaviour
{
	public void setVisibility(bool visible) { throw new NotImplementedException(); }
	public void useChanges() { throw new NotImplementedException(); }
}
// --- end TransferScreen, SlotDialog

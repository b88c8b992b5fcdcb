using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Declarations of the called members of classes whose issues have not landed yet. Each block
// goes when its class lands.

// --- Gem (issue: the gem board)
public class Gem : BELNODORObject
{
	public int dragAxis;
	public Collider2D pCollider;
	public Vector2 virtualPos;
	public bool OrientationUp { get { throw new NotImplementedException(); } }
	public int Type { get { throw new NotImplementedException(); } }
	public int Value { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	public GemInfo gemInfo { get { throw new NotImplementedException(); } }
	public void GoToVirtualPos() { throw new NotImplementedException(); }
	public void SetBegin() { throw new NotImplementedException(); }
	public void Slide(float x, float y, int axis) { throw new NotImplementedException(); }
	public void autoScale(float scale, int axis) { throw new NotImplementedException(); }
	public void setParams(int type, int value, bool orientationUp) { throw new NotImplementedException(); }
}
// --- end Gem

// --- GemLock (issue: the gem board)
public class GemLock : MonoBehaviour
{
	public static void NewLock(Gem gem, GemPosition pos, int timer) { throw new NotImplementedException(); }
	public static bool IsLocked(int x, int y) { throw new NotImplementedException(); }
	public static void ChangePos(int x, int y, GemPosition newPos) { throw new NotImplementedException(); }
	public static void Delete(int x, int y) { throw new NotImplementedException(); }
	public static void Restart() { throw new NotImplementedException(); }
	public void Unlocked() { throw new NotImplementedException(); }
}
// --- end GemLock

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

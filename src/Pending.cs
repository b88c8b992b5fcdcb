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

// --- GemTable (issue: the gem table)
public class GemTable : BELNODORObject
{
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

// --- Stage4..Stage9 (issue: the level scripts)
public class Stage4 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage5 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage6 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage7 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage8 { public static GameObject SnowFlakes; public static void SummaGemValue(int sum) { throw new NotImplementedException(); } public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage9 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
// --- end Stage4..Stage9

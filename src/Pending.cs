using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Declarations of the called members of classes whose issues have not landed yet. Each block
// goes when its class lands.

// --- Stage4..Stage9 (issue: the level scripts)
public class Stage4 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage5 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage6 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage7 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage8 { public static GameObject SnowFlakes; public static void SummaGemValue(int sum) { throw new NotImplementedException(); } public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
public class Stage9 { public static List<int> getEnemyList() { throw new NotImplementedException(); } public static void Normal(int second) { throw new NotImplementedException(); } public static void Challenge(int second) { throw new NotImplementedException(); } public static void Tutorial(TutorialEvent e, object parameter) { throw new NotImplementedException(); } public static void Restart() { throw new NotImplementedException(); } }
// --- end Stage4..Stage9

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


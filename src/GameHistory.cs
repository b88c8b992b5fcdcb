/*
 * Keeps a player's long-term progress (per-enemy flags, a block of boolean tip and setting flags,
 * thirty achievement counters, boss and battle counts) and persists it through ISerializable with
 * one key per array slot. Achievement definitions are rebuilt on demand by GetAchivement, which
 * SetAchivementValue consults for the unlock threshold. Gameplay calls IncreaseAchivementValue:
 * ids in oneGameAchivements build up in a static per-game buffer that TaraOneGameAchivements
 * clears, while other ids add to the stored total. SetAchivementValue only ever raises stored
 * values, fires the "NewAchivement" scene object when a threshold is first crossed, and saves on
 * change. The static tip helpers act on _Save.saveData.CurrentGameHistory rather than on an
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization;
using System;

[Serializable]
public class GameHistory:ISerializable {

	/// <summary>
	/// List of tips already seen
	/// here are contained games history long term datas.
	/// </summary>

	public bool[] enemies = new bool[36];
	/// <summary>
	/// One slot per ACHI_ index 0 to 29.
	/// </summary>
	public int[] achivements = new int[30];
	
	/// <summary>
	/// Shared flag array: indices 0 to 2 hold the DATA_ settings below, and the same slots are also
	/// scanned as tips by getUnlockedTutorialList. It is serialized under the "tutorials_" keys.
	/// </summary>
	public bool[] otherDatas = new bool[35];
	public int battleCount, battleCountAtEnd;

	public bool bossKilled;
	/// <summary>
	/// Stored and serialized here but not read or changed by this class beyond the constructors.
	/// </summary>
	public int paused;

	/// <summary>
	/// Only the first 30 of the 35 otherDatas slots are treated as tips.
	/// </summary>
	private const int TIPS=30;

	public const int ACHI_BEAT_GIMLI=0;
	public const int ACHI_TIM=1;
	public const int ACHI_GOOD_COMPANION=2;
	public const int ACHI_COIN_COLLECTOR=3;
	public const int ACHI_VULCAN=4;
	public const int ACHI_RIPLEY=5;
	public const int ACHI_THE_DOC=6;
	public const int ACHI_OPPENHEIMER=7;
	public const int ACHI_GOOD_BORGIA=8;
	public const int ACHI_HEAR_ME_ROAR=9;
	public const int ACHI_HUMAN_OR_WOLF=10;
	public const int ACHI_HIPPOCRATES=11;
	public const int ACHI_TAKE_WHAT_YA_CAN=12;
	public const int ACHI_THE_BAD_GUY=13;
	public const int ACHI_ITS_ALIVE=14;
	public const int ACHI_MR_FREEZE=15;
	public const int ACHI_EXPECTO_PATRONUM=16;
	public const int ACHI_PUPPPET_MASTER=17;
	public const int ACHI_CIRCE=18;
	public const int ACHI_MUAD_DIB=19;
	public const int ACHI_SCORE_3000=20;
	public const int ACHI_SCORE_7000=21;
	public const int ACHI_SCORE_10000=22;
	public const int ACHI_DRAGON_KILLED=23;
	public const int ACHI_DRAGON_KILLED_FAST=24;

	public const int ACHI_SCORE_3000_VETERAN=25;
	public const int ACHI_SCORE_7000_VETERAN=26;
	public const int ACHI_SCORE_10000_VETERAN=27;
	public const int ACHI_DRAGON_KILLED_VETERAN=28;
	public const int ACHI_DRAGON_KILLED_FAST_VETERAN=29;

	/// <summary>
	/// Per-game counters shared by all instances and indexed by achievement id. Only the ids listed
	/// in oneGameAchivements are written, so most slots stay zero.
	/// </summary>
	public static int[] achivementTemps=new int[35];
	/// <summary>
	/// Aqui se llevará la cuenta de los puntos obtenidos en cada partida de cada uno de los logros de una única partida.
	/// 
	/// Existe un array con los logros de una única partida.
	/// 
	/// Existe un método que resetea todos los logros de una partida.
	/// 
	/// Existe un método llamado IncreaseAchivement que incrementa en la cantidad que se le pasa por parámetro el contador
	/// del array temporal. 
	/// 
	/// si el logro que se le pasa por parámetro es de los logros de una única partida
	/// => incrementa también el logro de la partida.
	/// si no => incrementa los logros normales.  
	/// </summary>
	/// 
	public static int[] oneGameAchivements=new int[]{ACHI_TIM, ACHI_BEAT_GIMLI, ACHI_COIN_COLLECTOR, ACHI_GOOD_COMPANION};

	public const int DATA_HELP_SYSTEM = 0;
	public const int DATA_DIFFICULTY_SETTED = 1;
	public const int DATA_DIFFICULTY_VETERAN = 2;

	/// <summary>
	/// With god true, every enemy is flagged, every achievement starts at its unlock threshold and
	/// the boss counts as killed. With god false, all of these start cleared. The help-system flag
	/// is switched on in either case.
	/// </summary>
	public GameHistory(bool god)
	{
		for (int i = 0; i < enemies.Length; i++) {
			enemies [i] = god;
		}
		for (int i = 0; i < otherDatas.Length; i++)
			otherDatas [i] = false;

		otherDatas [DATA_HELP_SYSTEM]=true;

		// GetAchivement reads Achivements[i], which works here because the field initializer has
		// already created the 30-slot array before this body runs.
		for (int i = 0; i < Achivements.Length; i++) {
			Achivements [i] = (god ? GetAchivement (i).minimumPoint : 0);
		}

		bossKilled = god;
		paused = 0;
	}

	/// <summary>
	/// The field initializers fix the array sizes before this runs, so the loops read exactly 36,
	/// 35 and 30 keys. A stream holding fewer entries makes GetValue throw, and that exception is
	/// not caught.
	/// </summary>
	public GameHistory(SerializationInfo info, StreamingContext ctxt)
	{
		for (int i = 0; i < enemies.Length; i++) {
			enemies [i] = (bool)info.GetValue ("enemies_" + i, typeof(bool));
		}
		for (int i = 0; i < otherDatas.Length; i++) {
			otherDatas [i] = (bool)info.GetValue ("tutorials_" + i, typeof(bool));
		}
		for (int i = 0; i < achivements.Length; i++) {
			achivements [i] = (int)info.GetValue ("achivements_" + i, typeof(int));
		}
		bossKilled = (bool)info.GetValue ("bossKilled", typeof(bool));
		paused = (int)info.GetValue ("paused", typeof(int));
		// GetValue throws when a key is absent. The catch then leaves both battle counters at zero
		// instead of failing the whole load.
		try {
			battleCount = (int)info.GetValue ("battleCount", typeof(int));
			battleCountAtEnd = (int)info.GetValue ("battleCountAtEnd", typeof(int));
		} catch (Exception ) {
			// End game datas not setted yet
		}
	}


	public int[] Achivements {
		get {
			return achivements;
		}
		set {
			achivements = value;
		}
	}

	/// <summary>
	/// Writes into the current save's history, not into this instance.
	/// </summary>
	public static void SetTip(int i, bool b) {
		_Save.saveData.CurrentGameHistory.otherDatas [i] = b;
	}

	/// <summary>
	/// The result includes index 0 whenever DATA_HELP_SYSTEM is on, because that flag lives in the
	/// same array.
	/// </summary>
	public static List<int> getUnlockedTutorialList() {
		List<int> ls = new List<int>();
		for (int i = 0; i < TIPS; i++)
			if (_Save.saveData.CurrentGameHistory.otherDatas[i] == true)
				ls.Add(i);
		return ls;
	}
	/// <summary>
	/// Retorna un achivement amb les dades seleccionades.
	/// </summary>
	/// <returns>The achivement.</returns>
	/// <param name="num">Num.</param>
	public Achivement GetAchivement(int num)
	{
		// A fresh object is built on every call from the constant settings plus the current stored
		// value, so editing the returned object does not change achivements.
		Achivement ach;

		switch (num) {
		case ACHI_BEAT_GIMLI:
			ach = new Achivement(43, Achivements [num], "Beat Gimli", "Kill more orcs and goblins", "than gimli in the", "battle of Helm's Deep", "killed goblins", "in one battle:");
			break;
		case ACHI_TIM:
			ach = new Achivement(15, Achivements [num], "Some Call Me Tim", "Summon up fire", "without flint", "or tinder", "fire spells", "in one fight:");
			break;
		case ACHI_GOOD_COMPANION:
			ach = new Achivement(15, Achivements [num], "Good Companion", "Achieve a life long", "friendship with", "a not human", "Enemies killed by", "Fenrir in 1 fight:");
			break;
		case ACHI_COIN_COLLECTOR:
			ach = new Achivement(99, Achivements [num], "Coin Collector", "collect as many coins", "in one fight, which equals", "one green mushroom", "coins collected", " in one fight:");
			break;
		case ACHI_VULCAN:
			ach = new Achivement(450, Achivements [num], "Vulcan", "Live Long", "And", "Prosper", "longest life", "in seconds:");
			break;
		case ACHI_RIPLEY:
			ach = new Achivement(5, Achivements [num], "Like Ripley", "Burn all", "eggs without", "mercy", "Eggs", "Destroyed:");
			break;
		case ACHI_THE_DOC:
			ach = new Achivement(50, Achivements [num], "The Doc", "the only power source capable","of generating 1.21 gigawatts of","electricity is a bolt of lightning", "gem value in one", "lightning spell:");
			break;
		case ACHI_OPPENHEIMER:
			ach = new Achivement(75, Achivements [num], "Oppenheimer", "Unleash the", "greatest energy", "in the game", "gem value in", "one spell:");
			break;
		case ACHI_MUAD_DIB:
			ach = new Achivement(10, Achivements [num], "Muad'Dib", "tame 10 sandworms", "and prove that you're", "the Chosen One", "Hypnotised", "sandWorms:");
			break;
		case ACHI_PUPPPET_MASTER:
			ach = new Achivement(10, Achivements [num], "master of puppets", "I'm pulling your strings,", "Twisting your mind and ", "smashing your dreams", "Enemies killed by", "hypnotised ones:");
			break;
		case ACHI_MR_FREEZE:
			ach = new Achivement(100, Achivements [num], "Mr. Freeze", "Make The World", "A Much Cooler Place", "And freeze 100 enemies", "Freezed", "enemies:");
			break;
		case ACHI_GOOD_BORGIA:
			ach = new Achivement(150, Achivements [num], "A Borgia", "Kill your", "enemies with", "Poison", "enemies killed", "by poison:");
			break;
		case ACHI_TAKE_WHAT_YA_CAN:
			ach = new Achivement(999, Achivements [num], "Take what ye can!", "Give nothin' back!", String.Empty, String.Empty, "stealed gold", "from pirates:");
			break;
		case ACHI_THE_BAD_GUY:
			ach = new Achivement(10, Achivements [num], "The bad guy", "Join the dark side! We teach","you everything about warfare,","except for shooting, sorry.", "shots missed with", "blunderbuss:");
			break;
		case ACHI_ITS_ALIVE:
			ach = new Achivement(150, Achivements [num], "It's Alive!!!", "Hahahhaha ahahihihi hihi", "HuHuHu Hahaha!!!!", String.Empty, "Enemies", "Resurrected:");
			break;
		case ACHI_HUMAN_OR_WOLF:
			ach = new Achivement(100, Achivements [num], "Human or Wolf", "Be the connection", "between the human world", "and nature", "direwolf", "summoned:");
			break;
		case ACHI_CIRCE:
			ach = new Achivement(30, Achivements [num], "Circe", "Use Circe's","magic potion to transform","Your enemies into animals", "transformed", "enemies");
			break;
		case ACHI_HIPPOCRATES:
			ach = new Achivement(100, Achivements [num], "Hippocrates", "Be the greatest", "doctor in", "The history", "allies", "healed:");
			break;
		case ACHI_HEAR_ME_ROAR:
			ach = new Achivement(9900, Achivements [num], "Hear Me Roar", "Make your family","The richest power","of the continent","all the golds", "collected /100:");
			break;
		case ACHI_EXPECTO_PATRONUM:
			ach = new Achivement(50, Achivements [num], "Expecto Patronum", "Only the greatest", "wizards can kill dementors.", "Time to prove Yourself!", "defeated", "dementors:");
			break;


		// Ids 20 to 29 each take 1 as their first argument, so any value of 1 or more counts as
		// reached.
		case ACHI_SCORE_3000:				ach = new Achivement(1, Achivements [num], "Degree", "", "Reach 3 000 points in normal mode", "", "", "");
			break;
		case ACHI_SCORE_7000:				ach = new Achivement(1, Achivements [num], "Silver Degree", "", "Reach 7 000 points in normal mode", "", "", "");
			break;
		case ACHI_SCORE_10000:				ach = new Achivement(1, Achivements [num], "Gold Degree", "", "Reach 10 000 points in normal mode", "", "", "");
			break;
		case ACHI_DRAGON_KILLED:			ach = new Achivement(1, Achivements [num], "Silver Medal", "", "Kill the Beast in normal mode", "", "", "");
			break;
		case ACHI_DRAGON_KILLED_FAST:		ach = new Achivement(1, Achivements [num], "Gold Medal", "", "Kill the Beast in normal mode within 12 battles", "", "", "");
			break;
		case ACHI_SCORE_3000_VETERAN:		ach = new Achivement(1, Achivements [num], "Silver Goblet", "", "Reach 3 000 points in veteran mode", "", "", "");
			break;
		case ACHI_SCORE_7000_VETERAN:		ach = new Achivement(1, Achivements [num], "Golden Goblet", "", "Reach 7 000 points in veteran mode", "", "", "");
			break;
		case ACHI_SCORE_10000_VETERAN:		ach = new Achivement(1, Achivements [num], "Key of the Game", "", "Reach 10 000 points in veteran mode", "", "", "");
			break;
		case ACHI_DRAGON_KILLED_VETERAN:	ach = new Achivement(1, Achivements [num], "Laurels", "", "Kill the Beast in veteran mode", "", "", "");
			break;
		case ACHI_DRAGON_KILLED_FAST_VETERAN:	ach = new Achivement(1, Achivements [num], "Crown", "", "Kill the Beast in veteran mode within 12 battles", "", "", "");
			break;

		// Applies to any id not listed above.
		default:
			ach = new Achivement(123, Achivements [num], "ACHIVEMENT", "Text1", "Text2", "Text3", "reached", "value:");
			break;

		}

		// The picture name is the id plus a suffix; for example, id 3 gives "3_DialogAchivement".
		ach.picture = num + "_DialogAchivement";

		return ach;

	}

	/// <summary>
	/// Tara todos los logros que pertenezcan a la lista de logros de una sola partida, reseteando su valor.
	/// </summary>
	public static void TaraOneGameAchivements() {
		// Training games leave the per-game counters untouched.
		if (GamePlace.Mode != GameMode.TRAINING) {
			for (int i = 0; i < oneGameAchivements.Length; i++ ) {
				achivementTemps[oneGameAchivements[i]] = 0;
			}
		}
	}

	/// <summary>
	/// Increases the achivement value.
	/// </summary>
	/// <param name="achivement">Achivement.</param>
	/// <param name="value">Value.</param>
	public void IncreaseAchivementValue(int achivement, int value) {
		// Nothing is recorded in training mode or while the game is paused.
		if (GamePlace.Mode != GameMode.TRAINING && !GamePlace.Pause) {
			// Si el logro está en la lista de logros de una sola partida
			if (System.Array.IndexOf(oneGameAchivements, achivement) >= 0) {
				// se incrementa el contador de logros temporales
				achivementTemps[achivement] += value;
				// Because SetAchivementValue keeps the maximum, the stored value is the best
				// single-game total. For example, if 40 coins are stored and this game has reached
				// 30, the value stays 40; another 20 takes the counter to 50, which replaces the
				// stored 40.
				SetAchivementValue(achivement, achivementTemps[achivement]);
			} else {
				// si no, se establece el valor total del logro;
				SetAchivementValue(achivement, Achivements [achivement] + value);
			}
		}
	}

	/// <summary>
	/// Stored values never drop: Math.Max ignores any lower value, so a negative increment has no
	/// effect.
	/// </summary>
	public void SetAchivementValue(int achivement, int value, bool show) {
		if (GamePlace.Mode != GameMode.TRAINING) {
			int old = Achivements [achivement];
			// Builds the whole achievement only to read its unlock threshold.
			int minimum = GetAchivement (achivement).minimumPoint;
			Achivements [achivement] = Math.Max (old, value);
			// The popup fires only on the call that first crosses the threshold. For example, with
			// Ripley's threshold of 5, going from 4 to 6 shows it, but a later move from 6 to 7
			// does not.
			if (Achivements [achivement] >= minimum && old < minimum && show) {
				// Loads the sprite named after the id, for example "5_Achivement". GameObject.Find
				// returns null when no "NewAchivement" object is in the scene, and the
				// GetComponent calls would then throw.
				string resourceName = achivement + "_Achivement";
				GameObject.Find ("NewAchivement").GetComponent<SpriteRenderer> ().sprite = Resources.LoadAsync (resourceName, typeof(Sprite)).asset as Sprite;
				GameObject.Find ("NewAchivement").GetComponent<Animator> ().SetTrigger ("New");
			}
			// Writes to disk only on a real change, so repeated equal or lower values cost
			// nothing.
			if (Achivements [achivement] != old) {
				_Save.Save ();
			}
		}
	}

	/// <summary>
	/// The short form always allows the unlock popup.
	/// </summary>
	public void SetAchivementValue(int achivement, int value) {
		SetAchivementValue(achivement, value, true);
	}

	/// <summary>
	/// The key names and counts must match the deserializing constructor. Note that otherDatas is
	/// written under "tutorials_", and the two battle counters are always written even though
	/// reading them is optional.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		for (int i = 0; i < enemies.Length; i++) {
			info.AddValue ("enemies_" + i, enemies [i]);
		}
		for (int i = 0; i < otherDatas.Length; i++) {
			info.AddValue ("tutorials_" + i, otherDatas [i]);
		}
		for (int i = 0; i < achivements.Length; i++) {
			info.AddValue ("achivements_" + i, achivements [i]);
		}
		info.AddValue ("bossKilled", bossKilled);
		info.AddValue ("paused", paused);
		info.AddValue ("battleCount", battleCount);
		info.AddValue ("battleCountAtEnd", battleCountAtEnd);
	}
}

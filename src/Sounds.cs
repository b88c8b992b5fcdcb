/*
 * Collects the scene's sound-effect AudioSources, found by object name, into static lists indexed
 * by the public constants. PlaySound rotates through each list, so repeated effects alternate
 * between variants. The state is static and is filled only in Start, so PlaySound works only after
 * some Sounds component has started. A later Start replaces every list.
 */
using UnityEngine;
using System.Collections.Generic;
public class Sounds : MonoBehaviour {

	/// <summary>
	/// These constants are indexes into soundLists. Each one must stay below soundTypes and must
	/// have a list assigned in Start.
	/// </summary>
	public const int SWORD = 0;
	public const int MALLET = 1;
	public const int SCRACH = 2;
	public const int MAN_DEATH = 3;
	public const int ARROW =  4;
	public const int DUST = 5;

    // Monsters
	public const int BEAST_DEATH = 6;
	public const int DRAGON_STEP = 7;
	public const int ANIMAL_DEATH = 8;
	public const int WOMAN_DEATH = 9;
	public const int GHOST_DEATH = 10;
	public const int BLAST = 11;
	public const int BLACK_WIDOW_DIE = 12;
	public const int BLACK_WIDOW_LAUGH = 13;
	public const int WHITE_JOGGER_DIE = 14;
	public const int WHITE_JOGGER_SCREEM = 15;
	public const int MONK_DIE = 16;
	public const int DEMENTOR_ATTACK = 17;
	public const int DEMENTOR_DIE = 18;
    public const int HMMM = 19;
    // Spells
	public const int FIRE = 20;
	public const int PHOENIX = 21;
	public const int LIGHTNING_SHOCK = 22;
	public const int LIGHTNING = 23;
	public const int EARTH_SPIKES = 24;
    public const int CHICKEN = 25;
    public const int CHING = 26;
	public const int CHANT = 27;
	public const int STARGETS = 28;

	
	/// <summary>
	/// The array size must be larger than the highest constant. Index 29 is never given a list.
	/// </summary>
	private const int soundTypes = 30;
	/// <summary>
	/// One list of interchangeable variant sources per effect, shared by all callers.
	/// </summary>
	private static List<AudioSource>[] soundLists;
	/// <summary>
	/// The index of the next variant to try for each effect. It starts at 0 and is advanced on
	/// every PlaySound call.
	/// </summary>
	private static int[] lastPlayed;

	void Start () 
    {
		// Allocating fresh arrays here resets every rotation index to zero.
		soundLists = new List<AudioSource>[soundTypes];
		lastPlayed = new int[soundTypes];
		for (int i = 0; i < soundTypes; i++) { lastPlayed [i] = 0; }
		List<AudioSource> sources;

		// SWORD
		sources = new List<AudioSource>();
		// GameObject.Find returns only active objects. Each named source must therefore be active
		// in the scene when Start runs.
		sources.Add(GameObject.Find("BattleSwordSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleSwordSound2").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleSwordSound3").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleSwordSound4").GetComponent<AudioSource>());
		soundLists[SWORD] = sources;
		// MALLET
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleMalletSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleMalletSound2").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleMalletSound3").GetComponent<AudioSource>());
		soundLists[MALLET] = sources;
		// SCRACH
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleScratchSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleScratchSound2").GetComponent<AudioSource>());
		soundLists[SCRACH] = sources;
		// MAN_DEATH
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleHumanDieSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleHumanDieSound2").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleHumanDieSound3").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleHumanDieSound4").GetComponent<AudioSource>());
		soundLists[MAN_DEATH] = sources;
		// ARROW
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("SpellArrowSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellArrowSound2").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellArrowSound3").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellArrowSound4").GetComponent<AudioSource>());
		soundLists[ARROW] = sources;
		// DUST
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("SpellDustSound").GetComponent<AudioSource>());
		soundLists[DUST] = sources;
		// BEAST_DEATH
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleBeastDieSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleBeastDieSound2").GetComponent<AudioSource>());
		soundLists[BEAST_DEATH] = sources;
		// DRAGON_STEP
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleDragonStep1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BattleDragonStep2").GetComponent<AudioSource>());
		soundLists[DRAGON_STEP] = sources;
		// ANIMAL_DEATH
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleAnimalDieSound").GetComponent<AudioSource>());
		soundLists[ANIMAL_DEATH] = sources;
		// WOMAN_DEATH
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleWomanDieSound").GetComponent<AudioSource>());
		soundLists[WOMAN_DEATH] = sources;
		// GHOST_DEATH
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BattleGhostDieSound").GetComponent<AudioSource>());
		soundLists[GHOST_DEATH] = sources;
		// BLAST
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BlastSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("BlastSound2").GetComponent<AudioSource>());
		soundLists[BLAST] = sources;
		// BLACK_WIDOW_DIE
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BlackWidowDieSound").GetComponent<AudioSource>());
		soundLists[BLACK_WIDOW_DIE] = sources;
		// BLACK_WIDOW_LAUGH
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("BlackWidowLaughSound").GetComponent<AudioSource>());
		soundLists[BLACK_WIDOW_LAUGH] = sources;
		// WHITE_JOGGER_DIE
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("WhiteJoggerDieSound").GetComponent<AudioSource>());
		soundLists[WHITE_JOGGER_DIE] = sources;
		// WHITE_JOGGER_SCREEM
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("WhiteJoggerScreemSound").GetComponent<AudioSource>());
		soundLists[WHITE_JOGGER_SCREEM] = sources;
		// MONK_DIE
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("MonkDieSound").GetComponent<AudioSource>());
		soundLists[MONK_DIE] = sources;
		// DEMENTOR_ATTACK
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("DementorAttackSound").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("DementorAttackSound2").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("DementorAttackSound3").GetComponent<AudioSource>());
		soundLists[DEMENTOR_ATTACK] = sources;
		// DEMENTOR_DIE
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("DementorDieSound").GetComponent<AudioSource>());
		soundLists[DEMENTOR_DIE] = sources;
        // HMMM
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("WizardHmm1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("WizardHmm2").GetComponent<AudioSource>());
		soundLists[HMMM] = sources;
        // FIRE
        sources = new List<AudioSource>();
		sources.Add(GameObject.Find("SpellFierebellSound").GetComponent<AudioSource>());
		soundLists[FIRE] = sources;
        // PHOENIX
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("SpellPhoenixSound").GetComponent<AudioSource>());
		soundLists[PHOENIX] = sources;
        // LIGHTNING_SHOCK
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("SpellElectricShockSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellElectricShockSound2").GetComponent<AudioSource>());
		soundLists[LIGHTNING_SHOCK] = sources;
        // LIGHTNING
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("SpellElectricSound").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellElectricSound").GetComponent<AudioSource>());
		soundLists[LIGHTNING] = sources;
        // EARTH_SPIKES
		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("SpellEarthcSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellEarthcSound2").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellEarthcSound3").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellEarthcSound4").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("SpellEarthcSound5").GetComponent<AudioSource>());
		soundLists[EARTH_SPIKES] = sources;

        sources = new List<AudioSource>();
        sources.Add(GameObject.Find("SpellChickenSound").GetComponent<AudioSource>());
        soundLists[CHICKEN] = sources;

        sources = new List<AudioSource>();
        sources.Add(GameObject.Find("ChingSound").GetComponent<AudioSource>());
        soundLists[CHING] = sources;


        sources = new List<AudioSource>();
        sources.Add(GameObject.Find("MonkChantSound1").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("MonkChantSound2").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("MonkChantSound3").GetComponent<AudioSource>());
		sources.Add(GameObject.Find("MonkChantSound4").GetComponent<AudioSource>());
		soundLists[CHANT] = sources;

		sources = new List<AudioSource>();
		sources.Add(GameObject.Find("StarGetsSound1").GetComponent<AudioSource>());
		soundLists[STARGETS] = sources;
	}
    public static void PlaySound(int sound)
    {
		// Passing a constant that has no list assigned fails with an exception here.
		List<AudioSource> sounds = soundLists [sound];
		// A variant that is still playing is not restarted, so that call produces no sound. The
		// index still advances, so the next call tries the following variant.
		if (!sounds[lastPlayed[sound]].isPlaying) {
			sounds[lastPlayed[sound]].Play ();		
		}
		// Wraps to 0 after the last variant. For example, SWORD has four sources and is tried in
		// the order 0, 1, 2, 3, 0, and so on.
		lastPlayed[sound] = lastPlayed[sound] + 1 >= sounds.Count ? 0 : lastPlayed[sound] + 1; 
	}
}

using UnityEngine;
using System.Collections.Generic;
public class Sounds : MonoBehaviour {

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

	
	private const int soundTypes = 30;
	private static List<AudioSource>[] soundLists;
	private static int[] lastPlayed;

	void Start () 
    {
		soundLists = new List<AudioSource>[soundTypes];
		lastPlayed = new int[soundTypes];
		for (int i = 0; i < soundTypes; i++) { lastPlayed [i] = 0; }
		List<AudioSource> temp;

		// SWORD
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleSwordSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleSwordSound2").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleSwordSound3").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleSwordSound4").GetComponent<AudioSource>());
		soundLists[0] = temp;
		// MALLET
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleMalletSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleMalletSound2").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleMalletSound3").GetComponent<AudioSource>());
		soundLists[1] = temp;
		// SCRACH
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleScratchSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleScratchSound2").GetComponent<AudioSource>());
		soundLists[2] = temp;
		// MAN_DEATH
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleHumanDieSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleHumanDieSound2").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleHumanDieSound3").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleHumanDieSound4").GetComponent<AudioSource>());
		soundLists[3] = temp;
		// ARROW
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("SpellArrowSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellArrowSound2").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellArrowSound3").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellArrowSound4").GetComponent<AudioSource>());
		soundLists[4] = temp;
		// DUST
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("SpellDustSound").GetComponent<AudioSource>());
		soundLists[5] = temp;
		// BEAST_DEATH
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleBeastDieSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleBeastDieSound2").GetComponent<AudioSource>());
		soundLists[6] = temp;
		// DRAGON_STEP
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleDragonStep1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BattleDragonStep2").GetComponent<AudioSource>());
		soundLists[7] = temp;
		// ANIMAL_DEATH
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleAnimalDieSound").GetComponent<AudioSource>());
		soundLists[8] = temp;
		// WOMAN_DEATH
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleWomanDieSound").GetComponent<AudioSource>());
		soundLists[9] = temp;
		// GHOST_DEATH
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BattleGhostDieSound").GetComponent<AudioSource>());
		soundLists[GHOST_DEATH] = temp;
		// BLAST
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BlastSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("BlastSound2").GetComponent<AudioSource>());
		soundLists[BLAST] = temp;
		// BLACK_WIDOW_DIE
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BlackWidowDieSound").GetComponent<AudioSource>());
		soundLists[BLACK_WIDOW_DIE] = temp;
		// BLACK_WIDOW_LAUGH
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("BlackWidowLaughSound").GetComponent<AudioSource>());
		soundLists[BLACK_WIDOW_LAUGH] = temp;
		// WHITE_JOGGER_DIE
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("WhiteJoggerDieSound").GetComponent<AudioSource>());
		soundLists[WHITE_JOGGER_DIE] = temp;
		// WHITE_JOGGER_SCREEM
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("WhiteJoggerScreemSound").GetComponent<AudioSource>());
		soundLists[WHITE_JOGGER_SCREEM] = temp;
		// MONK_DIE
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("MonkDieSound").GetComponent<AudioSource>());
		soundLists[MONK_DIE] = temp;
		// DEMENTOR_ATTACK
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("DementorAttackSound").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("DementorAttackSound2").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("DementorAttackSound3").GetComponent<AudioSource>());
		soundLists[DEMENTOR_ATTACK] = temp;
		// DEMENTOR_DIE
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("DementorDieSound").GetComponent<AudioSource>());
		soundLists[DEMENTOR_DIE] = temp;
        // HMMM
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("WizardHmm1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("WizardHmm2").GetComponent<AudioSource>());
		soundLists[HMMM] = temp;
        // FIRE
        temp = new List<AudioSource>();
		temp.Add(GameObject.Find("SpellFierebellSound").GetComponent<AudioSource>());
		soundLists[FIRE] = temp;
        // PHOENIX
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("SpellPhoenixSound").GetComponent<AudioSource>());
		soundLists[PHOENIX] = temp;
        // LIGHTNING_SHOCK
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("SpellElectricShockSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellElectricShockSound2").GetComponent<AudioSource>());
		soundLists[LIGHTNING_SHOCK] = temp;
        // LIGHTNING
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("SpellElectricSound").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellElectricSound").GetComponent<AudioSource>());
		soundLists[LIGHTNING] = temp;
        // EARTH_SPIKES
		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("SpellEarthcSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellEarthcSound2").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellEarthcSound3").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellEarthcSound4").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("SpellEarthcSound5").GetComponent<AudioSource>());
		soundLists[EARTH_SPIKES] = temp;

        temp = new List<AudioSource>();
        temp.Add(GameObject.Find("SpellChickenSound").GetComponent<AudioSource>());
        soundLists[CHICKEN] = temp;

        temp = new List<AudioSource>();
        temp.Add(GameObject.Find("ChingSound").GetComponent<AudioSource>());
        soundLists[CHING] = temp;


        temp = new List<AudioSource>();
        temp.Add(GameObject.Find("MonkChantSound1").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("MonkChantSound2").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("MonkChantSound3").GetComponent<AudioSource>());
		temp.Add(GameObject.Find("MonkChantSound4").GetComponent<AudioSource>());
		soundLists[CHANT] = temp;

		temp = new List<AudioSource>();
		temp.Add(GameObject.Find("StarGetsSound1").GetComponent<AudioSource>());
		soundLists[STARGETS] = temp;
	}
    public static void PlaySound(int num)
    {
		List<AudioSource> sounds = soundLists [num];
		if (!sounds[lastPlayed[num]].isPlaying) {
			sounds[lastPlayed[num]].Play ();		
		}
		lastPlayed[num] = lastPlayed[num] + 1 >= sounds.Count ? 0 : lastPlayed[num] + 1; 
	}
}

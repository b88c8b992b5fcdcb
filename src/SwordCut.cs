using UnityEngine;
using System.Collections;

/// <summary>
/// Sword strike spell, run as a coroutine. Star level comes from the WEAPON upgrade: one star widens
/// the reach, two stars also start a blade dance.
/// </summary>
public class SwordCut : Effect
{
    private static bool star1, star2;
    public static IEnumerator Cut(float bigValue, int smallValue)
    {
        star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WEAPON] >= 1;
        star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.WEAPON] == 2;
        if(star2)
            BladeDance.Dance(bigValue);
        yield return new WaitForSeconds(0.15f);
        bool enemyMissed = true;
        if (_Save.saveData.CurrentEvolution.currentWeapon != (int) Armoury.Weapon.AXE)
            GameObject.Find("BattleSwordSound1").GetComponent<AudioSource>().Play();
        else
            GameObject.Find("BlastSound1").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.15f);
        // Reach is 55 px plus the wizard's range, with 30 px more at one star or above. Only
        // enemies at or inside this distance, past the 40 px back limit and still alive, are hit.
        float reach = GamePlace.PixelToLength(55f + Wizard.Range);
        reach += GamePlace.PixelToLength(star1 ? 30 : 0);
        for (int a = 0; a < enemyList.Length; a++)
            if (enemyList[a].Position <= reach && enemyList[a].BackPosition > GamePlace.PixelToLength(40) && enemyList[a].actualHP > 0)
            {
                // Damage falls off as 1/Position, so closer enemies take more. For example, at
                // Position 0.5 with bigValue 10 and Strength 50 the hit is 2*10*50*0.02 = 20.
                enemyList[a].Atacked((int)AtackType.PLAIN, ((1 / enemyList[a].Position) * bigValue) * Wizard.Strength * 0.02f);
                enemyMissed = false;
            }
        // This achievement only counts when an axe swing hit nothing.
        if (enemyMissed && _Save.saveData.CurrentEvolution.currentWeapon == (int) Armoury.Weapon.AXE)
            _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_THE_BAD_GUY, 1);
    }
}

/// <summary>
/// The wizard's weapons, by their item index in the weapon table.
/// </summary>
public class Armoury
{
	public enum Weapon
	{
		SWORD,
		AXE
	}
}

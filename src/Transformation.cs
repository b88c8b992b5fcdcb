/*
 * Turns living, transformable persons into chickens, one at a time. Transform waits 0.3 s, then
 * picks the lowest-HP candidate from enemyList and hands it to TransformPerson, with 0.25 s
 * between picks. It stops when transformable picks are done or no candidate is left.
 * TransformPerson removes the target and starts a chicken at the same position, with HP and
 * strength scaled by rate.
 */
using UnityEngine;
using System.Collections;

public class Transformation : Effect
{
    public static IEnumerator Transform(int transformable, float rate)
    {
        int transformed = 0;
        yield return new WaitForSeconds(0.3f);
        bool end = false;
        while (transformable > transformed && !end)
        {
            Person selected = null;
            // Keeps the eligible person with the lowest actualHP.
            for (int a = 0; a < enemyList.Length; a++)
                if (selected == null || enemyList[a].actualHP < selected.actualHP)
                {
                    if (enemyList[a].State != (int)PersonState.TRANSFORMED && enemyList[a].ability.transformable)
                        selected = enemyList[a];
                }
            if (selected != null)
            {
                if (selected.Enemy)
                    _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_CIRCE, 1);
                TransformPerson(selected, rate);
            }
            else
                end = true;
            transformed++;
            yield return new WaitForSeconds(0.25f);
        }
    }
    public static void TransformPerson(Person selected, float rate)
    {
        // The side is read before FastDie, so the chicken fights for the same side.
        bool wasEnemy = selected.Enemy;
        selected.FastDie();
        PersonAbility personAbility = PersonAbility.GetPersonAbility(Person.CHICKEN);
        // Example: actualHP 80 with rate 0.5 gives a chicken with 40 max and current HP.
        personAbility.maxHP = selected.actualHP * rate;
        personAbility.instanceHP = selected.actualHP * rate;
        personAbility.strength = selected.ability.strength * rate;
        personAbility.gold = selected.ability.gold;
        Person.StartNewPerson(Person.CHICKEN, wasEnemy, GamePlace.LengthToPixel(selected.Position), personAbility);
        AudioSource auds = GameObject.Find("SpellChickenSound").GetComponent<AudioSource>();
        // Only starts the sound if it is not already playing, so quick transforms don't restart
        // it.
        if (!auds.isPlaying)
            auds.Play();
    }
}

/*
 * Freezes persons or the wizard in Ice. NewFreese clones the template, computes the freeze
 * duration and places the clone at the marker. FreeseEnemies ices every living, freezable enemy
 * within 0.45 of that spot. FreesePerson skips anyone who already has Ice. FreeseWizard also
 * checks the shield and a 10 s cooldown. star1 and star2 are static and set only by NewFreese, so
 * the static helpers use the most recent cast's upgrade level.
 */
using UnityEngine;

public class Freeze : Effect
{
    Animator anim;
    float spellPos;
    float time;
    static bool star1;
    static bool star2;
    static System.DateTime lastFreezStart = System.DateTime.MinValue;

    public void NewFreese(float val)
    {
        star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.FREEZE]>=1;
        star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.FREEZE] == 2;
        GameObject newfreeze = GamePlace.NewPrefabInstance(this.gameObject);
        newfreeze.transform.parent = effects.transform;
        newfreeze.transform.position = transform.position;
        newfreeze.transform.localScale = this.gameObject.transform.localScale;
        // Example: val 8 and Magic 2 give 8 * 2 * 10 / 110, about 1.45, or about 2.18 with star2.
        newfreeze.GetComponent<Freeze>().time = (star2?1.5f:1f)*val * Mathf.Sqrt(0.5f* val) * Mathf.Sqrt(50f * Wizard.Magic) / 110;
        if (_Save.saveData.CurrentStages.currentStage == 7 && GamePlace.Mode == GameMode.TUTORIAL)
        {
            // In tutorial stage 7 the freeze effectively never ends.
            newfreeze.GetComponent<Freeze>().time = 100000f;
        }
        newfreeze.GetComponent<Freeze>().startSpell();
    }

    void startSpell()
    {
        anim = GetComponent<Animator>();
        // The position is fixed at cast time, and FreeseEnemies measures from it.
        spellPos = GamePlace.MarkerPosition;
        transform.localPosition = new Vector3(spellPos, 0, 0);
        anim.SetTrigger("start");
    }

    public void FreeseEnemies()
    {

        //no sound, bt using sounds of spells
        for (int i = 0; i < enemyList.Length; i++)
        {
            float distance = enemyList[i].Distance(spellPos);
            if (distance < 0.45 && enemyList[i].State != Person.DEATH && enemyList[i].ability.freezable)
            {
                FreesePerson(enemyList[i],time);
                // The achievement counts each enemy in range, even if FreesePerson skips one that
                // already has Ice.
                _Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_MR_FREEZE, 1);
            }
        }
    }

    public static void FreesePerson(Person p,float time)
    {
        if (p.ability.freezable && p.GetComponentInChildren<Ice>() == null)
        {
            GameObject ice = GamePlace.NewPrefabInstance(GameObject.Find("Ice"));
            ice.transform.parent = p.transform;
            ice.transform.localScale = new Vector3(1, 1, 1);
            ice.transform.localPosition = new Vector3(0,0,-0.0001f);
            ice.GetComponent<Ice>().StartIce(p, time, star1);
            Stage.Tutorial(TutorialEvent.ENEMY_FREEZED, null);
        }
    }

    internal static void FreeseWizard(float time)
    {
        if (!Wizard.isShieldOn())
        {
            if ((System.DateTime.Now - lastFreezStart).TotalSeconds > 10)
            {
                // The cooldown restarts here even if the wizard already has Ice and nothing new is
                // added.
                lastFreezStart = System.DateTime.Now;
                if (GameObject.Find("Wizard").transform.GetComponentInChildren<Ice>() == null)
                {
                    GameObject ice = GamePlace.NewPrefabInstance(GameObject.Find("Ice"));
                    ice.transform.parent = GameObject.Find("Wizard").transform;
                    ice.transform.localScale = new Vector3(1, 1, 1);
                    ice.transform.localPosition = new Vector3(0.15f, 0, -0.2f);
                    // A null person marks ice on the wizard.
                    ice.GetComponent<Ice>().StartIce(null, time,star1);
                }
            }
        }
    }
}

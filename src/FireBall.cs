/*
 * Launches a fireball that flies along the ground and explodes on the first living victim it
 * overlaps. NewFireBall clones the scene object named FireBall, and SetFireBall fixes size,
 * explosion radius and upgrade flags. Fresh waits for delay, plays a small explosion at the start,
 * then moves 1/0.8 units per second, mirrored for enemy casts. On contact it spawns a scaled
 * explosion, damages every victim within expSize with falloff, and destroys itself. It is also
 * destroyed when it leaves -0.35 to 3.5.
 */
using UnityEngine;

public class FireBall : Effect {

    Animator anim;
    int size;
    float expSize;
    float value;

    bool afterStartExp;
    bool afterSound;

    float startPos;
    bool enemy;
    float delay;
    bool star1;
    bool star2;

    public static void NewFireBall(float val, float value, float startPos, bool enemy,float delay)
    {
        GameObject.Find("FireBall").GetComponent<FireBall>().StartNewFireBall(val, value, startPos, enemy,delay);
    }

    void StartNewFireBall(float val, float value, float startPos, bool enemy,float delay)
    {
        GameObject fireBallExp = GamePlace.NewPrefabInstance(this.gameObject);
        fireBallExp.transform.parent = effects.transform;
        Vector3 scale = this.gameObject.transform.localScale;
        // A negative x scale mirrors the sprite for enemy casts.
        fireBallExp.transform.localScale = new Vector3(scale.x*(enemy?-1:1),scale.y,scale.z);
        fireBallExp.GetComponent<FireBall>().SetFireBall(val, value, startPos, enemy,delay);
    }

    void SetFireBall(float val, float bigValue, float startPos, bool enemy,float delay)
    {
        star1 = _Save.saveData.CurrentEvolution.upgrades[Evolution.FIRE_BALL] >= 1;
        star2 = _Save.saveData.CurrentEvolution.upgrades[Evolution.FIRE_BALL] == 2;
        anim = gameObject.GetComponent<Animator>();
        size = Mathf.Max(1, Mathf.Min(5, (int)val / 4));
        // For example, val 16 gives (4 + 4) / 15, about 0.533, or about 0.693 with star1.
        expSize = (Mathf.Sqrt(val) + 4) / 15 * (star1?1.3f:1f);
        afterStartExp = false;
        afterSound = false;
        value = bigValue;
        this.delay = delay;

        this.startPos = startPos;
        this.enemy = enemy;
        alive = true;
    }

    protected override void Fresh()
    {
        if (!afterSound)
        {
            afterSound = true;
        }
        if (!afterStartExp)
        {
            if (age.TotalSeconds > delay)
            {
                Explosion(startPos);
                afterStartExp = true;
                anim.SetInteger("size", size);
                gameObject.GetComponent<SpriteRenderer>().enabled = true;

            }
        }
        if (afterStartExp)
        {
            // For example, 0.4 s after the delay the ball is 0.5 from startPos.
            float position = startPos + (float)((age.TotalSeconds-delay) / 0.8f) * (this.enemy ? -1 : 1);
            transform.localPosition = new Vector3(position, 0.05f, -0.01f);
            //ctu nepratelV] a koukam kdo je uz opravdu vedle

            bool atackvictim = false;

            //mozna by to slo lepie, ked by som nasiel v OK uz backy krok v jednom smere
            Person[] victims = this.enemy ? friendList : enemyList;
            for (int i = 0; i < victims.Length; i++)
            {
                // Contact means the ball's x lies between the victim's Position and BackPosition.
                // The height limits loosen as size grows.
                if (transform.localPosition.x > victims[i].Position)
                {
                    if (victims[i].BackPosition > transform.localPosition.x && victims[i].State != Person.DEATH && victims[i].ability.noseHeight > 16 - size && victims[i].ability.floating < 20 + size * 2)
                    {
                        gameObject.GetComponent<Renderer>().enabled = false;
                        atackvictim = true;
                        break;
                    }
                }
            }
            if (atackvictim)
            {
                GameObject fireBigExp = GamePlace.NewPrefabInstance(GameObject.Find("FireBigExp"));
                fireBigExp.transform.parent = effects.transform;
                fireBigExp.transform.localScale = new Vector3(expSize * 1.5f, expSize * 1.5f, expSize * 1.5f);
                fireBigExp.transform.localPosition = new Vector3(transform.localPosition.x, 0.18f, -0.02f);
                fireBigExp.GetComponent<Animator>().SetTrigger("start");
                fireBigExp.GetComponent<CorpEffect>().enabled = true;

                Stage.Tutorial(TutorialEvent.FIREBALL_EXP, null);

                for (int i = 0; i < victims.Length; i++)
                {
                    float distance = victims[i].Distance(transform.localPosition.x);
                    if (expSize >= distance)
                    {
                        // Victims whose pixel position lies beyond VikingGuardian.FirstPosition -
                        // 2 take only 30%.
                        bool behindTower = GamePlace.LengthToPixel(victims[i].Position) > (VikingGuardian.FirstPosition - 2);
                        // Falloff is linear: full damage at distance 0 and none at expSize.
                        float distanceFactor = (expSize - distance) / expSize;
                        float towerFactor = (behindTower ? 0.3f : 1);
                        float secondWave = star2 ? 1.3f : 1;
                        // For example, value 100, Magic 50 and distanceFactor 0.5, without tower
                        // or star2, give 0.02 * 100 * 50 * 0.5 = 50.
                        victims[i].Atacked(Person.FIRE, 0.02f * value * Wizard.Magic * distanceFactor * towerFactor * secondWave);
                    }
                }
                Determinate();
            }
            if (position > 3.5 || position < -0.35f)
            {
                Determinate();
            }



        }
    }

    /// <summary>
    /// The start explosion always uses a fixed scale of 0.6.
    /// </summary>
    public static void Explosion(float position)
    {
        GameObject fireBigExp = GamePlace.NewPrefabInstance(GameObject.Find("FireBigExp"));
        fireBigExp.transform.parent = effects.transform;
        fireBigExp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        fireBigExp.transform.localPosition = new Vector3(position, 0.18f, -0.02f);
        fireBigExp.GetComponent<Animator>().SetTrigger("start");
        fireBigExp.GetComponent<CorpEffect>().enabled = true;

    }

}

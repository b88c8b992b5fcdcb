/*
 * Tracks up to three reward stars, each held in one slot of the shared static arrays. A star
 * starts either on a Person or at a fixed point and hovers there while held; once released, it
 * flies to its place in a row and counts as won. StartNewStar fills the first free slot below
 * MaxStar, and GetAStar zeroes the stored position of the first started slot. Update drives this
 * on every unpaused frame, plays the gain effect once for each star that arrives, and ends the
 * game when the mode's star count is reached. KillEnemies then zeroes the HP of living enemies one
 * at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PixelStars : MonoBehaviour
{
    const float firtsStarX = 1.625f;
    const float normalStarY = 0.57f;
    const float challengeStarY = 0.57f;
    const float starDistance = 0.12f;

    /// <summary>
    /// Indexed by star slot 0 to 2. They are static so the static methods can reach them, and Start
    /// must run before any of those methods.
    /// </summary>
    static GameObject[] star;
    static Person[] starPerson;
    static bool[] starPersonStarted;
    static Vector3[] positions;

    DateTime lastUpdate;

    float starY
    {
        get
        {
            return GamePlace.Mode == GameMode.CHALLENGE? challengeStarY : normalStarY;
        }
    }

    /// <summary>
    /// Largest number of won stars seen in this game. It only grows until Restart and sets how far
    /// the row of stars is shifted.
    /// </summary>
    static int starNum;
    static bool endOfGame;

    /// <summary>
    /// Number of stars whose gain effect has already played. Update compares it with placedStars to
    /// play each effect once.
    /// </summary>
    static int stars;
    public static int Stars;

    /// <summary>
    /// When the mode is NORMAL, CHALLENGE or TUTORIAL, this is the number of slots that
    /// StartNewStar may fill. For any other mode it is 0, so no star can start.
    /// </summary>
    static int MaxStar
    {
        get
        {
            switch (GamePlace.Mode)
            {
            case GameMode.NORMAL:
                return 3;

            case GameMode.CHALLENGE:
            case GameMode.TUTORIAL:
                return 1;

            default:
                return 0;
            }
        }
    }

    void Start ()
    {
        star = new GameObject[3];
        starPerson = new Person[3];
        starPersonStarted = new bool[3];
        positions = new Vector3[3];

        for (var i = 0; i < 3; i++)
        {
            star[i] = GameObject.Find("StarFull" + (i + 1));
        }

        lastUpdate = DateTime.Now;
        starNum = 0;
        stars = 0;
        Stars = 0;

        for (var i = 0; i < 3; i++)
        {
            star[i].GetComponent<Renderer>().enabled = false;
            starPersonStarted[i] = false;
            starPerson[i] = null;
            positions[i] = new Vector3(0, 0);
        }
    }

    /// <summary>
    /// Resets the counters and hides every star, but leaves lastUpdate as it is.
    /// </summary>
    public static void Restart ()
    {
        starNum = 0;
        stars = 0;
        Stars = 0;
        endOfGame = false;

        for (var i = 0; i < 3; i++)
        {
            star[i].GetComponent<Renderer>().enabled = false;
            starPerson[i] = null;
            starPersonStarted[i] = false;
            positions[i] = new Vector3(0, 0);
        }
    }

    /// <summary>
    /// Takes the first slot below MaxStar that is not started. If all of those slots are in use,
    /// the call does nothing.
    /// </summary>
    public static void StartNewStar(Person p)
    {
        for (var i = 0; i < MaxStar; i++)
        {
            if (!starPersonStarted[i])
            {
                starPersonStarted[i] = true;
                starPerson[i] = p;
                break;
            }
        }
    }

    /// <summary>
    /// A zero position is Update's sign of a released star, so a star started at (0,0) flies to the
    /// row at once.
    /// </summary>
    public static void StartNewStar(Vector3 position)
    {
        for (var i = 0; i < MaxStar; i++)
        {
            if (!starPersonStarted[i])
            {
                starPersonStarted[i] = true;
                positions[i] = position;
                break;
            }
        }
    }

    public static void GetAStar ()
    {
        for (var i = 0; i < MaxStar; i++)
        {
            if (starPersonStarted[i])
            {
                positions[i] = new Vector2(0, 0);
                break;
            }
        }
    }

    void Update ()
    {
        if (!GamePlace.Pause)
        {
            int wonStars = 0;
            int placedStars = 0;

            for (var i = 0; i < 3; i++)
            {
                if (starPersonStarted[i])
                {
                    if (starPerson[i] == null || starPerson[i].looseStar)
                    {
                        // A zero position here means the star is either a person's star whose
                        // person is gone or has let go of it, or a fixed-point star freed by
                        // GetAStar.
                        if (positions[i].x == 0 && positions[i].x == 0)
                        {
                            ++wonStars;
                            // Centres the row on starNum. With starNum 1, slot 0 gets 1.625 +
                            // 2*0.12/2 = 1.745. With starNum 3, the slots sit at 1.625, 1.745 and
                            // 1.865.
                            float xPosition = firtsStarX + (3 - starNum) * starDistance / 2f + i * starDistance;

                            if (star[i].transform.localPosition.x != xPosition || star[i].transform.localPosition.y != starY)
                            {
                                // When the wizard has no HP left, the star is not moved and counts
                                // as placed where it is.
                                if (Wizard.ActualHP > 0)
                                {
                                    starNum = Mathf.Max(starNum, wonStars);

                                    float dife_x = star[i].transform.localPosition.x - xPosition;
                                    float dife_y = star[i].transform.localPosition.y - starY;
                                    float distance = Mathf.Sqrt(dife_x * dife_x + dife_y * dife_y);
                                    // The step size is elapsed time * 1.5 * max(sqrt(2*distance),
                                    // 0.1), so it slows near the target but never drops below the
                                    // 0.1 factor. For example, distance 0.5 over a 0.02 s frame
                                    // gives a step of 0.03.
                                    float speed = (float)(DateTime.Now - lastUpdate).TotalSeconds * 1.5f * Mathf.Max(Mathf.Sqrt(2 * distance), 0.1f);


                                    // This is the fraction of the offset left after the step, or 0
                                    // to snap when the step would overshoot. Distance 0.5 with a
                                    // step of 0.03 gives 0.94.
                                    float remaining = speed < Mathf.Abs(distance) ? (Mathf.Abs(distance) - speed) / Mathf.Abs(distance) : 0;

                                    star[i].transform.localPosition = new Vector3(xPosition + dife_x * remaining, starY + dife_y * remaining, -5f);                                    
                                
                                    // Skips the placed count, so the gain effect waits until the
                                    // star arrives.
                                    continue;
                                }
                            }

                            ++placedStars;
                            // placedStars counts arrived stars in slot order. A star only plays
                            // its effect, sound and enemy sweep when that count passes the number
                            // already rewarded.
                            if (placedStars > stars)
                            {
                                star[i].GetComponent<Animation>().Play("NewStar");
                                Sounds.PlaySound(Sounds.STARGETS);
                                StartCoroutine(KillEnemies());
                                stars++;
                            }

                            // endOfGame makes EndGame run at most once until Restart. In TUTORIAL
                            // the flag is still set, but the game does not end.
                            if (wonStars == MaxStar && !endOfGame && Wizard.ActualHP > 0)
                            {
                                endOfGame = true;
                                if (GamePlace.Mode != GameMode.TUTORIAL)
                                {
                                    GamePlace.EndGame();
                                    StartCoroutine(KillEnemies());
                                }
                            }

                            continue;
                        }
                    }

                    // A held star floats by its person's x plus 0.7 of the life bar scale, at the
                    // life bar's height. For the wizard that height is fixed.
                    Vector3 positionPerson;
                    if (starPerson[i] != null)
                    {
                        Vector3 starPosition = starPerson[i].GetComponentInChildren<LifeBar>().transform.localPosition;
                        if (starPerson[i].Type == Person.WIZARD)
                            starPosition = new Vector3(0.15f, 0.48f, 0);

                        positionPerson = starPerson[i].transform.localPosition;
                        Vector3 personScale = starPerson[i].GetComponentInChildren<LifeBar>().transform.localScale;
                        positionPerson = new Vector3(positionPerson.x + personScale.x * 0.7f, starPosition.y, positionPerson.z - 3);
                    }
                    else
                        positionPerson = positions[i];

                    // Bobs with an amplitude of 0.02, driven by game time.
                    Vector3 sinusoidal = new Vector3(0, 0.02f * Mathf.Sin((float)GamePlace.GetTime().TotalSeconds * 2), 0);
                    star[i].transform.localPosition = positionPerson + sinusoidal;
                    star[i].GetComponent<Renderer>().enabled = true;

               }
            }

            Stars = wonStars;
            if (placedStars == MaxStar)
            {
                KillEnemies();
            }
        }

        // Runs even while paused, so the first frame after a pause does not turn the whole pause
        // into one long flight step.
        lastUpdate = DateTime.Now;
    }

    /// <summary>
    /// Every 0.2 s it collects enemies with HP above 0 and zeroes one chosen at random. It ends on
    /// the first pass that finds none.
    /// </summary>
    IEnumerator KillEnemies()
    {
        int enemyNum = 1;

        while(enemyNum > 0)
        {
            yield return new WaitForSeconds(0.2f);
            enemyNum = 0;
            List<Person> livingPersons = new List<Person>();

            foreach (Person person in GamePlace.enemies.GetComponentsInChildren<Person>())
            {
                if (person.actualHP > 0)
                {
                    livingPersons.Add(person);
                    ++enemyNum;
                }
            }

            if (enemyNum > 0)
            {
                int pos = UnityEngine.Random.Range(0, enemyNum - 1);
                livingPersons[pos].actualHP = 0;
            }
        }
    }
}

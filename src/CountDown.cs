/*
 * Runs the 3-2-1-go countdown before play. StartCountDown disables the Gameplace collider and sets
 * count to 4. Update then steps it down, each step swapping the sprite and replaying an animation
 * and sound. The last step fades in the music and calls GamePlace.StartGame.
 */
using System;
using UnityEngine;

public class CountDown : MonoBehaviour
{
    /// <summary>
    /// This is -1 before any countdown and 0 after one finishes; Update does nothing unless it is
    /// positive.
    /// </summary>
    int count = -1;

    /// <summary>
    /// True from StartCountDown until the go step.
    /// </summary>
    public static bool countigDown = false;
    DateTime begin;

    SpriteRenderer spriteRenderer;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void StartCountDown()
    {
        countigDown = true;
        begin = DateTime.Now;

        GameObject.Find("CountDownReverseSound").GetComponent<AudioSource>().Play();
        count = 4;
        GameObject.Find("Gameplace").GetComponent<Collider2D>().enabled = false;
    }

    void Update()
    {
        if (count > 0)
        {
            // Milliseconds is the 0-999 millisecond part of the elapsed TimeSpan, not its total.
            int d = (DateTime.Now - begin).Milliseconds;
            if (d > 400)
            {
                // Counts 4 to 2 advance after more than 400 ms. The go step waits for more than
                // 800 ms, so 1 stays on screen longer before go appears.
                if (d > 800 || count > 1)
                {
                    // draw this count.
                    begin = DateTime.Now;

                    switch (count)
                    {
                        case 4:
                            spriteRenderer.sprite = Resources.LoadAsync("3", typeof(Sprite)).asset as Sprite;
                            GetComponent<Animation>().Play("countdown");
                            // Pitch rises from 0.75 to 1.1 to 1.5 across the three number steps.
                            GameObject.Find("CountDownSound").GetComponent<AudioSource>().pitch = 0.75f;
                            GameObject.Find("CountDownSound").GetComponent<AudioSource>().Play();
                            break;
                        case 3:
                            spriteRenderer.sprite = Resources.LoadAsync("2", typeof(Sprite)).asset as Sprite;
                            GetComponent<Animation>().Play("countdown");
                            GameObject.Find("CountDownSound").GetComponent<AudioSource>().pitch = 1.1f;
                            GameObject.Find("CountDownSound").GetComponent<AudioSource>().Play();
                            break;
                        case 2:
                            spriteRenderer.sprite = Resources.LoadAsync("1", typeof(Sprite)).asset as Sprite;
                            GetComponent<Animation>().Play("countdown");
                            GameObject.Find("CountDownSound").GetComponent<AudioSource>().pitch = 1.5f;
                            GameObject.Find("CountDownSound").GetComponent<AudioSource>().Play();
                            break;
                        case 1:
                            spriteRenderer.sprite = Resources.LoadAsync("go", typeof(Sprite)).asset as Sprite;
                            GetComponent<Animation>().Play("go");
                            countigDown = false;
                            GameObject.Find("GongSound").GetComponent<AudioSource>().Play();

                            Audio.FadeIn(GamePlace.music1, 0.2f, false);
                            GamePlace.StartGame();
                            break;
                    }

                    // Reaches 0 after the go step, which stops further steps until StartCountDown
                    // is called again.
                    count--;
                }
            }
        }
    }
}

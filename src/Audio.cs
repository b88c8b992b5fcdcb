/*
 * Fades an AudioSource in or out over a given time. It runs a coroutine on the MonoBehaviour of
 * the scene object named Dummy, which must exist when a fade starts. Fading in ramps from 0 up to
 * the saved music volume; fading out ramps from the source's current volume down to 0 and then
 * pauses it.
 */
using System;
using System.Collections;
using UnityEngine;

class Audio
{
    public static void FadeOut(AudioSource audio, float seconds, bool end)
    {
        GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(FadeCoroutine(audio, seconds, false, end));
    }

    public static void FadeIn(AudioSource audio, float seconds, bool continueing)
    {
        // A fresh fade-in restarts the clip from the beginning, while a continued one resumes
        // where a fade-out paused it.
        if (!continueing) { audio.time = 0; }
        GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(FadeCoroutine(audio, seconds, true, !continueing));
    }

    static IEnumerator FadeCoroutine(AudioSource audio, float allSeconds, bool up, bool end)
    {
        if (up && end) { audio.time = 0; }
        float maxVolume = (up)?_Save.saveData.Music: audio.volume;
        float vol;
        vol = (up) ? 0f : maxVolume;

        DateTime startTime = DateTime.Now;

        yield return new WaitForSeconds(0.05f);

        if (up)
        {
            audio.volume = vol;
            audio.Play();
        }

        while ((up && vol < maxVolume) || (!up && vol > 0))
        {
            DateTime nowTime = DateTime.Now;
            var seconds = (nowTime - startTime).TotalSeconds;
            // startTime is taken before the 0.05 s wait, so the ramp starts slightly in. With
            // allSeconds 0.2, 0.1 s elapsed gives rate 0.5 and half volume.
            float rate = (float)seconds / allSeconds;
            vol = (up) ? maxVolume * rate : maxVolume * (1f - rate);

            if (vol <= 0)
            {
                vol = 0f;
            }
            if (vol >= maxVolume)
            {
                vol = maxVolume;
            }

            audio.volume = vol;
            yield return new WaitForEndOfFrame();
        }
        
        if (!up && end) { audio.time = 0; }
        if (!up && vol == 0)
        {
            audio.Pause();
        }
    }
}

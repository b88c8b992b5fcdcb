/*
 * Drives one looping AudioSource from the active water effects. Each frame it finds the Water and
 * WaterCannon children of GamePlace.effects. While any exist and the game is not paused, volume is
 * the sound setting times the highest wave or longest jet; otherwise the sound pauses.
 */
using UnityEngine;

public class WaterSound : MonoBehaviour
{
    private AudioSource auds;

	void Start()
	{
        auds = GetComponent<AudioSource>();
	}
	void Update()
	{
        if (GamePlace.effects != null)
		{
            Water[] ws = GamePlace.effects.transform.GetComponentsInChildren<Water>();
            WaterCannon[] wc = GamePlace.effects.transform.GetComponentsInChildren<WaterCannon>();
            if ((ws.Length > 0 || wc.Length >0) && !GamePlace.Pause)
			{
				float maxy = -0.2f;
				foreach (Water w in ws)
				{
                    float actH = w.actualHeight;
					// A wave fades in over its first second.
					actH -= Mathf.Max(0,1 - (float) w.age.TotalSeconds);
					maxy = actH > maxy ? actH : maxy;
				}
                // Maps a height of -0.2..0.15 onto 0..1; a height of 0.15 gives 1.
                maxy += 0.2f;
                maxy /= 0.35f;
				maxy = maxy > 1 ? 1 : maxy;
                foreach (WaterCannon w in wc)
                {
                    // Half the jet length; a jet raises the volume only if it is louder than the
                    // waves.
                    float act = w.actualLength * 0.5f;
                    maxy = act > maxy ? act : maxy;
                }

				auds.volume = _Save.saveData.Sounds * maxy;
				if (!auds.isPlaying)
					auds.Play();
			}
			else
			{
				if (auds.isPlaying)
					auds.Pause();
			}
		}
	}
}

/*
 * Plays the wind loop at the loudest Wind volume, capped at 1, times the sound setting. It pauses
 * when no wind exists or the game is paused. Unlike WaterSound, it does not check
 * GamePlace.effects for null.
 */
using UnityEngine;

public class WindSound : MonoBehaviour 
{
    private AudioSource auds;

	void Start()
	{
        auds = GetComponent<AudioSource>();
	}
	void Update()
	{
        Wind[] winds = GamePlace.effects.transform.GetComponentsInChildren<Wind>();
		if (winds.Length > 0 && !GamePlace.Pause)
		{
			float maxVolume = 0;
            foreach (Wind w in winds)
			{
				float act = w.volume;
				maxVolume = act > maxVolume ? act : maxVolume;
			}
			maxVolume = maxVolume > 1 ? 1 : maxVolume;

            auds.volume = _Save.saveData.Sounds * maxVolume;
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

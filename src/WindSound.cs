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
        // The volume follows the loudest active wind, capped at 1.
        Wind[] ws = GamePlace.effects.transform.GetComponentsInChildren<Wind>();
		if (ws.Length > 0 && !GamePlace.Pause)
		{
			float maxy = 0;
            foreach (Wind w in ws)
			{
				float act = w.volume;
				maxy = act > maxy ? act : maxy;
			}
			maxy = maxy > 1 ? 1 : maxy;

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

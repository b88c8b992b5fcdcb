/*
 * One behaviour serves two roles, chosen by the prefab flag. The prefab instance spawns flakes, at
 * a rate that grows with elapsed game time, and drives a shared wind value. Every other instance
 * is a falling flake that drifts sideways with that wind. Wind, frequency and WindTemp are static,
 * so all flakes read the values the spawner last wrote.
 */
using System;
using UnityEngine;

public class SnowFlake : Effect {
	public bool prefab;
	static float Wind = 1;
	static float frequency =1;

	float speedX;
	float speedY;
	int t = 0;
	static float WindTemp = 0;
	float sum = 0;
	protected override void Fresh() 
    {
		if (prefab) {//Generate other snowFlakes
			float time = (float)GamePlace.GetTime().TotalSeconds;
			time = Mathf.Min (300, time);
			// The rate grows linearly up to 300 seconds, then a sine swing scales it by 0 to 1.
			// For example, at 100 seconds the base is 21 flakes per second before the swing is
			// applied.
			frequency = 1 + (time/5);
			frequency *= 0.5f + Mathf.Sin ((float)GamePlace.GetTime().TotalSeconds) * 0.5f;
			t += (int)lastFreshTimeSpan.TotalMilliseconds;
			// t accumulates milliseconds and the remainder carries over. For example, at a
			// frequency of 10 the interval is 100 ms: 250 accumulated ms give 2 flakes and leave
			// 50 ms.
			int times = t / (int)(1000 / frequency);
			t -= times * (int)(1000 / frequency);
			if (time < 2) {
				times = 0;
				WindTemp = 0;
			}
			for (int i = 0 ; i < times ; i++) {
				Reproduce();
			}
			float windVolume = 0;
			foreach (Wind wind in GamePlace.effects.GetComponentsInChildren<Wind>()) {
				windVolume += wind.volume;
			}
			windVolume *= 0.001f;
			if (Wind > windVolume * 10000 && windVolume > 0) {
				windVolume = 0.000001f;
			}
			float change = UnityEngine.Random.Range (-1f, 5f);
			WindTemp +=  change * time * (float)lastFreshTimeSpan.TotalMilliseconds * 0.0001f;
			// WindTemp is kept between -time/500 and 0. For example, at 100 seconds it is clamped
			// to the range -0.2 to 0.
			WindTemp = Mathf.Max(-time/500, Mathf.Min(WindTemp, 0));
			sum += change;
			if (windVolume == 0) {
				float decay = 1;
				// Each whole 10 ms of frame time multiplies the wind by 0.99. A 50 ms frame decays
				// it by about 0.951.
				for(int i =0 ; i< (int)lastFreshTimeSpan.TotalMilliseconds/10; i++)
					decay *= 0.99f;
				Wind *= decay;
				Wind += WindTemp; 
			} else {
				Wind += windVolume * time * 30;
			}
			
		} else {
			Move ();
		}
	}
	void Move()
    {
		// The horizontal speed is scaled by 1 + 10 × Wind, so a negative wind can push a flake
		// leftward.
		transform.localPosition += new Vector3 ((float)lastFreshTimeSpan.TotalSeconds * speedX * (1f + Wind * 10), -(float)lastFreshTimeSpan.TotalSeconds * speedY , 0);
		if (transform.localPosition.y < 0) {
			Destroy (gameObject);
		}
		// The x position wraps around between 0 and 3.5, so flakes blown off one side come back in
		// on the other.
		if (transform.localPosition.x <0) {
			transform.localPosition = new Vector3 (3.5f,transform.localPosition.y,transform.localPosition.z);
		} else if (transform.localPosition.x > 3.5f) {
			transform.localPosition = new Vector3 (0,transform.localPosition.y,transform.localPosition.z);
		}
	}
	void Reproduce()
    {
        // Spawning only happens while Stage8.SnowFlakes exists, because new flakes are parented to
        // it.
        if (Stage8.SnowFlakes != null)
        {
            GameObject flake = GamePlace.NewPrefabInstance(this.gameObject);
            SnowFlake s = flake.GetComponent<SnowFlake>();
            s.prefab = false;

            s.transform.parent = Stage8.SnowFlakes.transform;
            s.transform.localPosition = new Vector3(UnityEngine.Random.Range(0, 3.5f), 0.6f, UnityEngine.Random.Range(0, 4.5f));
            // The integer overload of Random.Range excludes its maximum, so the scale is either 1
            // or 2.
            int randScale = UnityEngine.Random.Range(1, 3);
            s.transform.localScale = new Vector3(randScale, randScale, 1);

            s.speedX = UnityEngine.Random.Range(0.01f, 0.025f);
            s.speedY = UnityEngine.Random.Range(0.15f, 0.25f);
            flake.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, UnityEngine.Random.Range(0.4f, 0.9f));
        }
	}
}

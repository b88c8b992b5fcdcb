/*
 * Boss health bar that splits HP into one segment per sprite pair and draws each segment's loss by
 * shrinking or growing its red sprite. It also keeps a separate stamina bar with its own red
 * sprite, and Visibility toggles every renderer together.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossLifeBar : LifeBar {

    public List<SpriteRenderer> lifebarGreens;
    public List<SpriteRenderer> lifebarReds;
    public SpriteRenderer staminaBarGreen;
    public SpriteRenderer staminaBarRed;
    public SpriteRenderer lifeBarBack;

    private float stamina = 1;

    public override void setLifebar(float max, float current)
    {
        float[] mults = new float[lifebarGreens.Count];
        for (int i = 0; i < mults.Length; i++)
        {
            // Segment i covers HP from max*(N-1-i)/N upward and is clamped to 0..1. Example: N 3,
            // max 300, current 150 gives fills 0, 0.5 and 1, so the red scales are 1, 0.5 and 0.
            mults[i] = ((current - (max * (mults.Length - 1 - i) / mults.Length)) / (max / mults.Length));
            mults[i] = Mathf.Max(0, Mathf.Min(1, mults[i]));
        }

        // lifebarReds must have at least as many entries as lifebarGreens.
        for (int i = 0; i < lifebarGreens.Count; i++)
        {
            float a = 1 - mults[i];
            lifebarReds[i].transform.localScale = new Vector3(a, 1, 1);
        }
    }

    public override bool Visibility
    {
        set
        {
            foreach (var lb in lifebarGreens) lb.enabled = value;
            foreach (var lb in lifebarReds) lb.enabled = value;
            staminaBarGreen.enabled = value;
            staminaBarRed.enabled = value;
            lifeBarBack.enabled = value;
        }
    }

    public float Stamina
    {
        get
        {
            return stamina;
        }

        // The red width is the missing stamina: 0.25 stamina gives a scale of 0.75.
        internal set
        {
            stamina = value;
            float a = 1 - stamina;
            staminaBarRed.transform.localScale = new Vector3(a, 1, 1);
        }
    }
}

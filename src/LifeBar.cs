/*
 * Two-sprite health bar that scales the lost-HP sprite to the fraction of HP lost and hides both
 * sprites once nothing is left; Visibility toggles the same pair.
 */
using UnityEngine;


public class LifeBar : MonoBehaviour {

	
	private Transform negTrasform;
	private SpriteRenderer negSprite;
	private SpriteRenderer posSprite;
	public virtual void setLifebar(float max, float current) {
        // Example: max 100 and current 25 give 0.75. When max is 0 the fraction is forced to 0
        // instead of an infinite or NaN value.
        float lostFraction = 1 - (current / max);
        if (max == 0)
            lostFraction = 0;

		// GetComponentsInChildren includes this object's own transform at index 0, so index 1 is
		// the first child. The sprites are looked up again on every call.
		negTrasform = GetComponentsInChildren<Transform> () [1];
		negSprite = GetComponentsInChildren<SpriteRenderer>() [1];
		posSprite = GetComponentsInChildren<SpriteRenderer>() [0];

		negTrasform.localScale = new Vector3(lostFraction, 1, 1);
		// Both sprites hide only when all HP is lost.
		if (lostFraction < 1) {
			negSprite.enabled = true;
			posSprite.enabled = true;
		} else {
			negSprite.enabled = false;
			posSprite.enabled = false;
		}
	}

	/// <summary>
	/// Uses the sprites cached by setLifebar, so it needs at least one setLifebar call first.
	/// </summary>
	public virtual bool Visibility
	{
		set{
			negSprite.enabled = value;
			posSprite.enabled = value;
		}
	}
}

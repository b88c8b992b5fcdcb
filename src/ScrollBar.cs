/*
 * A horizontal slider. A mouse press reads the collider's screen edges and starts a drag. While
 * dragging, each frame maps the mouse x position to a value from 0 to 1, which is clamped to the
 * edges. SetValue scales Bar, moves BarButton and passes the value to action if one is set.
 */
using UnityEngine;
using System;

public class ScrollBar : BELNODORObject
{
    public GameObject Bar;
	public GameObject BarButton;
    public Action<float> action;
	bool dragging = false;
	float distance;
	float minPix, maxPix;
	float minLocal, maxLocal;
    
    void FindBounds()
    {
		Camera c = Camera.main;
		Bounds b = GetComponent<BoxCollider2D>().bounds;
		minPix = c.WorldToScreenPoint(new Vector3(b.min.x, b.max.y)).x;
		maxPix = c.WorldToScreenPoint(new Vector3(b.max.x, b.min.y)).x;
        minLocal = b.min.x;
        maxLocal = b.max.x;
    }

    void OnMouseDown()
    {
        FindBounds();
		dragging = true;
    }

    void OnMouseUp()
    {
		dragging = false;
    }

    public void SetValue(float value)
    {
        FindBounds();
        Bar.transform.localScale = new Vector3(value, 1, 1);
        // Blends world x between the collider's edges. A value of 0.25 places the button a quarter
        // of the way from the left edge.
        float p = value * maxLocal + (1 - value) * minLocal;
        BarButton.transform.position = new Vector3(p, BarButton.transform.position.y, BarButton.transform.position.z);
    }
    
	void Update()
	{
		if (dragging)
		{
            Vector3 v = Input.mousePosition;
            if (v.x < minPix) v.x = minPix;
            if (v.x > maxPix) v.x =  maxPix;
			// After clamping, the left edge gives 0 and the right edge gives 1.
			float value = (v.x - minPix) / (maxPix - minPix);
            SetValue(value);
            if (action != null)
                action(value);
		}
	}
}

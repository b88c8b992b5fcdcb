// Stand-in for Object2D, the outside base class of BELNODORObject, written for this project from the calls
// in src/: an object's place and size on the screen, in pixels, through Camera.main and Screen.
using UnityEngine;

public class Object2D : MonoBehaviour
{
	/// <summary>x, y: the object's pivot in screen pixels, y counted down from the top edge; width, height:
	/// its renderer's size in pixels.</summary>
	public Rect getScreenSpace()
	{
		Camera cam = Camera.main;
		Bounds b = GetComponent<Renderer>().bounds;
		Vector3 pivot = cam.WorldToScreenPoint(transform.position);
		Vector3 size = cam.WorldToScreenPoint(b.max) - cam.WorldToScreenPoint(b.min);
		return new Rect(pivot.x, Screen.height - pivot.y, size.x, size.y);
	}

	/// <summary>Moves the pivot to rect.x, rect.y and scales the object so its renderer is rect.width by
	/// rect.height pixels.</summary>
	public void setScreenSpace(Rect rect)
	{
		Rect now = getScreenSpace();
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(rect.x, Screen.height - rect.y, 0));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
		Vector3 s = transform.localScale;
		if (now.width != 0) s.x *= rect.width / now.width;
		if (now.height != 0) s.y *= rect.height / now.height;
		transform.localScale = s;
	}
}

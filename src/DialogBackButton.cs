/*
 * Back button of the big menu dialog: it grows by 1.1 while pressed, and on release shrinks back,
 * slides the dialog out and saves; an optional highlight sprite shows while the pointer hovers.
 */
using UnityEngine;

public class DialogBackButton : MonoBehaviour
{
	private MenuBigDialog dialog;
	public SpriteRenderer selected;

	private const float scale = 1.1f;

	// Use this for initialization
	void Start()
	{
		dialog = GameObject.Find("Dialog").GetComponent<MenuBigDialog>();
		if(selected != null) {
			selected.enabled = false;
		}
	}

	void OnMouseDown()
	{
		transform.localScale = new Vector3(transform.localScale.x * scale, transform.localScale.y * scale, 1);
	}

	void OnMouseUp()
	{
		// Dividing by the same factor undoes the enlargement from OnMouseDown.
		this.transform.localScale = new Vector3(this.transform.localScale.x / scale, this.transform.localScale.y / scale, 1);
		dialog.DialogSlideOut();
		_Save.Save();
	}

	void OnMouseEnter()
	{
		if(selected != null) {
			selected.enabled = true;
		}
	}

	void OnMouseExit()
	{
		if(selected != null) {
			selected.enabled = false;
		}
	}
}

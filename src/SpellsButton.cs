using UnityEngine;

public class SpellsButton : MonoBehaviour
{
	public SpriteRenderer selected;

	/// <summary>
	/// Static so that In and Out need no reference. If several instances exist, the last one to run
	/// Start owns these.
	/// </summary>
	static Animator anim;
	static CircleCollider2D coll;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
	    coll = GetComponent<CircleCollider2D>();
	}

    public static void In()
    {
        anim.SetBool("in", true);
        coll.enabled = true;
    }

    public static void Out()
    {
        anim.SetBool("in", false);
        coll.enabled = false;
    }
    
    /// <summary>
    /// The spells help page shows only while the button is held, and the game is paused meanwhile. The
    /// animators are switched off while the dialog is placed and shown by hand. OnMouseUp switches
    /// them back on.
    /// </summary>
    void OnMouseDown()
	    {
        GameObject dialog = GameObject.Find("Dialog");
        GameObject shadow = GameObject.Find("DialogShadow");
        dialog.GetComponent<Animator>().enabled = false;
        shadow.GetComponent<Animator>().enabled = false;
        Dialog.setPageEnabled(Dialog.SPELLS);
		shadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
		dialog.GetComponent<Renderer>().enabled = true;
		shadow.GetComponent<Renderer>().enabled = true;
		GamePlace.PauseOn(false);
		dialog.transform.localPosition = new Vector3 (0, 0 , -20);
		dialog.transform.localScale = new Vector3 (1.15f, 1.15f, 1);
		GameObject.Find("DialogShadow").GetComponent<Renderer>().enabled = true;
        Stage.Tutorial(TutorialEvent.HELP);
        anim.SetBool("click", true);
	}


    /// <summary>
    /// Release hides the dialog, restores the animators, unpauses, and tells the tutorial that help
    /// was closed.
    /// </summary>
    void OnMouseUp()
    {
        GameObject dialog = GameObject.Find("Dialog");
        GameObject shadow = GameObject.Find("DialogShadow");
        dialog.GetComponent<Animator>().enabled = true;
        shadow.GetComponent<Animator>().enabled = true;
        dialog.GetComponent<Renderer>().enabled = false;
        anim.SetBool("click", false);
		GamePlace.PauseOff();
        Stage.Tutorial(TutorialEvent.BACK_FROM_HELP);
    }

	/// <summary>
	/// The hover highlight is optional; nothing happens if none is assigned.
	/// </summary>
	void OnMouseEnter ()
	{
        if (selected != null)
		    selected.enabled = true;
	}

	void OnMouseExit ()
	{
		if (selected != null)
        	selected.enabled = false;
	}
}

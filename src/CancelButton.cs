/*
 * Undo button. Clicking it, unless locked, cancels through GemTable and reports an UNDO tutorial
 * event. The static In and Out show or hide it through its Animator and collider.
 */
using UnityEngine;

public class CancelButton : MonoBehaviour
{

    public UnityEngine.SpriteRenderer selected;
    /// <summary>
    /// These are static and filled in Start, so the static methods act on the last started instance
    /// and need Start to have run first.
    /// </summary>
    static Animator anim;
    static CircleCollider2D coll;

    static bool locked;

    public static void Lock()
    {
        locked = true;
    }

    public static void Unlock()
    {
        locked = false;
    }

    void Start()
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

    void OnMouseDown()
    {
        if (!locked)
        {
            anim.SetBool("click", true);
        }
    }

    void OnMouseUp()
    {
        if (!locked)
        {
            GemTable.Cancel();
            Stage.Tutorial(TutorialEvent.UNDO, null);
            anim.SetBool("click", false);
        }
    }

    void OnMouseEnter()
    {
        if (selected != null)
        {
            selected.enabled = true;
        }
    }

    void OnMouseExit()
    {
        if (selected != null)
        {
            selected.enabled = false;
        }
    }
}

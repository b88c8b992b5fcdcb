/*
 * Replaces the system cursor with a software-drawn texture. It switches to a clicked texture when
 * any mouse button is pressed and switches back when any button is released.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour
{
    public Texture2D cursorTexture;
    public Texture2D cursorClickedTexture;
    /// <summary>
    /// This is the point of the texture that acts as the click position; (0, 0) is its top-left
    /// corner.
    /// </summary>
    public Vector2 hotspot = new Vector2(0, 0);

    void Start()
    {
        SetCustomCursor();
    }

    private void SetCustomCursor()
    {
        Cursor.SetCursor(cursorTexture, hotspot, CursorMode.ForceSoftware);
    }

    private void SetCustomClickedCursor()
    {
        Cursor.SetCursor(cursorClickedTexture, hotspot, CursorMode.ForceSoftware);
    }
    void OnDisable()
    {
        // A null texture restores the system cursor when this component is disabled or destroyed.
        Cursor.SetCursor(null, hotspot, CursorMode.ForceSoftware);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SetCustomClickedCursor();
        }
        if (Input.GetMouseButtonDown(1))
        {
            SetCustomClickedCursor();
        }
        if (Input.GetMouseButtonDown(2))
        {
            SetCustomClickedCursor();
        }

        if (Input.GetMouseButtonUp(0))
        {
            SetCustomCursor();
        }
        if (Input.GetMouseButtonUp(1))
        {
            SetCustomCursor();
        }
        if (Input.GetMouseButtonUp(2))
        {
            SetCustomCursor();
        }
    }
}

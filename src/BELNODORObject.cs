/*
 * Base for the game's 2D objects; it letterboxes the playfield to a 0.625 height-to-width ratio
 * and keeps screen rects in playfield coordinates. The first Start of any instance measures the
 * screen and camera into static fields shared by every instance. getScreenSpace and setScreenSpace
 * then shift y by the letterbox offset in opposite directions. Static helpers toggle renderers and
 * colliders across hierarchies, map values linearly, load scenes and play sounds.
 */
using UnityEngine;
using System;

/// <summary>
/// Object2D サブクラス
/// </summary>
public class BELNODORObject : Object2D
{
	public const float sideRate = 0.625f;

	/// <summary>
	/// スクリーンの幅
	/// </summary>
	protected static float screenWidth;
	
	/// <summary>
	/// スクリーンの高さ
	/// </summary>
	protected static float screenHeight;

	/// <summary>
	/// 正投影での幅
	/// </summary>
	protected static float orthographicWidth;
	
	/// <summary>
	/// 正投影での高さ
	/// </summary>
	protected static float orthographicHeight;

	/// <summary>
	/// These are the letterbox bar height in world units and in pixels. Both stay 0 when the screen
	/// is not taller than sideRate.
	/// </summary>
	protected static float gameOffsetOrtographic;
	protected static float gameOffset;

    public static float ScreenHeight
    {
        get
        {
            float height = Screen.height;
            float width = Screen.width;
            // Caps the usable height at two thirds of the width, so at 1600x1200 it returns about
            // 1066.7.
            const float rate = 4.0f / 6.0f;
            if (height / width > rate) { height = Screen.width * rate; }
            return height;
        }
    }

    public static float OrtographicHeight
    {
        get
        {
            Camera cam = Camera.main;
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            float orthographicHeight = cam.orthographicSize;

            const float rate = 4f / 6f;
            if (screenHeight / screenWidth > rate)
            {
                screenHeight = Screen.width * rate;
                // Scales the camera's half-height by the same cap, so at 1600x1200 the size is
                // multiplied by about 0.889.
                orthographicHeight *= (screenHeight / (Screen.height));
            }
            return orthographicHeight;
        }
    }

    public static void LoadScene(string s)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(s);
    }

    /// <summary>
    /// オブジェクトの初期化
    /// </summary>
    protected void Start()
    {
        // This runs only once, because setted is static and this class never resets it, so later
        // resolution changes are not remeasured.
        if (!setted)
        {
            Camera cam = Camera.main;
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            orthographicHeight = cam.orthographicSize;
            orthographicWidth = orthographicHeight * cam.aspect;

            if (screenHeight / screenWidth > sideRate)
            {
                float rate = sideRate / (screenHeight / screenWidth);
                // At 1600x1200, rate is about 0.833, which gives 100-pixel bars, a visible height
                // of 1000 and a world offset of orthographicSize/12.
                gameOffset = Screen.height * (1 - rate) / 2;
                screenHeight = (Screen.height) - 2 * gameOffset;
                gameOffsetOrtographic = cam.orthographicSize * (1 - screenHeight / Screen.height) / 2;
                orthographicHeight = cam.orthographicSize;
                orthographicWidth = orthographicHeight * cam.aspect;
            }
            setted = true;
        }
    }

    public Rect getScreenSpace()
    {
        // With no letterbox the base rect is returned unchanged. Otherwise y loses gameOffset so
        // it is measured from the playfield's edge; setScreenSpace adds it back, so the two
        // round-trip.
        if (gameOffset == 0)
        {
            return base.getScreenSpace();
        }
        float x = base.getScreenSpace().x;
        float y = base.getScreenSpace().y - gameOffset;
        float width = base.getScreenSpace().width;
        float height = base.getScreenSpace().height;
        return new Rect(x, y, width, height);
    }
    public void setScreenSpace(Rect rect)
    {
        if (gameOffset == 0)
        {
            base.setScreenSpace(rect);
            return;
        }
        float x = rect.x;
        float y = rect.y + gameOffset;
        float width = rect.width;
        float height = rect.height;
        base.setScreenSpace(new Rect(x, y, width, height));
    }

    public void setScreenSpace(float x, float y, float width, float height)
    {
        setScreenSpace(new Rect(x, y, width, height));
    }

    public static void SetEnable(GameObject go, bool b)
    {
        // GetComponent gives null for a missing component, and the access then throws. Each catch
        // skips only that component, so any mix of these renderers and colliders works.
        try
        {
            go.GetComponent<SpriteRenderer>().enabled = b;
        }
        catch (Exception) { }
        

        try
        {
            go.GetComponent<MeshRenderer>().enabled = b;
        }
        catch (Exception) { }
        

        try
        {
            go.GetComponent<BoxCollider2D>().enabled = b;
        }
        catch (Exception) { }
        

        try
        {
            go.GetComponent<CircleCollider2D>().enabled = b;
        }
        catch (Exception) { }
        
    }

    public static void SetEnableWithChildren(GameObject go, bool b)
    {
        SetEnable(go, b);
        // Recurses through every descendant, not just the direct children.
        foreach (Transform child in go.transform)
        {
            SetEnableWithChildren(child.gameObject, b);
        }
    }

    public void SetEnableWithChildren(bool b)
    {
        SetEnable(gameObject, b);
        foreach (Transform child in gameObject.transform)
        {
            SetEnableWithChildren(child.gameObject, b);
        }
    }

    public static float LinearFuction(float input, float minIn, float maxIn, float minOut, float maxOut)
    {
        // Maps input from minIn..maxIn to minOut..maxOut without clamping: 5 in 0..10 mapped to
        // 0..100 gives 50, and 15 gives 150.
        return ((input - minIn) * (maxOut - minOut) / (maxIn - minIn) + minOut);
    }

    public void PlaySound(int n)
    {
        Sounds.PlaySound(n);
    }

    private static bool setted = false;

}

/*
 * Letterboxes the camera once at startup. When the screen is taller than the 0.625 height-to-width
 * ratio, the viewport is shrunk and centered vertically.
 */
using UnityEngine;

public class BELNODORCamera : MonoBehaviour
{
    protected static float screenWidth;
    protected static float screenHeight;

    void Awake()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        if (screenHeight / screenWidth > BELNODORObject.sideRate)
        {
            // At 1600x1200 the ratio is 0.75, so rate is about 0.833 and each bar takes about
            // 0.083 of the height.
            float rate = BELNODORObject.sideRate / (screenHeight / screenWidth);
            GetComponent<Camera>().rect = new Rect(0f, (1f - rate) / 2f, 1f, rate);
        }
    }
}

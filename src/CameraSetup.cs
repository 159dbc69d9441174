/*
 * Sizes the main orthographic camera in Awake so that a 1280x720 design area at 100 pixels per
 * unit always fits. If the window is at least as wide as that aspect, the camera shows the full
 * height. If it is narrower, the height grows and bars fall top and bottom. It stores the visible
 * size in design pixels, which other scripts read in units to place and cull objects. It also
 * stores the bar state that IsInGameView tests.
 */
using UnityEngine;


public class CameraSetup : MonoBehaviour {


    Vector2 screenSize;
    bool blackBars;

    public float TargetWidth = 1280;
    public float TargetHeight = 720;
    int PixelsToUnits = 100;
    // Use this for initialization
    void Awake () {

        float targetaspect = TargetWidth / TargetHeight;
        float windowaspect = (float)Screen.width / Screen.height;

        if (windowaspect >= targetaspect)
        {
            //blackbars left/right
            Camera.main.orthographicSize = TargetHeight / 2f / PixelsToUnits;
            blackBars = false;
        }
        else
        {
            //blackbars top/bottom
            float differenceInSize = targetaspect / windowaspect;
            Camera.main.orthographicSize = TargetHeight / 2f / PixelsToUnits * differenceInSize;
            blackBars = true;
        }

        // The height is twice the orthographic size times 100, and the width follows the window
        // aspect: 1280x720 for 16:9, and 1280x960 for the 4:3 case above.
        screenSize = new Vector2(windowaspect * (Camera.main.orthographicSize * PixelsToUnits * 2), Camera.main.orthographicSize * PixelsToUnits * 2);
  
	}

    // Use this for initialization
    void Start()
    {

    }

    public Vector2 GetScreenSize()
    {
        return screenSize;
    }

    public Vector2 GetScreenSizeInUnits()
    {
        return screenSize / PixelsToUnits;
    }

    public bool IsInGameView(Vector2 point)
    {
        if (!blackBars)
        {
            return true;
        }
        else
        {
            // The point is in screen pixels. For 1024x768 the band is 576 high with 96-pixel bars,
            // so 96 <= y < 672 passes.
            return point.y >= (Screen.height - TargetHeight / TargetWidth * Screen.width) / 2 && point.y < Screen.height - (Screen.height - TargetHeight / TargetWidth * Screen.width) / 2;
        }

    }
	
	// Update is called once per frame
	void Update () {
	
	}

}

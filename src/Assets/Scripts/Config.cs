/*
 * Holds global screen, layout, volume and save-path settings as static fields.
 * CalculateScreenParameters fits the 724x405 design canvas into the current screen and derives a
 * scale factor, centring offsets and layout heights from it.
 */
using UnityEngine;

public class Config : MonoBehaviour {
    public static int WINDOW_WIDTH = 724;
    public static int WINDOW_HEIGHT = 405;
    public static int INVENTORY_HEIGHT = 50;
    public static int SUBTITLE_HEIGHT = 320;

    public static float OFFSET_WIDTH;
    public static float OFFSET_HEIGHT;
    public static float RESOLUTION_RATIO = 2;
    public static int HELPER_SIZE = 30;
    public static int ROSS_HELP_WIDTH = 250;
    public static int ROSS_HELP_HEIGHT = 375;

    private static float _volume = 0.5f;
    private static bool _isFullScreen = true;
    public static string SavePath = "Assets/Scenes/save.mims";

    public static void CalculateScreenParameters() {
        _isFullScreen = Screen.fullScreen;
        //Change resolution_ratio depending on the window size
        int m = 1000;
        // Integer division truncates before the later division by m, keeping three decimals: a
        // 1920x1080 screen gives 2651 and 2666, so 2.651 and 2.666.
        float ratW = (Screen.width * m) / WINDOW_WIDTH;
        float ratH = (Screen.height * m) / WINDOW_HEIGHT;

        ratW = ratW / m;
        ratH = ratH / m;

        if (ratW == ratH) {
            RESOLUTION_RATIO = ratH;
            OFFSET_WIDTH = 0;
            OFFSET_HEIGHT = 0;
        }
        else if (ratW < ratH) {
            // Width is the tighter fit, so the canvas is scaled by ratW and centred vertically;
            // with the figures above, OFFSET_HEIGHT = floor((1080 - 1073.655) / 2) = 3.
            RESOLUTION_RATIO = ratW;
            OFFSET_WIDTH = 0;
            OFFSET_HEIGHT = Mathf.FloorToInt((Screen.height - WINDOW_HEIGHT * ratW) / 2);
        }
        else {
            RESOLUTION_RATIO = ratH;
            OFFSET_WIDTH = Mathf.FloorToInt((Screen.width - WINDOW_WIDTH * ratH) / 2);
            OFFSET_HEIGHT = 0;
        }
        // These overwrite the initial field values; 1920x1080 gives 135, 983 and 79.
        INVENTORY_HEIGHT = Mathf.FloorToInt(OFFSET_HEIGHT + 50 * RESOLUTION_RATIO);
        SUBTITLE_HEIGHT = Mathf.FloorToInt(OFFSET_HEIGHT + 370 * RESOLUTION_RATIO);
        HELPER_SIZE = Mathf.FloorToInt(30 * RESOLUTION_RATIO);
    }

    /// <summary>
    /// Only stores the value; Screen.fullScreen is not changed, and the next
    /// CalculateScreenParameters call overwrites it.
    /// </summary>
    public static void SetFullScreen(bool b) {
        print("is fullscreen : " + b);
        _isFullScreen = b;
    }

    public static void ToggleFullScreen() {
        _isFullScreen = !_isFullScreen;
    }

    public static bool IsFullScreen() {
        return _isFullScreen;
    }

    /// <summary>
    /// Steps by 0.1 while below 1; DecreaseVolume stops once the value is no longer above 0.2.
    /// </summary>
    public static void IncreaseVolume() {
        if (_volume < 1f) {
            _volume += 0.1f;
        }
    }
    public static void DecreaseVolume() {
        if (_volume > 0.2f) {
            _volume -= 0.1f;
        }
    }
    public static float GetVolume() {
        return _volume;
    }
}

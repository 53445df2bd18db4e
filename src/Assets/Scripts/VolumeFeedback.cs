/*
 * A volume level indicator for the options screen. It draws its texture only in the room named
 * OptionScreen, and only while the current volume lies within its limits.
 */
using UnityEngine;

public class VolumeFeedback : VisualElement {
    private float _upperLimit;
    private float _lowerLimit;
    private int _x,_y,_width,_height;
    private int _depth;
    public void Settings(int x, int y, int w, int h) {
        // Window coordinates are scaled by the resolution ratio and shifted by the offsets, then
        // floored to whole pixels.
        _x = Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * x);
        _y = Mathf.FloorToInt(Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * y);
        _height = Mathf.FloorToInt(Config.RESOLUTION_RATIO * h);
        _width = Mathf.FloorToInt(Config.RESOLUTION_RATIO * w);
        _depth = Util.DEPTH_FRONT;
    }

    protected override bool CheckArea() {
        return (Util.GetCurrentRoom() == "OptionScreen");
    }

    public void SetUpperLimit(int ul) {
        // Limits come in tenths, so 7 becomes 0.7.
        _upperLimit = ul/10F;
    }

    public void SetLowerLimit(int ll) {
        _lowerLimit = ll/10F;
    }

    protected override bool CheckSpecial() {
        // The bounds are strict but widened by 0.05. Limits 3 and 5 show the texture for volumes
        // strictly between 0.25 and 0.55.
        return Config.GetVolume() < _upperLimit + 0.05 && Config.GetVolume() > _lowerLimit - 0.05;        // Volume between upper and lower limit (with threshold of half a level)
    }

    public void OnGUI() {
        GUI.depth = _depth;
        if(IsDisplayed()) {
            GUI.DrawTexture(new Rect(_x,_y,_width,_height),_texture);
        }
    }

}

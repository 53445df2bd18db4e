/*
 * Draws a texture on the options screen only when the current fullscreen setting equals the
 * configured flag, so instances with opposite flags can mark each state.
 */
using UnityEngine;

public class FullscreenFeedback : VisualElement {

    public FullscreenFeedback() {
    }
    
	private int _x;
	private int _y;
	private int _width;
	private int _height;
	private int _depth;

	private bool _checkIfFullscreen;

	public void Settings(int x, int y, int w, int h) {
		// Design coordinates are scaled, offset and floored; for example x 100 with ratio 1.5 and
		// offset 20 gives 20 + 150 = 170.
		this._x = Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * x);
		this._y = Mathf.FloorToInt(Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * y);
		this._height = Mathf.FloorToInt(Config.RESOLUTION_RATIO * h);
		this._width = Mathf.FloorToInt(Config.RESOLUTION_RATIO * w); 
		this._depth = Util.DEPTH_FRONT;
	}
	
	public void SetCheck(bool b) {
		this._checkIfFullscreen = b;
	}

	protected override bool CheckArea() {
		return Util.GetCurrentRoom() == "OptionScreen";
	}

	protected override bool CheckSpecial() {
		return Config.IsFullScreen() == this._checkIfFullscreen;
	}

	public void OnGUI() {
		GUI.depth = this._depth;
		if (IsDisplayed ()) {
			GUI.DrawTexture (new Rect (this._x, this._y, this._width, this._height), this._texture);
		}
	}
}

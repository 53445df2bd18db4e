using UnityEngine;

public class BackgroundElement : VisualElement {

	private int _x;
	private int _y;
	private int _width;
	private int _height;
	private int _depth;

	public BackgroundElement() {}

	/// <summary>
	/// Turns design units into screen pixels. With ratio 2 and offsets 0, x = 10 gives 20 and w =
	/// 60 gives 120.
	/// </summary>
	public void Settings(int x, int y, int w, int h) {
		_x = Mathf.FloorToInt(Config.OFFSET_WIDTH+Config.RESOLUTION_RATIO*x); //to put it to the right place cause the border take it with x exact
		_y = Mathf.FloorToInt(Config.OFFSET_HEIGHT+Config.RESOLUTION_RATIO*y); //to put it to the right place
		_height = Mathf.FloorToInt(Config.RESOLUTION_RATIO*h);
		_width = Mathf.FloorToInt(Config.RESOLUTION_RATIO*w);
		_depth = Util.DEPTH_BUTTON;
	}


	void OnGUI () {
		GUI.depth = _depth;

		if (IsDisplayed ()) {
            // With no movie, draws the static texture in its own rect. A movie instead fills the
            // screen keeping its aspect, and it restarts together with its audio on any frame
            // where it is not playing.
            if (_mTexture == null) {
                GUI.DrawTexture (new Rect (_x, _y, _width, _height), _texture);
            } else {
                GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), _mTexture, ScaleMode.ScaleToFit);
                if (!_mTexture.isPlaying) {
                    _mTexture.Play ();
                    _movieAudio.Play();
                }
            }
        }
	}
}

/*
 * Base class for clickable scene buttons drawn with Unity's immediate-mode GUI. Settings turns
 * design coordinates into screen pixels through Config's offset and resolution ratio. OnGUI then
 * draws the texture, an optional navigation arrow and a hover texture, plus an invisible
 * GUI.Button over the same rectangle that calls the overridable ActionWhenClicked. Visibility
 * comes from VisualElement's IsDisplayed, and drawing and clicking also depend on the SceneManager
 * looked up in Start being playable and not blocked for help. Subclasses change behaviour by
 * overriding ActionWhenClicked, ExtraGUI and IsBlockedBySceneManager.
 */
using UnityEngine;

public abstract class Button : VisualElement {

	protected int _xPos;
	protected int _yPos;
	protected int _height;
	protected int _width;
	protected GUIStyle _style;
	protected int _depth = Util.DEPTH_BUTTON;
	protected string[] _flags;
	protected string[] _flagsDeactivate;
	protected int _cursorType = Util.HOVERICON_CURSOR_NONE;
	protected bool _isClicked;
	protected string _popupText;
	protected int _helperSize;
	protected Texture _hoveringTexture = null;


	protected Button(){}

	/// <summary>
	/// Each value is scaled by RESOLUTION_RATIO, shifted by the offset and floored. For example,
	/// with a ratio of 1.5 and OFFSET_WIDTH 100, x = 40 gives _xPos 160. Every call also resets the
	/// depth to DEPTH_BUTTON.
	/// </summary>
	public void Settings(int x, int y, int w, int h) { //seting the dimension and position of the button
		_xPos = Mathf.FloorToInt(Config.OFFSET_WIDTH+Config.RESOLUTION_RATIO*x); //to put it to the right place cause the border take it with x exact
		_yPos = Mathf.FloorToInt(Config.OFFSET_HEIGHT+Config.RESOLUTION_RATIO*y); //to put it to the right place
		_height = Mathf.FloorToInt(Config.RESOLUTION_RATIO*h);
		_width = Mathf.FloorToInt(Config.RESOLUTION_RATIO*w);
		_depth = Util.DEPTH_BUTTON;
		_style = new GUIStyle ();
		_helperSize = Config.HELPER_SIZE;
	}


	/// <summary>
	/// Applies the same conversion as Settings but returns the rectangle instead of storing it. The
	/// initializer overwrites every value the constructor set.
	/// </summary>
	protected Rect ComplementarySettings(int x, int y, int w, int h){
		return new Rect (x ,y,w,h) {x = Mathf.FloorToInt(Config.OFFSET_WIDTH+Config.RESOLUTION_RATIO*x), y = Mathf.FloorToInt(Config.OFFSET_HEIGHT+Config.RESOLUTION_RATIO*y), height = Mathf.FloorToInt(Config.RESOLUTION_RATIO*h), width = Mathf.FloorToInt(Config.RESOLUTION_RATIO*w)};
	}

	/// <summary>
	/// Stores x as given, in screen pixels, without the offset and ratio scaling that Settings
	/// applies.
	/// </summary>
	public void SetX(int x){
		_xPos = x;
	}

	public void SetY(int y){
		_yPos = y;
	}
	

	/// <summary>
	/// Finds the SceneManager that Update, OnGUI and the subclasses' click handlers reach through
	/// sm.
	/// </summary>
	void Start () {
		sm = GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
		_sCtype = "button";
	}



	/// <summary>
	/// Merges f into the flags already held instead of replacing them, so repeated calls add up.
	/// </summary>
	public void SetFlags(string[] f) {
		_flags = Util.MergeStringArrays(_flags, f);
	}

	public void SetFlagsToDeactivate(string[] f) {
		_flagsDeactivate = Util.MergeStringArrays(_flagsDeactivate, f);
	}

	protected virtual void ActionWhenClicked() {

	
	}

	public void SetPopupText(string t){
		_popupText = t;
	}

	void Update() {

		if (_isClicked  && sm.IsPlayable()){
			_isClicked = false;
		}
	
	}

	protected void changeDepth(int depth) {
		_depth = depth;
	}

	public void ChangeCursorType(int ct) {
		_cursorType = ct;
	}

	public void SetHoveringTexture(string name){
		_hoveringTexture = Resources.Load(name) as Texture;
	}
	/// <summary>
	/// Fetches the SceneManager again on every call, then tests the cursor against the button
	/// rectangle. Input.mousePosition counts y from the bottom while GUI rectangles count from the
	/// top, so y is flipped through Screen.height. With Screen.height 600, _yPos 100 and _height
	/// 50, the cursor's y must lie strictly between 450 and 500.
	/// </summary>
	public bool IsHovering() {
		sm = GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
		return (sm.IsPlayable () && IsDisplayed() &&
            (Input.mousePosition.x > _xPos &&
			Input.mousePosition.x <  _xPos+_width &&
			Input.mousePosition.y < Screen.height - _yPos &&
			Input.mousePosition.y > Screen.height - (_yPos + _height)));
	}

	public int GetCursorType() {
		return _cursorType;
	}

	public int getX(){
		return _xPos;
	}

	public int getY(){
		return _yPos;
	}

	public int getWidth(){
		return _width;
	}

	public int getHeight(){
		return _height;
	}

    //Reduce Interference between Help_button and others

    protected virtual void ExtraGUI() { }
    /// <summary>
    /// By default the button follows the SceneManager's help-blocking state; an override that
    /// returns false keeps the button usable while help is shown.
    /// </summary>
    protected virtual bool IsBlockedBySceneManager()
    {
        return sm.BlockButtonForHelp();
    }

    void OnGUI() {
        
        GUI.depth = _depth;
        // ExtraGUI runs before the visibility check, so a subclass can draw even while this button
        // itself is hidden.
        ExtraGUI();
        if (IsDisplayed ()) {
			isDisplayed = IsDisplayed();

			if (sm.IsPlayable() && !IsBlockedBySceneManager()) { //case where we block a button to display the popup text
				if (_texture != null) {
					GUI.DrawTexture (new Rect (_xPos, _yPos, _width, _height), _texture);
				}

				if (_cursorType == Util.HOVERICON_CURSOR_LEFT) {
					if (IsHovering ()) {
						GUI.color = new Color (1, 1, 1, 1);
					} else {
						GUI.color = new Color (1, 1, 1, 0.50f);
					}
					// The arrow is a _helperSize square centred in the button using integer
					// division. With _xPos 100, _width 200 and _helperSize 40, it starts at x =
					// 100 + 80 = 180.
					GUI.DrawTexture (new Rect (_xPos + (_width - _helperSize) / 2, _yPos + (_height - _helperSize) / 2, _helperSize, _helperSize), Resources.Load ("NavigationHelper/ArrowLeft") as Texture);
				} else if (_cursorType == Util.HOVERICON_CURSOR_UP) {
					if (IsHovering ()) {
						GUI.color = new Color (1, 1, 1, 1);
					} else {
						GUI.color = new Color (1, 1, 1, 0.50f);
					}
					GUI.DrawTexture (new Rect (_xPos + (_width - _helperSize) / 2, _yPos + (_height - _helperSize) / 2, _helperSize, _helperSize), Resources.Load ("NavigationHelper/ArrowUp") as Texture);
				} else if (_cursorType == Util.HOVERICON_CURSOR_RIGHT) {
					if (IsHovering ()) {
						GUI.color = new Color (1, 1, 1, 1);
					} else {
						GUI.color = new Color (1, 1, 1, 0.50f);
					}
					GUI.DrawTexture (new Rect (_xPos + (_width - _helperSize) / 2, _yPos + (_height - _helperSize) / 2, _helperSize, _helperSize), Resources.Load ("NavigationHelper/ArrowRight") as Texture);
				} else if (_cursorType == Util.HOVERICON_CURSOR_DOWN) {
					if (IsHovering ()) {
						GUI.color = new Color (1, 1, 1, 1);
					} else {
						GUI.color = new Color (1, 1, 1, 0.50f);
					}
					GUI.DrawTexture (new Rect (_xPos + (_width - _helperSize) / 2, _yPos + (_height - _helperSize) / 2, _helperSize, _helperSize), Resources.Load ("NavigationHelper/ArrowDown") as Texture);

				}
                // Repeats the bounds test from IsHovering without its playable and visibility
                // checks, which this block has already passed.
                if ((Input.mousePosition.x > _xPos &&
                 Input.mousePosition.x < _xPos + _width &&
                 Input.mousePosition.y < Screen.height - _yPos &&
                 Input.mousePosition.y > Screen.height - (_yPos + _height)) &&
                 _hoveringTexture != null) {
					// The hover texture keeps its own pixel size, scaled by the resolution ratio,
					// and is anchored at the button's top-left corner rather than sized to the
					// button.
					GUI.DrawTexture (new Rect (_xPos, _yPos, _hoveringTexture.width * Config.RESOLUTION_RATIO, _hoveringTexture.height * Config.RESOLUTION_RATIO), _hoveringTexture);
                }

				// An empty label with a default GUIStyle makes an invisible hit area. The click
				// fires only while the scene manager is not blocked and help does not block this
				// button.
				if (GUI.Button (new Rect (_xPos, _yPos, _width, _height), string.Empty, _style) && !sm.IsBlocked() && !IsBlockedBySceneManager()) {
					ActionWhenClicked();
				}
			}		
		}


	}
}

/*
 * Base for full-window layers. Each GUI pass runs the Extra hook. While displayed, it applies the
 * room's flag changes once, performs a pending autosave once, advances the help handshake and
 * draws either a still texture or a movie. When hidden, a playing movie is paused or stopped.
 * BackgroundLayer only moves the depth to the layer level.
 */
using UnityEngine;

public class Layer : VisualElement {
	
	protected GUIStyle _textStyle;
	
	protected int _depth;
	protected SceneManager _sm;
	protected bool _autoReset = true;
	
	protected bool _autoSave; 
	
	protected bool _displayHelpBool;
	protected int _displayHelp = -1;
	protected bool _switch;
	
	protected bool _flagsManaged;
	protected string[] _flagsRoom;
	protected string[] _deactivateRoom;

    public Layer () {
    }
	
    protected virtual void Awake() {
        _flagsRoom = new string[ 0];
        _deactivateRoom = new string[ 0];
        _sm = GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
    }
	
	/// <summary>
	/// Arrays from repeated calls are merged into the existing list rather than replacing it; Awake
	/// seeds it empty.
	/// </summary>
	public virtual void SetFlagsToActivate(string[] f) {
		_flagsRoom = Util.MergeStringArrays(_flagsRoom,f);
	}
	
	public virtual void SetFlagsToDeactivate(string[] d) {
		_deactivateRoom = Util.MergeStringArrays(_deactivateRoom, d);
	}
	
	protected virtual void Extra() {
	}
	
	public void SetAutoSave(bool save) {
		this._autoSave = save;
	}
	
	/// <summary>
	/// A page of -1 means no help and leaves the state untouched.
	/// </summary>
	public void DisplayHelp(int _page) {
		if(_page != -1) {
            this._displayHelp = _page;
            this._displayHelpBool = true;
            this._switch = true;
        }
	}
	
	/// <summary>
	/// Works in two phases, only while the help panel is off screen: Util.DisplayHelp is called
	/// each frame until the manager blocks buttons, then the request is cleared once the block
	/// lifts.
	/// </summary>
	protected void DisplayHelpSwitch() {
		bool check = ((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).IsHelpOutOfScreen();
		
		if(_displayHelpBool && check) {
            if (_switch) {
                Util.DisplayHelp();
                if(_sm.BlockButtonForHelp()) {
                    _switch = false;
                }
            }
            else {
                if (!_sm.BlockButtonForHelp())
                    _displayHelpBool = false;
            }
        } 
	}
	
	protected void FlagsManagement() {
		// The type test is exact, so MiniGame and PairPuzzleRoom skip room flags while their
		// subclasses do not.
		if (!_flagsManaged && this.GetType() != typeof(MiniGame) && this.GetType() != typeof(PairPuzzleRoom)) {
        	if(_flagsRoom.Length > 0) {
                Util.AddFlags(_flagsRoom);
            }
            if(_deactivateRoom.Length > 0) {
                Util.RemoveFlags(_deactivateRoom);
            }
            _flagsManaged = true;
        }
	}
	
	protected virtual void GUIBasic() {

        Extra();
		if(IsDisplayed()) {
			FlagsManagement();
			if(_autoSave)
			{
				_autoSave = false;
				Util.SaveGame();
			}

			DisplayHelpSwitch();
			
                if (this._mTexture == null) {
                    GUI.DrawTexture(new Rect(Config.OFFSET_WIDTH, Config.OFFSET_HEIGHT, Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO, Config.WINDOW_HEIGHT * Config.RESOLUTION_RATIO), _texture);
				} 
				else {
					// A movie is drawn in a band inset 50 scaled pixels at top and bottom; with
					// ratio 2 it starts 100 below the offset and is 200 shorter than the window.
					GUI.DrawTexture(new Rect(Config.OFFSET_WIDTH, Config.OFFSET_HEIGHT + 50*Config.RESOLUTION_RATIO, Config.WINDOW_WIDTH *Config.RESOLUTION_RATIO, Config.WINDOW_HEIGHT * Config.RESOLUTION_RATIO - 100 * Config.RESOLUTION_RATIO), _mTexture);
					if(!_mTexture.isPlaying) {
						_mTexture.Play();
                        _movieAudio.Play();
					}
				}
			
		} else {
			if (_mTexture != null && _mTexture.isPlaying) {
				// Leaving for the notebook always pauses, keeping the movie position; otherwise
				// autoReset chooses a stop over a pause.
				if (Util.GetCurrentRoom() == Util.NOTEBOOK_ROOMNAME) {
                    _mTexture.Pause();
                    _movieAudio.Pause();
                }
				else if (_autoReset) {
		            _mTexture.Stop();
		            _movieAudio.Stop();
	            } else {
		            _mTexture.Pause();
		            _movieAudio.Pause();
	            }
			}
		}
	}
	
	void OnGUI() {
        GUI.depth = Util.DEPTH_BACKGROUND;
        GUIBasic();
	}
}


public class BackgroundLayer : Layer {

	public BackgroundLayer() {
	}
	
	void Awake() {
        base.Awake();
        _depth = Util.DEPTH_LAYER;
	}
}

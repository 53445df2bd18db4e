/*
 * Plays a full-screen movie from the Videos resources with its own audio source and subtitles,
 * timed by an accumulated frame timer. ChangeTexture must run first to load the clip and its
 * duration. The first displayed Update applies flag changes, gives the destination to the scene
 * manager's skip button, hides the inventory and switches the current room to video. Once the
 * timer reaches the clip length the skip button is told to end the video, and Destroy restores the
 * inventory visibility saved at activation.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrontVideo : Layer {
	private float _timer;
	private float _length;
	
	private string _destRoom;
	private string _destScene;
	
	private string _videoName = string.Empty;
	private string[] _flags = new string[0];
	private string[] _deact = new string[0];
	
	private Subtitles _st;

	private bool _displayInventory;
	private AudioSource vo;
	private bool _activated;
	
	private Texture2D textToDisplay;
	private float _nextFrameTimer;
	private int _textureId;
	
	private List<Texture2D> _frames = new List<Texture2D>();
	
	protected override void Awake() {
        base.Awake();
        _depth = Util.DEPTH_FRONT;
        GUI.depth = _depth;
    }

	/// <summary>
	/// Returns the clip duration in seconds, or 0 when no movie of that name loads, in which case
	/// the end check in Update fires on the first displayed frame.
	/// </summary>
	public float ChangeTexture(string name) {
		this._timer = 0;
        this._length = 0;
        _videoName = name;
		_mTexture = Resources.Load("Videos/"+name) as MovieTexture;
		if (_mTexture != null) {
			_mTexture.Stop();
			this._length = _mTexture.duration;
			vo = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
			vo.clip = _mTexture.audioClip;
        }
        return this._length;
	}

    public bool Running() {
		return _timer < _length;
    }
	
	void Update() {
		if(IsDisplayed()) {
			DisplayHelpSwitch();
			
				// While a help page is showing, the video logic waits and the subtitles are
				// removed; they are created again afterwards, since a destroyed component compares
				// equal to null.
				if(!_displayHelpBool) {
				
					if (_st == null) {
						_st = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(Subtitles)) as Subtitles;
						_st.SetVideoName(_videoName);
					}
					// Runs on the first displayed frame only, before the block below renames
					// roomName to video, so a missing destination room sends the skip button back
					// to the room the video started from.
					if (_timer == 0f) {
                        Util.RemoveFlags(this._deact);
                        Util.AddFlags(this._flags);
                        if (_destScene != null) {
							((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton ().SetNextScene(_destScene);
							((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton ().SetNextRoom(string.Empty);
						} else if (_destRoom == null) {
							((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton ().SetNextScene(string.Empty);
							((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton ().SetNextRoom(roomName);
						} else {
							((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton ().SetNextScene(string.Empty);
							((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton ().SetNextRoom(_destRoom);
						}
					}
					if (!_activated) {
                        // Inventory visibility is remembered here and put back by Destroy.
                        _displayInventory = Util.IsInventoryDisplayed();
                        Util.SetDisplayInventory(false);
                        _activated = true;     
						roomName = "video";
                        Util.SetCurrentRoom("video");
                        ((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton ().setFrontVideo(this);
                    }
					// Checked before the timer advances, so a clip of length 0 ends on its first
					// frame; EndVideo is called again on each later displayed frame.
					if (_length <= _timer) {
							((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton().EndVideo();
					}
					_timer += Time.deltaTime;
					if (vo != null) {
						vo.volume = Config.GetVolume();
					}
				} else {
				
					if (_st != null)
						Destroy (_st);
				}
			}
	}
	
	public void ChangeDestRoom(string dest) {
		this._destRoom = dest;
	}
	
	public void ChangeDestScene(string dest) {
		this._destScene = dest;
	}
	
	void OnGui() {
		GUIBasic ();
	}
	
	public void Destroy() {
		if (_mTexture != null) {
			_mTexture.Stop();
		}
		Util.SetDisplayInventory(_displayInventory);
		Destroy(_st);
		Destroy (vo);
	}
	
	public void SetFlags(string[] flags) {
		this._flags = flags;
	}
	
	public void SetFlagsToDeactivate(string[] deact) {
		this._deact = deact;
	}
	
	protected override void GUIBasic() {
		if(IsDisplayed() && (_mTexture != null)) {
			// Drawing and playback start wait while help blocks buttons; movie and audio are
			// started together.
			if (!_sm.BlockButtonForHelp()) {
				GUI.DrawTexture(new Rect(Config.OFFSET_WIDTH, Config.OFFSET_HEIGHT + 50*Config.RESOLUTION_RATIO, Config.WINDOW_WIDTH *Config.RESOLUTION_RATIO, Config.WINDOW_HEIGHT * Config.RESOLUTION_RATIO - 100 * Config.RESOLUTION_RATIO), _mTexture);
				
				if(!_mTexture.isPlaying) {
					_mTexture.Play();
					vo.Play();
				}
			}
		}
    }

}

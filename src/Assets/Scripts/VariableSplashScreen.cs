/*
 * Fades a splash image in and out over a set time, then moves to a room or, when no room is set, a
 * scene. The image loads asynchronously from a file URL under the data folder's Resources, so
 * SetSplash must run before the first Update.
 */
using UnityEngine;

public class VariableSplashScreen : Layer {

	private float _maxTime;
	private float _currenTime;
	
	private string _destRoom;
	private string _destScene;
	private WWW w;
	
	private float _fadeRange = 0.2f;
	
	private Color guiColor;
	
	private string[] _flags = new string[0];
	private string[] _deact = new string[0];
	
	public Texture2D texturetemp;

    public VariableSplashScreen() {
    }
	
	protected override void Awake() {
        base.Awake();
        Util.SetDisplayInventory(false);
        guiColor = Color.white;
		_depth = Util.DEPTH_FRONT;
		GUI.depth = _depth;
    }
	
	public void SetSplash(string tex) {
        string name = "file://" + Application.dataPath + "/Resources/" + tex;
        print (name);
        w = new WWW(name);
	}
	
	public void SetMaxTime(float max) {
		this._maxTime = max;
	}
	
	public void ChangeDestRoom(string dest) {
		this._destRoom = dest;
	}
	
	public void ChangeDestScene(string dest) {
		this._destScene = dest;
	}

	void Update() {
		if(w.isDone && _texture == null) {
			_texture = w.texture;
		}
		
		if (IsDisplayed()) {
			if (_currenTime < _maxTime) {
				_currenTime += Time.deltaTime;
				// With fade range 0.2 and max 5, alpha rises over the first second and stays 1
				// until 4; at 4.5 it is (5 - 4.5) / 1 = 0.5.
				if (_currenTime <= _maxTime * (_fadeRange)) {
					guiColor.a = _currenTime / (_maxTime * (_fadeRange));
				} else if (_currenTime >= _maxTime * (1 - _fadeRange)) {
					guiColor.a = (_maxTime - _currenTime) / (_maxTime * (_fadeRange));
				} else {
					guiColor.a = 1f;
				}
			} else {
				// This runs on every displayed frame after the time is up.
				if (_destRoom == null) {
					Util.ChangeScene(_destScene);
				} else {
					Util.SetCurrentRoom(_destRoom);
				}
			}
		}
	}
	
	protected override void GUIBasic() {
		GUI.color = guiColor;
		base.GUIBasic ();
	}
}

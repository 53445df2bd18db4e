/*
 * Loads timed subtitle lines from a text file and shows the latest started line, centred
 * horizontally at the subtitle height. Each line has the form minutes:seconds=text, so 1:05=Hello
 * becomes 65 seconds. Lines lacking '=' or ':' are skipped.
 */
using UnityEngine;
using System;
using System.IO;



public class Subtitles : Layer {

	private float _timer;
	private int _index;

	private string _audioName = string.Empty;
	private string _currentSub = string.Empty;

	private float[] _subsTimer = new float[600];
	private string[] _subsString = new string[600];
	private int _fontSize = 15;

    public Subtitles() {
    }

	protected override void Awake() {
        base.Awake();
		_textStyle = new GUIStyle ();
		_textStyle.normal.textColor = new Color (1f, 1f, 1f, 1f);
		_textStyle.font = ((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetFont();
		_textStyle.fontSize = Mathf.FloorToInt(Config.RESOLUTION_RATIO *_fontSize);
	}
	
	public void SetVideoName(string vid) {
		// The audio name is cleared first because DisplaySubtitles picks the Videos folder only
		// when it is empty.
		this._audioName = string.Empty;
		DisplaySubtitles(vid);
	}
	
	public void SetAudioName(string aud) {
		this._audioName = aud;
		DisplaySubtitles(aud);
	}
	
	private void DisplaySubtitles(string asset) {
		int a;
		FileInfo theSourceFile = null;
		_index = 0;
		string Text;
		string[]Splitted = new string[0];
		string[]TimeSplitted = new string[0];
		_timer = 0;
		// Only the texts are cleared, so stale times past the new entries are ignored through
		// Update's null check.
		Array.Clear(_subsString, 0, _subsString.Length);
		_currentSub = string.Empty;
		if(_audioName != string.Empty)
			theSourceFile = new FileInfo("Assets/Resources/Sounds/Subtitles/"+asset+".txt");
		else
			theSourceFile = new FileInfo("Assets/Resources/Videos/Subtitles/"+asset+".txt");
			
		if(theSourceFile.Exists) {
			StreamReader reader = theSourceFile.OpenText();
			while (reader.Peek() != -1) {
				Text =  reader.ReadLine();
				Splitted = Text.Split('=');
				TimeSplitted = Splitted[0].Split(':');
				if(Splitted.Length < 2 || TimeSplitted.Length < 2) {
					continue;
				}
				a = int.Parse(TimeSplitted[0])*60+int.Parse(TimeSplitted[1]);
				_subsTimer[_index] = a;
				_subsString[_index] = Splitted[1];
				_index++;

				}
				reader.Close();
			}
	}
	void Update() {
		_timer += Time.deltaTime;
		// Counts leading entries whose time has passed, stopping at the first later or empty one;
		// with times 0, 5, 10 and timer 6 the count is 2 and the line at index 1 shows.
		_index = 0;
		for(int j = 0; j < _subsString.Length;j++) {
			if (_subsString[_index] != null && _subsTimer[_index] < _timer) {
				_index++;
			}
		}
		if(_index > 0)
			_currentSub = _subsString[_index-1];
	}

	public void SetTime(float time) {
		_timer = time;
	}
	
	void OnGUI() {
		GUIBasic ();
		GUI.depth = Util.DEPTH_SUBTITLES;
		
		if(_textStyle != null) {
			Rect TextRectangle = GUILayoutUtility.GetRect(new GUIContent(_currentSub), _textStyle);
			// Centred horizontally: with offset 0, ratio 1, window 800 and text 200 wide, x is
			// (800 - 220) / 2 = 290.
			GUI.Label(new Rect(Config.OFFSET_WIDTH+(Config.RESOLUTION_RATIO*Config.WINDOW_WIDTH-(20f+TextRectangle.width))/2f,Config.SUBTITLE_HEIGHT, TextRectangle.width,Config.SUBTITLE_HEIGHT*Config.RESOLUTION_RATIO),""+ _currentSub, _textStyle);
		}
	}
}

/*
 * Builds and runs each scene of the game from XML data files. Awake computes the help panel's
 * screen rectangle, registers the help pages from HelpPages.mimd and loads the "Start" scene.
 * NewScene then removes the previous scene's components and rebuilds rooms, minigames, buttons,
 * objectives and events from "Assets/Scenes/<name>.mimd" through Util. Update counts down the
 * input-block and inventory-hide timers and slides the help panel in or out according to
 * _blockButtonForHelp. OnGUI picks the cursor from the hovered buttons, draws the help close
 * button and draws the bottom inventory bar with one button per held item flag.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System;
using System.Globalization;

/// <summary>
/// Every SceneComponent on this GameObject is treated as part of the current scene, and NewScene
/// destroys all of them except HelpPopUp. The public setters and getters are how other components
/// read and change the shared state: input blocking, inventory visibility, help panel position and
/// cursor.
/// </summary>
public class SceneManager : MonoBehaviour {

	private string currentinput;
	private string tempString;
	/// <summary>
	/// Cursor id from the Util.HOVERICON_CURSOR_* set. It is set by ChangeCursor or by the last
	/// hovered button in OnGUI, and OnGUI reads it to pick the cursor texture.
	/// </summary>
	private int _cursor;
	/// <summary>
	/// Seconds left during which input is blocked. Update subtracts frame time from it, and
	/// IsBlocked and OnGUI treat any positive value as blocked.
	/// </summary>
	private float _blockInput;
	/// <summary>
	/// True while the help panel is requested on screen. Update slides the panel in while it is set
	/// and out while it is clear.
	/// </summary>
	private bool _blockButtonForHelp;
	private GUIStyle style;
	private bool _cursorHoverInventory;
	private SkipButton _sk;
	private OptionButton _opt;
	public Font font;
	/// <summary>
	/// Seconds left during which the inventory bar is hidden. Update counts it down, and OnGUI
	/// draws the bar only once it is at or below zero.
	/// </summary>
	private float _hideInventory;
	/// <summary>
	/// Left edge of the help panel in screen pixels. Update animates it horizontally, and
	/// GetHelpRect and the close button in OnGUI both follow it.
	/// </summary>
	private float _posMarkX;
	private float _posMarkY;
	private float _markWidth;
	private float _markHeight;
	private bool _displayItems;
	private AudioSource pageSound;
	/// <summary>
	/// Set from each Scene element's displayInventory attribute in NewScene. While false, OnGUI
	/// draws no inventory bar at all.
	/// </summary>
	private bool _displayInventoryInScene = true;
	private ArrayList _activatedFlags = new ArrayList();
	private bool _isPlayable;
	private bool _onlyCheckForHiddenObjects = true;
	private bool _helpOutOfScreen;
	/// <summary>
	/// Components registered through AddButtonToScene. OnGUI casts each one to Button to test
	/// hovering, and NewScene clears the list on every scene change.
	/// </summary>
	private ArrayList buttons = new ArrayList();

	/// <summary>
	/// Unity calls Awake before Start, so the first NewScene has already run when these values are
	/// set. IsPlayable finds this object by the name assigned here, so it depends on Start having
	/// run.
	/// </summary>
	void Start() {
		_helpOutOfScreen = true;
		_isPlayable = true;
		_displayItems = true;
		GUI.depth = 0;
		// This wipes every stored PlayerPrefs key each time the component starts.
		PlayerPrefs.DeleteAll ();
		gameObject.name = Util.SCENEMANAGER_NAME;
		Util.AddFlag("notebook_page1");
		style = new GUIStyle();
		_blockButtonForHelp = false;
	}

	/*
		Method to temporarely hide the inventory
	*/
	public void HideInventory(float time) {
		_hideInventory = time;
	}

	public void SetIsPlayable(bool isPlayable) {
		this._isPlayable = isPlayable;
	}

	public bool IsOnlyCheckForHiddenObjects() {
		return this._onlyCheckForHiddenObjects;
	}

	// Use this for initialization
	void Awake () {
		Config.CalculateScreenParameters();
		_posMarkY = ((Config.WINDOW_HEIGHT - Config.ROSS_HELP_HEIGHT) / 2) * Config.RESOLUTION_RATIO+Config.OFFSET_HEIGHT;
		_markWidth = Config.ROSS_HELP_WIDTH * Config.RESOLUTION_RATIO;
		_markHeight = Config.ROSS_HELP_HEIGHT * Config.RESOLUTION_RATIO;
		_posMarkX = Config.OFFSET_WIDTH + Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO + Config.ROSS_HELP_WIDTH * Config.RESOLUTION_RATIO;
		AddHelpPages ();
		NewScene ("Start");
	}

	public Font GetFont() {
		return this.font;
	}

	public SkipButton GetSkipButton() {
		return this._sk;
	}

	/// <summary>
	/// A request for the "none" cursor is ignored, so the last real cursor id stays in _cursor.
	/// </summary>
	public void ChangeCursor(int cursor) {
		if(cursor != Util.HOVERICON_CURSOR_NONE) {
			this._cursor = cursor;
		}
	}

	/// <summary>
	/// Adds the option screen's controls in design coordinates after the scene's own elements. The
	/// ten volume markers are spaced 29 px apart from x 207, so level n sits at 207 + 29 × (n − 1);
	/// level 10 lands at 207 + 261 = 468. Each fullscreen button shares its rectangle with a
	/// feedback check mark, one pair for each boolean value.
	/// </summary>
	public void LoadOptionScreen() {
		Util.AddVolumeButton(207,205,16,16,false,string.Empty);
		Util.AddVolumeButton(497,205,16,16,true,string.Empty);
		//Niveau audio 1
		Util.AddVolumeFeedback(207,205,10,10,1,1,"Options/volume_check");
		//Niveau audio 2
		Util.AddVolumeFeedback(236,205,10,10,2,2,"Options/volume_check");
		//Niveau audio 3
		Util.AddVolumeFeedback(265,205,10,10,3,3,"Options/volume_check");
		//Niveau audio 4
		Util.AddVolumeFeedback(294,205,10,10,4,4,"Options/volume_check");
		//Niveau audio 5
		Util.AddVolumeFeedback(323,205,10,10,5,5,"Options/volume_check");
		//Niveau audio 6
		Util.AddVolumeFeedback(352,205,10,10,6,6,"Options/volume_check");
		//Niveau audio 7
		Util.AddVolumeFeedback(381,205,10,10,7,7,"Options/volume_check");
		//Niveau audio 8
		Util.AddVolumeFeedback(410,205,10,10,8,8,"Options/volume_check");
		//Niveau audio 9
		Util.AddVolumeFeedback(439,205,10,10,9,9,"Options/volume_check");
		//Niveau audio 10
		Util.AddVolumeFeedback(468,205,10,10,10,10,"Options/volume_check");
		
		//Full screen II - 1
		Util.AddFullScreenButton(221,124,24,28,string.Empty,true);
		Util.AddFullScreenButton(383,124,24,28,string.Empty,false);
		Util.AddFullscreenFeedback(221,124,24,28,"Options/option_check",true);
		Util.AddFullscreenFeedback(383,124,24,28,"Options/option_check",false);
		
		//Quit - 1
		Util.AddQuitButton(370,260,145,30,string.Empty);
		//ReturnButton - 1
		Util.AddOptionButton("OptionScreen",222,255,80,30,string.Empty,string.Empty, Util.HOVERICON_CURSOR_HAND);
		//Background
		Util.AddBackgroundElement("OptionScreen",0,0,Config.WINDOW_WIDTH,Config.WINDOW_HEIGHT,"Options/option_background", new string[0], new string[0],new string[0],new string[0]);
	}

	public bool IsBlocked() {
		return _blockInput > 0;
	}

	/// <summary>
	/// The value is in seconds and replaces any remaining block rather than extending it.
	/// </summary>
	public void BlockInput(float bi) {
		_blockInput = bi;
	}

	/// <summary>
	/// Returns the panel's current, possibly mid-slide, rectangle, since Update moves _posMarkX
	/// every frame.
	/// </summary>
	public Rect GetHelpRect() {
		return new Rect(_posMarkX, _posMarkY, _markWidth, _markHeight);
	}

	/// <summary>
	/// Besides running the timers, this applies the configured fullscreen state on every frame.
	/// </summary>
	void Update() {
		Screen.fullScreen = Config.IsFullScreen();//Terrible mais fonctionne!
		if(_blockInput > 0) {
			_blockInput -= Time.deltaTime;
		}
		if(_hideInventory > 0) {
			_hideInventory -= Time.deltaTime;
		}
		// While help is shown, the inventory hide timer is pinned at 0.5 s each frame, so the bar
		// stays hidden until half a second after help closes. The panel moves left at 600 screen
		// px per second until it is within 50 scaled px of its target, then snaps to it. Its right
		// edge then lines up with the window's right edge. For example, with offset 0, ratio 1, a
		// 720 px window and a 200 px panel, it starts at 920, slides left and snaps to 520 once it
		// drops below 570.
		if(_blockButtonForHelp) {
			_hideInventory = 0.5f;
		    _helpOutOfScreen = false;
			if(_posMarkX >= Config.OFFSET_WIDTH + Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO - Config.ROSS_HELP_WIDTH * Config.RESOLUTION_RATIO + 50 * Config.RESOLUTION_RATIO) {
				_posMarkX -= 600 * Time.deltaTime;
			} else {
				_posMarkX = Config.OFFSET_WIDTH + Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO - Config.ROSS_HELP_WIDTH * Config.RESOLUTION_RATIO;
			}
		}
		else if(_posMarkX < Config.OFFSET_WIDTH + Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO + Config.ROSS_HELP_WIDTH * Config.RESOLUTION_RATIO) {
			_posMarkX += 600 * Time.deltaTime;
			_helpOutOfScreen = false;
		} else if(_posMarkX < (Config.OFFSET_WIDTH + Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO + Config.ROSS_HELP_WIDTH * Config.RESOLUTION_RATIO) * 0.9){
			_posMarkX = Config.OFFSET_WIDTH + Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO + Config.ROSS_HELP_WIDTH * Config.RESOLUTION_RATIO;
			_helpOutOfScreen = true;
		} else {
			_helpOutOfScreen = true;
		}
	}

	public GUIStyle GetStyle() {
		return style;
	}

	public bool IsHelpOutOfScreen() {
		return this._helpOutOfScreen;
	}

	/// <summary>
	/// This only queues the component for destruction through Unity's Destroy. It does not remove
	/// it from the buttons list.
	/// </summary>
	public void RemoveComponent(SceneComponent comp) {
		Destroy(comp);
	}

	public void SetHelpDisplayed(bool displayed) {
		_blockButtonForHelp = displayed;
	}

	public bool BlockButtonForHelp() {
		return _blockButtonForHelp;
	}

	/// <summary>
	/// Creates the AudioSource that PlayPageSound relies on, then reads every Help element of
	/// HelpPages.mimd. The path is relative to the process working directory. Each Help element
	/// becomes a help page with the texture path "Help/&lt;name&gt;".
	/// </summary>
	private void AddHelpPages() {
		string[] prerequisites = new string[0];
		string[] forbidden     = new string[0];
		string[] missing       = new string[0];
		string[] atleastone    = new string[0];
		string name 		   = string.Empty;
		string room 		   = string.Empty;
		pageSound = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		pageSound.clip = Resources.Load("Sounds/showPage") as AudioClip;
		XmlReader reader = XmlReader.Create("Assets/Scenes/HelpPages.mimd");		
		while(reader.Read()) {
			// The condition arrays and room are reset for each Help element, so an attribute
			// missing on one page never inherits values from the page before it.
			if(reader.IsStartElement("Help")){
				prerequisites = new string[0];
				forbidden     = new string[0];
				missing       = new string[0];
				atleastone    = new string[0];
				room 		  = string.Empty;
				name 		  = reader.GetAttribute ("name");
				if(reader.GetAttribute("prerequisites") != null) {
					// Comma lists are split without trimming, so "a, b" yields "a" and " b", with
					// a leading space.
					prerequisites = reader.GetAttribute("prerequisites").Split(new char[] {','});
				}
				if(reader.GetAttribute("forbidden") != null) {
					forbidden = reader.GetAttribute("forbidden").Split(new char[]{','});
				}
				if(reader.GetAttribute("missing") != null) {
					missing = reader.GetAttribute("missing").Split(new char[]{','});
				}
				if(reader.GetAttribute("atleastone") != null) {
					atleastone = reader.GetAttribute("atleastone").Split(new char[]{','});
				}
				if(reader.GetAttribute("room") != null) {
					room = reader.GetAttribute("room");
				}
				Util.AddHelpPage("Help/"+name,prerequisites,forbidden,atleastone,missing,room);
			}
		}
		reader.Close();
	}

	/// <summary>
	/// Tears down the current scene and builds the named one from
	/// "Assets/Scenes/&lt;sceneName&gt;.mimd". Music, notebook and scene components are cleared
	/// first, and fresh SkipButton and OptionButton components are added. Each recognised XML
	/// element is then turned into a Util registration. Finally the chosen start room is made
	/// current and the option screen is added.
	/// </summary>
	public void NewScene(string sceneName) {
		string roomToLoad = string.Empty;
		// This is deliberately not reset per element. Room, SplashScreen and Minigame elements set
		// it, and every following Button, Hub, HiddenObject, TimedEvent or similar element is
		// registered under the last one seen. Child elements therefore belong to the room that
		// precedes them in the file.
		string name = string.Empty;
		string prerequisites;
		string forbidden;
		string flags;
		string remflags;
		string[] pre;
		string altTexture;
		string[] forb;
		string[] rflags;
		string[] fl;
		string[] items;
		string[] missing;
		string[] atleastone;
		string texture;
		string audio;
		string video;
		string newScene;
		string newRoom;
		bool loop;
		bool reset;
		bool autosave;
		int posx,posy,width,height;
		int cursor;

		BackgroundMusic[] music = GetComponents<BackgroundMusic>();
		for(int m=0; m<music.Length; m++) {
			music[m].Destroy();
		}

		Notebook.ReinitializeNotebook();
		SceneComponent[] sc = this.gameObject.GetComponents<SceneComponent>();
		for(int i=0; i<sc.Length; i++) {
			// The exact type is compared, so only HelpPopUp itself survives a scene change, not
			// any type derived from it.
			if(sc[i].GetType() != typeof(HelpPopUp)) {
				Destroy (sc[i]);
			}
		}
		// The hover list is emptied here because the buttons it referenced were just destroyed.
		buttons.Clear();
		this._sk = this.gameObject.AddComponent(typeof(SkipButton)) as SkipButton;
		this._opt = this.gameObject.AddComponent(typeof(OptionButton)) as OptionButton;
		// The four numbers are passed to OptionButton.Settings as given.
		_opt.Settings(12,12,79,21);
		_opt.SetTexture("Buttons/Option-Blanc-150x50");

		Util.SetCurrentScene(sceneName);
		XmlReader reader = XmlReader.Create("Assets/Scenes/"+sceneName+".mimd");

		// Every per-element value is reset at the top of each read, so an attribute absent on one
		// element never carries over from the element before it.
		while(reader.Read()) {
			prerequisites="";
			forbidden="";
			audio=null;
			video=null;
			newScene=null;
			newRoom=null;
			flags="";
			remflags = "";
			fl = new string[0];
			cursor = Util.HOVERICON_CURSOR_NONE;
			posx=0;
			posy=0;
			width=0;
			height=0;
			texture="";
			altTexture=null;
			pre = new string[0];
			forb = new string[0];
			rflags = new string[0];
			missing = new string[0];
			audio = null;
			video = null;
			newScene = null;
			newRoom = null;
			texture = null;
			atleastone = new string[0];
			items = new string[0];
			loop = false;
			reset = false;
			autosave = false;
			int hDisplay = -1;
			bool exitButton = false;

			// Only the exact string "false" turns the inventory or the option button off for the
			// scene. A missing attribute, or any other value, turns it on.
			if(reader.IsStartElement("Scene")) {
				if(reader.GetAttribute("background") != null) {
					string[] bgs = reader.GetAttribute("background").Split (new char[] {','});
					Util.PlayBackgroundMusic(bgs);
				}
				if(reader.GetAttribute("displayInventory") == "false") {
					_displayInventoryInScene = false;
				} else {
					_displayInventoryInScene = true;
				}

				if(reader.GetAttribute("displayOption") == "false") {
					Util.DisplayOptionInScene(false);
				} else {
					Util.DisplayOptionInScene(true);
				}


			} else if(reader.IsStartElement("Room")) {
				name = sceneName+"/"+reader.GetAttribute("name");
				if(reader.GetAttribute("default")=="true") {
					roomToLoad=name;
				} else if(roomToLoad == string.Empty) {
					//If not default, this room is the first room to be loaded.
					roomToLoad=name;
				}
				if(reader.GetAttribute("displayHelp") != null) {
					// int.Parse throws on a non-numeric value, which aborts the scene load.
					hDisplay = int.Parse (reader.GetAttribute("displayHelp"));
				}
				if(reader.GetAttribute("loop") == "true") {
					loop = true;
				}
				if(reader.GetAttribute("reset") == "true") {
					reset = true;
				}
				if(reader.GetAttribute("autosave") == "true") {
					autosave = true;
				}
				if (reader.GetAttribute("flags") != null) {
					flags = reader.GetAttribute("flags");
					fl = flags.Split(new char[]{','});
				}
				if(reader.GetAttribute("removeFlags") != null) {
					remflags = reader.GetAttribute("removeFlags");
					rflags = remflags.Split(new char[]{','});
				}
				// A room with a video also registers a front video under the same name. That video
				// takes the displayHelp value, and hDisplay is then reset to -1 so CreateRoom
				// receives -1 instead.
				if(reader.GetAttribute ("video") != null) {
					video = reader.GetAttribute ("video");
					if(reader.GetAttribute("newRoom") != null) {
						newRoom = sceneName+"/"+reader.GetAttribute("newRoom");
					}
					if(reader.GetAttribute("newScene") != null) {
						newScene = reader.GetAttribute("newScene");
					}
					if(reader.GetAttribute("autosave") == "true") {
						autosave = true;
					}
					Util.AddFrontVideo(name, video, newRoom, newScene,fl,rflags, autosave,hDisplay);
					hDisplay = -1;
				}
				Util.CreateRoom(name,loop,reset,autosave,fl,rflags,hDisplay);

			} else if(reader.IsStartElement("SplashScreen")) {
				string background = string.Empty;
				// The duration defaults to 5 seconds. TryParse with the invariant culture accepts
				// "2.5" in any locale, and a missing or malformed value keeps the default.
				float duration = 5;
				float parsed;
				if(reader.GetAttribute("texture") != null) {
					background = reader.GetAttribute("texture");
				}
				if(float.TryParse(reader.GetAttribute("duration"), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed)) {
					duration = parsed;
				}
				if(reader.GetAttribute("newRoom") != null) {
					newRoom = sceneName+"/"+reader.GetAttribute("newRoom");
				}
				if(reader.GetAttribute("newScene") != null) {
					newScene = reader.GetAttribute("newScene");
				}
				name = sceneName+"/"+reader.GetAttribute("name");
				Util.AddVariableSplashScreen(name,background,duration,newRoom,newScene);
			} else if(reader.IsStartElement("Minigame")) {
				name = sceneName+"/"+reader.GetAttribute("name");
				if(reader.GetAttribute("default")=="true") {
					roomToLoad=name;
				} else if(roomToLoad == string.Empty) {
					//If not default, this room is the first room to be loaded.
					roomToLoad=name;
				}
				if(reader.GetAttribute("displayHelp") != null) {
					hDisplay = int.Parse (reader.GetAttribute("displayHelp"));
				}
				if(reader.GetAttribute("autosave") == "true") {
					autosave = true;
				}
				if(reader.GetAttribute("newRoom") != null) {
					newRoom = sceneName+"/"+reader.GetAttribute("newRoom");
				}
				if(reader.GetAttribute("newScene") != null) {
					newScene = reader.GetAttribute("newScene");
				}
				if (reader.GetAttribute("flags") != null) {
					flags = reader.GetAttribute("flags");
					fl = flags.Split(new char[]{','});
				}
				if(reader.GetAttribute("removeFlags") != null) {
					remflags = reader.GetAttribute("removeFlags");
					rflags = remflags.Split(new char[]{','});
				}

				//TYPE A GENERER
				if(reader.GetAttribute("type") == "HiddenObject"){
					// Both counts default to 0 when absent. Only the exact string "true" turns on
					// displayNames.
					int maxObject = 0;
					int minToWin = 0;
					bool displayObjectNames = false;
					if(reader.GetAttribute("maxObject") != null) {
						maxObject = int.Parse(reader.GetAttribute("maxObject"));
					}
					if(reader.GetAttribute("minToWin") != null) {
						minToWin = int.Parse(reader.GetAttribute("minToWin"));
					}
					if(reader.GetAttribute("displayNames") == "true") {
						displayObjectNames = true;
					}
					Util.AddHiddenObjectRoom(name, minToWin, maxObject, displayObjectNames,newRoom,newScene, fl, rflags, autosave,hDisplay);
				} else if(reader.GetAttribute("type") == "ExchangePuzzle"){
					// The grid defaults to 1 × 1 at design position (0, 0). The tile path stays
					// null if puzzlePath is missing.
					int puzzleHeight = 1;
					int puzzleWidth = 1;
					string tilePath = null;
					int posX = 0;
					int posY = 0;
					if(reader.GetAttribute("height") != null) {
						puzzleHeight = int.Parse(reader.GetAttribute("height"));
					}
					if(reader.GetAttribute("width") != null) {
						puzzleWidth = int.Parse(reader.GetAttribute("width"));
					}
					if(reader.GetAttribute("puzzlePath") != null) {
						tilePath = reader.GetAttribute("puzzlePath");
					}
					if(reader.GetAttribute("puzzlePosX") != null) {
						posX = int.Parse(reader.GetAttribute("puzzlePosX"));
					}
					if(reader.GetAttribute("puzzlePosY") != null) {
						posY = int.Parse(reader.GetAttribute("puzzlePosY"));
					}
					if (reader.GetAttribute("flags") != null) {
						flags = reader.GetAttribute("flags");
						fl = flags.Split(new char[]{','});
					}
					if(reader.GetAttribute("removeFlags") != null) {
						remflags = reader.GetAttribute("removeFlags");
						rflags = remflags.Split(new char[]{','});
					}
					Util.AddExchangePuzzleRoom(name,tilePath,posX,posY,puzzleWidth,puzzleHeight,altTexture,newRoom,newScene, fl, rflags,autosave,hDisplay);
				} else if(reader.GetAttribute("type") == "TaquetPuzzle"){
					int puzzleHeight = 1;
					int puzzleWidth = 1;
					string tilePath = null;
					int posX = 0;
					int posY = 0;
					if(reader.GetAttribute("height") != null) {
						puzzleHeight = int.Parse(reader.GetAttribute("height"));
					}
					if(reader.GetAttribute("width") != null) {
						puzzleWidth = int.Parse(reader.GetAttribute("width"));
					}
					if(reader.GetAttribute("puzzlePath") != null) {
						tilePath = reader.GetAttribute("puzzlePath");
					}
					if(reader.GetAttribute("puzzlePosX") != null) {
						posX = int.Parse(reader.GetAttribute("puzzlePosX"));
					}
					if(reader.GetAttribute("puzzlePosY") != null) {
						posY = int.Parse(reader.GetAttribute("puzzlePosY"));
					}

					Util.AddTaquetPuzzleRoom(name,tilePath,posX,posY,puzzleWidth,puzzleHeight,newRoom,newScene, fl, rflags);
				}else if(reader.GetAttribute("type") == "PairPuzzle"){
					// With no cardsList, the list holds one empty string. The card back texture
					// defaults to "dos", the pair count to 1, and the card size to 0 × 0.
					string[] cardsList = new string[] {string.Empty};
					string mandatory = string.Empty;
					int numberOfPairs = 1;
					int x = 0;
					int y = 0;
					int cardsWidth = 0;
					int cardsHeight = 0;
					string back = "dos";
					if(reader.GetAttribute("cardsList") != null) {
						cardsList = reader.GetAttribute ("cardsList").Split(new char[]{','});
					}
					if(reader.GetAttribute("displayHelp") != null) {
						hDisplay = int.Parse (reader.GetAttribute("displayHelp"));
					}
					if(reader.GetAttribute("back") != null) {
						back = reader.GetAttribute("back");
					}
					if(reader.GetAttribute("mandatory") != null) {
						mandatory = reader.GetAttribute("mandatory");
					}
					if(reader.GetAttribute("numberofpairs") != null) {
						numberOfPairs = int.Parse(reader.GetAttribute("numberofpairs"));
					}
					if(reader.GetAttribute("x") != null) {
						x = int.Parse(reader.GetAttribute("x"));
					}
					if(reader.GetAttribute("y") != null) {
						y = int.Parse(reader.GetAttribute("y"));
					}
					if(reader.GetAttribute("width") != null) {
						cardsWidth = int.Parse(reader.GetAttribute("width"));
					}
					if(reader.GetAttribute("height") != null) {
						cardsHeight = int.Parse(reader.GetAttribute("height"));
					}
					if(reader.GetAttribute("mandatory") != null) {
						mandatory = reader.GetAttribute("mandatory");
					}
					if(reader.GetAttribute("audio") != null) {
						audio = reader.GetAttribute("audio");
					}
					if(reader.GetAttribute("video") != null) {
						video = reader.GetAttribute("video");
					}
					if (reader.GetAttribute("flags") != null) {
						flags = reader.GetAttribute("flags");
						fl = flags.Split(new char[]{','});
					}
					if(reader.GetAttribute("removeFlags") != null) {
						remflags = reader.GetAttribute("removeFlags");
						rflags = remflags.Split(new char[]{','});
					}
					Util.AddPairPuzzleRoom(name,numberOfPairs,x,y,cardsWidth,cardsHeight,cardsList,back,mandatory,fl,rflags,video,audio,newRoom,newScene,autosave,hDisplay);
				}
			} else if(reader.IsStartElement("Button")) {
				// Attribute names are case-sensitive, so the capitalised "ExitButton" and
				// "PlayButton" must be written exactly that way. Only "true" enables the exit
				// flag.
				string playButton = null;
				if(reader.GetAttribute("x") != null) {
					posx=int.Parse(reader.GetAttribute("x"));
				}
				if(reader.GetAttribute("y") != null) {
					posy=int.Parse(reader.GetAttribute("y"));
				}
				if(reader.GetAttribute("width") != null) {
					width=int.Parse(reader.GetAttribute("width"));
				}
				if(reader.GetAttribute("height") != null) {
					height=int.Parse(reader.GetAttribute("height"));
				}
				if(reader.GetAttribute("cursor") != null) {
					// The cursor type string is mapped to an id by Util.GetCursorType. Without the
					// attribute, the cursor stays HOVERICON_CURSOR_NONE.
					cursor=Util.GetCursorType(reader.GetAttribute("cursor"));
				}
				if(reader.GetAttribute("audio") != null) {
					audio = reader.GetAttribute("audio");
				}
				if(reader.GetAttribute("video") != null) {
					video = reader.GetAttribute("video");
				}
				if(reader.GetAttribute("items") != null) {
					items=reader.GetAttribute("items").Split(new char[] {','});
				}
				if (reader.GetAttribute("flags") != null) {
					flags = reader.GetAttribute("flags");
					fl = flags.Split(new char[]{','});
				}
				if(reader.GetAttribute("ExitButton") == "true") {
					exitButton = true;
				}
				if(reader.GetAttribute("removeFlags") != null) {
					remflags = reader.GetAttribute("removeFlags");
					rflags = remflags.Split(new char[]{','});
				}
				if(reader.GetAttribute("prerequisites") != null) {
					prerequisites = reader.GetAttribute("prerequisites");
					pre=prerequisites.Split(new char[] {','});
				}
				if(reader.GetAttribute("forbidden") != null) {
					forbidden = reader.GetAttribute("forbidden");
					forb=forbidden.Split(new char[]{','});
				}
				if(reader.GetAttribute("missing") != null) {
					missing = reader.GetAttribute("missing").Split(new char[]{','});
				}
				if(reader.GetAttribute("atleastone") != null) {
					atleastone = reader.GetAttribute("atleastone").Split(new char[]{','});
				}

				if(reader.GetAttribute("texture") != null) {
					texture = reader.GetAttribute("texture");
				}
				
				if(reader.GetAttribute("hoveringTexture") != null) {
					altTexture = reader.GetAttribute("hoveringTexture");
				}
				if(reader.GetAttribute("newScene") != null) {
					newScene = reader.GetAttribute("newScene");
				} 
				if(reader.GetAttribute("newRoom") != null) {
					newRoom = sceneName+"/"+reader.GetAttribute("newRoom");
				}
				if(reader.GetAttribute("PlayButton") != null) {
					playButton = reader.GetAttribute("PlayButton");
				}
				Util.AddGeneralButton(name,posx,posy,width,height,cursor,newRoom,newScene,pre,forb,audio,video,texture,altTexture,playButton,exitButton,fl,rflags,items,missing,atleastone);
			
			} else if(reader.IsStartElement("DeleteSaveButton")){
				// The button, its confirmation pop-up and the pop-up's confirm and cancel areas
				// each get their own rectangle. Any coordinate that is not given stays 0. The
				// pop-up attributes start with a lowercase "popUp", while Confirm* and Cancel* are
				// capitalised.
				int popUpX = 0;
				int popUpY = 0;
				int popUpWidth = 0;
				int popUpHeight = 0;
				int confirmX = 0;
				int confirmY = 0;
				int confirmWidth = 0;
				int confirmHeight = 0;
				int cancelX = 0;
				int cancelY = 0;
				int cancelWidth = 0;
				int cancelHeight = 0;
				string popUpTexture = string.Empty;
				if(reader.GetAttribute("x") != null) {
					posx=int.Parse(reader.GetAttribute("x"));
				}
				if(reader.GetAttribute("y") != null) {
					posy=int.Parse(reader.GetAttribute("y"));
				}
				if(reader.GetAttribute("width") != null) {
					width=int.Parse(reader.GetAttribute("width"));
				}
				if(reader.GetAttribute("height") != null) {
					height=int.Parse(reader.GetAttribute("height"));
				}
				if(reader.GetAttribute("texture") != null) {
					texture = reader.GetAttribute("texture");
				}
				
				if(reader.GetAttribute("popUpX") != null) {
					popUpX = int.Parse(reader.GetAttribute("popUpX"));
				}
				if(reader.GetAttribute("popUpY") != null) {
					popUpY = int.Parse(reader.GetAttribute("popUpY"));
				}
				if(reader.GetAttribute("popUpWidth") != null) {
					popUpWidth = int.Parse (reader.GetAttribute("popUpWidth"));
				}
				if(reader.GetAttribute("popUpHeight") != null) {
					popUpHeight = int.Parse(reader.GetAttribute("popUpHeight"));
				}
				if(reader.GetAttribute("popUpTexture") != null) {
					popUpTexture = reader.GetAttribute("popUpTexture");
				}
				
				if(reader.GetAttribute("ConfirmX") != null) {
					confirmX = int.Parse(reader.GetAttribute("ConfirmX"));
				}
				if(reader.GetAttribute("ConfirmY") != null) {
					confirmY = int.Parse(reader.GetAttribute("ConfirmY"));
				}
				if(reader.GetAttribute("ConfirmWidth") != null) {
					confirmWidth = int.Parse(reader.GetAttribute("ConfirmWidth"));
				}
				if(reader.GetAttribute("ConfirmHeight") != null) {
					confirmHeight = int.Parse(reader.GetAttribute("ConfirmHeight"));
				}
				
				if(reader.GetAttribute("CancelX") != null) {
					cancelX = int.Parse(reader.GetAttribute("CancelX"));
				}
				if(reader.GetAttribute("CancelY") != null) {
					cancelY = int.Parse(reader.GetAttribute("CancelY"));
				}
				if(reader.GetAttribute("CancelWidth") != null) {
					cancelWidth = int.Parse(reader.GetAttribute("CancelWidth"));
				}
				if(reader.GetAttribute("CancelHeight") != null) {
					cancelHeight = int.Parse(reader.GetAttribute("CancelHeight"));
				}

				if(reader.GetAttribute("hoveringTexture") != null) {
					altTexture = reader.GetAttribute("hoveringTexture");
				}
				if(reader.GetAttribute("cursor") != null) {
					cursor = Util.GetCursorType(reader.GetAttribute("cursor"));
				}
				Util.AddDeleteSaveButton(name,posx,posy,width,height,texture,altTexture,cursor,popUpX,popUpY,popUpWidth,popUpHeight,popUpTexture,confirmX,confirmY,confirmWidth,confirmHeight,cancelX,cancelY,cancelWidth,cancelHeight);
			} else if(reader.IsStartElement("OptionButton")) {
				if(reader.GetAttribute("x") != null) {
					posx=int.Parse(reader.GetAttribute("x"));
				}
				if(reader.GetAttribute("y") != null) {
					posy=int.Parse(reader.GetAttribute("y"));
				}
				if(reader.GetAttribute("width") != null) {
					width=int.Parse(reader.GetAttribute("width"));
				}
				if(reader.GetAttribute("height") != null) {
					height=int.Parse(reader.GetAttribute("height"));
				}
				if(reader.GetAttribute("texture") != null) {
					texture = reader.GetAttribute("texture");
				}
				
				if(reader.GetAttribute("hoveringTexture") != null) {
					altTexture = reader.GetAttribute("hoveringTexture");
				}
				if(reader.GetAttribute("cursor") != null) {
					cursor = Util.GetCursorType(reader.GetAttribute("cursor"));
				}
				Util.AddOptionButton(name,posx,posy,width,height,texture,altTexture,cursor);
				
			} else if(reader.IsStartElement("Objective")) {
				string text = string.Empty;
				if(reader.GetAttribute("prerequisites") != null) {
					prerequisites = reader.GetAttribute("prerequisites");
					pre=prerequisites.Split(new char[] {','});
				}
				if(reader.GetAttribute("forbidden") != null) {
					forbidden = reader.GetAttribute("forbidden");
					forb=forbidden.Split(new char[]{','});
				}
				if(reader.GetAttribute("missing") != null) {
					missing = reader.GetAttribute("missing").Split(new char[]{','});
				}
				if(reader.GetAttribute("atleastone") != null) {
					atleastone = reader.GetAttribute("atleastone").Split(new char[]{','});
				}
				if(reader.GetAttribute("text") != null) {
					text = reader.GetAttribute("text");
				}
				Util.AddObjective(text,pre,forb,missing,atleastone);
			} else if(reader.IsStartElement("ItemInteraction")) {
				string item = string.Empty;
				string itemAudio = string.Empty;
				if(reader.GetAttribute("item") != null) {
					item = reader.GetAttribute("item");
				}
				if(reader.GetAttribute("audio") != null) {
					itemAudio = reader.GetAttribute("audio");
				}
				if (reader.GetAttribute("flags") != null) {
					flags = reader.GetAttribute("flags");
					fl = flags.Split(new char[]{','});
				}
				if(reader.GetAttribute("removeFlags") != null) {
					remflags = reader.GetAttribute("removeFlags");
					rflags = remflags.Split(new char[]{','});
				}
				if(reader.GetAttribute("prerequisites") != null) {
					prerequisites = reader.GetAttribute("prerequisites");
					pre=prerequisites.Split(new char[] {','});
				}
				if(reader.GetAttribute("forbidden") != null) {
					forbidden = reader.GetAttribute("forbidden");
					forb=forbidden.Split(new char[]{','});
				}
				if(reader.GetAttribute("missing") != null) {
					missing = reader.GetAttribute("missing").Split(new char[]{','});
				}
				if(reader.GetAttribute("atleastone") != null) {
					atleastone = reader.GetAttribute("atleastone").Split(new char[]{','});
				}
				if(reader.GetAttribute("video") != null) {
					video = reader.GetAttribute("video");
				}
				if(reader.GetAttribute("newRoom") != null) {
					newRoom = sceneName+"/"+reader.GetAttribute("newRoom");
				}
				if(reader.GetAttribute("newScene") != null) {
					newScene = reader.GetAttribute("newScene");
				}
				Util.AddItemInteraction(name,item,itemAudio,video,fl,rflags,newRoom,newScene,pre,forb,missing,atleastone);
			} else if(reader.IsStartElement("HiddenObject")) {
				// Only the exact string "true" marks the object as mandatory.
				bool mandatory = false;
				string objectName = string.Empty;
				if(reader.GetAttribute("x") != null) {
					posx=int.Parse(reader.GetAttribute("x"));
				}
				if(reader.GetAttribute("y") != null) {
					posy=int.Parse(reader.GetAttribute("y"));
				}
				if(reader.GetAttribute("width") != null) {
					width=int.Parse(reader.GetAttribute("width"));
				}
				if(reader.GetAttribute("height") != null) {
					height=int.Parse(reader.GetAttribute("height"));
				}
				if(reader.GetAttribute("texture") != null) {
					texture = reader.GetAttribute("texture");
				}
				if(reader.GetAttribute("mandatory") != null && reader.GetAttribute("mandatory") == "true") {
					mandatory = true;
				}
				if(reader.GetAttribute("objectName") != null) {
					objectName = reader.GetAttribute("objectName");
				}
				Util.AddHiddenObject(name,posx,posy,width,height,texture,mandatory,objectName);
			} else if(reader.IsStartElement("Hub")) {
				if(reader.GetAttribute("prerequisites") != null) {
					prerequisites = reader.GetAttribute("prerequisites");
					pre=prerequisites.Split(new char[] {','});
				}
				if(reader.GetAttribute("forbidden") != null) {
					forbidden = reader.GetAttribute("forbidden");
					forb=forbidden.Split(new char[]{','});
				}
				if(reader.GetAttribute("missing") != null) {
					missing = reader.GetAttribute("missing").Split(new char[]{','});
				}
				if(reader.GetAttribute("atleastone") != null) {
					atleastone = reader.GetAttribute("atleastone").Split(new char[]{','});
				}
				if(reader.GetAttribute("newRoom") != null) {
					newRoom = sceneName+"/"+reader.GetAttribute("newRoom");
				}
				Util.AddHubOption(name, newRoom, pre, forb,missing,atleastone);
			} else if(reader.IsStartElement("TimedEvent")) {
				// The delay defaults to 0.5 s. float.Parse uses the invariant culture, so "1.5" is
				// read the same in every locale, while a malformed value throws and aborts the
				// load.
				float time = 0.5f;
				if(reader.GetAttribute("time") != null) {
					time = float.Parse (reader.GetAttribute ("time"), CultureInfo.InvariantCulture);
				}
				if(reader.GetAttribute("audio") != null) {
					audio = reader.GetAttribute("audio");
				}
				if(reader.GetAttribute("video") != null) {
					video = reader.GetAttribute("video");
				}
				if(reader.GetAttribute("flags") != null) {
					flags = reader.GetAttribute("flags");
					fl = flags.Split(new char[]{','});
				}
				if(reader.GetAttribute("removeFlags") != null) {
					remflags = reader.GetAttribute("removeFlags");
					rflags = remflags.Split(new char[]{','});
				}
				if(reader.GetAttribute("prerequisites") != null) {
					prerequisites = reader.GetAttribute("prerequisites");
					pre=prerequisites.Split(new char[] {','});
				}
				if(reader.GetAttribute("forbidden") != null) {
					forbidden = reader.GetAttribute("forbidden");
					forb=forbidden.Split(new char[]{','});
				}
				if(reader.GetAttribute("missing") != null) {
					missing = reader.GetAttribute("missing").Split(new char[]{','});
				}
				if(reader.GetAttribute("atleastone") != null) {
					atleastone = reader.GetAttribute("atleastone").Split(new char[]{','});
				}
				
				if(reader.GetAttribute("newScene") != null) {
					newScene = reader.GetAttribute("newScene");
				} 
				if(reader.GetAttribute("newRoom") != null) {
					newRoom = sceneName+"/"+reader.GetAttribute("newRoom");
				}
				Util.AddTimedEvent(name,time,newRoom,newScene,pre,forb,audio,video,fl,rflags,missing,atleastone);
			} else if(reader.IsStartElement("BackgroundElement")) {
				// A static image in the current room, drawn at the given design rectangle when its
				// conditions hold.
				if(reader.GetAttribute("x") != null) {
					posx=int.Parse(reader.GetAttribute("x"));
				}
				if(reader.GetAttribute("y") != null) {
					posy=int.Parse(reader.GetAttribute("y"));
				}
				if(reader.GetAttribute("width") != null) {
					width=int.Parse(reader.GetAttribute("width"));
				}
				if(reader.GetAttribute("height") != null) {
					height=int.Parse(reader.GetAttribute("height"));
				}
				if(reader.GetAttribute("texture") != null) {
					texture = reader.GetAttribute("texture");
				}
				if(reader.GetAttribute("prerequisites") != null) {
					prerequisites = reader.GetAttribute("prerequisites");
					pre=prerequisites.Split(new char[] {','});
				}
				if(reader.GetAttribute("forbidden") != null) {
					forbidden = reader.GetAttribute("forbidden");
					forb=forbidden.Split(new char[]{','});
				}
				if(reader.GetAttribute("atleastone") != null) {
					atleastone = reader.GetAttribute("atleastone").Split(new char[]{','});
				}
				if(reader.GetAttribute("missing") != null) {
					missing = reader.GetAttribute("missing").Split(new char[]{','});
				}
				Util.AddBackgroundElement(name,posx,posy,width,height,texture,pre,forb,atleastone,missing);
			} 
		}
		reader.Close();
		// If the file contains no Room or Minigame, roomToLoad is still the empty string when it
		// is passed here.
		Util.SetCurrentRoom(roomToLoad);
		LoadOptionScreen();
	}

	/// <summary>
	/// Every component added here must be a Button, because OnGUI casts each entry to Button and
	/// would throw an InvalidCastException otherwise.
	/// </summary>
	public void AddButtonToScene(SceneComponent component) {
		this.buttons.Add (component);
	}

	/// <summary>
	/// Grants ten of the item flags that OnGUI can draw. The alphabet, code, bottle, toothbrush,
	/// shoeprint, cigaret, mug and vest flags are not granted.
	/// </summary>
	public void getAllItems() {
		Util.AddFlag(FlagList.FLAG_ITEM_CELLPHONE);
		Util.AddFlag(FlagList.FLAG_ITEM_FLASHLIGHT);
		Util.AddFlag(FlagList.FLAG_ITEM_GUN);
		Util.AddFlag(FlagList.FLAG_ITEM_HAMMER);
		Util.AddFlag(FlagList.FLAG_ITEM_KEYS);
		Util.AddFlag(FlagList.FLAG_ITEM_USBKEY);
		Util.AddFlag(FlagList.FLAG_ITEM_MAP);
		Util.AddFlag(FlagList.FLAG_ITEM_PAPERCLIPA);
		Util.AddFlag(FlagList.FLAG_ITEM_PAPERCLIPB);
		Util.AddFlag(FlagList.FLAG_ITEM_WALLET);
	}

	public void SetDisplayInventory(bool disp) {
		this._displayInventoryInScene = disp;
	}

	public bool IsInventoryDisplayed() {
		return this._displayInventoryInScene;
	}

	/// <summary>
	/// Play is allowed only when _isPlayable is set and the object named SCENEMANAGER_NAME carries
	/// no PopUp component.
	/// </summary>
	public bool IsPlayable() {
		return GameObject.Find(Util.SCENEMANAGER_NAME).GetComponents(typeof(PopUp)).Length < 1 && _isPlayable;
	}

	public void DisplayItems(bool b) {
		this._displayItems = b;
	}

	/// <summary>
	/// The volume is read from Config on every call, so volume changes apply to the next page
	/// sound.
	/// </summary>
	public void PlayPageSound() {
		this.pageSound.volume	 = Config.GetVolume();
		this.pageSound.PlayOneShot(this.pageSound.clip);
	}

	/// <summary>
	/// Runs for each GUI event. It chooses the cursor from the hovered buttons, draws the invisible
	/// help close button, and then draws the inventory bar, help button and item buttons in scaled
	/// screen coordinates. Design coordinates are multiplied by RESOLUTION_RATIO and shifted by the
	/// offsets.
	/// </summary>
	private void OnGUI() {
		bool handCursor = false;
		int width = Mathf.FloorToInt(30*Config.RESOLUTION_RATIO);
		int ypos = Mathf.FloorToInt(Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * 375);
		// Hover checks are skipped while the current room is "video". When several buttons report
		// hovering, the last one in the list sets the cursor.
		if(Util.GetCurrentRoom() != "video") {
			for(var i=0;i<buttons.Count;i++) {
				if(((Button)buttons[i]).IsHovering() == true) {
					handCursor = true;
					_cursor = ((Button)buttons[i]).GetCursorType();
				}
			}
		}
		// While input is blocked, the blocked cursor is shown and the close button below is
		// neither drawn nor clickable.
		if(_blockInput > 0) {
			Cursor.SetCursor(Resources.Load (Util.HOVERICON_CURSOR_BLOCKED_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
		} else {
			// An invisible button placed 100 scaled px right of the panel's left edge, moving with
			// the panel. Clicking it clears the help flag so Update slides the panel back out.
			if(GUI.Button(new Rect(_posMarkX+100*Config.RESOLUTION_RATIO, 335 * Config.RESOLUTION_RATIO + Config.OFFSET_HEIGHT, 130*Config.RESOLUTION_RATIO, 30*Config.RESOLUTION_RATIO), string.Empty, style)) {
				_blockButtonForHelp = false;
			}
			// A hover cursor is applied only when a button is hovered and help is not shown. In
			// every other case, the default "none" cursor texture is set.
			if(handCursor == true && !_blockButtonForHelp) {
				if(_cursor==Util.HOVERICON_CURSOR_HAND) {
					Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_HAND_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
				} else if(_cursor==Util.HOVERICON_CURSOR_ZOOM) {
					Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_ZOOM_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
				} else if(_cursor==Util.HOVERICON_CURSOR_UP) {
					Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_UP_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
				} else if(_cursor==Util.HOVERICON_CURSOR_DOWN) {
					Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_DOWN_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
				}  else if(_cursor==Util.HOVERICON_CURSOR_LEFT) {
					Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_LEFT_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
				}  else if(_cursor==Util.HOVERICON_CURSOR_RIGHT) {
					Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_RIGHT_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
				} else if(_cursor==Util.HOVERICON_CURSOR_NONE) {
					Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_NONE_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
				}
				
			} else {
				Cursor.SetCursor (Resources.Load (Util.HOVERICON_CURSOR_NONE_PATH) as Texture2D, new Vector2(0,0), CursorMode.Auto);
			}
		}

		if(_displayInventoryInScene) {
			//Affichage et interaction avec l'inventaire.
			if(Input.mousePosition.y > -1000 && _hideInventory <= 0) {
				GUI.DrawTexture(new Rect(Config.OFFSET_WIDTH, Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * 355, Config.RESOLUTION_RATIO * Config.WINDOW_WIDTH, Config.RESOLUTION_RATIO * 50), Resources.Load ("Inventory/hud_bg") as Texture2D);
				Util.DisplayObjectives();

				// This is the help button's area in GUI coordinates, where y grows downward.
				// Input.mousePosition has y growing upward, so the vertical hover test flips it
				// with Screen.height − y. For example, on a 400 px tall screen with ratio 1 and
				// offset 0, y_rect is 363 and the hover band is mouse y between −7 and 37.
				int x_rect = Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * 30);
				int y_rect = Mathf.FloorToInt(Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * 363);
				int width_rect = Mathf.FloorToInt(Config.RESOLUTION_RATIO * 54);
				int height_rect = Mathf.FloorToInt(Config.RESOLUTION_RATIO * 44);
											
				Texture t;
				if(Input.mousePosition.x > x_rect && Input.mousePosition.x < x_rect+width_rect) {
					if(Input.mousePosition.y < Screen.height - y_rect && Input.mousePosition.y > Screen.height - y_rect - height_rect) {
						t = Resources.Load("Inventory/hud_ross_hover") as Texture;
					} else {
						t = Resources.Load("Inventory/hud_ross") as Texture;
					}
				} else {
					t = Resources.Load("Inventory/hud_ross") as Texture;
				}
				 

				if(GUI.Button(new Rect(x_rect,y_rect , width_rect,height_rect),t, style)) {
					Util.DisplayHelp();
				}
				// Held items are packed left to right in the fixed order of the checks below, not
				// in the order they were obtained. Slot n starts at OFFSET_WIDTH +
				// RESOLUTION_RATIO × (5 + n) × 40, so at ratio 1 and offset 0 the third held item
				// (n = 2) is at x 280. Every slot is a square 30 scaled px wide.
				int number_of_places_used = 0;
				// When item display is off, the bar and help button still appear, but no item
				// buttons are drawn.
				if(_displayItems) {
					if(Util.CheckFlag(FlagList.FLAG_ITEM_CELLPHONE)) {
						// Clicking an item's button hands its flag to Util.UseItemFromInventory.
						// The slot counter advances even when the button is not clicked, so later
						// items shift right.
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used) * 40) , ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_CELLPHONE) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_CELLPHONE);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_FLASHLIGHT)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used) * 40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_FLASHLIGHT) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_FLASHLIGHT);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_GUN)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used) * 40) , ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_GUN) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_GUN);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_HAMMER)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used) * 40) , ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_HAMMER) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_HAMMER);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_KEYS)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used) * 40) , ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_KEYS) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_KEYS);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_MAP)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used) * 40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_MAP) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_MAP);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_PAPERCLIPA)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used) * 40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_PAPERCLIPA) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_PAPERCLIPA);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_PAPERCLIPB)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_PAPERCLIPB) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_PAPERCLIPB);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_USBKEY)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_USBKEY) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_USBKEY);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_WALLET)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_WALLET) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_WALLET);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_ALPHABET)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_ALPHABET) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_ALPHABET);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_CODE)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_CODE) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_CODE);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_BOTTLE)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_BOTTLE) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_BOTTLE);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_TOOTHBRUSH)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_TOOTHBRUSH) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_TOOTHBRUSH);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_SHOEPRINT)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_SHOEPRINT) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_SHOEPRINT);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_CIGARET)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_CIGARET) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_CIGARET);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_MUG)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_MUG) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_MUG);
						}
						number_of_places_used++;
					}
					if(Util.CheckFlag(FlagList.FLAG_ITEM_VEST)) {
						if(GUI.Button(new Rect(Mathf.FloorToInt(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * (5 + number_of_places_used)*40), ypos, width, width), Resources.Load("Objects/"+FlagList.FLAG_ITEM_VEST) as Texture, style)) {
							Util.UseItemFromInventory(FlagList.FLAG_ITEM_VEST);
						}
						number_of_places_used++;
					}
				}
			} else {
				Util.HideObjectives();
			}
		}
	
	}
}

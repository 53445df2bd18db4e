using UnityEngine;

public class VisualElement : SceneComponent {
	
	protected string[] prerequisites = new string[0]; //What flags the button need to show on the screen
	protected string[] forbiddens= new string[0]; 
	protected string[] missingFlags= new string[0]; //What flags shouldn't be valid for the object to -->show
    protected string[] atLeastOne = new string[0];
	protected bool isDisplayed; //test Flagstatus
	protected string roomName; //to what the sceneComonenet belongs
	protected SceneManager sm; //Manager to handle the button
	protected Texture _texture = null; //the texture that the button display
	protected MovieTexture _mTexture = null; //the texture that the button display if video

	protected bool _loop;
	protected bool _resetVid;
    protected AudioSource _movieAudio;
	public VisualElement () {}


    /// <summary>
    /// True when prerequisites is empty; otherwise every listed flag must be set.
    /// </summary>
    protected virtual bool CheckPrerequisiteFlags(){
		bool isTrue = (prerequisites.Length > 0) ? Util.CheckFlag(prerequisites[0]) : true;
		for (int i = 0; i < prerequisites.Length; i++) {
			isTrue = isTrue && Util.CheckFlag(prerequisites[i]);
		}
		return isTrue;
	}

	//////////Setting the boolean/////
	public void SetLoopVideo(bool loop){
		_loop = loop;
	}

	public void SetAutoresetVideo(bool autor){
		_resetVid = autor;
	}
    //////////////////////////////
	//To set the texture and select if it is an audio or a video
	public void SetTexture(string path){
		_mTexture = Resources.Load (path) as MovieTexture;
        if (_mTexture == null)
        {
            _texture = Resources.Load(path) as Texture;
        }
        else{
            _movieAudio = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(AudioSource)) as AudioSource;
            _movieAudio.clip = _mTexture.audioClip;
            if (_loop){
                _mTexture.loop = true;
                _movieAudio.loop = true;
            }
        }
    }

    /// <summary>
    /// True when forbiddens is empty; otherwise none of the listed flags may be set.
    /// </summary>
    protected virtual bool CheckForbiddenFlags(){
		bool isTrue = (forbiddens.Length > 0) ? !Util.CheckFlag(forbiddens[0]) : true;
		for (int i = 0; i < forbiddens.Length; i++) {
			isTrue = isTrue && !Util.CheckFlag(forbiddens[i]);
		}
		return isTrue;
	}

    /// <summary>
    /// True when atLeastOne is empty; otherwise one set flag is enough, e.g. {"a","b"} with only
    /// "b" set gives true.
    /// </summary>
    protected virtual bool CheckAtLeastOneFlags() {
        bool isTrue = (atLeastOne.Length > 0) ? false : true;
        for (int i = 0; i < atLeastOne.Length; i++)
        {
            isTrue = isTrue || Util.CheckFlag(atLeastOne[i]);
        }
        return isTrue;
    }

    /// <summary>
    /// False only when missingFlags is non-empty and every listed flag is set, so an empty list
    /// never hides the element.
    /// </summary>
    protected virtual bool CheckMissingFlags(){
		bool isTrue = (missingFlags.Length > 0) ? Util.CheckFlag(missingFlags[0]) : false;
		    for (int i = 0; i < missingFlags.Length; i++){
			    isTrue = isTrue && Util.CheckFlag (missingFlags [i]);
		    }
		return !isTrue;
	}

	protected virtual bool CheckSpecial(){
		return true;
	}

	/// <summary>
	/// All checks must pass, and &amp;&amp; stops at the first false one, so the checks after it
	/// are not called in that frame.
	/// </summary>
	protected virtual bool IsDisplayed () {
		bool isTrue = CheckMissingFlags () && CheckForbiddenFlags () && CheckSpecial () && CheckPrerequisiteFlags() && CheckArea() && CheckAtLeastOneFlags();
		return isTrue;
	}

	/// <summary>
	/// A null roomName matches only when the current room is null as well.
	/// </summary>
	protected virtual bool CheckArea() {
		return (roomName == Util.GetCurrentRoom());
	}

	public void SetPrerequisites(string[] con){
		prerequisites = con;
	}

	public void SetForbiddens(string[] con){
		forbiddens = con;
	}

    public void SetAtLeastOneFlag(string[] atl) {
        atLeastOne = atl;
    }

    public void SetMissingFlags (string[] mis){
		missingFlags = mis;
	}

	public void SetRoomName(string rm){
		roomName = rm;
	}

	public string GetRoomName(){
		return roomName;
	}
}

/*
 * A button shown only in the "video" room, whatever the flags. A click ends the current FrontVideo
 * early and moves to the next scene if one is set, otherwise to the next room.
 */
using UnityEngine;

public class SkipButton : Button {

	private FrontVideo fv;

	private string _nextRoom = string.Empty;
	private string _nextScene = string.Empty;

	public SkipButton () { }

	private void Awake(){

		changeDepth (Util.DEPTH_SKIP);
		roomName = "video";

		SetTexture ("Buttons/Skip-Blanc-150x50");
	
		Settings (Config.WINDOW_WIDTH-44, 12, 32, 23);

	}

	public void setFrontVideo(FrontVideo vid) {
		fv = vid;
	}

	public void SetNextScene(string ns) {
		_nextScene = ns;
	}

	public void SetNextRoom(string nr) {
		_nextRoom = nr;
	}

	public void EndVideo() {
		
		// setFrontVideo must have run first, because fv is used without a null check.
		fv.Destroy();
		Destroy (fv);

		if (_nextScene != string.Empty) {
			Util.ChangeScene(_nextScene);
		} else {
			Util.SetCurrentRoom (_nextRoom);
		}
	}


	protected override bool IsDisplayed() {
		return CheckArea ();
	}



	protected override void ActionWhenClicked() {
		EndVideo ();
	}
}

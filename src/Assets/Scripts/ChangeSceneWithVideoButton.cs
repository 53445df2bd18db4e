/*
 * A button that moves to another scene. When a video name is set, it hands the video, the target
 * scene and the current room to a FrontVideo added to the scene manager object; otherwise it
 * changes scene directly.
 */
using UnityEngine;

public class ChangeSceneWithVideoButton : Button {



	private string _newSceneName;
	private string _videoName = string.Empty;

	public ChangeSceneWithVideoButton () { }


    public void SetNewSceneName(string name) {
        _newSceneName = name;
    }

	public void SetVideo(string name) {
		_videoName = name;
	}


	protected override void ActionWhenClicked() {


		if (_videoName != string.Empty) {
			FrontVideo fv = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo)) as FrontVideo;
			fv.ChangeTexture(_videoName);
			fv.ChangeDestScene(_newSceneName);
			fv.SetRoomName(Util.GetCurrentRoom());
		} else {
			Util.ChangeScene(_newSceneName);
		}
	}
}

/*
 * A general-purpose button configured through setters. A click runs the first matching action:
 * quit the application, start playing from a scene, or else apply flag changes, show a found-items
 * popup, and then play a video, play a voice-over, change scene or change room. SetItems builds
 * the popup text and makes picked items both set on click and forbidden afterwards.
 */
using UnityEngine;

public class OmniButton : Button {


	private string _newRoomName;
	private string _newSceneName;
    private string _audioName;
	private string _videoName;
	private string _playButtonStartScene;
	private bool _exitButton;

	public OmniButton() { }

    //To make a button able to alter the flows and not only displaying video or pictures
    //this Action shouldn't be here everything should be inside the flow but putting it in the flow is very hard cause it is done to avoid too many conditional statements
	public void SetItems(string[] items){
		// For example, items [keys, wallet] give "You found your keys, your wallet.". Items
		// without any of the three known flags leave _popupText null, so no popup appears. Merging
		// the items into the forbidden flags hides the button once they are set. An empty array
		// changes nothing.
		if (items.Length > 0){


            bool moreThanOne = false;
            _popupText = "You found ";
            for (int j = 0; j < items.Length; j++)
            {
                if (items [j] == FlagList.FLAG_ITEM_CELLPHONE) {
                    if (moreThanOne) {
						_popupText += ", ";
					} else {
						moreThanOne = true;
					}
					_popupText += "your cellphone";
				}
				if (items [j] == FlagList.FLAG_ITEM_KEYS) {
					if (moreThanOne) {
						_popupText += ", ";
					} else {
						moreThanOne = true;
					}
					_popupText += "your keys";
				}
				if (items [j] == FlagList.FLAG_ITEM_WALLET) {
					if (moreThanOne) {
						_popupText += ", ";
					} else {
						moreThanOne = true;
					}
					_popupText += "your wallet";
				}



		}
			_popupText = moreThanOne ? _popupText + "." : null;
			_flags = Util.MergeStringArrays (_flags, items);

			forbiddens = Util.MergeStringArrays (forbiddens, items);

		}
	}
    //THESE ARE MORE DANGEROUS ActionButtons
	public void SetExitButton(bool exit){
        _exitButton = exit;
    }

	public void SetVideo(string vid) {
		_videoName = vid;
	}

	public void SetNewRoom(string nr) {
		_newRoomName = nr;
	}

    public void SetAudio(string audio) {
        _audioName = audio;
    }

    public void SetNewScene(string ns) {
        _newSceneName = ns;
    }

    public void SetPlayButtonStartScene(string ss) {
        _playButtonStartScene = ss;
    }

	protected override void ActionWhenClicked() {

        // Exit takes priority over the start scene, and the flag branch runs only when neither is
        // set.
        if (_exitButton) {
            print("exit");
            Application.Quit();
        } else if (_playButtonStartScene != null){
            Util.StartPlaying(_playButtonStartScene);

        } else {

            // Each click in this branch adds the flags and then removes the deactivation flags.
            Util.AddFlags(_flags);
            Util.RemoveFlags(_flagsDeactivate);
            if (!string.IsNullOrEmpty(_popupText)) {
                PopUp pc = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(PopUp)) as PopUp;
                pc.SetPopupText(_popupText);
            }


            // A video takes precedence over audio and navigation. Any destination room or scene is
            // passed to FrontVideo instead of being applied here.
            if (_videoName != null) {
                FrontVideo fv = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo)) as FrontVideo;
                fv.ChangeTexture(_videoName);
                if (_newRoomName != null)
                {
                    fv.ChangeDestRoom(_newRoomName);
                }

                if (_newSceneName != null)
                {
                    fv.ChangeDestScene(_newSceneName);
                }

                fv.SetRoomName(Util.GetCurrentRoom());
            }
            else if (_audioName != null) {
                VoiceOver vo = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(VoiceOver)) as VoiceOver;
                // The voice-over's returned duration both schedules the removal of the VoiceOver
                // component and blocks input for the same time.
                float blockTime = vo.SetVoiceOver(_audioName);
                vo.Play();
                Destroy(vo, blockTime);
                Util.BlockInputsForTimer(blockTime);
            }
            else{
                // Without media, a scene change wins over a room change when both are set.
                if (_newSceneName != null) {
                    Util.ChangeScene(_newSceneName);
                } else if (_newRoomName != null) {
                    Util.SetCurrentRoom(_newRoomName);
                }
            }
		}

	}
}

/*
 * A hand-cursor item button whose texture is named after its first item flag. A click either plays
 * a video, linking the skip button to it, or changes room and shows a found-items popup, and then
 * sets the item flags. Those flags are also its forbidden flags, so the button disappears once the
 * items are picked.
 */
using UnityEngine;

public class PickupItemButton : Button {

	private string [] _flagToActivate = new string[0];
	protected bool valid;
	protected bool nonValid;
	private string _newRoom = string.Empty;
	protected string _video = string.Empty;

	public PickupItemButton() {}


	/// <summary>
	/// The array needs at least one element, because its first entry names the texture. An array
	/// without a known item leaves the popup text empty, which skips the popup. SetForbiddens
	/// replaces any earlier forbidden flags.
	/// </summary>
	public void SetFlag(string[] flag) {
		bool moreThanOne = false;
		_flagToActivate = flag;
		SetTexture("Objects/"+_flagToActivate[0]);
		_cursorType = Util.HOVERICON_CURSOR_HAND;

		SetForbiddens(flag);
		_popupText = "You found ";
		for (int i = 0; i < flag.Length; i++) {
			if (flag [i] == FlagList.FLAG_ITEM_CELLPHONE) {
				if (moreThanOne) {
					_popupText += ", ";
				} else {
					moreThanOne = true;
				}
				_popupText += "your cellphone";
			}
			if (flag [i] == FlagList.FLAG_ITEM_KEYS) {
				if (moreThanOne) {
					_popupText += ", ";
				} else {
					moreThanOne = true;
				}
				_popupText += "your keys";
			}
			if (flag [i] == FlagList.FLAG_ITEM_WALLET) {
				if (moreThanOne) {
					_popupText += ", ";
				} else {
					moreThanOne = true;
				}
				_popupText += "your wallet";
			}



		}
		_popupText = moreThanOne ? _popupText + "." : string.Empty;

	}

	public void SetNewRoom(string newRoom) {
		_newRoom = newRoom;
	}

	public void SetVideo(string vid) {
		_video = vid;
	}





	protected override void ActionWhenClicked() {

		// The room changes here only when there is no video; with a video, FrontVideo receives the
		// room as its destination.
		if (_newRoom != string.Empty && _video == string.Empty) {
			Util.SetCurrentRoom(_newRoom);
		}

		if (_video != string.Empty) {
			FrontVideo fv = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo)) as FrontVideo;
			if (_newRoom != string.Empty) {
				fv.ChangeDestRoom(_newRoom);
			}

			fv.ChangeTexture(_video);
			fv.SetRoomName(Util.GetCurrentRoom());

			//edit skip button !
			SceneManager sm= GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
			sm.GetSkipButton().setFrontVideo(fv);

		} else if (_popupText != string.Empty) {
			PopUp pc = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(PopUp)) as PopUp;
			pc.SetPopupText(_popupText);
		}
		Util.AddFlags (_flagToActivate);
	}

}

/*
 * Acts as a redirect: on every Update while displayed it sets the current room to the stored next
 * room.
 */
using UnityEngine;

public class HubOption : VisualElement {

    private string _nextRoom = string.Empty;

    public void SetNextRoom(string nr) {
        this._nextRoom = nr;
    }

    public void Action() {
        Util.SetCurrentRoom(_nextRoom);
    }
    
	void Update () {
		if (IsDisplayed ()) {
            Action ();
        }
    }
}

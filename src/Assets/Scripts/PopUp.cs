/*
 * Shows an item-picked-up box with text and an ok button that removes the component, but only
 * outside the video room; its rectangles are fixed pixels, not scaled by the resolution ratio.
 */
using UnityEngine;

public class PopUp : Layer {

	private string _text;

    public PopUp() {
        
    }

    protected override void GUIBasic() {
		if (Util.GetCurrentRoom () != "video") {
			roomName = Util.GetCurrentRoom ();
			_depth = Util.DEPTH_SKIP;
			GUI.DrawTexture (new Rect (112, 102, 500, 200), Resources.Load ("Buttons/Item_pickedUp") as Texture);
			GUI.Label (new Rect (300, 200, 1000, 100), _text);
			if (GUI.Button (new Rect (350, 240, 30, 30), "ok")) {
				Destroy (this);
			}
		}
    }
    
    public void SetPopupText(string t) {
        this._text = t;
    }

 }

/*
 * A button that asks for confirmation before deleting the save file. A click opens a popup and
 * marks the scene unplayable, which stops Button.OnGUI from drawing or clicking the buttons it
 * gates. ExtraGUI still runs in that state and draws the popup texture with invisible confirm and
 * cancel areas. Confirm deletes Config.SavePath, and either choice closes the popup and makes the
 * scene playable again.
 */
using UnityEngine;
using System.IO;



public class DeleteSaveButton : Button {
    public int _popUpX, _popUpY;
    private int _popUpW, _popUpH;
    private int _confirmX, _confirmY, _confirmW, _confirmH;
    private int _cancelX, _cancelY, _cancelW, _cancelH;

    private string _popUpText;
    private Texture2D _popUpTexture;
    private bool _displayPopUp = false;

	public DeleteSaveButton() {
    }

	protected override void ActionWhenClicked() {
        
        if (_displayPopUp == false)
        {
            _displayPopUp = true;
            sm.SetIsPlayable(false);
        }
	}

    /// <summary>
    /// The text serves as the resource path for the popup image and is also kept in _popupText.
    /// </summary>
    public void SetPopUpText(string text)
    {
        _popupText = text;
        _popUpTexture = Resources.Load(text) as Texture2D;
        print("set to " + text);
    }

    /// <summary>
    /// The popup, confirm and cancel rectangles are stored in design units and are scaled in
    /// ExtraGUI with the same offset and ratio as Button.Settings.
    /// </summary>
    public void SetPopUpRect (int x, int y, int w, int h){
        _popUpX = x;
        _popUpY = y;
        _popUpW = w;
        _popUpH = h;
    }

    public void SetConfirmRect(int x, int y, int w, int h)
    {
        _confirmX = x;
        _confirmY = y;
        _confirmW = w;
        _confirmH = h;
    }

    public void SetCancelRect(int x, int y, int w, int h)
    {
        _cancelX = x;
        _cancelY = y;
        _cancelW = w;
        _cancelH = h;
    }

    protected override void ExtraGUI()
    {
        GUI.depth = Util.DEPTH_FRONT;

        if (_displayPopUp)
        {
            GUI.DrawTexture(new Rect(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * _popUpX, Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * _popUpY, Config.RESOLUTION_RATIO * _popUpW, Config.RESOLUTION_RATIO * _popUpH), _popUpTexture);
            if (GUI.Button(new Rect(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * _confirmX, Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * _confirmY, Config.RESOLUTION_RATIO * _confirmW, Config.RESOLUTION_RATIO * _confirmH), string.Empty, new GUIStyle()))
            {
                // File.Delete does not throw when the file itself is absent, so confirming without
                // a save still closes the popup.
                File.Delete(Config.SavePath);
                _displayPopUp = false;
                sm.SetIsPlayable(true);
            }
            if (GUI.Button(new Rect(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * _cancelX, Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * _cancelY, Config.RESOLUTION_RATIO * _cancelW, Config.RESOLUTION_RATIO * _cancelH), string.Empty, new GUIStyle()))
            {
                _displayPopUp = false;
                sm.SetIsPlayable(true);
            }


        }
    }
}

/*
 * An options-screen button that either toggles full screen or sets it to a fixed value. The fixed
 * value is true unless SetValueToSet changes it.
 */
using UnityEngine;

public class FullScreenButton : Button {

    private bool _toggleFullScreen = false;
    private bool _valueToSet = true;

	public FullScreenButton() {

	}
    public void SetToggleFullScreen(bool b)
    {
        _toggleFullScreen = b;
    }
    public void SetValueToSet(bool b)
    {
        _valueToSet = b;
    }
    /// <summary>
    /// Replaces the room check so the button shows only in the OptionScreen room.
    /// </summary>
    protected override bool CheckArea()
    {
        return Util.GetCurrentRoom() == "OptionScreen";
    }
	protected override void ActionWhenClicked() {
        if (_toggleFullScreen)
        {
            Config.ToggleFullScreen();
        }
        else
        {
            Config.SetFullScreen(_valueToSet);
        }
	}
}

using UnityEngine;

public class CloseHelpButton : Button {

	public CloseHelpButton() {

	}
	/// <summary>
	/// Closing only clears the help-displayed flag.
	/// </summary>
	protected override void ActionWhenClicked() {
        sm.SetHelpDisplayed(false);
    }

    //To remove the button interference with the help button, needed to define another button for it
    protected override bool IsBlockedBySceneManager()
    {
        return false;
    }
}

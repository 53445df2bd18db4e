/*
 * Toggles the options screen. Entering it saves the current room and inventory visibility and
 * hides the objectives; leaving restores both and shows the objectives again. The room is copied
 * each frame, and CheckSpecial limits where the button shows.
 */
using UnityEngine;

public class OptionButton : Button {

	private bool _displayInventory;
	private bool _displayObjectives;
	private string _precScene = string.Empty;


	public OptionButton() { }

	private void Awake(){
		changeDepth (Util.DEPTH_SKIP);
	}

	void Update(){
		// Copying the current room every frame makes CheckArea pass in any room.
		roomName = Util.GetCurrentRoom ();
	}

	protected override void ActionWhenClicked() {
        if (Util.GetCurrentRoom().Equals("OptionScreen"))
        {

            Util.SetDisplayInventory(Util.GetDisplayInventoryBeforeOption());
            Util.SetCurrentRoom(Util.GetSceneBeforeOption());
            Util.DisplayObjectives();
        }
        else
        {
            Util.SetSceneBeforeOption(Util.GetCurrentRoom());
            Util.SetCurrentRoom("OptionScreen");
            Util.SetDisplayInventoryBeforeOption(Util.IsInventoryDisplayed());
            Util.SetDisplayInventory(false);
            Util.HideObjectives();
        }
	}


    /// <summary>
    /// Input.mousePosition counts y from the bottom, so this holds only while the cursor is above
    /// the given threshold near the top of the window. The button stays hidden in the video and
    /// OptionScreen rooms.
    /// </summary>
    protected override bool CheckSpecial()
    {
        return Util.IsOptionDisplayedInScene()
            && Input.mousePosition.y > Config.OFFSET_HEIGHT + (Config.WINDOW_HEIGHT - 50) * Config.RESOLUTION_RATIO
            && !Util.GetCurrentRoom().Equals("video")
            && !Util.GetCurrentRoom().Equals("OptionScreen");
    }

}

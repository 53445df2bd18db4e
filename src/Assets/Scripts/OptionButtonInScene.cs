/*
 * Performs the same options toggle as OptionButton: it swaps into OptionScreen while saving the
 * previous room and inventory visibility, then restores both on the next click. Unlike
 * OptionButton, it keeps the base room check and has no cursor condition.
 */
using UnityEngine;

public class OptionButtonInScene : Button {

    private bool _displayInventory;
    private bool _displayObjectives;


    public OptionButtonInScene() { }

    private void Awake(){
		changeDepth (Util.DEPTH_SKIP);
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
    
}

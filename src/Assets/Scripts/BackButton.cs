/*
 * A notebook-room button that quits the notebook when clicked; Instantiate places it near the
 * top-right corner.
 */
using UnityEngine;

public class BackButton : Button {

	public BackButton () { }

	public void Instantiate() {
		
		changeDepth (Util.DEPTH_SKIP);

		roomName = Util.NOTEBOOK_ROOMNAME;

		SetTexture("Buttons/btn_back");
	
		Settings (Config.WINDOW_WIDTH-70, 12, 60, 23);
		
	}


	protected override void ActionWhenClicked() {

        Notebook.QuitNotebook();

    }
}

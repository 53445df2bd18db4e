/*
 * Draws the help texture in the scene manager's help rectangle at skip depth whenever displayed,
 * refetching the manager and caching isDisplayed on each GUI pass; its area check always passes.
 */
using UnityEngine;

public class HelpPopUp : VisualElement {

    public HelpPopUp() {
    }

    protected override bool CheckArea() {
        return true;
    }
    
	void OnGUI() {
		sm = GameObject.Find (Util.SCENEMANAGER_NAME).GetComponent (typeof(SceneManager)) as SceneManager;
		GUI.depth = Util.DEPTH_SKIP;
		isDisplayed = IsDisplayed();
		if (IsDisplayed ()) {
            
            GUI.DrawTexture (sm.GetHelpRect (), this._texture);
            
        }
        

	}
}

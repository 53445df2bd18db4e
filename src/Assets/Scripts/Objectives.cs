/*
 * Shows the current objective text as a white label at a fixed spot of the scaled window, in every
 * room except the one named "video". It draws only while the base class reports it as displayed
 * and a special authorization has been granted, which starts off false.
 */
using UnityEngine;

public class Objectives : VisualElement {

    private string _objective = string.Empty;
    private int _posX = 450;
    private int _posY = 360;
    private GUIStyle _style;
    private bool _specialAuthorization;
    protected void Awake() {
        _style = new GUIStyle();
        _style.normal.textColor = new Color(1F, 1F, 1F, 1F);
        _style.font = (((SceneManager)GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))).GetFont());
        // The font size scales with the resolution, so a ratio of 1.5 gives size 15.
        _style.fontSize = Mathf.FloorToInt(Config.RESOLUTION_RATIO * 10);
    }

    protected override bool CheckArea(){
        return (Util.GetCurrentRoom() != "video");
    }

    public void SetObjective(string objective) {
        _objective = objective;
    }

    public void SetSpecialAuthorization(bool authorized) {
        _specialAuthorization = authorized;
    }

    protected void OnGUI() {
        GUI.depth = 0;
        if(IsDisplayed() && _specialAuthorization) {
            // Position and the 300x300 label box are both scaled, then shifted by the window
            // offsets.
            GUI.Label(new Rect(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * _posX, Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * _posY ,
                300 * Config.RESOLUTION_RATIO, 300 * Config.RESOLUTION_RATIO), "" + _objective , _style);
        }
    }
}

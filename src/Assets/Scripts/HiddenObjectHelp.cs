/*
 * An on-screen list of the names of hidden objects still to find, filled and emptied by the hidden
 * object room. maxObjects keeps the largest count the list has ever reached, and that value
 * chooses the layout. Up to 8 gives a header plus two-line columns in the scaled window; more
 * gives one vertical list at fixed unscaled pixels. Instantiate must run first, because it creates
 * the list and the text style.
 */
using UnityEngine;
using System.Collections;

public class HiddenObjectHelp : Layer {
    public ArrayList _objectsList;
    public int maxObjects;
    private GUIStyle _style;
    private int _fontSize = 10;

    public void Instantiate() {
        _sm = (SceneManager)GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager));
        _objectsList = new ArrayList();
        _style = new GUIStyle();
        _style.normal.textColor = new Color(1F, 1F, 1F, 1F);
        _style.font = (((SceneManager)GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))).GetFont());
        _style.fontSize = Mathf.FloorToInt(Config.RESOLUTION_RATIO * _fontSize);
    }

    public void AddObject(string o) {
        _objectsList.Add(o);
        // maxObjects never shrinks when names are removed, so the layout does not switch back as
        // objects are found.
        if(_objectsList.Count > maxObjects) { maxObjects = _objectsList.Count; }
    }

    public void RemoveObject(string o) {
        // Removes only the first matching name, so duplicate names each need their own removal.
        _objectsList.Remove(o);
    }

    private void OnGUI() {
        GUI.depth = Util.DEPTH_SKIP - 10;
        int line = 0, column = 0,j =0;
        if(IsDisplayed() && !_sm.BlockButtonForHelp()){
            if (maxObjects <= 8){
                if(_objectsList.Count > 0){
                        GUI.Label(new Rect(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * 200, Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * 355, 
                            200 * Config.RESOLUTION_RATIO, 12 * Config.RESOLUTION_RATIO), "Objects left : ", _style);}      
                for(j=0; j < _objectsList.Count; j++) {
                    GUI.Label(new Rect(Config.OFFSET_WIDTH + Config.RESOLUTION_RATIO * 190 + Config.RESOLUTION_RATIO * 100 * column, 
                        Config.OFFSET_HEIGHT + Config.RESOLUTION_RATIO * 377 + Config.RESOLUTION_RATIO * line * 12,
                        200 * Config.RESOLUTION_RATIO, 12 * Config.RESOLUTION_RATIO), _objectsList[j].ToString(), _style);
                    if(j % 2 != 0) {
                        column++;
                        line = 0;
                    }
                    else {
                        line = 1;
                    }
                }
            }else{
                // This layout ignores the resolution ratio and offsets and uses 25 pixels per row.
                GUI.Label(new Rect(10,100, 140, 30), "Objects left to find :", _style);
                for(j = 0; j < _objectsList.Count; j++) {
                    GUI.Label(new Rect(40, 125 + j * 25, 200, 25), _objectsList[j].ToString(), _style);
                }
            }
        }
    }
}

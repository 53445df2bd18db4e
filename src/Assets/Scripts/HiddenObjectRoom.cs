/*
 * A hidden object mini-game. AddObject declares objects: mandatory ones enter play at once, and
 * the rest wait in a pool. On activation, random pool objects join until the displayed count is
 * reached. Each object in play becomes a scene button linked to this room, and its name goes into
 * the help list if one is set. Names of objects that enter play before SetHiddenObjectHelp are not
 * listed. FoundObject counts finds and sets victory once the minimum is reached.
 */
using UnityEngine;
using System;
using System.Collections;

public class HiddenObjectRoom : MiniGame {
    private int _minToWin;
    private int _maxObjectsDisplayed;
    private int _hoID;
    private int _found;
    private ArrayList _objectsInRoom = new ArrayList();
    private ArrayList _objectsList = new ArrayList();
    private HiddenObjectHelp _hohelp;
    private bool _displayNames = true;
    private int _fontSize = 10;

    public void SetMinToWin(int mn) {
        _minToWin = mn;
    }

    public void SetMaxObjectDisplayed(int max) {
        _maxObjectsDisplayed = max;
    }

    public void AddObject(int x, int y, int w, int h, string texture, bool mandatory, string objectName) {
        

        HiddenObject newObject = (HiddenObject)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(HiddenObject));
        newObject.initialSettings(x, y, w, h);
        // Ids start at 0 and grow by one per declared object, in declaration order.
        newObject.SetID(_hoID); _hoID++;
        newObject.SetFoundIcon(texture);
        newObject.SetObjectName(objectName);

        _objectsList.Add(newObject);

        if(mandatory) { AddToRoom(newObject); }
    }

    private void AddToRoom(HiddenObject ho) {
        // Moving the object out of the pool keeps it from being picked a second time.
        _objectsList.Remove(ho);
        _objectsInRoom.Add(ho);
        ho.SetRoomName(roomName);

        ((SceneManager)GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))).AddButtonToScene(ho);
        ho.SetRoom(this);
        ho.Activate();

        if(_hohelp != null) { _hohelp.AddObject(ho.GetObjectName()); }
    }

    public void FoundObject(HiddenObject o) {
        _found++;
        _objectsInRoom.Remove(o);
        o.Desactivate();
        if(_hohelp != null) { _hohelp.RemoveObject(o.GetObjectName()); }
        // Items hidden during activation are shown again here. Further finds leave victory true.
        if(_found >= _minToWin) { Util.DisplayItems(true); _victory = true; }
    }

    public void SetHiddenObjectHelp(HiddenObjectHelp hoh) {
        _hohelp = hoh;
    }

    protected override void Activate() {
        base.Activate();
        StarParticles sp = (StarParticles)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(StarParticles));
        // Adds the StarParticles component to the scene manager object, where HiddenObject looks
        // one up for its click effect. Victory then waits for the particle duration plus a quarter
        // second.
        _timerBeforeVictory = sp.GetParticleDuration() + 0.25F;

        // Zero means every declared object, mandatory or not, is put in play.
        if(_maxObjectsDisplayed == 0) { _maxObjectsDisplayed = _objectsList.Count + _objectsInRoom.Count; }
        // The seed is only the seconds part of the time of day, so there are 60 possible
        // sequences.
        UnityEngine.Random.seed = Mathf.FloorToInt(System.DateTime.Now.TimeOfDay.Seconds);                   //pour avoir diffs valeurs de random, surtout au debut
        // If mandatory objects already reach the maximum, this is zero or less and nothing is
        // added. Each pick leaves the pool, so later picks draw from what remains.
        int tochoose = _maxObjectsDisplayed - _objectsInRoom.Count;
        for (int i=0;i<tochoose;i++){
            int random = UnityEngine.Random.Range(0, _objectsList.Count);
            AddToRoom((HiddenObject)_objectsList[random]);
        }
        // Zero means every object in play must be found to win.
        if(_minToWin == 0) { _minToWin = _objectsInRoom.Count; }

        // Items stay hidden for the whole game until FoundObject shows them again at victory.
        Util.DisplayItems(false);
        _textStyle = new GUIStyle();
        _textStyle.normal.textColor = new Color(1F, 1F, 1F, 1F);
        _textStyle.font = (((SceneManager)GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))).GetFont());
        _textStyle.fontSize = Mathf.FloorToInt(Config.RESOLUTION_RATIO * _fontSize);
    }

    public void SetDisplayNamesInRoom(bool disp) {
        _displayNames = disp;
    }

    protected override void GUIBasic() {
        base.GUIBasic();
    }
}

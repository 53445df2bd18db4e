/*
 * A clickable hidden object in a room scene. Once the room's clock has finished its animation, a
 * click reports the object as found to its room and starts a star burst at its center. It also
 * adds a background element marking the spot: either a check icon centered on the object or the
 * found texture over the whole rect, as the scene manager chooses. The object responds only while
 * activated, through CheckSpecial.
 */
using UnityEngine;

public class HiddenObject : Button {
    private HiddenObjectRoom _room;
    private int _id;
    private bool _active;
    private string _objectName = string.Empty;
    private string _foundText = string.Empty;
    private StarParticles star;
    private int initial_x;
    private int initial_y;
    private int initial_w;
    private int initial_h;
    private int textX;
    private int textY;
    private int textS;
    private string _check;

    /// <summary>
    /// Stores the rect for the later markers and precomputes a square check icon. Its side is the
    /// shorter side capped at 50, centered in the rect. For example, 120x80 at (10,20) gives side
    /// 50 at (45,35).
    /// </summary>
    public void initialSettings(int x, int y, int width, int height){
        int minSide = (width > height) ? height : width;
        initial_x = x;
        initial_y = y;
        initial_w = width;
        initial_h = height;
        textS = (minSide <= 50) ? minSide : 50;
        textX = initial_x + (width - textS) / 2;
        textY = initial_y + (height - textS) / 2;
        _check = "Minigames/check";
        Settings(x, y, width, height);
    }

    /// <summary>
    /// The room must be set before any click, since ActionWhenClicked reads its clock and reports
    /// to it.
    /// </summary>
    public void SetRoom(HiddenObjectRoom r) {
        _room = r;
        SetRoomName(r.GetRoomName());
    }

    public void SetFoundIcon(string foundText) {
        _foundText = foundText;
    }

    public void SetID(int id) {
        _id = id;
    }

    protected override void ActionWhenClicked() {
        // Clicks made before the room's clock has finished animating are ignored entirely.
        if(_room.GetClock().HasFinishedAnimation()){
            _room.FoundObject(this);
            ClickFX();
            if(sm.IsOnlyCheckForHiddenObjects()){
                Util.AddBackgroundElement(roomName, textX, textY, textS, textS, _check, prerequisites, forbiddens, atLeastOne, missingFlags);
            }else{
                Util.AddBackgroundElement(roomName, initial_x, initial_y, initial_w, initial_h, _foundText, prerequisites, forbiddens, atLeastOne, missingFlags);
            }
        }
    }

    public int GetID() {
        return _id;
    }

    public void Desactivate() {
        _active = false;
    }

    public void Activate() {
        _active = true;
        _cursorType = Util.HOVERICON_CURSOR_NONE;
    }

    protected override bool CheckSpecial() {
        return _active;
    }

    public void SetObjectName(string newname) {
        _objectName = newname;
    }

    public string GetObjectName() {
        return _objectName;
    }

    private void ClickFX() {
        star = (StarParticles)GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(StarParticles));
        // The center uses integer division, so an odd width of 41 gives an offset of 20.
        star.Activate(_xPos + (_width / 2), _yPos + (_height / 2));
    }
}

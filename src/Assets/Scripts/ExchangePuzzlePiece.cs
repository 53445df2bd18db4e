/*
 * A clickable tile of a swap puzzle. It holds one rectangle of pixels cut from a larger picture
 * and shows it as its texture. Each click is handed to its room, which decides on swaps. The piece
 * keeps three values apart: the id the room compares for victory, the posId fixed at creation, and
 * its screen position. While the room has this piece stored, it draws a frame around it.
 */
using UnityEngine;

public class ExchangePuzzlePiece : Button {
    private bool _active;
    private ExchangePuzzleRoom _room;
    private int _id;
    private int _borderSize = 3;
    private float tmpAlpha;
    private int _picHeight;
    private int _picWidth;
    private Color[] _pixels;
    private int posX;
    private int posY;
    private int _posID;

    public void Activate()
    {
        _active = true;
    }

    public void SetPosId(int id)
    {
        _posID = id;
    }

    public int GetPosID()
    {
        return _posID;
    }

    public Texture2D getTexture2D()
    {
        return (Texture2D)_texture;
    }

    /// <summary>
    /// A click only hands the piece to the room, which either stores it or swaps it with the piece
    /// already stored.
    /// </summary>
    protected override void ActionWhenClicked() {
        _room.PieceClicked(this);
    }

    public void SetPos(int x, int y) {
        posX = x;
        posY = y;
    }

    public int GetPiecePosX() {
        return posX;
    }

    public int GetPiecePosY() {
        return posY;
    }

    public void SetRoom(ExchangePuzzleRoom r) {
        _room = r;
    }

    /// <summary>
    /// SetPixels expects width times height colors, so the array passed in must match the size
    /// given.
    /// </summary>
    public void SetPicture(Color[] colors, int width, int height){
        _pixels = colors;
        _picWidth = width;
        _picHeight = height;
        Texture2D _picture1 = new Texture2D(_picWidth, _picHeight);
        _picture1.SetPixels(_pixels);
        _picture1.Apply();
        _texture = _picture1;
    }

    public Color[] GetPicture(){
        print("height : " + _height + " & width = "+ _width);
        return _pixels;
    }

    public void SetId(int id) {
        _id = id;
    }

    public int GetId() {
        return _id;
    }

    protected override void ExtraGUI() {
        base.ExtraGUI();

        //effet de visée lorsque l'on déplace la pièce
        Color _last = GUI.color;
        // Only the piece whose current id equals the room's stored id gets the frame. The frame
        // grows by _borderSize on every side, so with 3 a 40x30 piece gets a 46x36 frame.
        if (_room.GetStoredPieceId() == GetId()) {
            Texture _selector = (Texture)Resources.Load("feedbackEchange");
            GUI.DrawTexture(new Rect(getX() - _borderSize, getY() - _borderSize, getWidth() + 2 * _borderSize, getHeight() + 2 * _borderSize), _selector);
        }
        GUI.color = _last;
    }
}

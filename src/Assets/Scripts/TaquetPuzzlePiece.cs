using UnityEngine;

public class TaquetPuzzlePiece : Button
{
    // declare if you want it to be an attribute or method
    private bool _active;

    // declare the object that uses this class
    private TaquetPuzzleRoom _room;

    // declare all the variables
    private int _id;
    private int _position;
    private float tmpAlpha;
    private int _picHeight;
    private int _picWidth;
    private Color[] _pixels;
    private bool _isMovable;

    public TaquetPuzzlePiece()
    {
    }

    // define an interaction with the room/puzzle
    public void Activate()
    {
        _active = true;
    }

    public Texture2D getTexture2D()
    {
        // Gives null when _texture is not a Texture2D.
        return _texture as Texture2D;
    }

    // activate when clicked. Call the puzzle function PieceClicked
    protected override void ActionWhenClicked()
    {
        // Clicks are ignored unless the piece has been marked movable; only then is the room told.
        if(_isMovable)
            _room.PieceClicked(this);

    }


    // define setters and getters of all the variables
    public void SetRoom(TaquetPuzzleRoom r)
    { 
        _room = r;
    }

    public void SetPicture(Color[] colors, int width, int height)
    {
        // The array is kept as given, and GetPicture returns that same array.
        _pixels = colors;
        _picWidth = width;
        _picHeight = height;

        // get the picture and change alpha level
        Texture2D pic = new Texture2D(_picWidth, _picHeight);
        // SetPixels needs width*height colors, e.g. 4096 for a 64x64 piece; Apply uploads them so
        // the texture actually shows them.
        pic.SetPixels(_pixels);
        pic.Apply();

        _texture = pic;
    }

    public Color[] GetPicture()
    {
        print("height : " + _height + " & width = " + _width);
        return _pixels;
    }

    public void SetId(int id)
    {
        _id = id;
    }

    public int GetId()
    {
        return _id;
    }

    public void SetPosition(int position)
    {
        _position = position;
    }

    public int GetPosition()
    {
        return _position;
    }

    //override the extraGUI method to show all the information needed : variables, texts.
    protected override void ExtraGUI()
    {
        base.ExtraGUI();
        Color col = GUI.color; 

        // show information for test only!
        GUI.Label(new Rect(getX() + 200, getY(), getWidth(), getHeight()), "" + GetPosition());

        // _room is read here, so SetRoom must be called before this piece is drawn.
        if (_room.GetStoredPieceId() == GetId())
        {
            col.a = 1.0f;
        }
        else
        {
            col.a = 1.0f;
        }

        // GUI.color stays set for whatever is drawn after this.
        GUI.color = col;

    }

    public bool GetIsMovable()
    {
        return _isMovable;
    }

    public void SetIsMovable(bool isMovable)
    {
        _isMovable = isMovable;
    }
}

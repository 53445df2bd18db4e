/*
 * A swap puzzle mini-game. On activation it cuts a picture into a width by height grid of pieces,
 * places them on screen and scrambles them with random swaps. The player then clicks two pieces in
 * turn to swap them. Each swap exchanges the ids and screen positions of the two pieces but not
 * their pictures, so every id stays with its screen slot. After each click, victory is recomputed
 * from the ids read in creation order.
 */
using UnityEngine;
using System;
using System.Collections;

public class ExchangePuzzleRoom : MiniGame {

    private int height;
    private int width;
    private ArrayList _pieces = new ArrayList();
    private ExchangePuzzlePiece _storedPiece;
    private Texture2D _picToSplit;
    private int _pieceHeight;
    private int _pieceWidth;
    private int _puzzlePosX = 20;
    private int _puzzlePosY = 50;

    AudioSource sfx;

    protected override void ActionWhenVictory()
    {
        base.ActionWhenVictory();
    }

    protected override void IncreaseDifficultyWithStarScore() {
        _pieceWidth += Mathf.FloorToInt(Util.GetGlobalScore() / 20);
    }

    protected override void OtherUpdateActions()
    {
        base.OtherUpdateActions();
    }

    public void SetPicToSplit(string path){
        _picToSplit = (Texture2D)Resources.Load(path);
    }

    protected override void Activate() {
        base.Activate();

        // One audio source is created per activation; its clip is played on every player swap.
        sfx = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        sfx.clip = (AudioClip)Resources.Load("Sounds/exchangePiece");

        IncreaseDifficultyWithStarScore();

        // Integer division: a 300-pixel-wide picture in 4 columns gives 75-pixel pieces. Pixels
        // beyond width*_pieceWidth or height*_pieceHeight are left out. Width and height must be
        // set to nonzero values before activation, and SetPicToSplit must have loaded a texture.
        _pieceWidth = Mathf.FloorToInt(_picToSplit.width / width);
        _pieceHeight = Mathf.FloorToInt(_picToSplit.height / height);

        for(int i = 0; i < height; i++) {
            for(int j = 0; j < width; j++) {
                // Pieces are added as components on the scene manager object, not on the room's
                // own object.
                ExchangePuzzlePiece ep = (ExchangePuzzlePiece)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(ExchangePuzzlePiece));
                // Ids count up along a row and drop by width for each row. With width 3, row 0
                // gets 0,1,2 and row 1 gets -3,-2,-1, so all ids are distinct.
                ep.SetId(j - i * width);
                ep.SetPosId(_pieces.Count);
                _pieces.Add(ep);
                ep.SetRoom(this);
                ep.SetPicture(_picToSplit.GetPixels((j * _pieceWidth), (i * _pieceHeight), _pieceWidth, _pieceHeight), _pieceWidth, _pieceHeight);
                // Neighbours are one pixel more than a piece's size apart, leaving 1-pixel gaps.
                // Settings and SetPos get the same coordinates, because Exchange reads the
                // position back through GetPiecePosX and GetPiecePosY.
                ep.Settings(_puzzlePosX + j * (1 + _pieceWidth), _puzzlePosY + i * (1 + _pieceHeight), _pieceWidth, _pieceHeight);
                ep.SetRoomName(roomName);
                ep.SetPos(_puzzlePosX + j * (1 + _pieceWidth), _puzzlePosY + i * (1 + _pieceHeight));
            }
        }

        // Scrambling runs only after every piece exists, since it picks from the full list.
        Mix();
    }

    public void SetHeight(int h) {
        height = h;
    }
    public void setWidth(int w) {
        width = w;
    }

    /// <summary>
    /// With nothing stored, this returns the list capacity, which is at least the piece count. That
    /// is above the largest id (width - 1), so no piece matches and no frame is drawn.
    /// </summary>
    public int GetStoredPieceId() {
        if(_storedPiece != null) { return _storedPiece.GetId(); }
        return _pieces.Capacity;
    }

    /// <summary>
    /// Does as many random swaps as there are pieces. Both indexes may be equal, which makes that
    /// swap do nothing.
    /// </summary>
    private void Mix() {

        for(int i = 0; i < _pieces.Count; i++) {
            int random1 = UnityEngine.Random.Range(0, _pieces.Count);
            int random2 = UnityEngine.Random.Range(0, _pieces.Count);
            Exchange(_pieces[random1] as ExchangePuzzlePiece, _pieces[random2] as ExchangePuzzlePiece);
        }
    }

    /// <summary>
    /// All four coordinates are read before any write. Otherwise p2 would be sent to p1's new place
    /// instead of its old one.
    /// </summary>
    private void Exchange(ExchangePuzzlePiece p1, ExchangePuzzlePiece p2) {
        int p1_x = p1.GetPiecePosX();
        int p1_y = p1.GetPiecePosY();
        int p2_x = p2.GetPiecePosX();
        int p2_y = p2.GetPiecePosY();

        int id1 = p1.GetId();
        int id2 = p2.GetId();

        p1.SetId(id2);
        p2.SetId(id1);

        p1.Settings(p2_x, p2_y, _pieceWidth, _pieceHeight);
        p1.SetPos(p2_x,p2_y);
        p2.Settings(p1_x, p1_y, _pieceWidth, _pieceHeight);
        p2.SetPos(p1_x,p1_y);
    }

    /// <summary>
    /// Clicking the same piece twice swaps it with itself, which changes nothing but still plays
    /// the sound.
    /// </summary>
    public void PieceClicked(ExchangePuzzlePiece piece) {
        if(_storedPiece == null) { _storedPiece = piece; }
        else {
            Exchange(_storedPiece, piece);
            _storedPiece = null;
            sfx.volume = Config.GetVolume();
            sfx.PlayOneShot(sfx.clip);
        }
        // Victory holds when no id in list order is greater than the next. For example, ids
        // 0,1,-2,-1 fail at 1 > -2. With fewer than two pieces the game counts as won at once.
        if(_pieces.Count > 1) {
            ExchangePuzzlePiece tmp1 = _pieces[0] as ExchangePuzzlePiece;
            ExchangePuzzlePiece tmp2 = _pieces[1] as ExchangePuzzlePiece;
            bool victory = (tmp1.GetId() <= tmp2.GetId());
            for(int i = 1; i < _pieces.Count - 1; i++) {
                tmp1 = _pieces[i] as ExchangePuzzlePiece;
                tmp2 = _pieces[i + 1] as ExchangePuzzlePiece;
                victory = victory && (tmp1.GetId() <= tmp2.GetId());
            }
            _victory = victory;
        }
        else { _victory = true; }
    }

    public void SetPuzzlePosX(int posX) {
        _puzzlePosX = posX;
    }

    public void SetPuzzlePosY(int posY) {
        _puzzlePosY = posY;
    }
}

/*
 * Runs a sliding-tile puzzle mini-game. Activate cuts a loaded texture into a width-by-height grid
 * of TaquetPuzzlePiece components, gives the last cell a black picture as the empty slot,
 * shuffles, and marks which cells may move. Slots keep fixed positions in _pieces; only pictures
 * and ids travel between them through Swap. Each PieceClicked call exchanges the clicked piece
 * with the empty one, rechecks the order for _victory and refreshes movability. SetPicToSplit,
 * SetHeight and setWidth must have run before Activate, which reads the texture and divides by
 * width and height.
 */
using System.Collections;
using UnityEngine;

public class TaquetPuzzleRoom : MiniGame {
    private int height;
    private int width;
    private TaquetPuzzlePiece _pieceEmpty;
    private Texture2D _picToSplit;
    /// <summary>
    /// Row-major index of the slot that holds the black picture. It starts at the last slot and
    /// then follows each click.
    /// </summary>
    private int _currentPositionPieceEmpty;
    /// <summary>
    /// Pieces are stored in creation order, so a piece's index equals its position y * width + x.
    /// </summary>
    private ArrayList _pieces = new ArrayList();
    /// <summary>
    /// Screen offset of the grid, passed to each piece's Settings; pieces are spaced with a 1 px
    /// gap.
    /// </summary>
    private int _puzzlePosX = 20;
    private int _puzzlePosY = 50;

    protected override void ActionWhenVictory() {
        base.ActionWhenVictory();
    }

    public void SetPicToSplit(string path) {
        _picToSplit = Resources.Load(path) as Texture2D;
    }

    // Use this for initialization
    protected override void Activate() {
        base.Activate();

        // Integer division drops leftover pixels. For example, a 100x100 image split 3x3 gives
        // 33x33 pieces and ignores the last pixel row and column.
        int pieceWidth = Mathf.FloorToInt(_picToSplit.width / width);
        int pieceHeight = Mathf.FloorToInt(_picToSplit.height / height);

        Texture2D pieceEmpty = new Texture2D(pieceWidth, pieceHeight);
        for (int y = 0; y < pieceEmpty.height; y++) {
            for (int x = 0; x < pieceEmpty.width; x++) {
                pieceEmpty.SetPixel(x, y, Color.black);
            }
        }

        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                print("début X:" + (x * pieceWidth) + " (" + pieceWidth + " de large); Y :" + (y * pieceHeight) + " (" + pieceHeight + " de haut)");
                TaquetPuzzlePiece tpp = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(TaquetPuzzlePiece)) as TaquetPuzzlePiece;
                // PieceClicked compares these ids to detect victory, and Swap carries them along
                // with the pictures.
                tpp.SetId(x - y * width);
                tpp.SetPosition((y) * width + x);
                _pieces.Add(tpp);
                tpp.SetRoom(this);
                // The last slot (x = width - 1, y = height - 1) gets the black picture instead of
                // part of the image and becomes the empty piece.
                if (x != width - 1 || y != height - 1) {
                    // Unity counts texture pixel rows from the bottom, so grid row y = 0 takes the
                    // image's lowest strip.
                    tpp.SetPicture(_picToSplit.GetPixels(x * pieceWidth, y * pieceHeight, pieceWidth, pieceHeight), pieceWidth, pieceHeight);
                } else {
                    // dernière pièce
                    tpp.SetPicture(pieceEmpty.GetPixels(), pieceWidth, pieceHeight);
                    _currentPositionPieceEmpty = tpp.GetPosition();
                    _pieceEmpty = tpp;
                }
                tpp.Settings(_puzzlePosX + x * (1 + pieceWidth), _puzzlePosY + y * (1 + pieceHeight), pieceWidth, pieceHeight);
                tpp.SetRoomName(roomName);
            }
        }
        Mix();
        SetMovablePieces(_currentPositionPieceEmpty);
    }

    /// <summary>
    /// Clears every movable flag, then enables only the slots orthogonally next to the empty
    /// position. For example, with width 3, height 3 and position 5: x = 2 and y = 1, so slots 2
    /// and 8 become movable, plus slot 4, since x is the last column.
    /// </summary>
    public void SetMovablePieces(int PositionPieceEmpty) {
        int y = 0;
        int x = 0;
        for (int i = 0; i < _pieces.Count; i++) {
            (_pieces[i] as TaquetPuzzlePiece).SetIsMovable(false);
        }  
        x = PositionPieceEmpty % width;

        // Finds the row whose range i * width to (i + 1) * width - 1 contains the position, which
        // gives the same result as PositionPieceEmpty / width.
        for (int i = 0; i < height; i++) {
            if (PositionPieceEmpty > (i * width) - 1 && PositionPieceEmpty < (i + 1) * width) {
                y = i;
            }
        }
        print(y);
        print(x);
        // Middle rows enable both vertical neighbours, the last row enables only the slot above,
        // and the first row only the slot below. Columns follow the same pattern below.
        if (y > 0 && y < height - 1) {
            (_pieces[PositionPieceEmpty - width] as TaquetPuzzlePiece).SetIsMovable(true);
            (_pieces[PositionPieceEmpty + width] as TaquetPuzzlePiece).SetIsMovable(true);
        }
        else if (y > 0) {
            (_pieces[PositionPieceEmpty - width] as TaquetPuzzlePiece).SetIsMovable(true);
        } else {
            (_pieces[PositionPieceEmpty + width] as TaquetPuzzlePiece).SetIsMovable(true);
        }

        if (x > 0 && x < width - 1) {
            (_pieces[PositionPieceEmpty - 1] as TaquetPuzzlePiece).SetIsMovable(true);
            (_pieces[PositionPieceEmpty + 1] as TaquetPuzzlePiece).SetIsMovable(true);
        }
        else if (x > 0) {
            (_pieces[PositionPieceEmpty - 1] as TaquetPuzzlePiece).SetIsMovable(true);
        }
        else
        {
            (_pieces[PositionPieceEmpty + 1] as TaquetPuzzlePiece).SetIsMovable(true);
        }
    }


    public void SetHeight(int h) {
        height = h;
    }

    public void setWidth(int w) {
        width = w;
    }

    public int GetStoredPieceId() {
        if (_pieceEmpty != null) {
            return _pieceEmpty.GetId();
        } else {
            // With no empty piece yet, this returns the ArrayList capacity rather than its count.
            return _pieces.Capacity;
        }
    }

    /// <summary>
    /// Mixe les pièces du puzzle
    /// </summary>
    private void Mix() {
        print(_pieces.Count);
        // Notre mixage ne fait que tourner les images dans les emplacements et pas modifier leur emplacement
        // Nous utilisons un algorithme itératif pour mixer ces images
        // A chaque tour, nous échangeons les images entre elles de manière aléatoire
        // Le puzzle ne peut être gagné que si ces échanges, le retournement des lignes ((height / 2) * width échanges)
        // et le trajet de la pièce vide (height - 1 cases) font ensemble un nombre pair
        int parity = (height / 2) * width + height - 1;
        for (int i = 0; i < _pieces.Count; i++) {
            // L'image considérée comme manquante est la dernière, on ne la mixe donc pas
            int p1 = Random.Range(0, _pieces.Count - 1);
            int p2 = Random.Range(0, _pieces.Count - 1);
            if (p1 != p2) {
                parity++;
            }
            Swap(_pieces[p1] as TaquetPuzzlePiece, _pieces[p2] as TaquetPuzzlePiece);
        }
        // An odd total gets one extra swap of slots 0 and 1. For example, with width 3 and height
        // 3, parity starts at 1 * 3 + 2 = 5; nine rounds with six distinct swaps give 11, which is
        // odd, so the extra swap runs.
        if (parity % 2 != 0) {
            Swap(_pieces[0] as TaquetPuzzlePiece, _pieces[1] as TaquetPuzzlePiece);
        }
    }

    private void Swap(TaquetPuzzlePiece p1, TaquetPuzzlePiece p2) {
        // p1's pixels and size are copied first because p1 is overwritten before p2 receives them.
        // Both pieces keep their positions.
        Color[] t = p1.getTexture2D().GetPixels(0, 0, p1.getWidth(), p1.getHeight());
        int w = p1.getWidth();
        int h = p1.getHeight();
        int i1 = p1.GetId();

        p1.SetPicture(p2.getTexture2D().GetPixels(0, 0, p2.getWidth(), p2.getHeight()), p2.getWidth(), p2.getHeight());
        p1.SetId(p2.GetId());
        p2.SetPicture(t,w,h);
        p2.SetId(i1);
    }

    public void PieceClicked(TaquetPuzzlePiece piece) {
        Swap(piece, _pieceEmpty);
        _pieceEmpty = piece;
        _currentPositionPieceEmpty = piece.GetPosition();
        // Victory holds when the ids, read in slot order, never decrease. A single piece wins at
        // once.
        if (_pieces.Count > 1) {
            TaquetPuzzlePiece p3 = _pieces[0] as TaquetPuzzlePiece;
            TaquetPuzzlePiece p4 = _pieces[1] as TaquetPuzzlePiece;
            bool v = (p3.GetId() <= p4.GetId());
            for (int i = 1; i < _pieces.Count - 1;i++ ) {
                p3 = _pieces[i] as TaquetPuzzlePiece;
                p4 = _pieces[i + 1] as TaquetPuzzlePiece;
                v = v && (p3.GetId() <= p4.GetId());
            }

            _victory = v;

        } else {
            _victory = true;
        }


        SetMovablePieces(_currentPositionPieceEmpty);

       
       
    }

    public void SetPuzzlePosX(int posX) {
        _puzzlePosX = posX;
    }

    public void SetPuzzlePosY(int posY) {
        _puzzlePosY = posY;
    }
}

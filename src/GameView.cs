/*
 * Turns GameModel's current board into sprite objects and keeps them by square, so play can redraw
 * single squares. Init walks every square of the board once: an unreachable square gets a
 * CantReach tile, a square with a piece gets the piece, and a visited empty square gets a visited
 * marker. listChess and listHasReach hold one object per square at index ChessBoard.GetIndex, and
 * the create and destroy methods keep them in step; the move marks in listNext are only removed
 * together. Sprites are taken from the list by BrushKind value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws the board: pieces, unreachable and visited squares, the marks on the pieces that can
/// move, and the level's texts.
/// </summary>
public class GameView : MonoBehaviour {
    public static GameView Instance;
    public GameObject prefabChess;
    public GameObject prefabHasReach;
    public GameObject prefabNext;
    public List<GameObject> prefabTeach;
    /// <summary>
    /// One sprite a BrushKind, in its order.
    /// </summary>
    public List<Sprite> sprites;
    public GameObject canvas;
    public Text textLevelName;
    public Text textStep;
    public Text textCamp;
    /// <summary>
    /// One slot a square, null where no piece is drawn.
    /// </summary>
    public GameObject[] listChess = new GameObject[90];
    private GameObject[] listHasReach = new GameObject[90];
    private List<GameObject> listNext = new List<GameObject>();
    private GameObject chessTemp;
    void Awake() {
        Instance = this;
    }
    public void Init(int steps) {
        ChessBoard cb = GameModel.Instance.currentChessBoard;
        for (int i = 0; i < cb.board.Count; i++) {
            if (cb.board[i] == ChessBoardKind.UnReachable) {
                // These tiles are kept in no array, so DesChess never reaches them and they stay
                // for the whole scene.
                Draw(prefabChess, ChessBoard.GetPos(i)).GetComponent<SpriteRenderer>().sprite = sprites[(int)BrushKind.CantReach];
            } else if (cb.chesses[i].hasChess) {
                CreateChess(cb.chesses[i]);
            } else if (cb.board[i] == ChessBoardKind.HasReached) {
                CreateHasReach(ChessBoard.GetPos(i));
            }
        }
        SetStep(steps);
        SetCamp(GameModel.Instance.currentCamp);
    }
    private GameObject Draw(GameObject prefab, Vector2 pos) {
        return Instantiate(prefab, ChessBoardPosMgr.Instance.GetWorldPos(pos), new Quaternion());
    }
    private GameObject DrawChess(Chess chess) {
        GameObject go = Draw(prefabChess, chess.pos);
        // Builds the enum name from the camp and the kind, Hong or Hei followed by the kind's
        // name; Enum.Parse throws when BrushKind has no such member.
        BrushKind brush = (BrushKind)Enum.Parse(typeof(BrushKind), (chess.camp == Camp.Red ? "Hong" : "Hei") + chess.kind);
        go.GetComponent<SpriteRenderer>().sprite = sprites[(int)brush];
        return go;
    }
    public void SetlevelName(string name) {
        textLevelName.text = name;
    }
    public void SetStep(int step) {
        textStep.text = step.ToString();
    }
    public void SetCamp(Camp camp) {
        if (camp == Camp.Red) {
            textCamp.text = "红方";
        } else {
            textCamp.text = "黑方";
        }
    }
    /// <summary>
    /// Marks the pieces of camp that have a move.
    /// </summary>
    public void SetChessCamp(Camp camp, List<Chess> chesses) {
        foreach (Chess chess in chesses) {
            if (chess.camp == camp && chess.nextPos.Count > 0) {
                // Marks add up: calling this again without ClearChessNext draws a second mark on
                // each square.
                listNext.Add(Draw(prefabNext, chess.pos));
            }
        }
    }
    public void ClearChessNext() {
        foreach (GameObject go in listNext) {
            Destroy(go);
        }
        listNext.Clear();
    }
    /// <summary>
    /// A faded copy stays on the square of the piece being dragged.
    /// </summary>
    public void CreateChessTemp(Chess chess) {
        chessTemp = DrawChess(chess);
        // Alpha 0.5 draws the copy half transparent.
        chessTemp.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
    }
    public void DesChessTemp() {
        Destroy(chessTemp);
    }
    public void CreateChess(Chess chess) {
        // The slot is overwritten without destroying what it held, so a square is cleared with
        // DesChess before a piece is drawn there again.
        listChess[ChessBoard.GetIndex(chess.pos)] = DrawChess(chess);
    }
    public void DesChess(Chess chess) {
        DesChess(chess.pos);
    }
    public void DesChess(Vector2 pos) {
        Destroy(listChess[ChessBoard.GetIndex(pos)]);
        listChess[ChessBoard.GetIndex(pos)] = null;
    }
    /// <summary>
    /// At most one marker a square.
    /// </summary>
    public void CreateHasReach(Vector2 pos) {
        if (!HasHasReach(pos)) {
            listHasReach[ChessBoard.GetIndex(pos)] = Draw(prefabHasReach, pos);
        }
    }
    public void DesHasReach(Vector2 pos) {
        Destroy(listHasReach[ChessBoard.GetIndex(pos)]);
        // Setting the slot to null lets HasHasReach report the square as free again, so
        // CreateHasReach can redraw it.
        listHasReach[ChessBoard.GetIndex(pos)] = null;
    }
    public bool HasHasReach(Vector2 pos) {
        return listHasReach[ChessBoard.GetIndex(pos)] != null;
    }
    public void CreateTeach(int num) {
        // The copy goes under the canvas and is not tracked here.
        Instantiate(prefabTeach[num], canvas.transform);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level being played: its board, whose turn it is, the steps left and the undo history.
/// </summary>
public class GameModel : MonoBehaviour {
    public static GameModel Instance;
    public string currentLevel;
    public ChessBoard currentChessBoard;
    public int stepRemain;
    public bool isTeaching;
    public int teachNum;
    public GameState gameState;
    public Camp currentCamp;
    public Chess currentChess;
    public List<RecordStep> listStepHis = new List<RecordStep>();
    void Awake() {
        Instance = this;
    }
    /// <summary>
    /// Loads the saved level onto a fresh board; every Empty square is one step, and red plays
    /// first.
    /// </summary>
    public void Init() {
        currentLevel = PlayerPrefs.GetString("currentLevel", LevelManager.Instance.GetName(PlayerPrefs.GetInt("currentLevelNum", 1)));
        currentChessBoard = new ChessBoard();
        currentChessBoard.Init();
        currentChessBoard.Copy(LevelManager.Instance.levelInfo.boards.Find(b => b.id == currentLevel));
        isTeaching = currentChessBoard.isTeaching;
        teachNum = currentChessBoard.teachingNumber;
        stepRemain = currentChessBoard.GetStepRemain();
        currentCamp = Camp.Red;
        listStepHis.Clear();
        if (isTeaching) {
            gameState = GameState.Teaching;
        } else {
            gameState = GameState.WaitForTouch;
        }
        UpdateChessNext();
    }
    public void UpdateChessNext() {
        foreach (Chess chess in currentChessBoard.chesses) {
            chess.UpdateNextPos(currentChessBoard);
        }
    }
    /// <summary>
    /// Moves the piece on from to to, taking what stood there, and records the move for undo. The
    /// level is won when no Empty square is left, and lost when the steps or the moves run out.
    /// </summary>
    public void PlayAStep(Vector2 from, Vector2 to) {
        Chess chessFrom = currentChessBoard.GetChess(from);
        Chess chessTo = currentChessBoard.GetChess(to);
        RecordStep record = new RecordStep();
        record.posFrom = from;
        record.posTo = to;
        record.chessKindFrom = chessFrom.kind;
        record.campFrom = chessFrom.camp;
        record.chessKindTo = chessTo.kind;
        record.campTo = chessTo.camp;
        record.hasReachTo = currentChessBoard.board[ChessBoard.GetIndex(to)] == ChessBoardKind.HasReached;
        record.nowWhoPlay = currentCamp;
        listStepHis.Add(record);
        chessTo.kind = chessFrom.kind;
        chessTo.camp = chessFrom.camp;
        currentChessBoard.SetNullChess(from);
        currentChessBoard.board[ChessBoard.GetIndex(from)] = ChessBoardKind.HasReached;
        currentChessBoard.board[ChessBoard.GetIndex(to)] = ChessBoardKind.HasReached;
        currentChess = chessTo;
        stepRemain--;
        if (currentCamp == Camp.Red) {
            currentCamp = Camp.Black;
        } else {
            currentCamp = Camp.Red;
        }
        UpdateChessNext();
        if (currentChessBoard.GetStepRemain() == 0) {
            gameState = GameState.NothingCanDo;
            GameCtrl.Instance.Win();
        } else if (stepRemain <= 0 || !currentChessBoard.chesses.Exists(c => c.camp == currentCamp && c.nextPos.Count > 0)) {
            gameState = GameState.NothingCanDo;
            GameCtrl.Instance.Lose();
        }
    }
    public RecordStep GetLastRecord() {
        return listStepHis[listStepHis.Count - 1];
    }
}

/*
 * Runs one puzzle level. Each frame it turns mouse input into picking up a piece of the side to
 * move and dragging it so it snaps to the nearest legal target. On release it either cancels or
 * commits the move through GameModel, then redraws through GameView. gameState gates this flow,
 * moving from WaitForTouch to WaitForMove and back. TakeBack undoes the last recorded move, while
 * Win and Lose pick the next scene from saved level preferences.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCtrl : MonoBehaviour {
    public static GameCtrl Instance;
    public Chess oriChess;
    public Vector2 oriChessPos;
    void Awake() {
        Instance = this;
    }
    /// <summary>
    /// The view calls read model values such as stepRemain and the board, so the model is
    /// initialised first.
    /// </summary>
    void Start() {
        GameModel.Instance.Init();
        GameView.Instance.Init(GameModel.Instance.stepRemain);
        GameView.Instance.SetlevelName(GameModel.Instance.currentLevel);
        GameView.Instance.SetChessCamp(Camp.Red, GameModel.Instance.currentChessBoard.chesses);
        if (GameModel.Instance.isTeaching) {
            GameView.Instance.CreateTeach(GameModel.Instance.teachNum);
        }
    }
    void Update() {
        Chess chess = null;
        // The board cell under the cursor is looked up every frame; an off-board cursor leaves
        // chess null.
        Vector2 boardPos = ChessBoardPosMgr.Instance.GetBoardPos(Input.mousePosition);
        if (ChessBoard.InBoard(boardPos)) {
            chess = GameModel.Instance.currentChessBoard.GetChess(ChessBoardPosMgr.Instance.GetBoardPos(Input.mousePosition));
        }
        if (GameModel.Instance.gameState == GameState.WaitForTouch) {
            // A pick starts only on the press frame, and only on a square holding a piece of the
            // camp whose turn it is.
            if (InputManager.Instance.GetMouseDown() && chess != null && chess.hasChess && chess.camp == GameModel.Instance.currentCamp) {
                GameModel.Instance.currentChess = chess;
                oriChess = chess;
                oriChessPos = boardPos;
                GameView.Instance.CreateChessTemp(oriChess);
                GameModel.Instance.gameState = GameState.WaitForMove;
                SpriteRenderer chessRenderer = GameView.Instance.listChess[ChessBoard.GetIndex(oriChessPos)].GetComponent<SpriteRenderer>();
                // Raising the sorting order draws the lifted piece above the others while dragged;
                // the release branch lowers it again by one.
                chessRenderer.sortingOrder = chessRenderer.sortingOrder + 1;
            }
        }
        if (GameModel.Instance.gameState == GameState.WaitForMove) {
            if (InputManager.Instance.GetMouse()) {
                Vector2 mouseWorldPos = InputManager.Instance.MouseWorldPos();
                // nearest 0 stands for the original square and i + 1 stands for nextPos[i]. The
                // starting distance of 1000 only makes the origin the first candidate. Because the
                // comparison is <=, a tie goes to the later entry.
                float minDistance = 1000f;
                int nearest = 0;
                if (Vector2.Distance(mouseWorldPos, ChessBoardPosMgr.Instance.GetWorldPos(oriChessPos)) <= minDistance) {
                    minDistance = Vector2.Distance(mouseWorldPos, ChessBoardPosMgr.Instance.GetWorldPos(oriChessPos));
                    nearest = 0;
                }
                for (int i = 0; i < oriChess.nextPos.Count; i++) {
                    if (Vector2.Distance(mouseWorldPos, ChessBoardPosMgr.Instance.GetWorldPos(oriChess.nextPos[i])) <= minDistance) {
                        minDistance = Vector2.Distance(mouseWorldPos, ChessBoardPosMgr.Instance.GetWorldPos(oriChess.nextPos[i]));
                        nearest = i + 1;
                    }
                }
                // The sprite is always snapped onto a candidate, never placed freely, so on
                // release its position equals one candidate exactly; the release branch relies on
                // this when it compares positions with ==.
                if (nearest == 0) {
                    GameView.Instance.listChess[ChessBoard.GetIndex(oriChessPos)].transform.position = ChessBoardPosMgr.Instance.GetWorldPos(oriChessPos);
                } else {
                    GameView.Instance.listChess[ChessBoard.GetIndex(oriChessPos)].transform.position = ChessBoardPosMgr.Instance.GetWorldPos(oriChess.nextPos[nearest - 1]);
                }
            }
            if (InputManager.Instance.GetMouseUp()) {
                GameView.Instance.DesChessTemp();
                SpriteRenderer chessRenderer = GameView.Instance.listChess[ChessBoard.GetIndex(oriChessPos)].GetComponent<SpriteRenderer>();
                chessRenderer.sortingOrder = chessRenderer.sortingOrder - 1;
                // If the piece is released on its own square, the pick is cancelled and no move is
                // recorded.
                if (GameView.Instance.listChess[ChessBoard.GetIndex(oriChessPos)].transform.position == ChessBoardPosMgr.Instance.GetWorldPos(oriChessPos)) {
                    if (GameModel.Instance.gameState == GameState.WaitForMove) {
                        GameModel.Instance.gameState = GameState.WaitForTouch;
                    }
                } else {
                    // Finds the target the sprite snapped to. The views of the mover and of any
                    // captured piece are removed, and CreateHasReach is called for the mover's
                    // position, before PlayAStep updates the model.
                    for (int j = 0; j < oriChess.nextPos.Count; j++) {
                        if (GameView.Instance.listChess[ChessBoard.GetIndex(oriChessPos)].transform.position == ChessBoardPosMgr.Instance.GetWorldPos(oriChess.nextPos[j])) {
                            GameView.Instance.DesChess(GameModel.Instance.currentChess);
                            GameView.Instance.CreateHasReach(GameModel.Instance.currentChess.pos);
                            if (GameView.Instance.listChess[ChessBoard.GetIndex(oriChess.nextPos[j])] != null) {
                                GameView.Instance.DesChess(GameModel.Instance.currentChessBoard.chesses[ChessBoard.GetIndex(oriChess.nextPos[j])]);
                            }
                            GameModel.Instance.PlayAStep(oriChessPos, oriChess.nextPos[j]);
                            GameView.Instance.CreateChess(GameModel.Instance.currentChess);
                            GameView.Instance.ClearChessNext();
                            GameView.Instance.SetStep(GameModel.Instance.stepRemain);
                            GameView.Instance.SetCamp(GameModel.Instance.currentCamp);
                            GameView.Instance.SetChessCamp(GameModel.Instance.currentCamp, GameModel.Instance.currentChessBoard.chesses);
                            // The state returns to WaitForTouch only if it is still WaitForMove,
                            // so any other state set during the step is kept.
                            if (GameModel.Instance.gameState == GameState.WaitForMove) {
                                GameModel.Instance.gameState = GameState.WaitForTouch;
                            }
                            AudioManager.Instance.PlayChessEff();
                            break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Undo is refused when there is no history, or when the state is NothingCanDo or CantTouch.
    /// </summary>
    public void TakeBack() {
        if (GameModel.Instance.listStepHis.Count == 0 || GameModel.Instance.gameState == GameState.NothingCanDo || GameModel.Instance.gameState == GameState.CantTouch) {
            return;
        }
        GameView.Instance.ClearChessNext();
        RecordStep lastRecord = GameModel.Instance.GetLastRecord();
        Chess chessFrom = GameModel.Instance.currentChessBoard.chesses[ChessBoard.GetIndex(lastRecord.posFrom)];
        Chess chessTo = GameModel.Instance.currentChessBoard.chesses[ChessBoard.GetIndex(lastRecord.posTo)];
        // The origin square always gets its old piece back, is marked HasReached, and has any
        // HasReach marker on it removed.
        GameView.Instance.DesChess(lastRecord.posFrom);
        chessFrom.kind = lastRecord.chessKindFrom;
        chessFrom.camp = lastRecord.campFrom;
        GameView.Instance.CreateChess(chessFrom);
        GameModel.Instance.currentChessBoard.board[ChessBoard.GetIndex(lastRecord.posFrom)] = ChessBoardKind.HasReached;
        if (GameView.Instance.HasHasReach(lastRecord.posFrom)) {
            GameView.Instance.DesHasReach(lastRecord.posFrom);
        }
        // The destination gets back whatever stood there, possibly nothing. If hasReachTo is set,
        // it is marked HasReached and given a marker. Otherwise, if it is now empty, it reverts to
        // Empty and loses its marker, while an occupied destination keeps its current state.
        GameView.Instance.DesChess(lastRecord.posTo);
        chessTo.kind = lastRecord.chessKindTo;
        chessTo.camp = lastRecord.campTo;
        if (chessTo.hasChess) {
            GameView.Instance.CreateChess(chessTo);
        }
        if (lastRecord.hasReachTo) {
            GameModel.Instance.currentChessBoard.board[ChessBoard.GetIndex(lastRecord.posTo)] = ChessBoardKind.HasReached;
            if (!GameView.Instance.HasHasReach(lastRecord.posTo)) {
                GameView.Instance.CreateHasReach(lastRecord.posTo);
            }
        } else if (!chessTo.hasChess) {
            GameModel.Instance.currentChessBoard.board[ChessBoard.GetIndex(lastRecord.posTo)] = ChessBoardKind.Empty;
            if (GameView.Instance.HasHasReach(lastRecord.posTo)) {
                GameView.Instance.DesHasReach(lastRecord.posTo);
            }
        }
        // The turn, the legal moves and the step counter are restored before the record is
        // dropped; stepRemain rises by one per undo.
        GameModel.Instance.currentCamp = lastRecord.nowWhoPlay;
        GameView.Instance.SetCamp(lastRecord.nowWhoPlay);
        GameView.Instance.SetChessCamp(lastRecord.nowWhoPlay, GameModel.Instance.currentChessBoard.chesses);
        GameModel.Instance.UpdateChessNext();
        GameModel.Instance.stepRemain++;
        GameView.Instance.SetStep(GameModel.Instance.stepRemain);
        GameModel.Instance.listStepHis.Remove(GameModel.Instance.GetLastRecord());
        GameModel.Instance.gameState = GameState.WaitForTouch;
    }
    /// <summary>
    /// The Test preference sends a win straight back to the level designer. Otherwise, if levels
    /// remain, the win animation plays with the next level's name and SceneJumpWin is registered on
    /// winCallOnce. On the last level, the current number is saved as maxLevelNum and the level
    /// select scene loads.
    /// </summary>
    public void Win() {
        if (PlayerPrefs.GetInt("Test", 0) == 1) {
            SceneManager.LoadScene("LevelDesigner");
        } else if (PlayerPrefs.GetInt("currentLevelNum", 1) < LevelManager.Instance.levelInfo.boards.Count) {
            WinAniCtrl.Instance.winCallOnce.AddListener(SceneJumpWin);
            string text = "";
            int levelNum = PlayerPrefs.GetInt("currentLevelNum", 1);
            if (levelNum < LevelManager.Instance.levelInfo.boards.Count) {
                levelNum++;
                text = LevelManager.Instance.GetName(levelNum);
            } else {
                text = "已通关";
            }
            WinAniCtrl.Instance.Play(text);
        } else {
            PlayerPrefs.SetInt("maxLevelNum", PlayerPrefs.GetInt("currentLevelNum", 1));
            SceneManager.LoadScene("LevelSelect");
            UIManager.Instance.sceneKind = SceneKind.SELECT;
        }
    }
    /// <summary>
    /// Records progress and moves on. maxLevelNum is raised to the current level only when the
    /// current level is not below it. Either way, the next level, if any, is stored and loaded.
    /// With current 3, max 5 and 10 levels, max stays 5 and level 4 loads.
    /// </summary>
    public void SceneJumpWin() {
        UIManager.Instance.sceneKind = SceneKind.SELECT;
        if (PlayerPrefs.GetInt("currentLevelNum", 1) >= PlayerPrefs.GetInt("maxLevelNum", 0)) {
            PlayerPrefs.SetInt("maxLevelNum", PlayerPrefs.GetInt("currentLevelNum", 1));
            int levelNum = PlayerPrefs.GetInt("currentLevelNum", 1);
            if (levelNum < LevelManager.Instance.levelInfo.boards.Count) {
                levelNum++;
                PlayerPrefs.SetInt("currentLevelNum", levelNum);
                PlayerPrefs.SetString("currentLevel", LevelManager.Instance.GetName(levelNum));
                SceneManager.LoadScene("GameScene");
                UIManager.Instance.sceneKind = SceneKind.GAME;
            } else {
                SceneManager.LoadScene("LevelSelect");
            }
        } else {
            int levelNum = PlayerPrefs.GetInt("currentLevelNum", 1);
            if (levelNum < LevelManager.Instance.levelInfo.boards.Count) {
                levelNum++;
                PlayerPrefs.SetInt("currentLevelNum", levelNum);
                PlayerPrefs.SetString("currentLevel", LevelManager.Instance.GetName(levelNum));
                SceneManager.LoadScene("GameScene");
                UIManager.Instance.sceneKind = SceneKind.GAME;
            } else {
                SceneManager.LoadScene("LevelSelect");
            }
        }
    }
    /// <summary>
    /// The loss animation uses the same winCallOnce hook, after which SceneJumpLose reloads the
    /// game scene with the saved level unchanged.
    /// </summary>
    public void Lose() {
        WinAniCtrl.Instance.winCallOnce.AddListener(SceneJumpLose);
        WinAniCtrl.Instance.Play("失败");
    }
    public void SceneJumpLose() {
        SceneManager.LoadScene("GameScene");
    }
}

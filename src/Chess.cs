/*
 * Models a 9 by 10 Chinese chess board as two parallel 90-entry lists, one holding each square's
 * state and one holding the piece on it, both addressed through 1-based (x, y) positions. Each
 * Chess computes its legal targets into nextPos when UpdateNextPos is called with the board. That
 * call dispatches by kind and camp to a per-piece routine, and most routines pass their candidates
 * through JudgeCanTouch. Black's palace covers rows 1 to 3 and red's covers rows 8 to 10.
 * RecordStep holds what one move changed so that it can be undone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both lists are indexed through GetIndex, so after Init the entry at index i in one list
/// describes the same square as the entry at index i in the other.
/// </summary>
[Serializable]
public class ChessBoard {
    public List<ChessBoardKind> board = new List<ChessBoardKind>();
    public List<Chess> chesses = new List<Chess>();
    public string id;
    public bool isTeaching;
    public int teachingNumber;
    /// <summary>
    /// Copies element by element into the objects this board already holds, so outside references
    /// to its Chess instances stay valid. Both boards must already be initialized to the same
    /// sizes, and nextPos lists are not copied.
    /// </summary>
    public void Copy(ChessBoard cb) {
        id = cb.id;
        isTeaching = cb.isTeaching;
        teachingNumber = cb.teachingNumber;
        for (int i = 0; i < board.Count; i++) {
            board[i] = cb.board[i];
        }
        for (int i = 0; i < chesses.Count; i++) {
            chesses[i].kind = cb.chesses[i].kind;
            chesses[i].camp = cb.chesses[i].camp;
            chesses[i].pos = cb.chesses[i].pos;
        }
    }
    /// <summary>
    /// Appends rather than resets, so it is meant for empty lists; each call adds 90 squares and 90
    /// pieces. Rows form the outer loop to match GetIndex: the piece at (3, 2) lands at index 2 + 1
    /// * 9 = 11.
    /// </summary>
    public void Init() {
        for (int j = 0; j < 10; j++) {
            for (int i = 0; i < 9; i++) {
                board.Add(ChessBoardKind.Empty);
                Chess chess = new Chess();
                chess.kind = ChessKind.None;
                chess.camp = Camp.None;
                chess.pos = new Vector2(i + 1, j + 1);
                chesses.Add(chess);
            }
        }
    }
    /// <summary>
    /// Inverse of GetIndex: index 85 gives 85 % 9 + 1 = 5 and 85 / 9 + 1 = 10, which is (5, 10).
    /// </summary>
    public static Vector2 GetPos(int index) {
        return new Vector2(index % 9 + 1, index / 9 + 1);
    }
    /// <summary>
    /// Converts a 1-based position into a list index without any bounds check, so callers test
    /// InBoard first. (5, 10) gives 4 + 9 * 9 = 85.
    /// </summary>
    public static int GetIndex(Vector2 pos) {
        return (int)(pos.x - 1 + (pos.y - 1) * 9);
    }
    public void SetNullChess(Vector2 posChess) {
        chesses[GetIndex(posChess)].kind = ChessKind.None;
        chesses[GetIndex(posChess)].camp = Camp.None;
    }
    public static bool InBoard(Vector2 pos) {
        if (pos.x >= 1 && pos.x <= 9 && pos.y >= 1 && pos.y <= 10) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Red's palace spans columns 4 to 6 and rows 8 to 10.
    /// </summary>
    public static bool InHongGong(Vector2 pos) {
        if (pos.x >= 4 && pos.x <= 6 && pos.y >= 8 && pos.y <= 10) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Black's palace spans columns 4 to 6 and rows 1 to 3.
    /// </summary>
    public static bool InHeiGong(Vector2 pos) {
        if (pos.x >= 4 && pos.x <= 6 && pos.y >= 1 && pos.y <= 3) {
            return true;
        }
        return false;
    }
    public Chess GetChess(Vector2 pos) {
        return chesses[GetIndex(pos)];
    }
    /// <summary>
    /// HasReached squares still count as reachable; only UnReachable blocks a move. Off-board
    /// positions must be filtered out before this call.
    /// </summary>
    public bool CanReach(Vector2 pos) {
        if (board[GetIndex(pos)] != ChessBoardKind.UnReachable) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts the squares whose state is Empty.
    /// </summary>
    public int GetStepRemain() {
        int num = 0;
        for (int i = 0; i < board.Count; i++) {
            if (board[i] == ChessBoardKind.Empty) {
                num++;
            }
        }
        return num;
    }
}

/// <summary>
/// A piece slot. A square with no piece still keeps a Chess whose kind is None. pos is the square's
/// 1-based position, and nextPos caches the targets from the last UpdateNextPos call.
/// </summary>
[Serializable]
public class Chess {
    public ChessKind kind;
    public Vector2 pos;
    public Camp camp;
    public List<Vector2> nextPos = new List<Vector2>();
    public bool hasChess {
        get {
            if (kind != ChessKind.None) {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Clears and rebuilds nextPos for the given board. Chariot, horse and cannon moves do not
    /// depend on camp, while the other kinds branch on it. A piece whose kind is None, or whose
    /// camp is None for a camp-dependent kind, ends with an empty list.
    /// </summary>
    public void UpdateNextPos(ChessBoard board) {
        nextPos.Clear();
        switch (kind) {
        case ChessKind.Jiang:
            if (camp == Camp.Black) {
                UpdateHeiJiang(board);
            }
            if (camp == Camp.Red) {
                UpdateHongJiang(board);
            }
            break;
        case ChessKind.Shi:
            if (camp == Camp.Black) {
                UpdateHeiShi(board);
            }
            if (camp == Camp.Red) {
                UpdateHongShi(board);
            }
            break;
        case ChessKind.Xiang:
            if (camp == Camp.Black) {
                UpdateHeiXiang(board);
            }
            if (camp == Camp.Red) {
                UpdateHongXiang(board);
            }
            break;
        case ChessKind.Ju:
            UpdateJu(board);
            break;
        case ChessKind.Ma:
            UpdateMa(board);
            break;
        case ChessKind.Pao:
            UpdatePao(board);
            break;
        case ChessKind.Zu:
            if (camp == Camp.Black) {
                UpdateHeiZu(board);
            }
            if (camp == Camp.Red) {
                UpdateHongZu(board);
            }
            break;
        }
    }
    /// <summary>
    /// Adds pos when it lies on the board, is not UnReachable, and is either empty or holds a piece
    /// of the other camp. InBoard is tested first because GetIndex would otherwise map an off-board
    /// square onto a real one: (0, 5) gives -1 + 36 = 35, which is square (9, 4).
    /// </summary>
    public void JudgeCanTouch(Vector2 pos, ChessBoard board) {
        if (ChessBoard.InBoard(pos) && board.CanReach(pos)) {
            if (!board.GetChess(pos).hasChess) {
                nextPos.Add(pos);
            }
            if (board.GetChess(pos).hasChess && board.GetChess(pos).camp != camp) {
                nextPos.Add(pos);
            }
        }
    }
    /// <summary>
    /// Horse moves: each orthogonal neighbour acts as the leg, and the two targets beyond it are
    /// tried only when that leg is on the board and empty. A horse at (2, 1) has no upward leg
    /// because y 0 is off the board, while an empty (2, 2) opens (1, 3) and (3, 3).
    /// </summary>
    public void UpdateMa(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(0f, -1f);
        if (ChessBoard.InBoard(pos) && !board.GetChess(pos).hasChess) {
            pos = this.pos + new Vector2(-1f, -2f);
            JudgeCanTouch(pos, board);
            pos = this.pos + new Vector2(1f, -2f);
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(0f, 1f);
        if (ChessBoard.InBoard(pos) && !board.GetChess(pos).hasChess) {
            pos = this.pos + new Vector2(-1f, 2f);
            JudgeCanTouch(pos, board);
            pos = this.pos + new Vector2(1f, 2f);
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(-1f, 0f);
        if (ChessBoard.InBoard(pos) && !board.GetChess(pos).hasChess) {
            pos = this.pos + new Vector2(-2f, 1f);
            JudgeCanTouch(pos, board);
            pos = this.pos + new Vector2(-2f, -1f);
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(1f, 0f);
        if (ChessBoard.InBoard(pos) && !board.GetChess(pos).hasChess) {
            pos = this.pos + new Vector2(2f, 1f);
            JudgeCanTouch(pos, board);
            pos = this.pos + new Vector2(2f, -1f);
            JudgeCanTouch(pos, board);
        }
    }
    /// <summary>
    /// Chariot moves: each of the four scans walks outward one square at a time, offers the square
    /// through JudgeCanTouch, and stops at the first piece. A friendly blocker is therefore left
    /// out, and an enemy blocker is included as a capture.
    /// </summary>
    public void UpdateJu(ChessBoard board) {
        for (int x = (int)(pos.x - 1); x >= 1; x--) {
            Vector2 pos = new Vector2(x, this.pos.y);
            JudgeCanTouch(pos, board);
            if (!ChessBoard.InBoard(pos) || board.GetChess(pos).hasChess) {
                break;
            }
        }
        for (int x = (int)(pos.x + 1); x <= 9; x++) {
            Vector2 pos = new Vector2(x, this.pos.y);
            JudgeCanTouch(pos, board);
            if (!ChessBoard.InBoard(pos) || board.GetChess(pos).hasChess) {
                break;
            }
        }
        for (int y = (int)(pos.y - 1); y >= 1; y--) {
            Vector2 pos = new Vector2(this.pos.x, y);
            JudgeCanTouch(pos, board);
            if (!ChessBoard.InBoard(pos) || board.GetChess(pos).hasChess) {
                break;
            }
        }
        for (int y = (int)(pos.y + 1); y <= 10; y++) {
            Vector2 pos = new Vector2(this.pos.x, y);
            JudgeCanTouch(pos, board);
            if (!ChessBoard.InBoard(pos) || board.GetChess(pos).hasChess) {
                break;
            }
        }
    }
    /// <summary>
    /// hasScreen turns true at the first piece met; after that, empty squares are skipped and only
    /// the next piece, if it is an enemy, is added.
    /// </summary>
    public void UpdatePao(ChessBoard board) {
        bool hasScreen = false;
        for (int x = (int)(pos.x - 1); x >= 1; x--) {
            Vector2 target = new Vector2(x, pos.y);
            // Squares marked UnReachable are passed over without ending the scan and without
            // acting as a screen.
            if (ChessBoard.InBoard(target) && board.CanReach(pos) && board.board[ChessBoard.GetIndex(target)] != ChessBoardKind.UnReachable) {
                if (!hasScreen) {
                    if (!board.GetChess(target).hasChess) {
                        nextPos.Add(target);
                    } else {
                        hasScreen = true;
                    }
                } else if (board.GetChess(target).hasChess) {
                    // A friendly piece beyond the screen ends this direction with no capture.
                    if (board.GetChess(target).camp == camp) {
                        break;
                    }
                    nextPos.Add(target);
                    break;
                }
            }
        }
        // The flag is reset before each of the four directions, since a screen in one line has no
        // bearing on another line.
        hasScreen = false;
        for (int x = (int)(pos.x + 1); x <= 9; x++) {
            Vector2 target = new Vector2(x, pos.y);
            if (ChessBoard.InBoard(target) && board.CanReach(pos) && board.board[ChessBoard.GetIndex(target)] != ChessBoardKind.UnReachable) {
                if (!hasScreen) {
                    if (!board.GetChess(target).hasChess) {
                        nextPos.Add(target);
                    } else {
                        hasScreen = true;
                    }
                } else if (board.GetChess(target).hasChess) {
                    if (board.GetChess(target).camp == camp) {
                        break;
                    }
                    nextPos.Add(target);
                    break;
                }
            }
        }
        hasScreen = false;
        for (int y = (int)(pos.y - 1); y >= 1; y--) {
            Vector2 target = new Vector2(pos.x, y);
            if (ChessBoard.InBoard(target) && board.CanReach(pos) && board.board[ChessBoard.GetIndex(target)] != ChessBoardKind.UnReachable) {
                if (!hasScreen) {
                    if (!board.GetChess(target).hasChess) {
                        nextPos.Add(target);
                    } else {
                        hasScreen = true;
                    }
                } else if (board.GetChess(target).hasChess) {
                    if (board.GetChess(target).camp == camp) {
                        break;
                    }
                    nextPos.Add(target);
                    break;
                }
            }
        }
        hasScreen = false;
        for (int y = (int)(pos.y + 1); y <= 10; y++) {
            Vector2 target = new Vector2(pos.x, y);
            if (ChessBoard.InBoard(target) && board.CanReach(pos) && board.board[ChessBoard.GetIndex(target)] != ChessBoardKind.UnReachable) {
                if (!hasScreen) {
                    if (!board.GetChess(target).hasChess) {
                        nextPos.Add(target);
                    } else {
                        hasScreen = true;
                    }
                } else if (board.GetChess(target).hasChess) {
                    if (board.GetChess(target).camp == camp) {
                        break;
                    }
                    nextPos.Add(target);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Black soldiers advance toward higher y, which is red's side, and may also step sideways from
    /// any row; no backward step is offered.
    /// </summary>
    public void UpdateHeiZu(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-1f, 0f);
        JudgeCanTouch(pos, board);
        pos = this.pos + new Vector2(1f, 0f);
        JudgeCanTouch(pos, board);
        pos = this.pos + new Vector2(0f, 1f);
        JudgeCanTouch(pos, board);
    }
    /// <summary>
    /// Red soldiers advance toward lower y; otherwise the moves match the black version.
    /// </summary>
    public void UpdateHongZu(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-1f, 0f);
        JudgeCanTouch(pos, board);
        pos = this.pos + new Vector2(1f, 0f);
        JudgeCanTouch(pos, board);
        pos = this.pos + new Vector2(0f, -1f);
        JudgeCanTouch(pos, board);
    }
    /// <summary>
    /// Elephant moves: two squares diagonally, allowed only if the midpoint eye is on the board and
    /// empty. Black targets must stay at y 5 or below. The target itself is bounds-checked inside
    /// JudgeCanTouch.
    /// </summary>
    public void UpdateHeiXiang(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-2f, 2f);
        Vector2 midPos = this.pos + new Vector2(-1f, 1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y <= 5f) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(-2f, -2f);
        midPos = this.pos + new Vector2(-1f, -1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y <= 5f) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(2f, 2f);
        midPos = this.pos + new Vector2(1f, 1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y <= 5f) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(2f, -2f);
        midPos = this.pos + new Vector2(1f, -1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y <= 5f) {
            JudgeCanTouch(pos, board);
        }
    }
    /// <summary>
    /// Red targets must stay at y 6 or above. A red elephant at (3, 10) can reach (1, 8) and (5,
    /// 8); its downward moves fail because their eyes at y 11 are off the board.
    /// </summary>
    public void UpdateHongXiang(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-2f, -2f);
        Vector2 midPos = this.pos + new Vector2(-1f, -1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y >= 6f) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(-2f, 2f);
        midPos = this.pos + new Vector2(-1f, 1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y >= 6f) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(2f, 2f);
        midPos = this.pos + new Vector2(1f, 1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y >= 6f) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(2f, -2f);
        midPos = this.pos + new Vector2(1f, -1f);
        if (ChessBoard.InBoard(midPos) && !board.GetChess(midPos).hasChess && pos.y >= 6f) {
            JudgeCanTouch(pos, board);
        }
    }
    /// <summary>
    /// Advisor moves: one diagonal step kept inside red's palace. From the centre (5, 9), all four
    /// corners are candidates.
    /// </summary>
    public void UpdateHongShi(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-1f, -1f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(-1f, 1f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(1f, 1f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(1f, -1f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
    }
    /// <summary>
    /// Same as the red version, but confined to black's palace.
    /// </summary>
    public void UpdateHeiShi(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-1f, -1f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(-1f, 1f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(1f, 1f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(1f, -1f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
    }
    /// <summary>
    /// General moves: one orthogonal step inside black's palace.
    /// </summary>
    public void UpdateHeiJiang(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-1f, 0f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(1f, 0f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(0f, -1f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(0f, 1f);
        if (ChessBoard.InHeiGong(pos)) {
            JudgeCanTouch(pos, board);
        }
    }
    /// <summary>
    /// Red general moves: one orthogonal step inside red's palace.
    /// </summary>
    public void UpdateHongJiang(ChessBoard board) {
        Vector2 pos = this.pos + new Vector2(-1f, 0f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(1f, 0f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(0f, -1f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
        pos = this.pos + new Vector2(0f, 1f);
        if (ChessBoard.InHongGong(pos)) {
            JudgeCanTouch(pos, board);
        }
    }
}

/// <summary>
/// Snapshot of one move for undo. It holds the two squares, what stood on each beforehand, whose
/// turn it was, and hasReachTo, which decides whether undo marks the destination HasReached again.
/// TakeBack restores the board from it.
/// </summary>
public class RecordStep {
    public Vector2 posFrom;
    public Vector2 posTo;
    public ChessKind chessKindFrom;
    public ChessKind chessKindTo;
    public Camp campFrom;
    public Camp campTo;
    public bool hasReachTo;
    public Camp nowWhoPlay;
}

/*
 * Plays the two shipped levels through the host, checking printed rows, step and camp texts, undo,
 * and the win and loss transitions. Pieces move by dragging from one square's world point to
 * another's, using the mapping in the comment below. The rule tests bypass the host: Board fills
 * an initialised ChessBoard, and Moves asks one piece for its next positions.
 */
using UnityEngine;
using Xunit;

// Level 1: red Ju (2,2) and black Zu (2,4); empty (4,2), (2,5), (4,6), (3,5). Square (x, y) is at world (x - 5, 5.5 - y).
// Level 2: red Ma (1,10) and black Pao (9,1); empty (2,8), (3,6), (7,1), (7,4).
public class PlayTests : HostTest
{
    /// <summary>
    /// Traced with the mapping: Ju (2,2) to (4,2), Zu (2,4) to (2,5), Ju (4,2) to (4,6), Zu (2,5)
    /// to (3,5). The four steps land on every listed empty square.
    /// </summary>
    static readonly string[] WinLevel1 = { "drag -3 3.5 -1 3.5", "drag -3 1.5 -3 0.5", "drag -1 3.5 -1 -0.5", "drag -3 0.5 -2 0.5" };
    /// <summary>
    /// Ma (1,10) to (2,8), Pao (9,1) to (7,1), Ma (2,8) to (3,6), Pao (7,1) to (7,4); again all
    /// four empty squares are covered in four steps.
    /// </summary>
    static readonly string[] WinLevel2 = { "drag -4 -4.5 -3 -2.5", "drag 4 4.5 2 4.5", "drag -3 -2.5 -2 -0.5", "drag 2 4.5 2 1.5" };

    /// <summary>
    /// Level name, steps left and camp to play, joined by spaces.
    /// </summary>
    static string Texts() => $"{GameView.Instance.textLevelName.text} {GameView.Instance.textStep.text} {GameView.Instance.textCamp.text}";

    [Fact]
    public void OpeningATeachingLevelDrawsItAndPagesThroughTheLessons()
    {
        Run("tap 0 0", "wait 1.1");
        // Row tokens run from x 1 to 9: the Ju is at x 2, and the empty square (4,2) shows as ".".
        Assert.Equal("# HongJu # . # # # # #", Row(2));
        Assert.Equal("# HeiZu # # # # # # #", Row(4));
        Assert.Equal("# . . # # # # # #", Row(5));
        Assert.Equal("初学乍练 4 红方", Texts());
        // The tap and the drag come without a wait, and afterwards the first lesson page is still
        // shown and the state is Teaching.
        Run("tap 0 0", "drag -3 3.5 -1 3.5");
        Assert.Contains("Page1:", Host.Show());
        Assert.Equal(GameState.Teaching, GameModel.Instance.gameState);
        Run("wait 1", "tap 0 0");
        Assert.DoesNotContain("Page1:", Host.Show());
        Assert.Contains("Page2:", Host.Show());
        Run("wait 1", "tap 0 0");
        Assert.DoesNotContain("Page", Host.Show());
        Assert.Equal(GameState.WaitForTouch, GameModel.Instance.gameState);
    }

    [Fact]
    public void DraggingMovesOnlyPiecesOfTheCampToPlayOntoLegalSquares()
    {
        OpenLevel(1);
        // Three moves are refused. The black Zu may not move on red's turn, and a drag from the
        // empty (4,2) moves nothing. A drop at (-2.8, 3.3) is still nearest the Ju's own square.
        // So rows, steps and camp stay the same and no chess sound plays.
        Run("drag -3 1.5 -3 0.5", "drag -1 3.5 -3 3.5", "drag -3 3.5 -2.8 3.3");
        Assert.Equal("# HongJu # . # # # # #", Row(2));
        Assert.Equal("# . . # # # # # #", Row(5));
        Assert.Equal("初学乍练 4 红方", Texts());
        Assert.Equal(GameState.WaitForTouch, GameModel.Instance.gameState);
        Assert.DoesNotContain("[sound] chess", output.ToString());
        // (-1.3, 3.3) is nearest square (4,2), so the Ju lands there; steps fall from 4 to 3 and
        // black is to play.
        Run("drag -3 3.5 -1.3 3.3");
        Assert.Equal("# * # HongJu # # # # #", Row(2));
        Assert.Equal("初学乍练 3 黑方", Texts());
        Assert.Contains("[sound] chess volume 1", output.ToString());
    }

    [Fact]
    public void UndoRestoresOneMoveAtATime()
    {
        OpenLevel(1);
        string start = Host.Board();
        // The first TakeBack, made before any move, changes nothing. The last one undoes only the
        // Zu's move, leaving the Ju at (4,2) with black to play.
        Run("click GameCtrl.TakeBack", "drag -3 3.5 -1 3.5", "drag -3 1.5 -3 0.5", "click GameCtrl.TakeBack");
        Assert.Equal("# * # HongJu # # # # #", Row(2));
        Assert.Equal("# HeiZu # # # # # # #", Row(4));
        Assert.Equal("# . . # # # # # #", Row(5));
        Assert.Equal("初学乍练 3 黑方", Texts());
        Run("click GameCtrl.TakeBack");
        Assert.Equal(start, Host.Board());
        Assert.Equal("初学乍练 4 红方", Texts());
        // The full undo also sets (4,2) back to Empty in the board array and empties the history.
        Assert.Equal(ChessBoardKind.Empty, GameModel.Instance.currentChessBoard.board[ChessBoard.GetIndex(new Vector2(4, 2))]);
        Assert.Empty(GameModel.Instance.listStepHis);
        // Undoing the Ju's return to a visited square leaves no marker under the Ju put back.
        Run("drag -3 3.5 -1 3.5", "drag -3 1.5 -3 0.5", "drag -1 3.5 -3 3.5", "click GameCtrl.TakeBack");
        Assert.Equal("# * # HongJu # # # # #", Row(2));
        // World (-1, 3.5) is square (4,2), where the Ju stands again.
        Assert.DoesNotContain(Engine.objects, g => g != null && g.GetComponent<SpriteRenderer>()?.sprite?.name == "HasReached" && g.transform.position == new Vector3(-1, 3.5f, 0));
    }

    [Fact]
    public void WinningOpensTheNextLevelAndLosingRestartsIt()
    {
        OpenLevel(1);
        // Ju (2,2) to (2,4) takes the black Zu and ends in the failure text. Paging through the
        // lessons again restarts level 1 from its opening rows.
        Run("drag -3 3.5 -3 1.5");
        Assert.Equal("# HongJu # # # # # # #", Row(4));
        Assert.Equal("失败", WinAniCtrl.Instance.text.text);
        Run("wait 1.1", "wait 1", "tap 0 0", "wait 1", "tap 0 0");
        Assert.Equal("# HongJu # . # # # # #", Row(2));
        // After the win the transition names level 2. Once it ends, maxLevelNum is 1 and level 2
        // is open in the game scene.
        Run(WinLevel1);
        Assert.Equal("马炮争先", WinAniCtrl.Instance.text.text);
        Run("wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("maxLevelNum", 0));
        Assert.Equal("马炮争先 4 红方", Texts());
        Assert.Equal(SceneKind.GAME, UIManager.Instance.sceneKind);
        // The third move sends the Ma from (2,8) back to (1,10). Square (3,6) is then never
        // reached within the four steps, so the level restarts.
        Run(WinLevel2[0], WinLevel2[1], "drag -3 -2.5 -4 -4.5", WinLevel2[3]);
        Assert.Equal("失败", WinAniCtrl.Instance.text.text);
        Run("wait 1.1");
        Assert.Equal("马炮争先 4 红方", Texts());
        // Winning the last level returns to LevelSelect after only 0.1 s of waiting.
        Run(WinLevel2);
        Run("wait 0.1");
        Assert.Equal("LevelSelect", Engine.sceneName);
        Assert.Equal(SceneKind.SELECT, UIManager.Instance.sceneKind);
    }

    /// <summary>
    /// Starts from Init's board and sets kind and camp on each listed square; squares not listed
    /// keep what Init gave them.
    /// </summary>
    static ChessBoard Board(params (ChessKind kind, Camp camp, int x, int y)[] pieces)
    {
        var board = new ChessBoard();
        board.Init();
        foreach (var p in pieces)
        {
            board.GetChess(new Vector2(p.x, p.y)).kind = p.kind;
            board.GetChess(new Vector2(p.x, p.y)).camp = p.camp;
        }
        return board;
    }

    /// <summary>
    /// Positions are sorted as strings, so expected lists are in text order, e.g. "2,5" before
    /// "3,5" before "5,1".
    /// </summary>
    static string Moves(ChessBoard board, int x, int y)
    {
        Chess chess = board.GetChess(new Vector2(x, y));
        chess.UpdateNextPos(board);
        return string.Join(" ", chess.nextPos.Select(p => $"{p.x},{p.y}").OrderBy(s => s));
    }

    [Fact]
    public void JuAndPaoRunAlongLinesPassOverUnreachableAndCaptureOnlyEnemies()
    {
        // Ju at (5,5), moving left: it passes the unreachable (4,5) without landing, can stop on
        // (3,5) and takes the black Zu at (2,5). Moving right, the red Zu at (6,5) blocks it at
        // once. Upward it runs to (5,1), and downward it takes the black Ma at (5,6).
        ChessBoard b = Board((ChessKind.Ju, Camp.Red, 5, 5), (ChessKind.Zu, Camp.Black, 2, 5), (ChessKind.Zu, Camp.Red, 6, 5), (ChessKind.Ma, Camp.Black, 5, 6));
        b.board[ChessBoard.GetIndex(new Vector2(4, 5))] = ChessBoardKind.UnReachable;
        Assert.Equal("2,5 3,5 5,1 5,2 5,3 5,4 5,6", Moves(b, 5, 5));
        // Pao at (1,1), moving down: it stops on (1,2), then uses its own Zu at (1,3) as a screen
        // and takes the red Zu at (1,5). Moving right, (2,1) is neither a landing nor a screen.
        // The red Zu at (3,1) becomes the screen, and the black Zu behind it cannot be taken.
        b = Board((ChessKind.Pao, Camp.Black, 1, 1), (ChessKind.Zu, Camp.Black, 1, 3), (ChessKind.Zu, Camp.Red, 1, 5),
            (ChessKind.Zu, Camp.Red, 3, 1), (ChessKind.Zu, Camp.Black, 5, 1));
        b.board[ChessBoard.GetIndex(new Vector2(2, 1))] = ChessBoardKind.UnReachable;
        Assert.Equal("1,2 1,5", Moves(b, 1, 1));
    }

    [Fact]
    public void MaAndXiangAreBlockedByTheirLegAndEyeAndXiangStaysOnItsSide()
    {
        // Ma at (5,5): the red Zu at (5,4) blocks both upward leaps, and (3,6) holds a red piece.
        // Square (4,7) is unreachable, and (7,6) is a black capture.
        ChessBoard b = Board((ChessKind.Ma, Camp.Red, 5, 5), (ChessKind.Zu, Camp.Red, 5, 4), (ChessKind.Zu, Camp.Black, 7, 6), (ChessKind.Zu, Camp.Red, 3, 6));
        b.board[ChessBoard.GetIndex(new Vector2(4, 7))] = ChessBoardKind.UnReachable;
        Assert.Equal("3,4 6,7 7,4 7,6", Moves(b, 5, 5));
        // The red Xiang at (3,10) is blocked towards (5,8) by the Zu on the eye (4,9). The Xiangs
        // at (5,7) and (5,4) get only the two squares on their own side of the line between y 5
        // and y 6.
        b = Board((ChessKind.Xiang, Camp.Red, 3, 10), (ChessKind.Zu, Camp.Red, 4, 9), (ChessKind.Xiang, Camp.Red, 5, 7), (ChessKind.Xiang, Camp.Black, 5, 4));
        Assert.Equal("1,8", Moves(b, 3, 10));
        Assert.Equal("3,9 7,9", Moves(b, 5, 7));
        Assert.Equal("3,2 7,2", Moves(b, 5, 4));
    }

    [Fact]
    public void ShiAndJiangStayInTheirPalaceAndZuNeverStepsBack()
    {
        // The results bound the palaces to x 4 to 6, with y 8 to 10 for red and y 1 to 3 for
        // black. The red Shi's (3,9) is missing, as are the black Shi's (6,3), held by its own
        // Jiang, and every Jiang step leaving those bounds.
        ChessBoard b = Board((ChessKind.Shi, Camp.Red, 4, 10), (ChessKind.Shi, Camp.Black, 5, 2), (ChessKind.Jiang, Camp.Red, 4, 8),
            (ChessKind.Jiang, Camp.Black, 6, 3), (ChessKind.Zu, Camp.Red, 2, 5), (ChessKind.Zu, Camp.Black, 8, 5), (ChessKind.Zu, Camp.Black, 9, 10));
        Assert.Equal("5,9", Moves(b, 4, 10));
        Assert.Equal("4,1 4,3 6,1", Moves(b, 5, 2));
        Assert.Equal("4,9 5,8", Moves(b, 4, 8));
        Assert.Equal("5,3 6,2", Moves(b, 6, 3));
        // Red Zu advances to smaller y and black Zu to larger y. Each has both sideways squares
        // here and neither steps back; the black Zu at (9,10) keeps only (8,10) on the board.
        Assert.Equal("1,5 2,4 3,5", Moves(b, 2, 5));
        Assert.Equal("7,5 8,6 9,5", Moves(b, 8, 5));
        Assert.Equal("8,10", Moves(b, 9, 10));
    }
}

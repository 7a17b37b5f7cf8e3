/*
 * Checks the level map: the blocks drawn from saved progress, camera scrolling by drag within a
 * clamped range, and opening a level through the transition exactly once. It also checks the
 * shipped level data that LevelManager reads. Each test starts from the fresh host HostTest builds
 * and drives it with typed commands. It then asserts on components found in Engine.objects, on
 * PlayerPrefs and on the printed output.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectTests : HostTest
{
    [Fact]
    public void MapShowsLevelsProgressAndCentresOnFirstUnfinished()
    {
        PlayerPrefs.SetInt("maxLevelNum", 1);
        SceneManager.LoadScene("LevelSelect");
        Run("wait 2");
        // Only blocks active in the hierarchy are counted, so the two expected names are the two
        // visible blocks, level 1 first.
        LevelBlock[] blocks = Engine.objects.Select(g => g.GetComponent<LevelBlock>()).Where(b => b != null && b.gameObject.activeInHierarchy).ToArray();
        Assert.Equal(new[] { "初\n学\n乍\n练\n", "马\n炮\n争\n先\n" }, blocks.Select(b => b.textLevelName.text));
        Assert.Equal("第\n2\n关\n", blocks[1].textLevelNum.text);
        // With maxLevelNum 1, level 1 shows its finish mark and level 2 does not.
        Assert.True(blocks[0].finishObj.activeSelf);
        Assert.False(blocks[1].finishObj.activeSelf);
        Assert.Equal(-4f + 8f / 31f, Find<UIProcess>().processObj.transform.position.x, 4);
        // Level n's block sits at world x 4 × (n − 1), as OpenLevel taps. Centring on level 2, the
        // first unfinished one, therefore puts the camera at x 4.
        Assert.Equal(4f, Camera.main.transform.position.x, 1);
    }

    [Fact]
    public void DragInsideTheBandScrollsClampedAndDoesNotOpenABlock()
    {
        // A drag at y 4 lies outside the band and leaves lerpPos at 0. Inside the band, dragging
        // left by 2 moves the target right by 2, while the longer drags stop at the limits 4 and
        // 0.
        Run("drag 0 4 3 4");
        Assert.Equal(0f, CameraLerp.Instance.lerpPos.x, 3);
        Run("drag 0 0 -2 0", "wait 1.5");
        Assert.Equal(2f, CameraLerp.Instance.lerpPos.x, 3);
        Run("drag 6 0 -6 0");
        Assert.Equal(4f, CameraLerp.Instance.lerpPos.x, 3);
        Run("drag -4 0 6 0");
        Assert.Equal(0f, CameraLerp.Instance.lerpPos.x, 3);
        // A drag is not a tap: the scene stays and no button sound is printed.
        Assert.Equal("LevelSelect", Engine.sceneName);
        Assert.DoesNotContain("[sound] button", output.ToString());
    }

    [Fact]
    public void TapOnBlockPlaysTransitionThenOpensTheLevelOnce()
    {
        // The second tap lands while the transition plays. The later tap and wait still reach
        // GameScene, and the single "[log] ???" line shows the level was opened once.
        Run("tap 4 0", "tap 4 0");
        Assert.Contains("[sound] button", output.ToString());
        Assert.Equal("马炮争先", WinAniCtrl.Instance.text.text);
        Assert.True(WinAniCtrl.Instance.aniObj.activeSelf);
        Run("tap 4 0", "wait 1.1");
        Assert.Equal("GameScene", Engine.sceneName);
        Assert.Single(output.ToString().Split('\n'), l => l == "[log] ???");
        Assert.Equal("马炮争先", PlayerPrefs.GetString("currentLevel", ""));
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevelNum", 0));
        // The default of 1 makes this check prove that 0 was written.
        Assert.Equal(0, PlayerPrefs.GetInt("Test", 1));
        Assert.Equal(SceneKind.GAME, UIManager.Instance.sceneKind);
    }

    [Fact]
    public void LevelManagerReadsTheShippedLevels()
    {
        LevelInfo info = LevelManager.Instance.levelInfo;
        Assert.Equal(2, info.boards.Count);
        Assert.Equal(new[] { "初学乍练", "马炮争先" }, new[] { LevelManager.Instance.GetName(1), LevelManager.Instance.GetName(2) });
        Assert.Equal(new[] { true, false }, info.boards.Select(b => b.isTeaching));
        foreach (ChessBoard board in info.boards)
        {
            // Each board has 90 squares, 9 by 10; empty squares carry Camp.None and the pieces
            // cover both camps.
            Assert.Equal(90, board.chesses.Count);
            Assert.Equal(4, board.GetStepRemain());
            Assert.Equal(new[] { Camp.Red, Camp.Black }, board.chesses.Where(c => c.hasChess).Select(c => c.camp).Distinct().OrderBy(c => c));
            Assert.All(board.chesses.Where(c => !c.hasChess), c => Assert.Equal(Camp.None, c.camp));
        }
    }
}

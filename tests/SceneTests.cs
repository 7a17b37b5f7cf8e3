/*
 * Checks behaviour that spans scenes, together with shared scene components. This covers audio
 * switches saved to PlayerPrefs and kept across scene changes, and Escape handling in levels,
 * panels and the quit dialog. It also covers scene jumps with and without the transition, and the
 * timing of camera easing, a pulsing scale, timeline looping and a fading prefab. Time advances
 * through wait commands, and state is read through singletons, found components and Engine.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class SceneTests : HostTest
{
    /// <summary>
    /// GameObject.Find skips objects not active in the hierarchy, but this also finds inactive
    /// ones, so closed panels can be checked.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.First(g => g.name == name);

    [Fact]
    public void SwitchesSaveTheFlagSetVolumeAndSpriteAndKeepThemAcrossScenes()
    {
        Run("show");
        // With no saved flags, music plays at volume 1 and the button shows BgmOn.
        Assert.Contains("[sound] bgm volume 1", output.ToString());
        Assert.Equal("BgmOn", Find<BgmAudioBtn>().GetComponent<Image>().sprite.name);
        Run("click BgmAudioBtn.Turn", "click EffAudioBtn.Turn");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("hasBgm", 1), PlayerPrefs.GetInt("hasEff", 1)));
        Assert.Equal((0f, 0f), (AudioManager.Instance.bgmSource.volume, AudioManager.Instance.effSource.volume));
        // Opening level 1 and escaping back plays the button sound at volume 0 and rebuilds
        // LevelSelect. AudioManager survives the change, and the new buttons take their sprites
        // from the saved flags.
        Run("tap 0 0", "wait 1.1", "key Escape", "wait 1.1");
        Assert.Contains("[sound] button volume 0", output.ToString());
        Assert.Equal("LevelSelect", Engine.sceneName);
        Assert.True(AudioManager.Instance != null);
        Assert.Equal("BgmOff", Find<BgmAudioBtn>().GetComponent<Image>().sprite.name);
        Assert.Equal("EffOff", Find<EffAudioBtn>().GetComponent<Image>().sprite.name);
        Run("click BgmAudioBtn.Turn");
        // Turning music back on writes 1, restores volume 1 and shows BgmOn at once.
        Assert.Equal((1, 1f, "BgmOn"), (PlayerPrefs.GetInt("hasBgm", 0), AudioManager.Instance.bgmSource.volume, Find<BgmAudioBtn>().GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void EscapeLeavesALevelClosesPanelsThenOpensAndConfirmsTheQuitDialog()
    {
        OpenLevel(2);
        // With Test unset, Escape in a level starts the transition back to the map; with Test set
        // to 1, it leads to LevelDesigner instead.
        Run("key Escape");
        Assert.Equal("返回途中", WinAniCtrl.Instance.text.text);
        Run("wait 1.1");
        Assert.Equal(("LevelSelect", SceneKind.SELECT), (Engine.sceneName, UIManager.Instance.sceneKind));
        OpenLevel(2);
        PlayerPrefs.SetInt("Test", 1);
        Run("key Escape", "wait 1.1");
        Assert.Equal("LevelDesigner", Engine.sceneName);
        Run("click UIFunction.Jump2Select", "wait 1.1");
        foreach (var (panel, open) in new[] { ("ZHIFUBAO", "OnZHIFUBAO"), ("CHONGZHI", "OnClear") })
        {
            // Each panel is opened and shown. The tap then starts no transition, and Escape closes
            // the panel and clears isShow while the map stays in SELECT.
            Run($"click UIFunction._SetActive {panel}", $"click UIFunction.{open}", "click UIFunction.UIShow", "tap 0 0", "key Escape");
            Assert.False(WinAniCtrl.Instance.aniObj.activeSelf);
            Assert.False(Named(panel).activeSelf);
            Assert.Equal((SceneKind.SELECT, false), (UIManager.Instance.sceneKind, UIManager.Instance.isShow));
        }
        // With nothing open, Escape shows the quit dialog, and the tap behind it starts no level;
        // a second Escape quits and prints "[quit]".
        Run("key Escape", "tap 0 0");
        Assert.True(UIManager.Instance.quitObj.activeSelf);
        Assert.False(WinAniCtrl.Instance.aniObj.activeSelf);
        Assert.False(Engine.quit);
        Run("key Escape");
        Assert.True(Engine.quit);
        Assert.Contains("[quit]", output.ToString());
    }

    [Fact]
    public void ButtonsJumpToScenesThroughTheTransitionOrAtOnce()
    {
        // Jump2Main waits on the transition: at 0.5 s the map is still loaded, and by 1.1 s
        // MainScene is. Jump2DesignerAnd loads within the click.
        Run("click UIFunction.Jump2Main", "wait 0.5");
        Assert.Equal("LevelSelect", Engine.sceneName);
        Assert.Equal("返回途中", WinAniCtrl.Instance.text.text);
        Run("wait 0.6");
        Assert.Equal("MainScene", Engine.sceneName);
        Run("click UIFunction.Jump2DesignerAnd");
        Assert.Equal("LevelDesigner 1", Engine.sceneName);
    }

    [Fact]
    public void SceneComponentsClampEasePulseLoopAndFade()
    {
        Run("wait 1");
        // Move adds to the target and clamps x to 0..4, the range the drag test also hits. MoveTo
        // sets the target and clamps it the same way; z stays at -10 throughout.
        CameraLerp.Instance.Move(new Vector2(10f, 2f));
        Assert.Equal(new Vector3(4f, 2f, -10f), CameraLerp.Instance.lerpPos);
        CameraLerp.Instance.MoveTo(new Vector2(-3f, 0f));
        Assert.Equal(new Vector3(0f, 0f, -10f), CameraLerp.Instance.lerpPos);
        CameraLerp.Instance.Move(new Vector2(4f, 0f));
        // After one 0.02 s wait the camera has covered 0.4 of the 4 units toward the target.
        Run("wait 0.02");
        Assert.Equal(0.4f, Camera.main.transform.position.x, 4);

        UIScaleAni pulse = new GameObject("Pulse").AddComponent<UIScaleAni>();
        pulse.bigThre = 2f;
        pulse.time = 0.5f;
        var scales = new List<float>();
        foreach (string wait in new[] { "wait 0.2", "wait 0.2", "wait 0.2", "wait 0.2" })
        {
            Run(wait);
            scales.Add(pulse.transform.localScale.x);
        }
        // Sampled every 0.2 s, the scale first falls and later rises, so it pulses rather than
        // changing once.
        Assert.True(scales[0] > scales[1] && scales[2] < scales[3], string.Join(" ", scales));

        Find<TimeLineCtrl>().speed = 30f;
        double start = Find<PlayableDirector>().time;
        Run("wait 0.5");
        // At speed 30, 0.5 s advances the time by 15, and the result wraps modulo 10.
        Assert.Equal((start + 15.0) % 10.0, Find<PlayableDirector>().time, 2);

        GameObject fade = GameObject.Instantiate(LevelSelectMgr.Instance.unlockPrefab, new Vector3(0f, 1f, 0f), new Quaternion());
        Run("wait 0.2");
        // After 0.2 s the copy has risen by 0.2 and its alpha reads 0.6. By 0.6 s it is destroyed,
        // which the stub's == reports as null.
        Assert.Equal(1.2f, fade.transform.position.y, 3);
        Assert.Equal(0.6f, fade.GetComponent<SpriteRenderer>().color.a, 3);
        Run("wait 0.4");
        Assert.True(fade == null);
    }
}

/*
 * Holds handlers for UI buttons: scene jumps, creating and removing panels, and flags on
 * UIManager. The animated jumps add a load method to WinAniCtrl's winCallOnce and then call Play
 * with a label, so the scene changes when that event fires. Jump2Game and Jump2DesignerAnd load at
 * once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIFunction : MonoBehaviour
{
    public void Jump2Designer()
    {
        WinAniCtrl.Instance.winCallOnce.AddListener(Jump2DesignerCall);
        WinAniCtrl.Instance.Play("自创招式");
    }
    public void Jump2DesignerCall()
    {
        SceneManager.LoadScene("LevelDesigner");
    }
    public void Jump2DesignerAnd()
    {
        SceneManager.LoadScene("LevelDesigner 1");
    }

    public void Jump2Main()
    {
        WinAniCtrl.Instance.winCallOnce.AddListener(Jump2MainCall);
        WinAniCtrl.Instance.Play("返回途中");
    }
    public void Jump2MainCall()
    {
        SceneManager.LoadScene("MainScene");
    }
    public void Jump2Game()
    {
        SceneManager.LoadScene("GameScene");
    }
    public void Jump2Select()
    {
        WinAniCtrl.Instance.winCallOnce.AddListener(Jump2SelectCall);
        WinAniCtrl.Instance.Play("返回途中");
    }
    public void Jump2SelectCall()
    {
        SceneManager.LoadScene("LevelSelect");
        // Setting SELECT makes Escape in UIManager open the quit panel instead of leaving a game.
        UIManager.Instance.sceneKind = SceneKind.SELECT;
    }
    public void CreateUI(GameObject prefab)
    {
        // Parents the new object under whatever GameObject.Find returns for the name "Canvas".
        GameObject.Instantiate(prefab, GameObject.Find("Canvas").transform);
    }
    public void DesSelf()
    {
        GameObject.Destroy(gameObject);
    }

    // 对局页返回
    public void RetFromGameScene()
    {
        WinAniCtrl.Instance.winCallOnce.AddListener(RetFromGameSceneCall);
        WinAniCtrl.Instance.Play("返回途中");
    }

    /// <summary>
    /// This static form of RetFromGameScene lets UIManager call it on Escape without an instance.
    /// </summary>
    public static void RetFromGameSceneSta()
    {
        WinAniCtrl.Instance.winCallOnce.AddListener(RetFromGameSceneCallSta);
        WinAniCtrl.Instance.Play("返回途中");
    }

    public static void RetFromGameSceneCallSta()
    {
        
        // Test is 1 when never saved, so this goes to LevelDesigner unless LevelBlock.SceneJump
        // stored 0.
        if (PlayerPrefs.GetInt("Test", 1) == 1)
        {
            SceneManager.LoadScene("LevelDesigner");
        }
        else
        {
            SceneManager.LoadScene("LevelSelect");
            UIManager.Instance.sceneKind = SceneKind.SELECT;

        }
    }

    public void RetFromGameSceneCall()
    {
        if (PlayerPrefs.GetInt("Test", 1) == 1)
        {
            SceneManager.LoadScene("LevelDesigner");
        }
        else
        {
            SceneManager.LoadScene("LevelSelect");
            UIManager.Instance.sceneKind = SceneKind.SELECT;

        }
    }

    /// <summary>
    /// These set sceneKind so UIManager's Escape handling knows which panel is open.
    /// </summary>
    public void OnZHIFUBAO()
    {
        UIManager.Instance.sceneKind = SceneKind.ZHIFUBAO;
    }
    public void OffZHIFUBAO()
    {
        UIManager.Instance.sceneKind = SceneKind.SELECT;
    }
    public void OnClear()
    {
        UIManager.Instance.sceneKind = SceneKind.CLEAR;
    }
    public void OffClear()
    {
        UIManager.Instance.sceneKind = SceneKind.SELECT;
    }


    public void _SetActive(GameObject g)
    {
        g.SetActive(true);
    }
    public void _SetUnactive(GameObject g)
    {
        g.SetActive(false);
    }

    // 相当于保证ui出现的时候，scene中不会有别的修改
    public void UIShow()
    {
        // While isShow is true, LevelBlock ignores all input; Escape in UIManager clears it when
        // it closes the ZHIFUBAO or CLEAR panel.
        UIManager.Instance.isShow = true;
    }
    public void UIUnshow()
    {
        UIManager.Instance.isShow = false;
    }
    public void Quit()
    {
        UIManager.Instance.Quit();
    }
    public void AppQuit()
    {
        Application.Quit();
    }
}

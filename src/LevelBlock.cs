/*
 * Turns a press and release on this level block into a level launch. A press counts only if the
 * pointer's raycast hits this block's collider, and it is cancelled if the pointer leaves that
 * collider. A short release then plays a transition and loads the game scene, or spawns an unlock
 * prefab if the level can't be played. Input is ignored once locked, when LevelSelectMgr forbids
 * touch, or while a UI panel is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelBlock : MonoBehaviour
{
    public int index;
    public string id; // 相当于名字？
    public TextMesh textLevelName;
    public TextMesh textLevelNum;
    public GameObject finishObj;
    public bool canPlay;
    public bool _lock;
    public bool touchThis;
    public Vector2 touchOriPos;

    void Update()
    {
        // down
        if (InputManager.Instance.GetMouseDown() && !_lock && LevelSelectMgr.Instance.canTouch && !UIManager.Instance.isShow)
        {
            RaycastHit hit;
            // Rays reach 100 units; a ray that hits nothing also clears the press.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(InputManager.Instance.MousePos()), out hit, 100.0f))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    touchOriPos = InputManager.Instance.MousePos();
                    touchThis = true;
                }
                else
                {
                    touchThis = false;
                }
            }
            else
            {
                touchThis = false;
            }
        }
        // keep
        if (InputManager.Instance.GetMouse() && !_lock && LevelSelectMgr.Instance.canTouch && !UIManager.Instance.isShow)
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(InputManager.Instance.MousePos()), out hit, 100.0f))
            {
                if (hit.collider.gameObject == gameObject)
                {
                }
                else
                {
                    touchThis = false;
                }
            }
            else
            {
                touchThis = false;
            }
        }
        // up
        if (InputManager.Instance.GetMouseUp() && !_lock && LevelSelectMgr.Instance.canTouch && !UIManager.Instance.isShow)
        {
            // The distance check tells a tap from a drag of the level list: moving farther than
            // MouseDelta() from touchOriPos cancels the launch.
            if (touchThis && Vector2.Distance(InputManager.Instance.MousePos(), touchOriPos) <= InputManager.Instance.MouseDelta())
            {
                if (canPlay)
                {
                    AudioManager.Instance.PlayButtonEff();
                    WinAniCtrl.Instance.winCallOnce.AddListener(SceneJump);
                    WinAniCtrl.Instance.Play(id);
                    // Locking stops later taps from adding SceneJump again before the scene loads.
                    _lock = true;
                }
                else
                {
                    AudioManager.Instance.PlayButtonEff();
                    GameObject.Instantiate(LevelSelectMgr.Instance.unlockPrefab, transform.position + LevelSelectMgr.Instance.unlockDeltaPos, new Quaternion());
                }
            }
        }
    }

    public void SceneJump()
    {
        // Saves the level id and its 1-based index, then sets Test to 0 so RetFromGameSceneCall
        // returns to LevelSelect instead of LevelDesigner.
        PlayerPrefs.SetString("currentLevel", id);
        PlayerPrefs.SetInt("currentLevelNum", index);
        SceneManager.LoadScene("GameScene");
        PlayerPrefs.SetInt("Test", 0);
        UIManager.Instance.sceneKind = SceneKind.GAME;
        Debug.Log("???");
    }
}

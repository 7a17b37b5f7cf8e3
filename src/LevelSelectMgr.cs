/*
 * Builds the level select screen. At start it sets the progress bar, spawns one LevelBlock per
 * board, marks finished levels and moves the camera to the first unfinished level. Each frame it
 * scrolls the camera sideways with pointer drags.
 */
using UnityEngine;

public class LevelSelectMgr : MonoBehaviour
{
    public static LevelSelectMgr Instance;
    private void Awake()
    {
        Instance = this;
    }

    public GameObject unlockPrefab;
    public Vector3 unlockDeltaPos;

    public GameObject prefabBlock;
    public GameObject containerPar;
    public bool canTouch;

    private int maxIndexPos;
    public float dragSpeed;

    public const float mouseDragMaxY = 2.5f;
    public const float mouseDragMinY = -2.5f;

    void Start()
    {
        Debug.Log(PlayerPrefs.GetInt("maxLevelNum", 0));
        // Progress is levels finished out of 31, e.g. 10 gives about 0.32.
        UIProcess.Instance.SetProcess(PlayerPrefs.GetInt("maxLevelNum", 0) / 31.0f);
        canTouch = true;
        LevelInfo info = LevelManager.Instance.levelInfo;
        GameObject go = null;
        int tmpCounter = -1;
        for (int i = 0;i < info.boards.Count; i++)
        {
            tmpCounter++;
            go = GameObject.Instantiate(prefabBlock, containerPar.transform);
            go.transform.position = LevelPosMgr.Instance.GetPos(i);
            go.GetComponent<LevelBlock>().id = info.boards[i].id;
            go.GetComponent<LevelBlock>().index = i + 1;
            go.GetComponent<LevelBlock>().textLevelName.text = GetVerStr(info.boards[i].id);
            go.GetComponent<LevelBlock>().textLevelNum.text = GetVerStr("第" + go.GetComponent<LevelBlock>().index + "关");
            // Indices are 1-based, so with maxLevelNum 3, blocks 1 to 3 show finishObj and block 4
            // onward hide it.
            if (go.GetComponent<LevelBlock>().index > PlayerPrefs.GetInt("maxLevelNum", 0))
            {
                go.GetComponent<LevelBlock>().finishObj.SetActive(false);

            }
            else
            {
                go.GetComponent<LevelBlock>().finishObj.SetActive(true);


            }
            go.GetComponent<LevelBlock>().canPlay = true;
        }
        maxIndexPos = tmpCounter + 1;

        // GetPos(maxLevelNum) is where block maxLevelNum+1 sits, the first unfinished one; the
        // camera keeps its y.
        Camera.main.GetComponent<CameraLerp>().MoveTo(new Vector2(LevelPosMgr.Instance.GetPos(PlayerPrefs.GetInt("maxLevelNum", 0)).x, Camera.main.GetComponent<CameraLerp>().lerpPos.y));
        
    }

    public static string GetVerStr(string s)
    {
        // Puts a newline after each character so the text reads top to bottom, e.g. "ab" becomes
        // "a\nb\n"; an empty string stays empty.
        string result = "";
        for (int i = 0; i < s.Length; i++)
        {
            result += s[i].ToString() + '\n';
        }
        return result;
    }

    void Update()
    {
        // Drags count only while the pointer's world y is strictly between -2.5 and 2.5; the
        // camera moves opposite to the drag's x.
        if (InputManager.Instance.MouseWorldPos().y > mouseDragMinY && InputManager.Instance.MouseWorldPos().y < mouseDragMaxY)
        {
            CameraLerp.Instance.Move(-new Vector2(InputManager.Instance.MouseDrag().x * dragSpeed, 0));
        }
    }
}

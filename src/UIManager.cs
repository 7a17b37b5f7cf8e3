/*
 * Keeps one UI manager alive across scene loads and maps the Escape key to the current screen:
 * leave a game, open and then confirm the quit panel, or close the ZHIFUBAO or CLEAR panel.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public SceneKind sceneKind;
    public bool isShow;
    public GameObject quitObj;
    private void Awake()
    {
        // A later copy leaves Instance pointing at the first and is not kept across loads.
        if (Instance != null)
        {
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        sceneKind = SceneKind.SELECT;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (sceneKind == SceneKind.GAME)
            {
                UIFunction.RetFromGameSceneSta();
                return;
            }
            if (sceneKind == SceneKind.SELECT)
            {
                // The first Escape on the select screen opens quitObj; a second Escape while it is
                // active exits the application.
                if (!quitObj.activeSelf)
                {
                    Quit();
                    return;
                }
                else
                {
                    Application.Quit();
                }

            }
            if (sceneKind == SceneKind.ZHIFUBAO)
            {
                ZHIFUBAO.Instance.gameObject.SetActive(false);
                sceneKind = SceneKind.SELECT;
                isShow = false;
                return;

            }
            if (sceneKind == SceneKind.CLEAR)
            {
                CHONGZHI.Instance.gameObject.SetActive(false);
                sceneKind = SceneKind.SELECT;
                isShow = false;
                return;

            }
        }
    }

    public void Quit()
    {
        quitObj.SetActive(true);
        isShow = true;
    }
}

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The transition: shows a text for time seconds, then runs and clears the listeners of
/// winCallOnce.
/// </summary>
public class WinAniCtrl : MonoBehaviour {
    public static WinAniCtrl Instance;
    public UnityEvent winCallOnce = new UnityEvent();
    public GameObject aniObj;
    public Text text;
    public float time;
    private float counter;
    private bool isPlaying;
    void Awake() {
        Instance = this;
    }
    public void Play(string text) {
        this.text.text = text;
        aniObj.SetActive(true);
        counter = 0f;
        isPlaying = true;
    }
    void Update() {
        if (!isPlaying) {
            return;
        }
        counter += Time.deltaTime;
        if (counter >= time) {
            isPlaying = false;
            aniObj.SetActive(false);
            winCallOnce.Invoke();
            winCallOnce.RemoveAllListeners();
        }
    }
}

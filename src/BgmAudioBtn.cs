/*
 * Toggles background music from a UI Image button: the saved "hasBgm" flag (1 on, 0 off, 1 when
 * never saved) picks the sprite at start, and each Turn flips the flag, tells AudioManager and
 * swaps the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgmAudioBtn : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    void Start()
    {
        if (PlayerPrefs.GetInt("hasBgm", 1) == 1)
        {
            GetComponent<Image>().sprite = on;
        }
        else
        {
            GetComponent<Image>().sprite = off;
        }
    }

    public void Turn()
    {
        if (PlayerPrefs.GetInt("hasBgm", 1) == 1)
        {
            PlayerPrefs.SetInt("hasBgm", 0);
            AudioManager.Instance.SetBGM(false);
            GetComponent<Image>().sprite = off;
        }
        else
        {
            PlayerPrefs.SetInt("hasBgm", 1);
            AudioManager.Instance.SetBGM(true);
            GetComponent<Image>().sprite = on;

        }
    }
}

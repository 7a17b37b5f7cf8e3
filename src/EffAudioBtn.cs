/*
 * Toggles sound effects from a UI Image button: the saved "hasEff" flag (1 on, 0 off, 1 when never
 * saved) picks the sprite at start, and each Turn flips the flag, tells AudioManager and swaps the
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffAudioBtn : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    void Start()
    {
        if (PlayerPrefs.GetInt("hasEff", 1) == 1)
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
        if (PlayerPrefs.GetInt("hasEff", 1) == 1)
        {
            PlayerPrefs.SetInt("hasEff", 0);
            AudioManager.Instance.SetEff(false);
            GetComponent<Image>().sprite = off;
        }
        else
        {
            PlayerPrefs.SetInt("hasEff", 1);
            AudioManager.Instance.SetEff(true);
            GetComponent<Image>().sprite = on;
        }
    }
}

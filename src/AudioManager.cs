/*
 * Plays looping background music and short button and piece sound effects through two audio
 * sources, kept alive across scene loads by one static instance. Muting sets volume to 0 or 1,
 * read from saved preferences at start and changed later through the setters.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public static AudioManager Instance = null;
    public AudioSource bgmSource;
    public AudioSource effSource;
    public AudioClip bgmClip;
    public AudioClip buttonClip;
    public AudioClip chessClip;
    void Awake() {
        // Only the first instance registers itself and starts the music; any later one returns
        // here.
        if (Instance != null) {
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        bgmSource.loop = true;
        bgmSource.clip = bgmClip;
        bgmSource.Play();
        effSource.loop = false;
        if (PlayerPrefs.GetInt("hasBgm", 1) == 1) {
            bgmSource.volume = 1f;
        } else {
            bgmSource.volume = 0f;
        }
        if (PlayerPrefs.GetInt("hasEff", 1) == 1) {
            effSource.volume = 1f;
        } else {
            effSource.volume = 0f;
        }
    }
    public void PlayButtonEff() {
        // Both effects share effSource, so starting one cuts off any effect still playing.
        effSource.clip = buttonClip;
        effSource.Play();
    }
    public void PlayChessEff() {
        effSource.clip = chessClip;
        effSource.Play();
    }
    /// <summary>
    /// This changes only the live volume; nothing here writes the saved preference.
    /// </summary>
    public void SetEff(bool on) {
        if (on) {
            effSource.volume = 1f;
        } else {
            effSource.volume = 0f;
        }
    }
    public void SetBGM(bool on) {
        if (on) {
            bgmSource.volume = 1f;
        } else {
            bgmSource.volume = 0f;
        }
    }
}

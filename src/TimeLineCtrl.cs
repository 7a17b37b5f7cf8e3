/*
 * Advances a PlayableDirector by hand at speed times frame time. Forward playback wraps at the end
 * and backward playback clamps at zero, and the director is evaluated after each change.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimeLineCtrl : MonoBehaviour {
    [HideInInspector]
    public PlayableDirector Director;
    public float speed;
    void Start() {
        Director = GetComponent<PlayableDirector>();
    }
    void Update() {
        // Duration 2, time 1.9, speed 1 and a 0.2 s frame give 2.1, which wraps to 0.1.
        Director.time += speed * Time.deltaTime;
        if (Director.time >= Director.duration) {
            Director.time -= Director.duration;
        }
        Director.Evaluate();
        if (Director.time < 0) {
            Director.time = 0;
            Director.Evaluate();
        }
    }
}

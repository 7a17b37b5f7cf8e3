/*
 * Floats a sprite upward at moveSpeed while lowering its alpha by fadeSpeed per second, and
 * destroys the object once fadeTime seconds have passed.
 */
using UnityEngine;

public class UPFade : MonoBehaviour {
    public float fadeSpeed;
    public float moveSpeed;
    public float fadeTime;
    float counter = 0f;
    void Update() {
        counter += Time.deltaTime;
        if (counter >= fadeTime) {
            Destroy(gameObject);
        }
        transform.position += Time.deltaTime * new Vector3(0f, moveSpeed, 0f);
        // RGB is reset to white each frame; only alpha carries over between frames.
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GetComponent<SpriteRenderer>().color.a - Time.deltaTime * fadeSpeed);
    }
}

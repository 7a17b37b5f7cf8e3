using UnityEngine;

/// <summary>
/// The primary button or touch, in screen pixels unless the name says world.
/// </summary>
public class InputManager : MonoBehaviour {
    public static InputManager Instance;
    /// <summary>
    /// The largest movement in pixels that still counts as a tap.
    /// </summary>
    public float mouseDelta = 10f;
    private Vector3 lastPos;
    void Awake() {
        Instance = this;
    }
    void LateUpdate() {
        lastPos = Input.mousePosition;
    }
    public bool GetMouseDown() {
        return Input.GetMouseButtonDown(0);
    }
    public bool GetMouse() {
        return Input.GetMouseButton(0);
    }
    public bool GetMouseUp() {
        return Input.GetMouseButtonUp(0);
    }
    public Vector3 MousePos() {
        return Input.mousePosition;
    }
    public Vector3 MouseWorldPos() {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    /// <summary>
    /// The movement since the last frame while the button is held; zero on the frame it goes down.
    /// </summary>
    public Vector2 MouseDrag() {
        if (GetMouse() && !GetMouseDown()) {
            return Input.mousePosition - lastPos;
        }
        return Vector2.zero;
    }
    public float MouseDelta() {
        return mouseDelta;
    }
}

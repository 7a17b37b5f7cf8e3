using System;
using UnityEngine;

/// <summary>
/// Maps squares to the world between the anchors of squares (1, 1) and (9, 10).
/// </summary>
public class ChessBoardPosMgr : MonoBehaviour {
    public static ChessBoardPosMgr Instance;
    public GameObject pos1_1;
    public GameObject pos9_10;
    void Awake() {
        Instance = this;
    }
    public Vector3 GetWorldPos(Vector2 pos) {
        Vector3 a = pos1_1.transform.position;
        Vector3 b = pos9_10.transform.position;
        return new Vector3(a.x + (b.x - a.x) * (pos.x - 1) / 8f, a.y + (b.y - a.y) * (pos.y - 1) / 9f, a.z);
    }
    /// <summary>
    /// The nearest square to a screen point; off the board it lies outside 1..9 / 1..10.
    /// </summary>
    public Vector2 GetBoardPos(Vector3 screenPos) {
        Vector3 w = Camera.main.ScreenToWorldPoint(screenPos);
        Vector3 a = pos1_1.transform.position;
        Vector3 b = pos9_10.transform.position;
        return new Vector2((float)Math.Round((w.x - a.x) / (b.x - a.x) * 8f) + 1, (float)Math.Round((w.y - a.y) / (b.y - a.y) * 9f) + 1);
    }
}

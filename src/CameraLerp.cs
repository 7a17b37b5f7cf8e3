/*
 * Eases the camera toward the target lerpPos on each physics step; Move and MoveTo change that
 * target and clamp its x into [minX, maxX].
 */
using UnityEngine;

public class CameraLerp : MonoBehaviour
{
    public static CameraLerp Instance;
    private void Awake()
    {
        Instance = this;
    }
    public float lerpSpeed;
    public Vector3 lerpPos;
    public float minX;
    public float maxX;
    void Start()
    {
        lerpPos = transform.position;
    }

    public void Move(Vector2 m)
    {
        lerpPos += (Vector3)m;
        if (lerpPos.x < minX)
        {
            lerpPos.x = minX;
        }
        if (lerpPos.x > maxX)
        {
            lerpPos.x = maxX;
        }
    }

    public void MoveTo(Vector2 m)
    {
        lerpPos = new Vector3(m.x, m.y, lerpPos.z);
        if (lerpPos.x < minX)
        {
            lerpPos.x = minX;
        }
        if (lerpPos.x > maxX)
        {
            lerpPos.x = maxX;
        }
    }

    void FixedUpdate()
    {
        // Each step covers fixedDeltaTime*lerpSpeed of the remaining gap, e.g. 0.02*5 = 10%; Lerp
        // clamps t, so a product of 1 or more snaps straight to the target.
        transform.position = Vector3.Lerp(transform.position, lerpPos, Time.fixedDeltaTime * lerpSpeed);
    }
}

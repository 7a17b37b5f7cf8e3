/*
 * Pulses this object's scale between its starting scale and bigThre times that, with each leg
 * lasting time seconds.
 */
using UnityEngine;

public class UIScaleAni : MonoBehaviour
{
    Vector3 min, max;
    public float bigThre;
    public float speed;
    public float time;
    private float counter;
    private bool isBigger;
    void Start()
    {
        min = transform.localScale;
        max = min * bigThre;
    }

    void Update()
    {
        counter += Time.deltaTime;
        // isBigger starts false, so the first leg shrinks from max to min, e.g. bigThre 1.2 goes
        // from 1.2 to 1 and back; Lerp clamps counter/time past 1.
        if (isBigger)
        {
            transform.localScale = Vector3.Lerp(min, max, counter / time );
            if (counter > time)
            {
                counter = 0.0f;
                isBigger = !isBigger;
            }
        }
        else
        {
            transform.localScale = Vector3.Lerp(max, min, counter / time);
            if (counter > time)
            {
                counter = 0.0f;
                isBigger = !isBigger;
            }
        }
    }
}

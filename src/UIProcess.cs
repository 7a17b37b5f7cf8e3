/*
 * Places a progress marker between pos0 and pos1; Vector3.Lerp clamps pro to 0..1, so 0.5 sits
 * midway and values past 1 stay at pos1.
 */
using UnityEngine;

public class UIProcess : MonoBehaviour
{
    public static UIProcess Instance;
    public GameObject pos0;
    public GameObject pos1;
    public GameObject processObj;
    private void Awake()
    {
        Instance = this;
    }

    public Vector3 GetPos(float pro)
    {
        return Vector3.Lerp(pos0.transform.position, pos1.transform.position, pro);
    }
    public void SetProcess(float pro)
    {
        processObj.transform.position = GetPos(pro);
    }
}

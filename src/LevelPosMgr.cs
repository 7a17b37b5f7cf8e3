/*
 * Places level blocks at equal steps along a line: GetPos(i) is pos1_1 plus i times the
 * pos1_1-to-pos1_2 offset, e.g. x 0 and 3 give x 6 for i = 2; GetLength is the x of one step.
 */
using UnityEngine;

public class LevelPosMgr : MonoBehaviour
{
    public static LevelPosMgr Instance;
    private void Awake()
    {
        Instance = this;
    }
    public GameObject pos1_1;
    public GameObject pos1_2;


    public Vector3 GetPos(int index)
    {
        return pos1_1.transform.position + (pos1_2.transform.position - pos1_1.transform.position) * index;
    }
    public float GetLength()
    {
        return (pos1_2.transform.position - pos1_1.transform.position).x ;
    }
}

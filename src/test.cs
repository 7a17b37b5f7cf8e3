/*
 * Shows the path of LevelInfo.xml under the data folder in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class test : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = Application.dataPath + "/Resources/Level/LevelInfo.xml";
    }
}

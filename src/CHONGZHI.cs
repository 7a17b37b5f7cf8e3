/*
 * Publishes the latest awakened instance so UIManager can hide its object on Escape.
 */
using UnityEngine;

public class CHONGZHI : MonoBehaviour
{
    public static CHONGZHI Instance;

    private void Awake()
    {
        Instance = this;
    }
}

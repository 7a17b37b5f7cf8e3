/*
 * Publishes the latest awakened instance so UIManager can hide its object on Escape.
 */
using UnityEngine;

public class ZHIFUBAO : MonoBehaviour
{
    public static ZHIFUBAO Instance;
    private void Awake()
    {
        Instance = this;
    }
}

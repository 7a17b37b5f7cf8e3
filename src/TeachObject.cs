/*
 * Steps through a tutorial made of this object's children, showing one child at a time. A click
 * advances only if more than a second has passed since the last advance. Clicking past the last
 * child sets the game to WaitForTouch and destroys the tutorial.
 */
using UnityEngine;

public class TeachObject : MonoBehaviour
{
    private int max;
    private int index;
    private float counter;
    private void Awake()
    {
        max = transform.childCount;
        for (int i = 0; i < max; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        // Expects at least one child; the first is the one shown at start.
        transform.GetChild(0).gameObject.SetActive(true);
        index = 0;
    }

    void Update()
    {
        counter += Time.deltaTime;
        if (InputManager.Instance.GetMouseDown())
        {
            if (counter > 1.0f)
            {
                index++;
                if (index < max)
                {
                    for (int i = 0; i < max; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    transform.GetChild(index).gameObject.SetActive(true);
                }
                else
                {
                    GameModel.Instance.gameState = GameState.WaitForTouch;
                    Destroy(gameObject);
                }
                counter = 0.0f;
            }
        }
    }
}

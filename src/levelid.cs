/*
 * Labels the level buttons 1 to 500 by writing index + 1 into each button's child "Text".
 */
using UnityEngine;
using UnityEngine.UI;

public class levelid : MonoBehaviour
{

    public const int MAX_LEVEL_COUNT = 500;
    public Button[] levelButton;


    void Start()
    {
        Levelid();
    }

    public void Levelid()
    {
        // levelButton must hold at least MAX_LEVEL_COUNT buttons, each with a child named "Text".
        for (int i = 0; i < MAX_LEVEL_COUNT; i++)
        {
            levelButton[i].transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
        }
    }
}

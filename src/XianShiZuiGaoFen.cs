/*
 * Shows the saved high score on the Text once at start, or 0 if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class XianShiZuiGaoFen : MonoBehaviour
{
    //界面上显示的最高分
    public Text MaxScoreText;
    void Start()
    {
        MaxScoreText.text = PlayerPrefs.GetInt("MaxScore").ToString();
    }
}

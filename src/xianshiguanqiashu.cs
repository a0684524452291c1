/*
 * Shows the saved endless level on the Text at start, or 0 if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class xianshiguanqiashu : MonoBehaviour
{
    //武进成功胜利时界面的关卡数
    public Text guanqiashuText;

    void Start()
    {
        guanqiashuText.text = PlayerPrefs.GetInt("WuJinDENGJI").ToString();
    }
}

/*
 * Turns a static flag into one interstitial: the next Update shows the ad and clears the flag.
 */
using UnityEngine;

public class Guanggao : MonoBehaviour
{
    public static bool isshowad = false;

    void Update()
    {
        if (isshowad)
        {
            AdManager.Instance.ShowInstlAd();
            Debug.Log("按钮点击后显示");

            isshowad = false;
        }
    }
}

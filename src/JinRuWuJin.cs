/*
 * Endless-mode entry: a click saves random round settings and WuJinDENGJI 1, then loads scene 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JinRuWuJin : MonoBehaviour
{
    public Button wujinButton;

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so count is 6–10, state is 1 or 2, and speed
    /// is a whole number 100–140.
    /// </summary>
    public void Click()
    {
        //随机数决定需要的数量
        PlayerPrefs.SetInt("WuJinxuyaoshu", Random.Range(6, 11));
        //随机数决定移动速度
        PlayerPrefs.SetFloat("WuJinsudu", Random.Range(100, 141));
        //随机数决定是否反转
        PlayerPrefs.SetInt("WuJinzhuangtai", Random.Range(1, 3));
        
        PlayerPrefs.SetInt("WuJinDENGJI", 1);
        SceneManager.LoadScene(3);
    }

    void Start()
    {
        wujinButton.onClick.AddListener(Click);
    }

}

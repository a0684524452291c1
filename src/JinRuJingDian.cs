/*
 * Classic-mode entry button: Start makes sure DENGJI exists (defaulting to 1) and wires the
 * button; a click shows the loading object and loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JinRuJingDian : MonoBehaviour
{
    public Button jingdianButton;
    public const int MAX_LEVEL_COUNT = 500;

    public GameObject jiazaizhong;

    private void Click()
    {
        print(PlayerPrefs.GetInt("DENGJI"));
        PlayerPrefs.SetInt("DENGJI", PlayerPrefs.GetInt("DENGJI"));
        jiazaizhong.SetActive(true);
        SceneManager.LoadScene(2);
    }

    void Start()
    {
        if (!PlayerPrefs.HasKey("DENGJI")) 
        {
            PlayerPrefs.SetInt("DENGJI", 1);
        }
        jingdianButton.onClick.AddListener(Click);
    }

}

/*
 * Resume button: setting Time.timeScale back to 1 restarts time-scaled motion and hides the pause
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class jixuButton : MonoBehaviour
{
    public Button jixuBT;

    public GameObject zantingMenu;

    void Start()
    {
        jixuBT.onClick.AddListener(Click);
    }

    public void Click()
    {
        Time.timeScale = 1;

        zantingMenu.SetActive(false);
    }

}

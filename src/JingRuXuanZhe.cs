/*
 * Wires a button that returns to scene 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JingRuXuanZhe : MonoBehaviour
{
    public Button xuanzheguanqiaBT;

    public void Click()
    {
        SceneManager.LoadScene(0);
    }

    void Start()
    {
        // If the pointer is over UI when Start runs, the listener is never added.
        if (EventSystem.current.IsPointerOverGameObject(0))
        {
            return;
        }
        xuanzheguanqiaBT.onClick.AddListener(Click);
    }

}

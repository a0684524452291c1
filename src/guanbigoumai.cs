/*
 * Hides the shop panel when its close button is clicked; Start attaches the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class guanbigoumai : MonoBehaviour
{    
    public Button CloseBT;
    public GameObject shangchengpanel;

    void Start()
    {
        CloseBT.onClick.AddListener(Click);
    }

    public void Click()
    {
        shangchengpanel.SetActive(false);
    }

}

/*
 * Hides the hint panel when its close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class guanbitishi : MonoBehaviour
{
    public Button CloseTSBT;
    public GameObject TSpanel;

    void Start()
    {
        CloseTSBT.onClick.AddListener(Click);
    }

    public void Click()
    {
        TSpanel.SetActive(false);
    }
}

/*
 * Hides its own GameObject half a second after it starts.
 */
using UnityEngine;

public class xiaoshi : MonoBehaviour
{
    void Start()
    {
        Invoke("XS", 0.5f);
    }

    void XS()
    {
        gameObject.SetActive(false);
    }
}

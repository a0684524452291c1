using UnityEngine;
using UnityEngine.UI;

public class pingguoshu : MonoBehaviour
{
    public Text StartjizhongappleText;

    // Start is called before the first frame update
    void Start()
    {
        // Shows the saved apple count; it is 0 when the key has never been written.
        StartjizhongappleText.text = PlayerPrefs.GetInt("jizhongapple").ToString();
    }
    
}

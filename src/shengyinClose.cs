/*
 * Toggles a sound source from a single button. Start hooks Click, and each click swaps the
 * button's Resources sprite and enables or disables MusicSource.
 */
using UnityEngine;
using UnityEngine.UI;//ui组件库

public class shengyinClose : MonoBehaviour
{
    public Button CloseMusicBT;//设置音效按钮
    public bool KaiQi = true;
    public AudioSource MusicSource;

    public void Click()
    {
        Sprite musicSprite = Resources.Load("music", typeof(Sprite)) as Sprite;//读取资源配置
        Sprite musicCloseSprite = Resources.Load("music-close", typeof(Sprite)) as Sprite;
        // KaiQi starts true and tracks only this script's toggles, not the source's actual state.
        if (KaiQi)//开启的时候
        {
            CloseMusicBT.GetComponent<Image>().sprite = musicCloseSprite;
            MusicSource.enabled = false;
            KaiQi = false;
        }
        else
        {
            CloseMusicBT.GetComponent<Image>().sprite = musicSprite;
            MusicSource.enabled = true;
            KaiQi = true;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        CloseMusicBT.onClick.AddListener(Click);
    }
}

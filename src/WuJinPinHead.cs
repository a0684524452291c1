/*
 * Handles what a thrown knife's head touches. Hitting another knife head plays a sound and asks
 * wujinGameManger to end the game. Hitting an apple plays the same sound, destroys the apple and
 * adds to both apple counters.
 */
using UnityEngine;

public class WuJinPinHead : MonoBehaviour
{
    //碰撞苹果
    public GameObject pengzhuangApple;
    //音乐
    public GameObject Music1;
    //获取父物体上的音乐，只用获取一次即可
    private void Start()
    {
        Music1 = GameObject.Find("Music");
    }
    //当碰撞PinHead时游戏结束（如果胜利则Win方法调用了，游戏结束方法会有判断），当碰撞苹果时自动隐藏该苹果，并加积分
    private void OnTriggerEnter2D(Collider2D collision)
    {
       if (collision.tag == "PinHead")
        {
            //播放碰撞刀的声音
            Music1.GetComponent<Music>().MusicPlay2();
            // GameOver ignores repeat calls, so several head contacts end the game only once.
            GameObject.Find("GameManager").GetComponent<wujinGameManger>().GameOver();
        }
        if(collision.tag == "apple")
        {
            //播放碰撞苹果的声音
            Music1.GetComponent<Music>().MusicPlay2();
            pengzhuangApple = collision.gameObject;
            Destroy(pengzhuangApple);
            GameObject.Find("GameManager").GetComponent<wujinGameManger>().AddScore();
            GameObject.Find("GameManager").GetComponent<wujinGameManger>().PingGuoshuAdd();
        }
    }
}

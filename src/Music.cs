/*
 * Switches the AudioSource on this object, fetched in Start, between two assigned clips. Each play
 * call replaces the clip and starts it from the beginning.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public AudioClip Music1;
    public AudioClip Music2;
    public AudioClip Music3;
    public AudioSource MusicSource;

    // Start is called before the first frame update
    void Start()
    {
        //把自己本身的音频源组件赋值给脚本实例
        MusicSource = this.transform.GetComponent<AudioSource>();
    }

    public void MusicPlay1()
    {
        MusicSource.clip = Music1;
        MusicSource.Play();
    }
    public void MusicPlay2()
    {
        MusicSource.clip = Music2;
        MusicSource.Play();
    }



}

/*
 * Reacts to 2D trigger contacts with tagged objects. A contact with another PinHead plays a sound
 * and ends the game, and an apple contact plays the sound, destroys the apple and credits it.
 * Build index 2 routes these to GameManager and index 3 to wujinGameManger. Other scenes get only
 * the sound and the apple removal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PinHead : MonoBehaviour {

    public GameObject Music1;

    public GameObject pengzhuangApple;

    void Start() {

        // Overwrites any value set in the Inspector, so a scene without an object named "Music"
        // leaves this null.
        Music1 = GameObject.Find("Music");
    }


    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.tag == "PinHead")
        {
            Music1.GetComponent<Music>().MusicPlay2();
            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
                gameManager.GameOver();
            }
            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                wujinGameManger wujinGameManager = GameObject.Find("GameManager").GetComponent<wujinGameManger>();
                wujinGameManager.GameOver();
            }
        }

        if (collision.tag == "apple")
        {
            Music1.GetComponent<Music>().MusicPlay2();

            pengzhuangApple = collision.gameObject;

            // The apple is destroyed before the scene check, so it vanishes even when no manager
            // credits it.
            Destroy(pengzhuangApple);
            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
                gameManager.AddScore();
                gameManager.HuodeApple();
                gameManager.ShibaiHuodeApple();
            }
            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                wujinGameManger wujinGameManager = GameObject.Find("GameManager").GetComponent<wujinGameManger>();
                wujinGameManager.AddScore();
                wujinGameManager.PingGuoshuAdd();
            }
        }

    }
}

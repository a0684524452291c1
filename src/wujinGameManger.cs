/*
 * Runs play in the endless mode. It spawns one knife at a time, throws it on each click not over
 * UI, hides the matching tip knife from WuJinLevelUp's static array, and counts throws toward a
 * saved high score. WuJinLevelUp.Start sets number; when it reaches zero and the current knife's
 * isStartTimer is false, the circle speeds up and Win schedules WuJinLevelUp.OnWin. Contacts
 * reported by WuJinPinHead call GameOver, which may offer an ad continue before the red zoom
 * failure animation and result panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets;

public class wujinGameManger : MonoBehaviour
{
    //游戏开始、出刀的两个点
    Transform startPoint;
    Transform spawnPoint;
    public GameObject pinPrefab;//飞刀的毛胚
    /// <summary>
    /// Throws left this level; set by WuJinLevelUp.Start and decremented per click.
    /// </summary>
    public int number;//当前飞刀的个数
    public Text CenterText;//场中飞到假日的数字
    Pin currentPin;//刀组的预制
    //出刀的不同方式的预制
    public GameObject[] pinPrefabs;
    public GameObject Circle;
    //飞刀减少的个数
    public int feidaoshu;
    public Text feidaoshuText;
    //苹果数量
    public int pingguoshu;
    public Text wujinshibaihuodeshuText;
    //总飞刀成功数量
    public int MaxScore;
    public Text MaxScoreText;
    public Button jianxinbutton;
    /// <summary>
    /// Lerp rate for the failure animation. At 3 and 60 frames per second, each frame closes about
    /// 5% of the remaining gap.
    /// </summary>
    public float speed = 3f;
    public GameObject lastPin;
    public Button chongxinbutton;
    public Button huichengButton;
    public GameObject shibaijiesuan;
    /// <summary>
    /// Read in Start, but SpawnPin reads the key directly each time.
    /// </summary>
    private int feidaojilu;
    //积众苹果
    private int jizhongapple;
    public Text jizhongappleText;

    private Camera mainCamera;

    private bool isGameOver;
    /// <summary>
    /// Set once an ad continue has been offered, so a later failure in the same scene goes straight
    /// to the animation.
    /// </summary>
    private bool isPlayedVedio;
    /// <summary>
    /// Lets Win schedule OnWinWin only once, because Update keeps invoking Win every frame after
    /// the last throw.
    /// </summary>
    public bool NSwitch = true;

    void Awake()
    {//获取飞刀数量
        // Missing keys read as 0, so a run starts from zero after Chongxin or HuiCheng delete
        // them.
        feidaoshu = PlayerPrefs.GetInt("FeiDaoShu");
        //苹果数量
        pingguoshu = PlayerPrefs.GetInt("PingGuoShu");
    }
    void Start()
    {
        //游戏开始、出刀的两个点根据名字查找获取
        startPoint = GameObject.Find("StartPoint").transform;
        spawnPoint = GameObject.Find("SpawnPoint").transform;
        mainCamera = Camera.main;
        chongxinbutton.onClick.AddListener(Chongxin);
        huichengButton.onClick.AddListener(HuiCheng);
        jizhongapple = PlayerPrefs.GetInt("jizhongapple");
        jizhongappleText = GameObject.Find("jinbishu").GetComponent<Text>();
        jizhongappleText.text = jizhongapple.ToString();
        MaxScore = PlayerPrefs.GetInt("MaxScore");
        Debug.Log("最高分" + MaxScore);
        MaxScoreText.text = MaxScore.ToString();
        feidaojilu = PlayerPrefs.GetInt("feidaojilu");
        // Defaults are written after the reads above. A missing feidaojilu becomes 1 here, so the
        // SpawnPin call below finds the first knife prefab.
        if (!PlayerPrefs.HasKey("jizhongapple"))
        {
            PlayerPrefs.SetInt("jizhongapple", 0);
        }
        if (!PlayerPrefs.HasKey("MaxScore"))
        {
            PlayerPrefs.SetInt("MaxScore", 0);
        }
        if (!PlayerPrefs.HasKey("FeiDaoShu"))
        {
            PlayerPrefs.SetInt("FeiDaoShu", 0);
        }
        if (!PlayerPrefs.HasKey("feidaojilu"))
        {
            PlayerPrefs.SetInt("feidaojilu", 1);
        }
        if (!PlayerPrefs.HasKey("PingGuoShu"))
        {
            PlayerPrefs.SetInt("PingGuoShu", 0);
        }
        //实例化出飞出去的刀
        SpawnPin();
    }
    /// <summary>
    /// Index of the next tip to hide; 16 means no knife has been thrown yet.
    /// </summary>
    int shu = 16;
    void Update()
    {
        if (number > 0)
        {
            // Returns from the whole Update, so while the pointer is over UI the win check and
            // centre text are skipped that frame too.
            if (EventSystem.current.IsPointerOverGameObject(0))
                return;
            //点击刀胜利
            if (Input.GetMouseButtonDown(0) && !isGameOver)
            {
                number--;
                // On the first throw, starts at the lowest filled tip slot. With XuYaoShu 8,
                // throws hide slots 8 through 15 and shu ends at 16 as number reaches 0.
                if (shu == 16)
                {
                    shu = 16 - WuJinLevelUp.XuYaoShu;
                }
                // Unity's bool conversion is false for null and destroyed objects, so empty slots
                // are skipped.
                if (WuJinLevelUp.feidaoEnemy[shu])
                {
                    WuJinLevelUp.feidaoEnemy[shu].SetActive(false);
                }
                shu++;
                FeidaoshuAdd();
                currentPin.StartFly();
                // No new knife is spawned after the last throw, so currentPin stays the thrown one
                // and the check below watches it.
                if (number != 0)
                {
                    SpawnPin();
                }
                isGameOver = false;
            }
        }
        // Holds every frame once true, so End and Win are scheduled repeatedly; Win's NSwitch
        // guard keeps the win to one.
        if (number <= 0 && currentPin.isStartTimer == false)
        {
            Invoke("End", 0.1f);
            Invoke("Win", 0.3f);
        }
        //场中数字
        CenterText.text = number.ToString();
    }
    public void End()
    {
        // Overrides the level's speed with 300 once all knives are thrown.
        Circle.GetComponent<WuJinRotateSelf>().speed = 300f;
    }
    public void Win()
    {
        // A GameOver before this runs blocks the win, but one after it does not cancel the
        // scheduled OnWinWin.
        if (NSwitch && !isGameOver)
        {
            Invoke("OnWinWin", 1f);
            NSwitch = false;
            // WuJincurLevel only moves forward. With WuJinDENGJI 5 and WuJincurLevel 3 it becomes
            // 6, while a stored 6 or more is left as is.
            if (PlayerPrefs.GetInt("WuJincurLevel") > PlayerPrefs.GetInt("WuJinDENGJI"))
            {
                return;
            }
            PlayerPrefs.SetInt("WuJincurLevel", (PlayerPrefs.GetInt("WuJinDENGJI") + 1));
        }

    }
    //记录本次飞出去的苹果
    public void PingGuoshuAdd()
    {
        pingguoshu++;
        PlayerPrefs.SetInt("PingGuoShu", pingguoshu);
    }
    //记录剩余飞刀的次数（成功）
    public void FeidaoshuAdd()
    {
        // Called once per throw. When the run count passes the stored MaxScore, both the key and
        // the label update; for example, with MaxScore 12, a 13th throw saves 13.
        feidaoshu = feidaoshu + 1;
        PlayerPrefs.SetInt("FeiDaoShu", feidaoshu);
        Debug.Log(MaxScore);

        if (feidaoshu > PlayerPrefs.GetInt("MaxScore"))
        {
            Debug.Log("有更高分了" + feidaoshu);
            PlayerPrefs.SetInt("MaxScore", feidaoshu);
            MaxScore = PlayerPrefs.GetInt("MaxScore");
            MaxScoreText.text = MaxScore.ToString();
        }
    }
    //执行WinLevel下的OnWin方法
    void OnWinWin()
    {
        // Needs the WuJinLevelUp component on the object named Eyes.
        GameObject.Find("Eyes").GetComponent<WuJinLevelUp>().OnWin();
    }
    ///记录减众苹果
    public void AddScore()
    {

        jizhongapple += 1;
     
 
        PlayerPrefs.SetInt("jizhongapple", jizhongapple);
        jizhongappleText.text = jizhongapple.ToString();
    }
    //实例化飞刀
    public void SpawnPin()
    {
        Debug.Log("实例化出刀");
        //实例化出第一刀
        if (PlayerPrefs.GetInt("feidaojilu") == 1)
        {
            Debug.Log("第一把刀");
            pinPrefab = pinPrefabs[0];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        //实例化出第二刀
        if (PlayerPrefs.GetInt("feidaojilu") == 2)
        {
            Debug.Log("第二把刀");
            pinPrefab = pinPrefabs[1];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        //实例化出第三刀
        if (PlayerPrefs.GetInt("feidaojilu") == 3)
        {
            Debug.Log("第三把刀");
            pinPrefab = pinPrefabs[2];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        //实例化出第四刀
        if (PlayerPrefs.GetInt("feidaojilu") == 4)
        {
            Debug.Log("第四把刀");
            pinPrefab = pinPrefabs[3];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        //实例化出第五刀
        if (PlayerPrefs.GetInt("feidaojilu") == 5)
        {
            Debug.Log("第五把刀");
            pinPrefab = pinPrefabs[4];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        //实例化出第六刀
        if (PlayerPrefs.GetInt("feidaojilu") == 6)
        {
            Debug.Log("第六把刀");
            pinPrefab = pinPrefabs[5];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        //实例化出第七刀
        if (PlayerPrefs.GetInt("feidaojilu") == 7)
        {
            Debug.Log("第七把刀");
            pinPrefab = pinPrefabs[6];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        //实例化出第八刀
        if (PlayerPrefs.GetInt("feidaojilu") == 8)
        {
            Debug.Log("第八把刀");
            pinPrefab = pinPrefabs[7];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
    }
    //胜利或失败
    public void GameOver()
  
    {
        // Repeat calls do nothing until isGameOver is cleared.
        if (isGameOver)
        {
            return;
        }
        isGameOver = true;
        // The ad offer happens at most once per scene load, and only when AdManager reports an ad
        // ready.
        if (!isPlayedVedio && AdManager.Instance.IsReady())
        {
            isPlayedVedio = true;
            AskAdPanel panel = GameObject.Find("Canvas").transform.Find("AskPushAd").GetComponent<AskAdPanel>();
            panel.SureAction = () =>
            {
                // The first callback clears isGameOver so clicks and the win check resume; the
                // second stops the circle and plays the failure animation.
                AdManager.Instance.ShowAd(null, () =>
                {
                    isGameOver = false;
                }, () =>
                {
                    GameObject.Find("Circle").GetComponent<WuJinRotateSelf>().enabled = false;
                    StartCoroutine(GameOverAnimation());
                });
            };
            panel.CancelAction = () =>
            {
                // Disabling WuJinRotateSelf stops the circle, since its Update no longer runs.
                GameObject.Find("Circle").GetComponent<WuJinRotateSelf>().enabled = false;
                StartCoroutine(GameOverAnimation());
            };
            panel.gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("Circle").GetComponent<WuJinRotateSelf>().enabled = false;
            StartCoroutine(GameOverAnimation());
        }
    }
    /// <summary>
    /// 游戏失败时调用该协程实现失败的效果
    /// </summary>
    /// <returns></returns>
    IEnumerator GameOverAnimation()
    {


        while (true)
        {
            // Each frame moves the colour and size a fraction speed * deltaTime of the remaining
            // distance toward red and 4, stopping once the size is within 0.01 of 4.
            mainCamera.backgroundColor = Color.Lerp(mainCamera.backgroundColor, Color.red, speed * Time.deltaTime);
            mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, 4, speed * Time.deltaTime);
            if (Mathf.Abs(mainCamera.orthographicSize - 4) < 0.01f)
            {
                break;
            }
            yield return 0;
        }
        yield return new WaitForSeconds(0.2f);
        shibaijiesuan.SetActive(true);
        // GameObject.Find returns only active objects, so these texts are looked up after the
        // panel is shown.
        pingguoshu = PlayerPrefs.GetInt("PingGuoShu");
        wujinshibaihuodeshuText = GameObject.Find("wujinpingguoshu").GetComponent<Text>();
        wujinshibaihuodeshuText.text = pingguoshu.ToString();
        feidaoshu = PlayerPrefs.GetInt("FeiDaoShu");
        feidaoshuText = GameObject.Find("shechufeidaoshu").GetComponent<Text>();
        feidaoshuText.text = feidaoshu.ToString();
    }
    /// <summary>
    /// 当挑战不过刀重新开始之前消除之前PlayerPrefs记忆的数据
    /// </summary>
    public void Chongxin()
    {
        // Restarts at level 1 with a new speed of 100–140, count of 6–10 and direction of 1 or 2.
        // It deletes the run counters so Awake reads 0, then reloads scene 3.
        PlayerPrefs.SetInt("WuJinxuyaoshu", Random.Range(6, 11));
        PlayerPrefs.SetFloat("WuJinsudu", Random.Range(100, 141));
        PlayerPrefs.SetInt("WuJinzhuangtai", Random.Range(1, 3));
        PlayerPrefs.SetInt("WuJinDENGJI", 1);
        PlayerPrefs.DeleteKey("FeiDaoShu");
        PlayerPrefs.DeleteKey("PingGuoShu");
        // Re-saves MaxScore from the field.
        PlayerPrefs.SetInt("MaxScore", MaxScore);
        Guanggao.isshowad = true;
        //跳转到场景3（无尽界面）
        isPlayedVedio = false;
        SceneManager.LoadScene(3);
    }

    public void HuiCheng()
    {
        // Clears the run counters but keeps the saved level, then loads scene 0.
        PlayerPrefs.DeleteKey("FeiDaoShu");
        PlayerPrefs.DeleteKey("PingGuoShu");
        PlayerPrefs.SetInt("MaxScore", MaxScore);
        Guanggao.isshowad = true;
        isPlayedVedio = false;
        SceneManager.LoadScene(0);

    }


}

/*
 * Runs one knife-throwing round. Start reads saved counters from PlayerPrefs, writes default keys,
 * wires the result buttons and spawns the first knife at SpawnPoint. Each click that is not over
 * UI, while knives remain and the round is not lost, launches the current Pin, hides one
 * LevelUp.feidaoEnemy entry and spawns the next knife until number reaches zero. After that, once
 * the last Pin's isStartTimer is false, EndSpeed and Win are scheduled. GameOver instead stops the
 * circle and plays the failure animation, first offering an ad prompt when one is ready;
 * isGameOver is the flag shared by input, Win and GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    //读取箭的生成位置
    private Transform startPoint;
    /// <summary>
    /// Position at which SpawnPin instantiates every knife.
    /// </summary>
    private Transform spawnPoint;
    private Pin currentPin;//当前创建出来的箭旋转器

    //一个布尔值判断游戏是否结束
    private bool isGameOver;
    //摄像机
    private Camera mainCamera;

    /// <summary>
    /// Success panel, shown by Win.
    /// </summary>
    public GameObject chenggongjiesuan;
    /// <summary>
    /// Wired in Start to OnWinWin.
    /// </summary>
    public Button chenggongxiayiguan;
    /// <summary>
    /// Start wires only the first two entries to HuiCheng, so the array needs at least two buttons.
    /// </summary>
    public Button[] huicheng;
    /// <summary>
    /// Failure panel, shown at the end of GameOverAnimation.
    /// </summary>
    public GameObject shibaijiesuan;
    public Button jianxinbutton;
    /// <summary>
    /// Wired in Start to Chongxin.
    /// </summary>
    public Button chongxinbutton;


    //控制刀的预制体
    public GameObject[] pinPrefabs;
    /// <summary>
    /// Set on each spawn to the pinPrefabs entry picked by the saved feidaojilu value.
    /// </summary>
    private GameObject pinPrefab;

    //剩余刀数
    public int number;
    /// <summary>
    /// Rewritten every frame in Update, except on frames where a click over UI returns early.
    /// </summary>
    public Text numberText;

    /// <summary>
    /// Object whose RotateSelf speed EndSpeed sets to 300.
    /// </summary>
    public GameObject Circle;

    /// <summary>
    /// Running total saved under "jizhongapple"; AddScore increments it and writes it back at once.
    /// </summary>
    private int jizhongapple;
    public Text jizhongappleText;

    /// <summary>
    /// Per-round count, cleared in Awake, raised by HuodeApple and shown by Win.
    /// </summary>
    public int huodepingguoshu;
    public Text huodeAppleText;

    /// <summary>
    /// Count shown on the failure panel once GameOverAnimation finishes.
    /// </summary>
    public int shibaihuodeshu;
    public Text shibaihuodeshuText;


    //最后一把
    public GameObject lastPin;

    /// <summary>
    /// Lerp rate for GameOverAnimation: at 3 and 60 fps each frame closes 3 × 1/60 = 5% of the
    /// remaining gap.
    /// </summary>
    public float speed = 3;

    //判断是否结束了游戏
    public bool NSwitch = true;

    //读取的飞刀记录
    int feidaojilu;

    /// <summary>
    /// Index into LevelUp.feidaoEnemy, with 16 meaning not yet set. With XuYaoShu 6 the first throw
    /// sets it to 10, and six throws hide entries 10 through 15.
    /// </summary>
    int shu = 16;

    /// <summary>
    /// Set once the ad prompt has been offered, so a later GameOver goes straight to the failure
    /// path.
    /// </summary>
    private bool isPlayedVedio;

    private void Awake()
    {
        huodepingguoshu = 0;

    }

    /// <summary>
    /// SpawnPin reads "feidaojilu" again after the default of 1 is written, so a first run still
    /// spawns pinPrefabs[0]. SpawnPin runs last because it needs spawnPoint.
    /// </summary>
    private void Start()
    {
        // Read before Start writes the defaults, so on a first run feidaojilu is 0 rather than 1.
        feidaojilu = PlayerPrefs.GetInt("feidaojilu");

        for (int i = 0; i < 2; i++)
        {
            huicheng[i].onClick.AddListener(HuiCheng);
        }

        chenggongxiayiguan.onClick.AddListener(OnWinWin);
        chongxinbutton.onClick.AddListener(Chongxin);


        // GetInt returns 0 for a missing key, so a first run shows 0.
        jizhongapple = PlayerPrefs.GetInt("jizhongapple");
        jizhongappleText = GameObject.Find("jinbishu").GetComponent<Text>();
        jizhongappleText.text = jizhongapple.ToString();

        //把startpoint赋值
        startPoint = GameObject.Find("StartPoint").transform;
        spawnPoint = GameObject.Find("SpawnPoint").transform;
        mainCamera = Camera.main;

        // Each default is written only when its key is absent, so saved progress is never
        // overwritten.
        if (!PlayerPrefs.HasKey("jizhongapple"))
        {
            PlayerPrefs.SetInt("jizhongapple", 0);
        }

        if (!PlayerPrefs.HasKey("huodepingguo"))
        {
            PlayerPrefs.SetInt("huodepingguo", 0);
        }

        if (!PlayerPrefs.HasKey("feidaojilu"))
        {
            PlayerPrefs.SetInt("feidaojilu", 1);
        }

        if (!PlayerPrefs.HasKey("DENGJI"))
        {
            PlayerPrefs.SetInt("DENGJI", 1);
        }

        //初始化飞刀
        SpawnPin();
    }

    private void Update()
    {
        if (number > 0)
        {
            // Clicks on UI (pointer id 0) must not also throw a knife; the early return also skips
            // the end check and the text update for that frame.
            if (EventSystem.current.IsPointerOverGameObject(0))
            {
                return;
            }
            if (Input.GetMouseButtonDown(0) && !isGameOver)
            {
                number--;
                // The first throw turns the sentinel into the starting index.
                if (shu == 16)
                {
                    shu = (16 - LevelUp.XuYaoShu);
                }
                // Unity's null test skips unassigned or destroyed entries.
                if (LevelUp.feidaoEnemy[shu])
                {
                    LevelUp.feidaoEnemy[shu].SetActive(false);
                }
                shu++;
                currentPin.StartFly();
                // After the last throw no knife is spawned, so currentPin stays the last thrown
                // Pin, which the end check below watches.
                if (number != 0) 
                {
                    SpawnPin();
                }
                isGameOver = false;
            }
        }

        // This holds on every later frame, so both Invokes repeat; Win clears NSwitch on its first
        // pass, which turns the later calls into no-ops.
        if (number <= 0 && !currentPin.isStartTimer)
        {
            // The circle speeds up half a second before the success panel appears.
            Invoke("EndSpeed", 0.5f);
            Invoke("Win", 1);
        }

        numberText.text = number.ToString();
        


    }

    private void EndSpeed()
    {
        Circle.GetComponent<RotateSelf>().speed = 300;
    }

    public void HuiCheng()
    {
        // The flag is static, so it survives the scene load, and a Guanggao component shows an
        // interstitial on its next Update.
        Guanggao.isshowad = true;
        isPlayedVedio = false;
        SceneManager.LoadScene(0);
        Debug.Log("点击显示广告");
    }

    /// <summary>
    /// 胜利结算界面
    /// </summary>
    public void Win()
    {
        // Runs only for the first Win of an unlost round.
        if (NSwitch && !isGameOver)
        {
            chenggongjiesuan.SetActive(true);

            huodeAppleText = GameObject.Find("Winpingguoshu").GetComponent<Text>();
            huodeAppleText.text = huodepingguoshu.ToString();
            NSwitch = false;
            // Example: DENGJI 4 and curLevel 3 give curLevel 5, because 3 <= 4 and 4 + 1 = 5.
            if (PlayerPrefs.GetInt("curLevel") <= PlayerPrefs.GetInt("DENGJI"))
            {
                PlayerPrefs.SetInt("curLevel", PlayerPrefs.GetInt("DENGJI") + 1);
            }
        }
    }


    /// <summary>
    /// 获得苹果数+1
    /// </summary>
    public void HuodeApple()
    {
        huodepingguoshu++;
    }

    /// <summary>
    /// 失败后获得苹果数加1
    /// </summary>
    public void ShibaiHuodeApple()
    {
        shibaihuodeshu++;
    }


    /// <summary>
    /// 计数器+1
    /// </summary>
    public void AddScore()
    {
        // Saved immediately, so the total persists even if the round is abandoned.
        jizhongapple++;
        PlayerPrefs.SetInt("jizhongapple", jizhongapple);
        jizhongappleText.text = jizhongapple.ToString();
    }

    /// <summary>
    /// 调用levelup方法
    /// </summary>
    private void OnWinWin()
    {
        // The next-level logic lives on LevelUp, found on the object named "Eyes".
        GameObject.Find("Eyes").GetComponent<LevelUp>().OnWin();
    }


    /// <summary>
    /// 生成飞刀
    /// </summary>
    public void SpawnPin()
    {
        // Values 1 to 8 pick pinPrefabs[value - 1]. Any other value spawns nothing and leaves
        // currentPin pointing at the previous Pin.
        if (PlayerPrefs.GetInt("feidaojilu") == 1)
        {
            pinPrefab = pinPrefabs[0];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        if (PlayerPrefs.GetInt("feidaojilu") == 2)
        {
            Debug.Log("第二把刀");
            pinPrefab = pinPrefabs[1];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        if (PlayerPrefs.GetInt("feidaojilu") == 3)
        {
            Debug.Log("第三把刀");
            pinPrefab = pinPrefabs[2];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        if (PlayerPrefs.GetInt("feidaojilu") == 4) 
        { 
            Debug.Log("第四把刀");
            pinPrefab = pinPrefabs[3];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        if (PlayerPrefs.GetInt("feidaojilu") == 5)
        { 
            Debug.Log("第五把刀");
            pinPrefab = pinPrefabs[4];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        if (PlayerPrefs.GetInt("feidaojilu") == 6)
        { 
            Debug.Log("第六把刀");
            pinPrefab = pinPrefabs[5];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        if (PlayerPrefs.GetInt("feidaojilu") == 7)
        { 
            Debug.Log("第七把刀");
            pinPrefab = pinPrefabs[6];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
        if (PlayerPrefs.GetInt("feidaojilu") == 8)
        { 
            Debug.Log("第八把刀");
            pinPrefab = pinPrefabs[7];
            currentPin = Instantiate(pinPrefab, spawnPoint.position, pinPrefab.transform.rotation).GetComponent<Pin>();
        }
    }

    /// <summary>
    /// 游戏结束方法
    /// </summary>
    public void GameOver()
    {
        // Repeated calls during one loss are ignored.
        if (isGameOver)
        {
            return;
        }
        isGameOver = true;
        if (!isPlayedVedio && AdManager.Instance.IsReady())
        {
            isPlayedVedio = true;

            // Transform.Find also returns inactive children, so the hidden prompt can be found and
            // then shown.
            var askPanel = GameObject.Find("Canvas").transform.Find("AskPushAd").GetComponent<Assets.Scripts.AskAdPanel>();
            askPanel.SureAction = () =>
            {
                // The second callback clears isGameOver so throwing resumes. The third callback
                // runs the same failure path as Cancel.
                AdManager.Instance.ShowAd(null, () => { isGameOver = false;}, () =>
                {
                    GameObject.Find("Circle").GetComponent<RotateSelf>().enabled = false;
                    StartCoroutine(GameOverAnimation());
                });
            };
            askPanel.CancelAction = () =>
            {
                GameObject.Find("Circle").GetComponent<RotateSelf>().enabled = false;
                StartCoroutine(GameOverAnimation());
            };
            askPanel.gameObject.SetActive(true);
        }
        else
        {
            // No ad ready, or one was already offered: fail at once.
            GameObject.Find("Circle").GetComponent<RotateSelf>().enabled = false;
            StartCoroutine(GameOverAnimation());
        }

    }

    /// <summary>
    /// 游戏结束动画
    /// </summary>
    /// <returns></returns>
    IEnumerator GameOverAnimation()
    {
        // Only the zoom is tested. The loop ends when orthographicSize is within 0.01 of 4, even
        // if the background has not fully reached red.
        while (true)
        {
            //插值
            mainCamera.backgroundColor = Color.Lerp(mainCamera.backgroundColor, Color.red, speed * Time.deltaTime);
            mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, 4, speed * Time.deltaTime);
            if (Mathf.Abs(mainCamera.orthographicSize - 4) < 0.01f)
            {
                break;
            }
            // Waits one frame.
            yield return 0;
        }

        yield return new WaitForSeconds(0.2f);
        //弹出失败界面并且停止游戏
        shibaijiesuan.SetActive(true);
        shibaihuodeshuText = GameObject.Find("losepingguoshu").GetComponent<Text>();
        shibaihuodeshuText.text = shibaihuodeshu.ToString();
    }
    /// <summary>
    /// 重新挑战
    /// </summary>
    public void Chongxin()
    {
        // The key reset still runs because LoadScene only swaps scenes on a later frame.
        Guanggao.isshowad = true;
        isPlayedVedio = false;
        SceneManager.LoadScene(2);
        PlayerPrefs.SetInt("huodepingguo", 0);
    }
}

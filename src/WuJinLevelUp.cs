/*
 * Builds each endless-mode level when the scene starts: it reads the saved level, then picks the
 * rotation speed, the direction, the knife count, and the Centerballs and apples stuck on the
 * central circle. It hands these to the circle's WuJinRotateSelf and to wujinGameManger. The tip
 * knives it creates go into static 16-slot arrays, filled from the top slot down, and the game
 * manager hides them one by one as knives are thrown. On multiple-of-10 levels, Update keeps
 * reversing the circle near the 0/360 seam. OnWin, reached through the manager's OnWinWin, saves
 * the next level and reloads scene 3 to build it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WuJinLevelUp : MonoBehaviour
{
    //场中毛胚刀
    public GameObject[] Centerballs;
    /// <summary>
    /// Static so wujinGameManger can reach the tips. Only slots 16 - XuYaoShu through 15 are
    /// filled, and being static the array keeps its contents across scene reloads.
    /// </summary>
    public static GameObject[] feidaoEnemy = new GameObject[16];
    public static GameObject[] feidaoEnemy1 = new GameObject[16];
    public GameObject[] CenterApples;
    public GameObject[] FeidaoTipsBais;
    /// <summary>
    /// Filled in the same slots as feidaoEnemy, from FeidaoTipsBais.
    /// </summary>
    public static GameObject[] feidaobaishe = new GameObject[16];
    public int Level = 1;
    public Text LevelText;
    public GameObject[] FeidaoTexts;
    public GameObject[] FeidaoTips;
    /// <summary>
    /// Knives needed to clear the level. It is static so wujinGameManger can find the first filled
    /// tip slot, and it keeps its last value across scene loads when no level band below matches.
    /// </summary>
    public static int XuYaoShu;
    public Text CenterText;
    public GameObject Circle;
    /// <summary>
    /// Set to 10 only on levels that are multiples of 10, from 10 to 250, which turns on the
    /// direction reversal in Update.
    /// </summary>
    public int zhi;
    /// <summary>
    /// Direction passed to WuJinRotateSelf, where 1 turns clockwise and 2 counterclockwise;
    /// Random.Range(1, 3) yields only those two.
    /// </summary>
    public int zhuangtai;
    public float speed;
    public wujinGameManger wujinfeidao;
    /// <summary>
    /// Number of apples spawned, 0 to 3.
    /// </summary>
    public int values;
    /// <summary>
    /// Upper bound of the Centerballs loop, so the knives added equal daoshu minus the loop's start
    /// index plus one.
    /// </summary>
    public int daoshu;

    private void Update()
    {
        // Unity reports eulerAngles.z in 0–360. Turning clockwise from 300, the angle falls past
        // 10 to 9 and the circle switches to counterclockwise; it then climbs to 351 and switches
        // back, so it swings almost a full turn each way, rewriting the same value every frame
        // while within 10 degrees of the seam.
        if (zhi == 10)
        {
            if (Circle.transform.eulerAngles.z > 350)
            {
                zhuangtai = 1;
                // Written straight into the rotating component, which reads its own zhuangtai
                // every frame.
                GameObject.Find("Circle").GetComponent<WuJinRotateSelf>().zhuangtai = zhuangtai;
            }
            if (Circle.transform.eulerAngles.z < 10)
            {
                Debug.Log("开始逆时针");
                zhuangtai = 2;
                GameObject.Find("Circle").GetComponent<WuJinRotateSelf>().zhuangtai = zhuangtai;
            }
        }
    }
    void Start()
    {

        //苹果的随机生成
        values = Random.Range(0, 4);
        for (int i = 0; i < values; i++)
        {
            var CenterApple =Instantiate(CenterApples[i]);
            // Parenting to Circle makes the object turn with the circle.
            CenterApple.transform.parent = GameObject.Find("Circle").transform;
        }
        //根据记忆恢复关卡数
        Level = PlayerPrefs.GetInt("WuJinDENGJI", 1);
        //获取右上角关卡数的ui
        LevelText = GameObject.Find("LV").GetComponent<Text>();
        //赋值
        LevelText.text = Level.ToString();
        // Levels run in four bands: 1–20, 21–80, 81–150 and 151–250. In each band the multiples of
        // 10 get a fixed layout, and other levels draw random values. A level outside 1–250
        // matches no band, so only apples are spawned and the previous XuYaoShu is reused.
        if (Level >= 1 && Level <= 20)
        {
            if (Level == 10 || Level == 20)
            {
                zhi = 10;
                Debug.Log("进入第十关");
                speed = 130;
                XuYaoShu = 8;
                // The fixed layout always uses the first Centerballs prefabs, here three, all
                // parented to Circle.
                GameObject ItemObject = Instantiate(Centerballs[0]);
                GameObject ItemObject1 = Instantiate(Centerballs[1]);
                GameObject ItemObject2 = Instantiate(Centerballs[2]);
                ItemObject.transform.parent = GameObject.Find("Circle").transform;
                ItemObject1.transform.parent = GameObject.Find("Circle").transform;
                ItemObject2.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                // Fills 8 tip slots (8..15), one for each knife needed.
                for (int i = (16 - 8); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                //满足过关条件的目标角速度
                speed = Random.Range(100, 141);
                //中间刀盘刀的总个数
                XuYaoShu = Random.Range(6, 11);
                //中间刀盘毛胚刀的数量
                daoshu = Random.Range(2, 5);
                //创建出刀盘上满足刀的总个数的提示刀
                for (int i = (16 - XuYaoShu); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
                //创建中间张少直角状态不同方向的毛胚刀的实例化
                for (int i = 2; i <= daoshu; i++)
                {
                    GameObject ItemObject = Instantiate(Centerballs[Random.Range(1, Centerballs.Length)]);
                    ItemObject.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
            }
          
        }

        if (Level > 20 && Level <= 80)
        {
            // Fixed levels here need 10 knives at speed 140, with tips in slots 6 to 15.
            if (Level == 30 || Level == 40 || Level == 50 || Level == 60 || Level == 70 || Level == 80)
            {
                zhi = 10;
                speed = 140;
                XuYaoShu = 10;
                GameObject ItemObject = Instantiate(Centerballs[0]);
                GameObject ItemObject1 = Instantiate(Centerballs[1]);
                GameObject ItemObject2 = Instantiate(Centerballs[2]);
                ItemObject.transform.parent = GameObject.Find("Circle").transform;
                ItemObject1.transform.parent = GameObject.Find("Circle").transform;
                ItemObject2.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                // Fills 10 tips for 10 needed knives.
                for (int i = (16 - 10); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                // Speed 110–140 and XuYaoShu 8–12, with one to three Centerballs drawn from index
                // 2 upward.
                speed = Random.Range(110, 141);
                XuYaoShu = Random.Range(8, 13);
                daoshu = Random.Range(2, 5);
                for (int i = 2; i <= daoshu; i++)
                {
                    GameObject ItemObject = Instantiate(Centerballs[Random.Range(2, Centerballs.Length)]);
                    ItemObject.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
                for (int i = (16 - XuYaoShu); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }

        }
        if (Level > 80 && Level <= 150)
        {
            // Fixed levels here need 12 knives at speed 140, with four preset Centerballs.
            if (Level == 90 || Level == 100 || Level == 110 || Level == 120 || Level == 130 || Level == 140 || Level == 150)
            {
                zhi = 10;
                speed = 140;
                XuYaoShu = 12;
                GameObject ItemObject = Instantiate(Centerballs[0]);
                GameObject ItemObject1 = Instantiate(Centerballs[1]);
                GameObject ItemObject2 = Instantiate(Centerballs[2]);
                GameObject ItemObject3 = Instantiate(Centerballs[3]);
                ItemObject.transform.parent = GameObject.Find("Circle").transform;
                ItemObject1.transform.parent = GameObject.Find("Circle").transform;
                ItemObject2.transform.parent = GameObject.Find("Circle").transform;
                ItemObject3.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                // Fills 12 tips for 12 needed knives.
                for (int i = (16 - 12); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                // Speed 120–140 and XuYaoShu 10–14. daoshu is 3–5 and the loop starts at 3, so
                // this still adds one to three Centerballs, drawn from index 3 upward.
                speed = Random.Range(120, 141);
                XuYaoShu = Random.Range(10, 15);
                daoshu = Random.Range(3, 6);
                for (int i = 3; i <= daoshu; i++)
                {
                    GameObject ItemObject = Instantiate(Centerballs[Random.Range(3, Centerballs.Length)]);
                    ItemObject.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
                for (int i = (16 - XuYaoShu); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
        }
        if (Level > 150 && Level <= 250)
        {
            // Fixed levels here need 14 knives at speed 150, with five preset Centerballs; tips
            // fill slots 2 to 15.
            if (Level == 160 || Level == 170 || Level == 180 || Level == 190 || Level == 200 || Level == 210 || Level == 220 || Level == 230 || Level == 240 || Level == 250)
            {
                zhi = 10;
                speed = 150;
                XuYaoShu = 14;
                GameObject ItemObject = Instantiate(Centerballs[0]);
                GameObject ItemObject1 = Instantiate(Centerballs[1]);
                GameObject ItemObject2 = Instantiate(Centerballs[2]);
                GameObject ItemObject3 = Instantiate(Centerballs[3]);
                GameObject ItemObject4 = Instantiate(Centerballs[4]);
                ItemObject.transform.parent = GameObject.Find("Circle").transform;
                ItemObject1.transform.parent = GameObject.Find("Circle").transform;
                ItemObject2.transform.parent = GameObject.Find("Circle").transform;
                ItemObject3.transform.parent = GameObject.Find("Circle").transform;
                ItemObject4.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                for (int i = (16 - 14); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                // Same counts as the previous band, but speed is 130–150.
                speed = Random.Range(130, 151);
                XuYaoShu = Random.Range(10, 15);
                daoshu = Random.Range(3, 6);
                for (int i = 3; i <= daoshu; i++)
                {
                    GameObject ItemObject = Instantiate(Centerballs[Random.Range(3, Centerballs.Length)]);
                    ItemObject.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
                for (int i = (16 - XuYaoShu); i < 16; i++)
                {

                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
        }



        // The manager's number is the count of throws left. Its Update decrements it on each click
        // and starts the win once it reaches zero.
        GameObject.Find("GameManager").GetComponent<wujinGameManger>().number = XuYaoShu;
        CenterText.text = (XuYaoShu).ToString();
        // WuJinRotateSelf.Start also loads speed and zhuangtai from PlayerPrefs, so the value that
        // sticks depends on which Start runs later.
        GameObject.Find("Circle").GetComponent<WuJinRotateSelf>().speed = speed;
        GameObject.Find("Circle").GetComponent<WuJinRotateSelf>().zhuangtai = zhuangtai;
        // Seeds keys that are read elsewhere; existing values are left alone.
        if (!PlayerPrefs.HasKey("WuJinDENGJI"))
        {
            PlayerPrefs.SetInt("WuJinDENGJI", 1);
        }
        if (!PlayerPrefs.HasKey("WuJinxuyaoshu"))
        {
            PlayerPrefs.SetInt("WuJinxuyaoshu", Random.Range(2, 5));
        }
        if (!PlayerPrefs.HasKey("WuJinsudu"))
        {
            PlayerPrefs.SetFloat("WuJinsudu", Random.Range(100, 141));
        }
        if (!PlayerPrefs.HasKey("WuJinzhuangtai"))
        {
            PlayerPrefs.SetInt("WuJinzhuangtai", Random.Range(1, 3));
        }

    }
    //成功过关重新加载场景3
    public void OnWin()
    {
        // At level 200 the level is not advanced. Fresh random speed, count and direction are
        // stored and the same level is rebuilt, so saved progress stops at 200.
        if (Level == 200)
        {
            PlayerPrefs.SetInt("WuJinxuyaoshu", Random.Range(6, 11));
            PlayerPrefs.SetFloat("WuJinsudu", Random.Range(100, 141));
            PlayerPrefs.SetInt("WuJinzhuangtai", Random.Range(1, 3));
            SceneManager.LoadScene(3);
        }
        else
        {
            // Saves the next level plus this level's speed, count and direction, which
            // WuJinRotateSelf reads on load. Reloading scene 3 makes Start build the new level.
            Level++;
            PlayerPrefs.SetInt("WuJinDENGJI", Level);
            PlayerPrefs.SetInt("WuJinxuyaoshu", XuYaoShu);
            PlayerPrefs.SetFloat("WuJinsudu", speed);
            PlayerPrefs.SetInt("WuJinzhuangtai", zhuangtai);
            PlayerPrefs.SetInt("FeiDaoShu", PlayerPrefs.GetInt("FeiDaoShu"));
            PlayerPrefs.SetInt("PingGuoShu",PlayerPrefs.GetInt("PingGuoShu"));
            SceneManager.LoadScene(3);
        }

    }


}

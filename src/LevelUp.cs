/*
 * Sets up one spinning-disc knife level when the scene starts, based on the saved level number. It
 * picks a tier by level range and sets the disc speed, direction and required knife count. It
 * spawns apples and obstacles as children of the object named Circle and fills the shared static
 * tip arrays. The count goes to GameManager and the centre label, and speed and direction go to
 * the disc's RotateSelf. Levels that are multiples of 10 use fixed settings and set zhi to 10,
 * which lets Update reverse the disc near 0°. OnWin saves progress and loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;//场景管理器
using UnityEngine.UI;


public class LevelUp : MonoBehaviour
{

    /// <summary>
    /// Static slots 0–15 for spawned knife tips. A level writes only slots 16 - XuYaoShu through
    /// 15, so lower slots are not touched by that level.
    /// </summary>
    public static GameObject[] feidaoEnemy = new GameObject[16];//学生导入飞刀提示
    /// <summary>
    /// Written only on levels 360–500 that are multiples of 10, with one text object per slot
    /// placed on the matching tip.
    /// </summary>
    public static GameObject[] feidaoEnemy1 = new GameObject[16];//学生导入飞刀提示
    /// <summary>
    /// Runs parallel to feidaoEnemy: each slot filled there also gets the FeidaoTipsBais instance
    /// with the same index here.
    /// </summary>
    public static GameObject[] feidaobaishe = new GameObject[16];//学生导入白色飞刀
    /// <summary>
    /// Boss levels spawn the first three to five entries in order, so levels above 150 need at
    /// least five entries. Other levels pick random entries from a tier-dependent start index up to
    /// the end.
    /// </summary>
    public GameObject[] Centerballs;//学生导入障碍苹果
    /// <summary>
    /// Start uses only entries 0 to values - 1, so at most the first three.
    /// </summary>
    public GameObject[] CenterApples;//学生导入剩余飞刀的苹果
    /// <summary>
    /// Indexed by slot number, like FeidaoTips, so both arrays need 16 entries for the levels that
    /// fill every slot.
    /// </summary>
    public GameObject[] FeidaoTipsBais;//学生导入白色飞刀
    public GameObject[] FeidaoTips;//学生导入飞刀提示
    /// <summary>
    /// Read in reverse: slot i takes FeidaoTexts[15 - i].
    /// </summary>
    public GameObject[] FeidaoTexts;//学生导入飞刀提示在关卡中选择左右显示变化
    public Text LevelText;//获取转盘上的关卡文本
    /// <summary>
    /// Static, so OnWin's increment and Start's read share one copy. Start overwrites it from the
    /// saved key on every run.
    /// </summary>
    public static int Level = 1;//学生变量》当前关卡

    /// <summary>
    /// Knives required this level, which is also how many tip slots get filled. Boss levels fix it
    /// at 8, 10, 12, 14, 14 or 16 by tier, matching their fixed loops.
    /// </summary>
    public static int XuYaoShu;//学生变量》转盘关卡所需飞刀数量
    public Text CenterText;//获取中间关卡飞刀的数量文本
    public Canvas canvas;//获取当前界面画布

    public GameObject Circle;//PC直接赋值》调用脚本的游戏对象本身
    /// <summary>
    /// Stays 0 except on boss levels, where it is set to 10. Update flips the direction only while
    /// it equals 10.
    /// </summary>
    public int zhi;
    /// <summary>
    /// Direction code handed to RotateSelf: 1 turns by negative z and 2 by positive z.
    /// Random.Range(1, 3) on ints yields only 1 or 2.
    /// </summary>
    public int zhuangtai;
    /// <summary>
    /// Degrees per second for RotateSelf. It comes from integer Random.Range, so for example
    /// Range(90, 121) gives a whole number from 90 to 120.
    /// </summary>
    public float speed;

    public int values;
    /// <summary>
    /// Raw random value, not always the obstacle count, because the spawn loops start at 1, 2 or 3.
    /// For example, daoshu 4 with a loop from 2 spawns 3 obstacles.
    /// </summary>
    public int daoshu;//学生变量》障碍物数量


    // Start is called before the first frame update
    void Start()
    {
        //随机苹果数量》随机0~3 获取物体》代码实例化游戏物体》
        //把实例化物体设置成转盘的子物体
        values = Random.Range(0, 4);
        // The int overload of Random.Range excludes its max, so values is 0–3.
        for (int i = 0; i < values; i++)
        {
            GameObject CenterApple = Instantiate(CenterApples[i]);
            // Parenting to the disc makes the apple turn with it. Every spawned obstacle below is
            // parented the same way.
            CenterApple.transform.parent = GameObject.Find("Circle").transform;
        }



        // With no saved key the level is 1; the key is only written further down.
        Level = PlayerPrefs.GetInt("DENGJI", 1);//获取物体》PlayerPrefs.GetInt键
        LevelText = GameObject.Find("LV").GetComponent<Text>();
        LevelText.text = Level.ToString();


        //手动配置不同关卡
        //第一关---20关》显示的飞刀数量较少，生成障碍物1~3个
        if (Level >= 1 && Level <= 20)
        {
            // Levels 10 and 20: speed 130, 8 knives (slots 8–15) and exactly the first three
            // obstacle prefabs.
            if (Level == 10 || Level == 20)
            {
                speed = 130;
                XuYaoShu = 8;
                zhuangtai = Random.Range(1, 3);
                zhi = 10;
                GameObject Centerball = Instantiate(Centerballs[0]);
                GameObject Centerball1 = Instantiate(Centerballs[1]);
                GameObject Centerball2 = Instantiate(Centerballs[2]);
                Centerball.transform.parent = GameObject.Find("Circle").transform;
                Centerball1.transform.parent = GameObject.Find("Circle").transform;
                Centerball2.transform.parent = GameObject.Find("Circle").transform;
                for (int i = 8; i <= 15; i++)//实例化飞刀与白色飞刀各8个
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                speed = Random.Range(90, 121);
                // Normal levels 1–20: speed 90–120 and 5–8 knives. For example, 6 knives fill
                // slots 10–15.
                XuYaoShu = Random.Range(5, 9);
                zhuangtai = Random.Range(1, 3);
                //随机飞刀数5~8
                //随机障碍物道数1~3
                for (int i = 16 - XuYaoShu; i <= 15; i++)
                {
                    // The slot index is also the prefab index, so a level always uses the last
                    // XuYaoShu entries of FeidaoTips and FeidaoTipsBais.
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
                //随机生成1-3的数字
                daoshu = Random.Range(1, 4);
                //障碍物的数量等于道数
                for (int i = 1; i <= daoshu; i++)
                {
                    //实例化 》 障碍物
                    GameObject Centerball = Instantiate(Centerballs[Random.Range(1, Centerballs.Length)]);
                    // The loop from 1 to daoshu spawns 1–3 obstacles. The random index never picks
                    // Centerballs[0] and may repeat a prefab.
                    Centerball.transform.parent = GameObject.Find("Circle").transform;
                }
            }

        }
        // The tiers are separate ifs on disjoint ranges, so at most one runs. A saved level
        // outside 1–500 leaves speed, zhuangtai and XuYaoShu unassigned by this method.
        if (Level > 20 && Level <= 80)
        {
            // Multiples of 10 from 30 to 80: speed 140, 10 knives (slots 6–15) and the first three
            // obstacle prefabs.
            if (Level == 30 || Level == 40 || Level == 50 || Level == 60 || Level == 70 || Level == 80)
            {
                zhi = 10;
                speed = 140;
                XuYaoShu = 10;
                GameObject Centerball = Instantiate(Centerballs[0]);
                GameObject Centerball1 = Instantiate(Centerballs[1]);
                GameObject Centerball2 = Instantiate(Centerballs[2]);
                Centerball.transform.parent = GameObject.Find("Circle").transform;
                Centerball1.transform.parent = GameObject.Find("Circle").transform;
                Centerball2.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                for (int i = 6; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                speed = Random.Range(100, 141);
                // Normal levels 21–80: speed 100–140 and 6–10 knives.
                XuYaoShu = Random.Range(6, 11);
                for (int i = 16 - XuYaoShu; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
                //daoshu
                daoshu = Random.Range(2, 5);
                // daoshu is 2–4 and the loop starts at 2, so this spawns 1–3 obstacles, drawn from
                // index 2 upward.
                for (int i = 2; i <= daoshu; i++)
                {
                    GameObject Centerball = Instantiate(Centerballs[Random.Range(2, Centerballs.Length)]);
                    Centerball.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
            }

        }
        if (Level > 80 && Level <= 150)
        {
            // Multiples of 10 from 90 to 150: speed 140, 12 knives (slots 4–15) and the first four
            // obstacle prefabs.
            if (Level == 90 || Level == 100 || Level == 110 || Level == 120 || Level == 130 || Level == 140 || Level == 150)
            {
                zhi = 10;
                speed = 140;
                XuYaoShu = 12;
                GameObject Centerball = Instantiate(Centerballs[0]);
                GameObject Centerball1 = Instantiate(Centerballs[1]);
                GameObject Centerball2 = Instantiate(Centerballs[2]);
                GameObject Centerball3 = Instantiate(Centerballs[3]);
                Centerball.transform.parent = GameObject.Find("Circle").transform;
                Centerball1.transform.parent = GameObject.Find("Circle").transform;
                Centerball2.transform.parent = GameObject.Find("Circle").transform;
                Centerball3.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                for (int i = 4; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                speed = Random.Range(110, 141);
                // Normal levels 81–150: speed 110–140 and 8–12 knives. For example, 12 knives fill
                // slots 4–15.
                XuYaoShu = Random.Range(8, 13);
                daoshu = Random.Range(2, 5);
                // Same 1–3 obstacle count as the previous tier, still drawn from index 2 upward.
                for (int i = 2; i <= daoshu; i++)
                {
                    GameObject Centerball = Instantiate(Centerballs[Random.Range(2, Centerballs.Length)]);
                    Centerball.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
                for (int i = 16 - XuYaoShu; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }

        }
        if (Level > 150 && Level <= 250)
        {
            // Multiples of 10 from 160 to 250: speed 150, 14 knives (slots 2–15) and the first
            // five obstacle prefabs.
            if (Level == 160 || Level == 170 || Level == 180 || Level == 190 || Level == 200 || Level == 210 || Level == 220 || Level == 230 || Level == 240 || Level == 250)
            {
                zhi = 10;
                speed = 150;
                XuYaoShu = 14;
                GameObject Centerball = Instantiate(Centerballs[0]);
                GameObject Centerball1 = Instantiate(Centerballs[1]);
                GameObject Centerball2 = Instantiate(Centerballs[2]);
                GameObject Centerball3 = Instantiate(Centerballs[3]);
                GameObject Centerball4 = Instantiate(Centerballs[4]);
                Centerball.transform.parent = GameObject.Find("Circle").transform;
                Centerball1.transform.parent = GameObject.Find("Circle").transform;
                Centerball2.transform.parent = GameObject.Find("Circle").transform;
                Centerball3.transform.parent = GameObject.Find("Circle").transform;
                Centerball4.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                for (int i = 2; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                speed = Random.Range(120, 141);
                XuYaoShu = Random.Range(10, 15);
                daoshu = Random.Range(3, 6);
                // daoshu is 3–5 with the loop starting at 3, so 1–3 obstacles are spawned, now
                // drawn from index 3 upward.
                for (int i = 3; i <= daoshu; i++)
                {
                    GameObject Centerball = Instantiate(Centerballs[Random.Range(3, Centerballs.Length)]);
                    Centerball.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
                for (int i = 16 - XuYaoShu; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);//飞刀提示    
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);//飞刀白色   
                }
            }

        }
        if (Level > 250 && Level <= 350)
        {
            // Same setup as the 160–250 bosses, but with speed 160.
            if (Level == 260 || Level == 270 || Level == 280 || Level == 290 || Level == 300 || Level == 310 || Level == 320 || Level == 330 || Level == 340 || Level == 350)
            {
                zhi = 10;
                speed = 160;
                XuYaoShu = 14;
                GameObject Centerball = Instantiate(Centerballs[0]);
                GameObject Centerball1 = Instantiate(Centerballs[1]);
                GameObject Centerball2 = Instantiate(Centerballs[2]);
                GameObject Centerball3 = Instantiate(Centerballs[3]);
                GameObject Centerball4 = Instantiate(Centerballs[4]);
                Centerball.transform.parent = GameObject.Find("Circle").transform;
                Centerball1.transform.parent = GameObject.Find("Circle").transform;
                Centerball2.transform.parent = GameObject.Find("Circle").transform;
                Centerball3.transform.parent = GameObject.Find("Circle").transform;
                Centerball4.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                for (int i = 2; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }
            else
            {
                // Speed 130–150. The knife and obstacle ranges match the 151–250 tier.
                speed = Random.Range(130, 151);
                XuYaoShu = Random.Range(10, 15);
                daoshu = Random.Range(3, 6);
                for (int i = 3; i <= daoshu; i++)
                {
                    GameObject Centerball = Instantiate(Centerballs[Random.Range(3, Centerballs.Length)]);
                    Centerball.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
                for (int i = 16 - XuYaoShu; i <= 15; i++) { 
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }

        }
        if (Level > 350 && Level <= 500)
        {
            // Multiples of 10 from 360 to 500: speed 160, all 16 slots filled, plus a text overlay
            // for each slot.
            if (Level == 360 || Level == 370 || Level == 380 || Level == 390 || Level == 400 || Level == 410 || Level == 420 || Level == 430 || Level == 440 || Level == 450 || Level == 460 || Level == 470 || Level == 480 || Level == 490 || Level == 500)
            {
                zhi = 10;
                speed = 160;
                XuYaoShu = 16;
                GameObject Centerball = Instantiate(Centerballs[0]);
                GameObject Centerball1 = Instantiate(Centerballs[1]);
                GameObject Centerball2 = Instantiate(Centerballs[2]);
                GameObject Centerball3 = Instantiate(Centerballs[3]);
                GameObject Centerball4 = Instantiate(Centerballs[4]);
                Centerball.transform.parent = GameObject.Find("Circle").transform;
                Centerball1.transform.parent = GameObject.Find("Circle").transform;
                Centerball2.transform.parent = GameObject.Find("Circle").transform;
                Centerball3.transform.parent = GameObject.Find("Circle").transform;
                Centerball4.transform.parent = GameObject.Find("Circle").transform;
                zhuangtai = Random.Range(1, 3);
                for (int i = 0; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                    // Parented under Canvas with worldPositionStays false, then moved onto the
                    // tip's world position. Because the text index runs reversed, slot 0 gets
                    // FeidaoTexts[15].
                    feidaoEnemy1[i] = Instantiate(FeidaoTexts[15 - i], GameObject.Find("Canvas").transform, false);
                    feidaoEnemy1[i].transform.position = feidaoEnemy[i].transform.position;
                }
            }
            else
            {
                speed = Random.Range(140, 161);
                // 10–16 knives. A count of 16 makes the loop below start at slot 0.
                XuYaoShu = Random.Range(10, 17);
                daoshu = Random.Range(3, 6);
                for (int i = 3; i <= daoshu; i++)
                {
                    GameObject Centerball = Instantiate(Centerballs[Random.Range(3, Centerballs.Length)]);
                    Centerball.transform.parent = GameObject.Find("Circle").transform;
                }
                zhuangtai = Random.Range(1, 3);
                for (int i = 16 - XuYaoShu; i <= 15; i++)
                {
                    feidaoEnemy[i] = Instantiate(FeidaoTips[i]);
                    feidaobaishe[i] = Instantiate(FeidaoTipsBais[i]);
                }
            }

        }
        GameObject.Find("GameManager").GetComponent<GameManager>().number = XuYaoShu;//通过消耗飞刀数量来判断胜负
        CenterText = GameObject.Find("T100").GetComponent<Text>();//获取转盘中间的飞刀数量文本
        CenterText.text = XuYaoShu.ToString();//显示关卡所需飞刀数量

        //转盘变量接收 
        GameObject.Find("Circle").GetComponent<RotateSelf>().zhuangtai = zhuangtai;
        // These assignments replace whatever RotateSelf read from PlayerPrefs, if its Start ran
        // earlier.
        GameObject.Find("Circle").GetComponent<RotateSelf>().speed = speed;



        // Each key below is written only when missing, so these act as first-run defaults. OnWin
        // writes the later values.
        if (!PlayerPrefs.HasKey("DENGJI"))
        {
            PlayerPrefs.SetInt("DENGJI", 1);
        }
        if (!PlayerPrefs.HasKey("xuyaoshu"))
        {
            PlayerPrefs.SetInt("xuyaoshu", Random.Range(5, 9));
        }
        // sudu and zhuangtai are the keys RotateSelf.Start reads. Their seed ranges match the
        // normal levels 1–20.
        if (!PlayerPrefs.HasKey("sudu"))
        {

            PlayerPrefs.SetFloat("sudu", Random.Range(90, 121));
        }
        if (!PlayerPrefs.HasKey("zhuangtai"))
        {
            PlayerPrefs.SetInt("zhuangtai", Random.Range(1, 3));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // On boss levels the disc swings instead of spinning. Turning positive from 5°, it climbs
        // to above 350°, which sets 1. Turning negative, it falls back to below 10°, which sets 2.
        if (zhi == 10)
        {
            // eulerAngles.z lies in 0–360, so the two checks cannot both hold in the same frame.
            if (Circle.transform.eulerAngles.z > 350)
            {
                zhuangtai = 1;
                // This is pushed every frame while the angle stays in the band, overriding the
                // direction picked in Start.
                GameObject.Find("Circle").GetComponent<RotateSelf>().zhuangtai = zhuangtai;
            }

            if (Circle.transform.eulerAngles.z < 10)
            {

                Debug.Log("开始逆时针");
                zhuangtai = 2;
                GameObject.Find("Circle").GetComponent<RotateSelf>().zhuangtai = zhuangtai;
            }
        }
    }

    public void OnWin()
    {
        // At the last level the level number stays at MAX_LEVEL_COUNT. Only the speed, knife count
        // and direction keys are rerolled before the reload.
        if (Level == loadlevel.MAX_LEVEL_COUNT)//到断关卡设计》当前的500等于最终的
        {
            PlayerPrefs.SetInt("xuyaoshu", Random.Range(5, 8));
            PlayerPrefs.SetFloat("sudu", Random.Range(100, 141));
            PlayerPrefs.SetInt("zhuangtai", Random.Range(1, 3));
            SceneManager.LoadScene(2);

        }
        else
        {
            // 存储》关卡的参数配置机制
            Level++;
            // Saved before the load, so any Start that reads DENGJI in the loaded scene sees the
            // next level.
            PlayerPrefs.SetInt("DENGJI", Level);
            // These store the finished level's values. LevelUp.Start rerolls its own, but
            // RotateSelf.Start reads sudu and zhuangtai.
            PlayerPrefs.SetFloat("sudu", speed);
            PlayerPrefs.SetInt("xuyaoshu", XuYaoShu);
            PlayerPrefs.SetInt("zhuangtai", zhuangtai);

            SceneManager.LoadScene(2);
        }
    }
}

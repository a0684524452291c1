/*
 * Level-select screen. Awake makes each button under Content save its level and load scene 2, and
 * locks buttons beyond the curLevel key. needToChange needs async to have been started by
 * loadScence.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;//场景管理器
using UnityEngine.UI;

public class loadlevel : MonoBehaviour
{
    public const int MAX_LEVEL_COUNT = 500;//极阈值的设定 游戏目前限制到500
    public Button[] buttonObj;//获取按钮数组》遍历
    private AsyncOperation async;//异步加载操作返回值 
    //LoadScene-》》同步加载
    //LoadSceneAsync-》》异步加载

    /// <summary>
    /// 异步加载关卡场景，短暂等待后允许切换
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator loadScence()
    {
        async = SceneManager.LoadSceneAsync(2);
        async.allowSceneActivation = false;
        yield return new WaitForSeconds(0.01f);
        //显示画面
        needToChange();
    }

    //允许切换场景
    public void needToChange()
    {
        async.allowSceneActivation = true;
    }
   
    

    /// <summary>
    /// 游戏启动调用
    /// </summary>
    public void Awake()
    {             //GetComponentsInChildren<Button>() 查询全部子对象符合组件类型的
        buttonObj = GameObject.Find("Content").GetComponentsInChildren<Button>();

        for (int i = 0; i < MAX_LEVEL_COUNT; i++)//遍历500个关卡
        {
            // Copied per iteration so each listener keeps its own level, rather than the value the
            // loop variable ends with.
            int Level = i + 1;
            buttonObj[i].onClick.AddListener(delegate ()//为每个按钮添加点击事件
            {
                PlayerPrefs.SetInt("DENGJI", Level);
                SceneManager.LoadScene(2);
            });
            // Button 0 always stays enabled. With curLevel 3, indices 0–2 (levels 1–3) stay
            // enabled and the rest are disabled.
            if (i == 0 || i < PlayerPrefs.GetInt("curLevel"))
                continue;
            buttonObj[i].interactable = false;//不可用状态
        }
    }






}

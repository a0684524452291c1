/*
 * Spins its object about the z axis at speed degrees per second, in the direction zhuangtai
 * selects, while Switch is on. OnPlay and OnStop toggle Switch.
 */
using UnityEngine;

public class WuJinRotateSelf : MonoBehaviour
{
    //状态
    public int zhuangtai;
    //速度
    public float speed;
    //中间小圆自身的z轴
    public float Circlez;
    //按钮控制中间小圆的开关状态
    public bool Switch = true;
    public GameObject ziji;

    void Start()
    {
        // rotation.z is the quaternion's z component, not an angle in degrees.
        Circlez = transform.rotation.z;
        speed = PlayerPrefs.GetFloat("WuJinsudu");
       
        zhuangtai = PlayerPrefs.GetInt("WuJinzhuangtai");

    }

        void Update()
    {
        //按钮控制中间小圆的开关状态
        if (Switch)
        {
            //顺时针
            if (zhuangtai == 1)
            {
                transform.Rotate(new Vector3(0, 0, -speed * Time.deltaTime));
            }
            //逆时针
            if (zhuangtai == 2)
            {
                transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
            }
        }
    }

    //按钮开启小圆开启
    public void OnPlay()
    {
        Switch = true;
    }
    //按钮关闭小圆关闭
    public void OnStop()
    {
        Switch = false;
    }
}

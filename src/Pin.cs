using UnityEngine;

/// <summary>
/// The knife the player throws. Made at SpawnPoint, it moves up to StartPoint and waits there;
/// StartFly sends it straight up to the rim below the wheel's centre, where it sticks and turns
/// with the wheel.
/// </summary>
public class Pin : MonoBehaviour
{
    //飞刀的速度
    public float speed = 20;
    //插在转盘上时离转盘中心的距离
    public float distance = 2;
    /// <summary>
    /// True while the knife flies to the wheel; false again once it sticks.
    /// </summary>
    public bool isStartTimer = false;
    //是否已到达出刀点
    private bool isReach = false;
    private Transform startPoint;
    private Transform circle;
    private Vector3 targetCirclePos;

    void Start()
    {
        startPoint = GameObject.Find("StartPoint").transform;
        circle = GameObject.Find("Circle").transform;
        targetCirclePos = circle.position;
        targetCirclePos.y -= distance;
    }

    void Update()
    {
        if (isStartTimer)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetCirclePos, speed * Time.deltaTime);
            // 到达转盘后插在转盘上，跟着转盘一起转
            if (Vector3.Distance(transform.position, targetCirclePos) < 0.01f)
            {
                transform.parent = circle;
                isStartTimer = false;
            }
        }
        else if (!isReach)
        {
            transform.position = Vector3.MoveTowards(transform.position, startPoint.position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, startPoint.position) < 0.01f)
            {
                isReach = true;
            }
        }
    }

    public void StartFly()
    {
        isStartTimer = true;
        isReach = true;
    }
}

/*
 * Spins its object about z while Switch is true: zhuangtai 1 turns by -speed and 2 by +speed, in
 * degrees per second, and other values hold still. Start loads both from PlayerPrefs, where
 * missing keys give 0.
 */
using UnityEngine;

public class RotateSelf : MonoBehaviour
{
    public int zhuangtai;
    public float speed;
    public float Circlez;
    public GameObject ziji;
    public bool Switch = true;

    // Start is called before the first frame update
    void Start()
    {
        Circlez = this.transform.rotation.z;
        speed = PlayerPrefs.GetFloat("sudu");
        zhuangtai = PlayerPrefs.GetInt("zhuangtai");
    }

    // Update is called once per frame
    void Update()
    {
        if (Switch)
        {
            if (zhuangtai == 1)
            {

                transform.Rotate(new Vector3(0, 0, -speed * Time.deltaTime));
            }
            if (zhuangtai == 2)
            {
                transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
            }
        }
    }
    public void OnPlay()
    {
        Switch = true;
    }

    public void OnStop()
    {
        Switch = false;
    }

}

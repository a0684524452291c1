using UnityEngine;

public class suijizhuanpan : MonoBehaviour
{
    public Sprite[] tupians;

    // Start is called before the first frame update
    void Start()
    {
        // Picks a random wheel image; an empty tupians array throws here.
        gameObject.GetComponent<SpriteRenderer>().sprite = tupians[Random.Range(0, tupians.Length)];
    }

}

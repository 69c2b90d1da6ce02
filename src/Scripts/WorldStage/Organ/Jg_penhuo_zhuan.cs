using UnityEngine;

//function:喷火转

public class Jg_penhuo_zhuan : MonoBehaviour
{

    public float rotate_speed = 20;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, rotate_speed) * Time.deltaTime);
    }
}

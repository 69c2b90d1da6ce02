/*
 * Keeps one copy of the xiangzi prefab in the scene at this spawner's position and creates a new
 * one whenever the old one is destroyed. Its trigger sets the player's triggerxiangzi_out flag
 * while the player is inside.
 */
using UnityEngine;

//function:生成箱子

public class Jg_xiangzi_creat : MonoBehaviour
{
    public GameObject xiangzi;
    private GameObject xiangzi_cerat;
    // Use this for initialization
    void Start()
    {
        xiangzi_cerat = Instantiate(xiangzi, transform.position, Quaternion.identity);

    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed Unity object compares equal to null, so a replacement appears on the frame
        // after destruction.
        if (xiangzi_cerat == null)
        {
            xiangzi_cerat = Instantiate(xiangzi, transform.position, Quaternion.identity);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            // Assumes every Player-tagged collider carries a BattlePlayer component.
            BattlePlayer bear = other.GetComponent<BattlePlayer>();
            bear.triggerData.triggerxiangzi_out = true;

        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer bear = other.GetComponent<BattlePlayer>();
            bear.triggerData.triggerxiangzi_out = false;
        }
    }
}

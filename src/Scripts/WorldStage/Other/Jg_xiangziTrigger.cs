/*
 * xiangziTrigger is true from when a Player-tagged collider enters this trigger until one leaves.
 * With two such colliders, the first exit clears it.
 */
using UnityEngine;

//function:箱子检测，附带关卡箱子真假值保留

public class Jg_xiangziTrigger : MonoBehaviour
{
    public bool xiangziTrigger;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            xiangziTrigger = true;

        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            xiangziTrigger = false;
        }
    }

}

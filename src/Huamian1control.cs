/*
 * Trigger zone that registers itself with the player through Mian1 while a Player-tagged collider
 * is inside, and clears it with null when that collider leaves.
 */
using UnityEngine;
using static MyData;

public class Huamian1control : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
          StageManager.Instance.GetPlayer().Mian1(this);
          
        }
    }
   
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            StageManager.Instance.GetPlayer().Mian1(null);
        }
    }
}

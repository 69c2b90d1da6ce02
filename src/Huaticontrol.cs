/*
 * Sets the player's slide flag while a Player-tagged collider stays inside and the player's
 * direction is 1, and clears it on exit.
 */
using UnityEngine;

public class Huaticontrol : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
    public void OnTriggerStay(Collider collider)
    {
        // Checked on every physics step, so the flag turns on as soon as the direction becomes 1;
        // turning away does not clear it.
        if (collider.tag == MyData.Tag.Player.ToString()&&StageManager.Instance.GetPlayer().GetDirection()==1)
        {
            Debug.Log("进入滑梯");
            StageManager.Instance.GetPlayer().triggerData.triggerSlide = true;
        }
    }
    public void OnTriggerExit(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            StageManager.Instance.GetPlayer().triggerData.triggerSlide = false;
        }
    }
}

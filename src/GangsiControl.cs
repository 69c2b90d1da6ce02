/*
 * Connects a trigger to the player's wire state: entry by a collider holding a StickBear sets the
 * wire flag and hands this control to the player, and exit clears the flag. Update re-enables the
 * box collider once the remembered player is on the ground.
 */
using UnityEngine;

public class GangsiControl : MonoBehaviour
{
    public float offsetvalue;
    BoxCollider box;
    private StickBear bear;
    // Use this for initialization
    void Start()
    {
        box = GetComponent<BoxCollider>();

    }

    // Update is called once per frame
    void Update()
    {
        if (bear != null && bear.battlePlayer.IsOnGround())
        {
            box.enabled = true;
        }
    }
    public void OnTriggerEnter(Collider collider)
    {

        // The search includes inactive children, and the result is kept for Update.
        bear = collider.GetComponentInChildren<StickBear>(true);
        if (!bear)
        {
            return;
        }
        bear.battlePlayer.triggerData.triggerWire = true;
        bear.battlePlayer.OnGoGuangsi(this);
    }
    public void OnTriggerExit(Collider collider)
    {
        StickBear bear = collider.GetComponentInChildren<StickBear>(true);
        if (!bear)
        {
            return;
        }
        bear.battlePlayer.triggerData.triggerWire = false;
    }
}

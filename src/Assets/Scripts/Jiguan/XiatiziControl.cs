/*
 * Sets the player's xiatizi flag while the player is inside this trigger and clears it when the
 * player leaves; the player is fetched once in Start.
 */
using UnityEngine;
using DG.Tweening;

public class XiatiziControl : MonoBehaviour {
    private BattlePlayer battlePlayer;
    public float offsetZ=-0.5f;
    // Use this for initialization
    void Start ()
    {
        battlePlayer = StageManager.Instance.GetPlayer();
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.triggerData.xiatizi = true;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.triggerData.xiatizi = false;
        }
    }
}

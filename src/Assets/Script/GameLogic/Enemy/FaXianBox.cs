/*
 * Tracks whether a player-tagged collider is inside this trigger, keeping the answer in seePlayer.
 * Each enter and exit is forwarded to the EnemyBase found on this object or a parent, which must
 * exist when the callbacks fire.
 */
using UnityEngine;

public class FaXianBox : MonoBehaviour
{
    private EnemyBase enemy;
    [HideInInspector]
    public bool seePlayer;

    // Use this for initialization
    private void Start()
    {
        enemy = GetComponentInParent<EnemyBase>();
        seePlayer = false;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            seePlayer = true;
            enemy.PlayerEnterFaXianBox();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            seePlayer = false;
            enemy.PlayerExitFaXianBox();
        }
    }
}

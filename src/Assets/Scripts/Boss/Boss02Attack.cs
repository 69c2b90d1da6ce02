/*
 * Melee hitbox for Boss02 that deals 75% of the boss's attack, truncated to int, to the player
 * only while the boss is in Attack1, pushing the player away from the boss.
 */
using UnityEngine;

public class Boss02Attack : MonoBehaviour
{

    /// <summary>
    /// boss_02
    /// </summary>
    public Boss02 boss;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString() && boss.CurrentState == Boss02.StateType.Attack1)
        {
            BattlePlayer bear = other.GetComponent<BattlePlayer>();
            bear.UnAttack((int)(boss.attack * 0.75f), GetPlayerOnAttDir(bear));
        }

    }

    /// <summary>
    /// Returns 1 when the hitbox's parent is to the right of the player, and -1 otherwise,
    /// including when both share the same x.
    /// </summary>
    int GetPlayerOnAttDir(BattlePlayer bear)
    {
        if (transform.parent.position.x - bear.transform.position.x > 0)
        {
            return 1;
        }
        return -1;
    }
}

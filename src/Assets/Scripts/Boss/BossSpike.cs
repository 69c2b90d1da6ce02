/*
 * Spike hazard that, after init sets its attack value, damages any player-tagged collider entering
 * its trigger and knocks it opposite to its facing direction.
 */
using UnityEngine;

public class BossSpike : MonoBehaviour
{
    int atk;
    // Use this for initialization
    void Start()
    {

    }

    public void init(int atk)
    {
        this.atk = atk;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer player = other.GetComponent<BattlePlayer>();
            player.UnAttack(atk, player.GetDirection() * -1);
        }
    }
}

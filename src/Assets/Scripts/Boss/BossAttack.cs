/*
 * Deals three quarters of the boss's attack to a player entering this trigger and pushes them
 * opposite their facing, but only while the boss reports Fighting.
 */
using UnityEngine;

public class BossAttack : MonoBehaviour {
    public Boss01 boss;
	// Use this for initialization
	void Start () {
	
	}

    public void SetBoss(Boss01 boss)
    {
        this.boss = boss;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            if (boss == null || !boss.Fighting())
            {
                return;
            }
            BattlePlayer player = other.GetComponent<BattlePlayer>();
            player.UnAttack((int)(boss.attack * 0.75f), player.GetDirection() * -1);
        }
    }
}

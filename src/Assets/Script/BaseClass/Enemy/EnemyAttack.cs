/*
 * When a collider tagged Player enters this trigger, it damages that player with the parent
 * enemy's getATK value, passing the side from CheckHorizontal, then calls setUnAttackCount.
 */
using UnityEngine;

/// <summary>
/// 怪物的攻击盒子 碰到玩家造成伤害
/// </summary>
public class EnemyAttack : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer player = other.GetComponent<BattlePlayer>();
            player.UnAttack(GetComponentInParent<EnemyBase>().getATK(), player.CheckHorizontal(transform));
            player.setUnAttackCount();
        }
    }
}

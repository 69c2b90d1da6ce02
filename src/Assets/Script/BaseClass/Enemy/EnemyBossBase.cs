/*
 * Boss base that loses hp equal to the player's getAtk whenever a collider tagged PlayerAttack
 * enters its trigger.
 */
using UnityEngine;

/// <summary>
/// 旧Boss基类 被主角攻击掉血
/// </summary>
public class EnemyBossBase : EnemyBase
{
    protected BattlePlayer bear;

    public override void UnAttack(int attack)
    {
        hp -= attack;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerAttack.ToString())
        {
            UnAttack(StageManager.Instance.GetPlayer().getAtk());
        }
    }
}

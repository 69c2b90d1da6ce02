using UnityEngine;

/// <summary>
/// 怪物基类
/// </summary>
public class EnemyBase : MonoBehaviour
{
    //受到攻击 各怪物自己处理
    public virtual void UnAttack(int attack)
    {
    }

    //被滚石撞到 各怪物自己处理
    public virtual void HitByRock(int dir)
    {
    }
}

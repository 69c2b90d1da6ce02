/*
 * Bullet that replaces BulletBase's trigger handling. On any collider with an EnemyBase it
 * destroys that collider's first child and calls UnAttack with its attack, without removing
 * itself.
 */
using UnityEngine;

/// <summary>
/// 特种兵用的子弹炸弹公主的小子弹
/// </summary>
public class Bullet_bear_Attackdan : BulletBase
{

    public override void init(int atk, float speed, float angle, float time_life)
    {

        base.init(atk, speed, angle, time_life);

    }

    public override void OnTriggerEnter(Collider other)
    {

        // Map contact removes the bullet but does not return, so the enemy check below still runs.
        if (other.tag == MyData.Tag.Map.ToString())
        {
            remove();
        }

        EnemyBase sc = other.GetComponent<EnemyBase>();
        if (!sc)
            return;
        Destroy(other.transform.GetChild(0).gameObject);
        Attack(other.gameObject);
    }

    private void Attack(GameObject obj)
    {
        EnemyBase sc = obj.GetComponent<EnemyBase>();
        if (sc)
        {
            sc.UnAttack(getAtk());
        }
    }
}

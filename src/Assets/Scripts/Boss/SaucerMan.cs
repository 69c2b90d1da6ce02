/*
 * Fires a bomb toward the player's side after one second and then every two seconds, using the
 * boss's attack. When hit by a player attack, it spawns a different bomb with the player's attack,
 * tells the boss to drop its reference, and destroys itself.
 */
using UnityEngine;

/// <summary>
/// Boss03召唤的外星人 向主角发射炸弹 被打中后变成飞向Boss的炸弹
/// </summary>
public class SaucerMan : MonoBehaviour
{
    public int ID { get; set; }
    public Boss03 BossObj { get; set; }

    float timer = 1;

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer > 0)
        {
            return;
        }
        timer = 2;
        BattlePlayer player = StageManager.Instance.GetPlayer();
        GameObject go = BulletPoolMananger.instance.addEnemyBullet(transform.position, BulletType.Bullet_LazerBombAttPlayer_Pre);
        Bullet_LazerBombAttPlayer bomb = go.GetComponent<Bullet_LazerBombAttPlayer>();
        // Only the horizontal side matters: 1 when the player is right of this object, otherwise
        // -1.
        bomb.dir = player.transform.position.x > transform.position.x ? 1 : -1;
        bomb.init(BossObj.attack, 4, 0, 5);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerAttack.ToString())
        {
            GameObject go = BulletPoolMananger.instance.addEnemyBullet(transform.position, BulletType.Bullet_LazerBomb_Pre);
            go.GetComponent<BulletBase>().init(StageManager.Instance.GetPlayer().getAtk(), 4, 90, 5);
            BossObj.AssignSaucerManToNull(this);
            Destroy(gameObject);
        }
    }
}

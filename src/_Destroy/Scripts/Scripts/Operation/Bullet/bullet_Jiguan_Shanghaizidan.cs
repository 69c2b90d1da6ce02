/*
 * Trap projectile that only acts on objects with a BattlePlayer. It replaces the passed damage
 * with DataOrgan.Instant.getAtk(3), hits the player, plays its effect and removes itself.
 * OnTriggerEnter runs the base handling first and then turns a Player-tagged collider toward the
 * bullet.
 */
using UnityEngine;

public class bullet_Jiguan_Shanghaizidan : BulletBase
{

    public override void init(int atk, float speed, float angle, float time_life)
    {
        base.init(atk, speed, angle, time_life);
    }

    public override void Attack(GameObject obj, int atk)
    {
        BattlePlayer player = obj.GetComponent<BattlePlayer>();
        // Non-player objects are ignored: no damage, effect or removal.
        if (player)
        {
            atk = DataOrgan.Instant.getAtk(3);
            player.UnAttack(atk, BattlePlayer.HitType.none);
            playEff();
            remove();
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
        if(other.tag == MyData.Tag.Player.ToString()){
            // Bullet on the right sets direction 1, on the left -1; equal x leaves it unchanged.
            if(this.transform.position.x > other.transform.position.x){
                other.GetComponent<BattlePlayer>().SetDirection(1);
            }else if(this.transform.position.x < other.transform.position.x){

                other.GetComponent<BattlePlayer>().SetDirection(-1);
            }
        }
    }

}

/*
 * Damage zone on an enemy part. If the player touches it while their current weapon is playing the
 * jumpdown01 animation, the parent EnemyBase takes the player's GetAttack2 damage, a hit effect
 * and sound play, and the player bounces off; touching it at any other time does nothing. A
 * PlayerAttack collider deals the player's getAtk value to the parent instead.
 */
using UnityEngine;


public class BearStampedeAttack : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer bat = other.GetComponent<BattlePlayer>();

            EnemyBase enemyBase = GetComponentInParent<EnemyBase>();

            if (bat.weapons[bat.curWeapon].animation.IsPlaying(ActionState.jumpdown01.ToString()))
            {
                enemyBase.UnAttack(bat.GetAttack2());
                enemyBase.BearOnTheHead();

                EffectConsole.instance.addEff(transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);
                bat.Stampede();
                Music.Instance().playSound("sg_game_caiguai");
            }

        }
        else if (other.tag == MyData.Tag.PlayerAttack.ToString())
        {
            GetComponentInParent<EnemyBase>().UnAttack(StageManager.Instance.GetPlayer().getAtk());
        }
    }
}

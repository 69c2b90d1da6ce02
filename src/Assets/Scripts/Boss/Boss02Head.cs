/*
 * Drives the head Boss02 throws: SetInit tweens it down to the player's x over 1.5 s, and 3.2 s
 * after Start it rises 5 local units. Landing on the map plays the smoke and ice effects, and
 * touching the player deals the boss's attack. Hits from the player's attacks are forwarded to the
 * parent Boss02 as damage. It must be a child of Boss02, which Start, OnDestroy and the damage
 * forwarding all look up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Boss02Head : MonoBehaviour
{
    /// <summary>
    /// The effect.
    /// </summary>
    public ParticleSystem effectObject;

    /// <summary>
    /// 落地时的烟雾特效
    /// </summary>
    public ParticleSystem landEffectObject;

    /// <summary>
    /// The ice boom eff.
    /// </summary>
    public ParticleSystem iceBoomEff;

    float speed = 20;

    float horizontal;

    float distanceToTarget;

    int attack;

    // Use this for initialization
    void Start()
    {
        // The rise is not scheduled if the head appears after the boss has died.
        if (GetComponentInParent<Boss02>().CurrentState != Boss02.StateType.Die)
        {
            StartCoroutine(LeaveLand());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Contact with the map counts as landing and plays both the smoke and the ice burst.
        if (other.gameObject.tag == MyData.Tag.Map.ToString())
        {
            PlayEffects(1);
            PlayEffects(2);
        }

        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer bear = other.GetComponent<BattlePlayer>();
            Debug.Log("Boss02对玩家造成伤害==" + attack);
            // Pushes the player away from the head's side using GetPlayerOnAttckedDir.
            bear.UnAttack(attack,GetPlayerOnAttckedDir());
            PlayEffects(0);

        }

        if (other.gameObject.tag == MyData.Tag.PlayerAttack.ToString())
        {
            PlayEffects(0);
            int attackValue = StageManager.Instance.GetPlayer().getAtk();
            // Passes the player's current attack value to the parent boss, so damaging the head
            // damages the boss.
            transform.parent.GetComponent<Boss02>().AttackBoss(attackValue);
        }
    }


    /// <summary>
    /// 参数初始化
    /// </summary>
    /// <param name="target">头颅的x坐标</param>
    /// <param name="atk">头颅的atk</param>
    /// <param name="horizontal">水平</param>
    /// <param name="forward">方向</param>
    public void SetInit(Vector3 target, int atk, float horizontal, bool forward)
    {
        // Stores the damage and starts a 1.5 s ease-in fall to the target's x and z at a fixed
        // world height of 44.3.
        attack = atk;

        this.horizontal = horizontal;

        //落向目标位置
        transform.DOMove(new Vector3(target.x, 44.3f, target.z), 1.5f).SetEase(Ease.InExpo);

    }

    /// <summary>
    /// 根据index来，判断要播放的特效
    /// </summary>
    /// <param name="index">Index.</param>
    private void PlayEffects(int index)
    {
        switch (index)
        {
            case 0:
                effectObject.Play();
                break;

            case 1:
                landEffectObject.Play();
                break;

            case 2:
                iceBoomEff.Play();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 销毁当前物体
    /// </summary>
    public void DestroyGameObject()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Clears the boss's head reference whenever the head is destroyed, whether by Attack4, by the
    /// boss's death or otherwise.
    /// </summary>
    void OnDestroy()
    {
        GetComponentInParent<Boss02>().AssignSnowManHeadToNull();
    }

    /// <summary>
    /// 获取玩家受到伤害的方向
    /// </summary>
    /// <returns>The player on attached direction.</returns>
    int GetPlayerOnAttckedDir()
    {
        // Returns 1 when the head is to the right of the player and -1 otherwise.
        if (transform.position.x - StageManager.Instance.GetPlayer().transform.position.x > 0)
        {
            //左边
            return 1;
        }
        return -1;
    }


    /// <summary>
    /// 离开陆地
    /// </summary>
    /// <returns>The land.</returns>
    IEnumerator LeaveLand()
    {
        yield return new WaitForSeconds(3.2f);
        // Rises 5 units above wherever the head sits locally after the 3.2 s wait, over 1.6 s.
        float pos = this.transform.localPosition.y + 5f;
        transform.DOLocalMoveY(pos, 1.6f);
    }
}

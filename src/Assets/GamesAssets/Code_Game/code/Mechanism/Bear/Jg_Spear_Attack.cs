/*
 * Moves a spear down to endValue and back up to rest in a DOTween loop, damaging the player on
 * contact. Down eases to endValue over downTime; Redu_Up then waits suspend_time and rises to 0
 * over reduTime. Loop_Down starts the next drop when type is loop. Setting isJg_control through
 * activation halts the loop once the spear is back at the top.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 下落的长矛
/// </summary>
public class Jg_Spear_Attack : OrganBase
{
    public enum State_Spear
    {
        loop,
        trigger
    }
    public State_Spear type=State_Spear.loop;

    [Header("是否使用机关控制")]
    [HideInInspector]
    public bool isJg_control;
    [Header("下落终点的位置")]
    public float endValue = -2.5f;
    [Header("下落时间")]
    public float downTime=1;
    [Header("还原时间")]
    public float reduTime=4;
    [Header("还原暂停时间")]
    public float suspend_time = 1.5f;

    public override void Init()
    {
        base.Init();
        ID = 20;
        // Both renderers sit under the parent, in its second child and in the first child of its
        // third child, so the hierarchy order must match.
        transform.parent.GetChild(1).GetComponent<Renderer>().material.mainTexture= LoadTexture(GameBean.guanID, ID, 0);
        transform.parent.GetChild(2).GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }
    void Start ()
    {
        Init();
        if (type == State_Spear.loop)
        {
            Down();
        }

    }

    public override void activation()
    {
        isJg_control = true;
    }
    public override void OrganActivationPlay(){
        activation();
    }
    public override void OrganActivationStop(){
        isJg_control = false;
        Loop_Down();
    }

    void Loop_Down()
    {
        if (type == State_Spear.loop)
        {
            Down();
        }
    }

    public  void Down()
    {
        if (!isJg_control)
        {
            // Only a spear at rest starts a drop, so a call made while a tween is under way adds
            // no second tween.
            if (transform.localPosition.y == 0)
            {
                transform.DOLocalMoveY(endValue, downTime).SetEase(Ease.InQuint).OnComplete(Redu_Up);
            }

        }
    }

    private void Redu_Up()
    {
        transform.DOLocalMoveY(0, reduTime).SetEase(Ease.Linear).OnComplete(Loop_Down).SetDelay(suspend_time);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer battle= other.GetComponent<BattlePlayer>();
            battle.UnAttack(DataOrgan.Instant.getAtk(5), BattlePlayer.HitType.none);
        }
    }
}

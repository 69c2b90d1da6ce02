/*
 * A spike that drops by downhight, snaps back to its start hidden at zero scale, and regrows. In
 * loop mode it repeats Down → Redu → Down, and each fall waits redutime first. Trigger mode drops
 * only through Triggertype. Setting isgenerate false halts regeneration, and OrganActivationStop
 * restarts the cycle.
 */
using DG.Tweening;
using UnityEngine;

public class Jg_dici2Attack : OrganBase
{
    public Dici2 type=Dici2.loop;
    Vector3 startPosition;
    [Header("下落之后是否生成")]
    public bool isgenerate;
    [Header("落下过程的时间")]
    public float downtime=1;
    [Header("下落的高度")]
    public float downhight=3;
    [Header("还原所需时间")]
    public float redutime = 2;
    Collider collider;
    void Start ()
    {
        collider = GetComponent<BoxCollider>();
        startPosition = transform.position;
        if (type==Dici2.loop)
        {
            // Loop mode always regenerates, whatever the Inspector value.
            isgenerate = true;
        }
            switch (type)
            {
                case Dici2.loop:
                    Down();
                    break;
                case Dici2.trigger:
                    break;
                case Dici2.stop:
                    break;
                default:
                    break;
            }
    }

    void Update()
    {
        // Unity's approximate Vector3 equality enables the damage collider only at full scale, so
        // the spike cannot hurt while it is hidden or regrowing.
        if (transform.localScale==new Vector3(1,1,1))
        {
            collider.enabled = true;
        }
        else
        {
            collider.enabled = false;
        }
    }
    public override void activation()
    {
        // The next Down call then starts nothing. A drop already under way still finishes and
        // regrows once.
        isgenerate = false;       
    }
    public override void OrganActivationPlay(){
        activation();
    }
    public override void OrganActivationStop(){
        isgenerate = true;
        Down();
    }

    public void Triggertype()
    {
        if (type == Dici2.trigger)
        {
            // Only a fully grown spike can be dropped, so calls made during regrowth are ignored.
            if (transform.localScale == new Vector3(1, 1, 1))
            {
                transform.DOMoveY(transform.position.y - downhight, downtime).SetEase(Ease.InQuad).OnComplete(OnComplete);
            }
        }
    }

    void OnComplete()
    {
        if (isgenerate)
        {
            Redu();
        }
    }
    void Down()
    {
        Sequence sequence = DOTween.Sequence();
        if (isgenerate)
        {
            // SetDelay(redutime) waits before each fall, which spaces out loop cycles.
            sequence.Append(transform.DOMoveY(transform.position.y - downhight, downtime).SetEase(Ease.InQuad).SetDelay(redutime).OnComplete(Redu));
            sequence.Play();
        }
    }

    void Redu()
    {
        // Hiding the spike at zero scale before moving it back keeps the return invisible and
        // keeps the collider off.
        transform.localScale = Vector3.zero;
        transform.position = startPosition;
        Sequence sequence = DOTween.Sequence();
        sequence.SetDelay(redutime);
        if (type==Dici2.loop)
        {
            // Down runs again only when the regrow finishes, which closes the loop cycle.
            sequence.Append(transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear)).OnComplete(Down);
        }
        else
        {
            sequence.Append(transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear));
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        BattlePlayer battle = other.GetComponent<BattlePlayer>();
        if (!battle)
        {
            return;
        }
        // Any BattlePlayer touching the enabled collider takes DataOrgan.Instant.getAtk(1) damage
        // with HitType.none.
        battle.UnAttack(DataOrgan.Instant.getAtk(1), BattlePlayer.HitType.none);
    }
}

/*
 * Controls one icicle that SpikeRoot can drop. Fall marks it as falling, waits 0.5–1 s, shakes it
 * and shows a warning sign, then drops it and brings it back to its rest height, and only then
 * clears falling. Touching the player deals half the boss's attack, and touching the map plays the
 * icicle effect. BearUnderneathIcicle, used by SpikeRoot, reports whether the player is within
 * range on x; Start must have run so player and range are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Boss02Spike : MonoBehaviour
{
    [HideInInspector]
    public bool falling;

    new Animation animation;

    public GameObject sign;

    public ParticleSystem icicleEff;

    BattlePlayer player;
    float range;

    // Use this for initialization
    void Start()
    {
        //不是掉落状态
        falling = false;

        animation = GetComponent<Animation>();

        player = StageManager.Instance.GetPlayer();
        //判断玩家是否在雪刺下方的距离
        range = 1f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator Fall()
    {
        //状态改成掉落
        falling = true;
        //0.5到1秒后雪刺逐个掉落
        float wait = Random.Range(0.5f, 1);
        // Random.Range with float bounds gives a delay from 0.5 to 1 s, so icicles in one drop
        // land at staggered times.
        yield return new WaitForSeconds(wait);

        //先抖动
        animation.Play("run");

        //雪花预警
        GameObject obj = Instantiate(sign);
        obj.transform.localScale = Vector3.one * 0.5f;
        // The warning sign is placed at a fixed ground height of 44.43 below the icicle and
        // removed after 1 s.
        obj.transform.position = new Vector3(transform.position.x, 44.43f, transform.position.z);
        Destroy(obj, 1f);
        // The drop starts 1.2 s after the warning appears.
        yield return new WaitForSeconds(1.2f);

        //播放掉落动画
        transform.DOLocalMoveY(-12, 1).SetEase(Ease.Linear).OnComplete(delegate ()
                            {
                                //动画播放完毕重置雪刺坐标并重新上升
                                transform.localPosition = new Vector3(transform.localPosition.x, 3.5f, transform.localPosition.z);
                                // After falling to local y -12, the icicle snaps to 3.5 and
                                // descends back to 0 over 1 s, and falling is cleared only at the
                                // end.
                                transform.DOLocalMoveY(0, 1).SetEase(Ease.Linear).OnComplete(delegate ()
                                {
                                    falling = false;
                                });
                            });
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == MyData.Tag.Map.ToString())
        {
            icicleEff.Play();
        }

        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer bear = other.GetComponent<BattlePlayer>();
            // Damage is half the attack of the boss registered in StageManager by Boss02.Start,
            // truncated to int.
            bear.UnAttack((int)(StageManager.Instance.boss.attack * 0.5f), bear.GetDirection());
        }
    }
    /// <summary>
    /// 熊孩子在雪刺的下面
    /// </summary>
    /// <returns></returns>
    public bool BearUnderneathIcicle()
    {
        // Compares x only. For example, an icicle at x = 10 and a player at x = 10.6 give 0.6 < 1,
        // so the icicle counts as above the player.
        if (Mathf.Abs(transform.position.x - player.transform.position.x) < range)
        {
            return true;
        }
        return false;
    }
}

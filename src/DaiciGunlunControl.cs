/*
 * Moves a rolling object along a path chosen by state, spins its first child every frame, and
 * damages a Player-tagged collider on contact. Start records the starting position, then after one
 * second either tweens the object left by lengh and hides it, or starts an endless back-and-forth
 * tween between the start and an offset endpoint. The two huxian states skip the tweens, and
 * Update instead translates the object every frame, bouncing it vertically within two units of the
 * start.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DaiciGunlunControl : MonoBehaviour
{

    public enum ActionGunlun
    {
        dimian, kzuoyou, kshangxia, kzuoshangxia, kyoushangxia, huxianxiaoshi, huxianwangfu
    }

    [Header("跳跃滚动时候的速度")]
    public float speed = 5f;
    /// <summary>
    /// Per-axis velocities for the huxian modes; both start at 5 whatever speed is, and flip to
    /// plus or minus speed once a bound is crossed.
    /// </summary>
    float y = 5, x = 5;
    Vector3 startpoint, endpoint = Vector3.zero;
    public float lengh;
    public float time;
    public ActionGunlun state;

    void Awake()
    {
    }

    void Start()
    {
        startpoint = transform.position;
        StartCoroutine(WaitTime());
    }

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(1);
        // The huxian cases do nothing here because Update drives them from the first frame,
        // without the one-second delay.
        switch (state)
        {
            case ActionGunlun.dimian:

                Dimian();
                MovetoEnd();

                break;

            case ActionGunlun.kzuoyou:
                // Endpoints are offsets subtracted from the start: with lengh 3 and a start at the
                // origin, kzuoyou gives (-3,0,0), kzuoshangxia (-3,-3,0) and kyoushangxia
                // (3,-3,0).
                endpoint = startpoint - new Vector3(lengh, 0, 0);

                Shangxia();

                break;
            case ActionGunlun.kshangxia:
                endpoint = startpoint - new Vector3(0, lengh, 0);

                Shangxia();
                break;
            case ActionGunlun.kzuoshangxia:
                endpoint = startpoint - new Vector3(lengh, lengh, 0);

                Shangxia();
                break;
            case ActionGunlun.kyoushangxia:
                endpoint = startpoint - new Vector3(-lengh, lengh, 0);

                Shangxia();
                break;
            case ActionGunlun.huxianxiaoshi:
                break;
            case ActionGunlun.huxianwangfu:
                break;
            default:
                break;
        }
    }

    void Update()
    {
        // Rotates 10 degrees per frame in every state, so the spin rate follows the frame rate.
        transform.GetChild(0).transform.Rotate(new Vector3(0f, 0f, 10f));
        if (state == ActionGunlun.huxianxiaoshi)
        {
            HuXianxiaoshi();
        }
        else if (state == ActionGunlun.huxianwangfu)
        {
            HuXianwangfu();
        }
    }

    /// <summary>
    /// 左右向滚动
    /// </summary>
    void MovetoEnd()
    {
        // Only X is tweened, at constant speed over time seconds; on arrival the object is
        // deactivated and does not return.
        transform.DOMoveX(endpoint.x, time).SetEase(Ease.Linear).OnComplete(Xiaoshi);
    }

    /// <summary>
    /// 消失在镜头之外
    /// </summary>
    void Xiaoshi()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 上下滚动
    /// </summary>
    void Shangxia()
    {
        // Shangxia and Xiashang each start the other on completion, so the object shuttles between
        // endpoint and startpoint forever, each leg taking time seconds.
        transform.DOMove(endpoint, time).SetEase(Ease.Linear).OnComplete(Xiashang);
    }

    void Xiashang()
    {
        transform.DOMove(startpoint, time).SetEase(Ease.Linear).OnComplete(Shangxia);
    }

    /// <summary>
    /// 左右呼吸
    /// </summary>
    void HuXianxiaoshi()
    {
        // Translate moves along local axes, while the bounds compare world position with
        // startpoint; y reverses whenever the height leaves startpoint.y plus or minus 2.
        transform.Translate(speed * Time.deltaTime, y * Time.deltaTime, 0);
        // Once x passes startpoint.x + lengh the object is deactivated, ending the run.
        if (transform.position.x > startpoint.x + lengh)
        {
            gameObject.SetActive(false);
        }
        if (transform.position.y > startpoint.y + 2)
        {
            y = -speed;
        }
        else if (transform.position.y < startpoint.y - 2)
        {
            y = speed;
        }
    }

    void HuXianwangfu()
    {
        // Reverses horizontally at startpoint.x plus or minus lengh and vertically at plus or
        // minus 2, so the object zigzags inside that box.
        if (transform.position.x > startpoint.x + lengh)
        {
            x = -speed;
        }
        else if (transform.position.x < startpoint.x - lengh)
        {
            x = speed;
        }
        if (transform.position.y > startpoint.y + 2f)
        {
            y = -speed;
        }
        else if (transform.position.y < startpoint.y - 2f)
        {
            y = speed;
        }
        transform.Translate(x * Time.deltaTime, y * Time.deltaTime, 0);
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer player = collider.GetComponent<BattlePlayer>();
            if (!player)
            {
                return;
            }
            // Damage comes from DataOrgan's getAtk(0); a Player-tagged collider with no
            // BattlePlayer is ignored.
            player.UnAttack(DataOrgan.Instant.getAtk(0), BattlePlayer.HitType.none);
        }

    }

    void Dimian()
    {
        // Targets a point lengh units left of the start at the same height and depth.
        endpoint = new Vector3(startpoint.x - lengh, startpoint.y, startpoint.z);
    }
}

/*
 * Carries the player along a chain of waypoints and back. When the player lands and is still
 * standing on it half a second later, the open side closes and the object tweens linearly through
 * the points, then opens the side chosen for arrival. Start builds the forward path and the
 * opening side, the trigger callbacks parent the player so they ride along, and Motion runs each
 * trip. The type field alternates forward and reverse trips, and state also acts as a busy flag,
 * since trips only start from an open state.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
//function:横向平台

public class Jg_futai_z : OrganBase
{
    private BattlePlayer battlePlayer;

    /// <summary>
    /// Left at its default neizhou, so the first trip runs forward; each trip's completion flips it
    /// so the next trip runs the other way.
    /// </summary>
    private Type_futai_z type;
    [Header("路径点")]
    public Transform[] trans;

    private Vector3[] path_q;//构建 A -> B -> C -> D 的路线
    private Vector3[] path_h;//构建 D -> C -> B -> A 的路线

    /// <summary>
    /// Member names must match clip names in anima_mudianti, because SetFutaiAnimation plays clips
    /// by the state's ToString().
    /// </summary>
    public enum Animation_state
    {
        zuodakai,            //0
        youdakai,            //1
        bihejingzhi,         //2
        dakaijingzhi,        //3
        youbihe,             //4
        youdakaijingzhi,     //5
        zuobihe,             //6
        zuodakaijingzhi,     //7
    }
    private Animation_state state;

    public enum Type_futai_z
    {
        neizhou,          //正
        waizhou,         //反
    }
    public enum Start_type
    {
        zuo,
        you,
    }
    [Header("初始时是哪边打开")]
    public Start_type type_start;
    public enum Mudi_type
    {
        zuo,
        you,
    }
    [Header("路径结束时是哪边打开")]
    public Mudi_type type_mudi;
    public float speed_time = 5;
    public Animation anima_mudianti;
    /// <summary>
    /// The collider on the open side is disabled, and it is re-enabled when that side closes at the
    /// start of a trip.
    /// </summary>
    public BoxCollider zuo, you;
    public override void Init()
    {
        base.Init();
        ID = 25;
        transform.GetChild(0).GetChild(5).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(1).GetChild(5).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }
    private void Start()
    {
        Init();
        battlePlayer = StageManager.Instance.GetPlayer();
        // path_h is only sized here; Motion fills it in reverse order before each return trip.
        path_q = new Vector3[trans.Length];
        path_h = new Vector3[trans.Length];
        for (int i = 0; i < trans.Length; i++)
        {
            path_q[i] = trans[i].position;
            Debug.Log(path_q[i]);
        }

        if (type_start == Start_type.you)
        {
            state = Animation_state.youdakai;
        }
        else if (type_start == Start_type.zuo)
        {
            state = Animation_state.zuodakai;
        }
        SetFutaiAnimation(state);
        if (state == Animation_state.zuodakai)
        {
            zuo.enabled = false;

        }
        else if (state == Animation_state.youdakai)
        {
            you.enabled = false;

        }

    }


    /// <summary>
    /// Starts a trip attempt on every player entry; extra attempts do nothing while a trip runs,
    /// because state is then a closing state.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            StartCoroutine(Motion());
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.transform.parent = transform;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.transform.parent = null;
        }
    }

    /// <summary>
    /// Write position into path_h; reset to 0 on each forward trip so the reverse fill starts at
    /// the first slot.
    /// </summary>
    int index_h;
    IEnumerator Motion()
    {
        yield return new WaitForSeconds(0.5f);
        // Because of the 0.5 second wait, the trip only starts if OnTriggerStay has parented the
        // player and they are still on board.
        if (battlePlayer.transform.parent == this.transform && (state == Animation_state.zuodakai || state == Animation_state.youdakai))//等判断角色在脚下动画结束开始走
        {
            if (state == Animation_state.zuodakai)
            {
                zuo.enabled = true;
                state = Animation_state.zuobihe;
                SetFutaiAnimation(Animation_state.zuobihe);

            }
            else if (state == Animation_state.youdakai)
            {
                you.enabled = true;
                state = Animation_state.youbihe;

                SetFutaiAnimation(Animation_state.youbihe);
            }

            if (type == Type_futai_z.neizhou)
            {
                index_h = 0;
                transform.DOPath(path_q, speed_time, PathType.Linear, PathMode.Full3D).SetEase(Ease.Linear)
               .OnComplete(() =>
               {
                   if (type_mudi == Mudi_type.you)
                   {
                       SetFutaiAnimation(Animation_state.youdakai);
                       state = Animation_state.youdakai;
                       you.enabled = false;
                   }
                   else if (type_mudi == Mudi_type.zuo)
                   {
                       SetFutaiAnimation(Animation_state.zuodakai);
                       state = Animation_state.zuodakai;
                       zuo.enabled = false;
                   }
                   type = Type_futai_z.waizhou;
               });
            }
            else if (type == Type_futai_z.waizhou)
            {
                // Example: with waypoints A, B, C, D the reverse path becomes D, C, B, A, ending
                // where the forward trip began.
                for (int j = trans.Length - 1; j >= 0; j--)
                {
                    path_h[index_h] = trans[j].position;
                    Debug.Log(path_h[index_h]);
                    index_h++;
                }
                transform.DOPath(path_h, speed_time, PathType.Linear, PathMode.Full3D).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    // The return trip reopens the side given by type_start, restoring the setup
                    // made in Start.
                    if (type_start == Start_type.you)
                    {
                        SetFutaiAnimation(Animation_state.youdakai);
                        state = Animation_state.youdakai;
                        you.enabled = false;

                    }
                    else if (type_start == Start_type.zuo)
                    {
                        SetFutaiAnimation(Animation_state.zuodakai);
                        state = Animation_state.zuodakai;
                        zuo.enabled = false;
                    }
                    type = Type_futai_z.neizhou;
                });

            }

        }
    }
    private void SetFutaiAnimation(Animation_state state)
    {
        // Returns without playing when no clip with the state's name exists.
        if (anima_mudianti[state.ToString()] == null)
        {
            return;
        }
        anima_mudianti.CrossFade(state.ToString(), 0.1f);

    }

}

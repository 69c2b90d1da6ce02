/*
 * Aims a turret at the player and fires a pooled bullet while the player stays in its trigger,
 * then swings back to a resting angle when they leave. The trigger callbacks only switch the type
 * state and a timer. Update turns the state into DOTween rotations, and their completion callbacks
 * start the shot or return to idle. Attack fires along the barrel angle that is read after the aim
 * finishes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
//function:炮筒

public class Jg_k_paotong : OrganBase
{
    private enum PaoTong_state
    {
        PT_find,        //寻找角色
        PT_redu,        //归位
        PT_static,
    }
    private PaoTong_state type = PaoTong_state.PT_static;
    private BattlePlayer bear;

    public GameObject obj_paoGuan;//炮管

    public Transform t_shuiJing;//水晶
    
    public ParticleSystem attack_eff;

    public float fasheli = 5;//发射力

    public float life = 4;

    [Header("攻击间隔时间")]
    public float timeMax = 5;//攻击间隔时间


    private float angle;
    /// <summary>
    /// Set to 1 once an aim tween is issued, so PT_find does not start a new tween every frame;
    /// PT_static clears it.
    /// </summary>
    private int find_time;
    private float time;

    public override void Init()
    {
        base.Init();
        ID = 9;

        transform.GetChild(0).GetChild(1).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(1).GetChild(2).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }

    private void Start()
    {

        Init();
        animation = obj_paoGuan.GetComponent<Animation>();
        animation.CrossFade("idle");
        
    }

    void Update()
    {
        // The player is fetched lazily once the battle has started, and the frame is skipped until
        // a player exists.
        if (bear == null && BattleManage.Instant.battleData.battleState == BattleState.Battle)
        {
            bear = StageManager.Instance.GetPlayer();
            if (bear == null)
                return;
        }

        switch (type)
        {
            case PaoTong_state.PT_find:
                if (find_time == 0)
                {
                    find_time = 1;
                    transform.GetChild(0).DORotate(new Vector3(0, 0, UtilityManager.getAngle(transform.position.x, transform.position.y, bear.transform.position.x, bear.transform.position.y)), 0.5f).SetEase(Ease.Linear).OnComplete(AddBullet);
                }
                break;
            case PaoTong_state.PT_redu:
                // Reissued every frame while in PT_redu, until the tween completes and Go_static
                // leaves the state.
                transform.GetChild(0).DORotate(new Vector3(0, 0, 270), 0.5f).SetEase(Ease.Linear).OnComplete(Go_static);
                break;
            case PaoTong_state.PT_static:
                find_time = 0;
                break;
        }
        // Holds the crystal at zero rotation every frame so it does not turn with the turret.
        t_shuiJing.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            time = 0;
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            TimeOut();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            type = PaoTong_state.PT_redu;
        }
    }

    void Go_redu()
    {
        type = PaoTong_state.PT_redu;
    }

    void Go_static()
    {
        animation.CrossFade("idle");
        type = PaoTong_state.PT_static;
    }

    private void AddBullet()
    {
        angle = transform.GetChild(0).rotation.eulerAngles.z;
        StartCoroutine(Attack());
    }

    IEnumerator Attack()
    {
        animation.CrossFade("attack");
        yield return new WaitForSeconds(0.1f);
        attack_eff.Play();
        GameObject shanghaizidan = BulletPoolMananger.instance.addEnemyBullet(this.transform.position, BulletType.bullet_Jiguan_Shanghaizidan_Pre, 999f);
        // The bullet is spawned at the turret's position and then moved onto the barrel.
        shanghaizidan.transform.position = obj_paoGuan.transform.position;
        bullet_Jiguan_Shanghaizidan bullet = shanghaizidan.GetComponent<bullet_Jiguan_Shanghaizidan>();
        bullet.init(DataOrgan.Instant.getAtk(3), fasheli, angle, life);

        // Returning to PT_static clears find_time, so the next PT_find aims again.
        type = PaoTong_state.PT_static;
    }



    /// <summary>
    /// Sets PT_find when the timer is at zero, then wraps the timer after timeMax. A player who
    /// stays is therefore targeted on entry and then about once every timeMax seconds (5 by
    /// default).
    /// </summary>
    void TimeOut()
    {
        if (time == 0)
        {
            type = PaoTong_state.PT_find;
        }
        time += Time.deltaTime;
        if (time >= timeMax)
        {
            time = 0;
        }
    }



}

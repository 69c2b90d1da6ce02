/*
 * Runs a stationary enemy through a state machine on bState: Update polls the state, and setBState
 * starts the animation or model tween for each new one. A player entering its trigger starts a
 * DOTween turn to 180°, and once the model's y angle passes 175 it plays huifu and then attacks.
 * After an attack it waits in B_ZhengChangDaiJi, attacking again every AttackIntervalTime while
 * OnTriggerStay keeps EnterAttack set. After the player leaves and the idle clip stops, it turns
 * back, passes through none to reset EnterAttack and Timer, and rests in B_FuHuo until the next
 * enter.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class Enemy_XianRenZhang : EnemyBase
{
    private enum BehaviourState
    {
        none,
        B_DaiJi,
        B_ZhuanShen1,
        B_ZhuanShen2,
        B_GongJi,
        B_Hit,
        B_HuiFu,
        B_ZhengChangDaiJi,
        B_Die,
        B_FuHuo
    };

    /// <summary>
    /// Defaults to none, so the first Update resets state and moves straight to B_FuHuo.
    /// </summary>
    private BehaviourState bState;

    public GameObject attbox;
    private float Timer;
    private float Timer_dieAnimTime;
    [Header("旋转时间")]
    public float rotateTime = 1;

    [Header("攻击时间间隔")]
    public float AttackIntervalTime = 3f;

    /// <summary>
    /// Set by OnTriggerStay and cleared on exit and in InitState. It decides whether
    /// B_ZhengChangDaiJi attacks again or turns back.
    /// </summary>
    private bool EnterAttack;
    public GameObject xianRenZhang_modle;

    private bool isTrigger = false;
    private int dieAnimTime = 1;
    private int JiLv = 25;
    private int enterCreatDaoJu = 0;

    public override void Awake()
    {
        base.Awake();
        id = 2;
    }

    public override void Start()
    {
        base.Start();
        hpMax = DataEnemy.Instant.getHp(id, GameBean.levelType);
        hp = hpMax;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only player-tagged colliders start the turn; setBState ignores the request if already in
        // B_ZhuanShen1.
        if (other.tag == MyData.Tag.Player.ToString())
        {
            Debug.Log("角色进入范围");

            isTrigger = true;
            setBState(BehaviourState.B_ZhuanShen1);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            Debug.Log("角色离开范围");
            isTrigger = false;
            animation.wrapMode = WrapMode.Once;
            EnterAttack = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            if (!EnterAttack)
            {
                EnterAttack = true;
            }
            // Keeps the idle clip looping while the player is inside, so animation.isPlaying stays
            // true and the turn-back branch in Update cannot fire.
            if (animation[ActionStateEnemy.idle.ToString()].wrapMode != WrapMode.Loop)
            {
                animation[ActionStateEnemy.idle.ToString()].wrapMode = WrapMode.Loop;
            }
        }
    }

    private void Update()
    {
        switch (bState)
        {
            case BehaviourState.none:
                InitState();
                setBState(BehaviourState.B_FuHuo);
                break;

            case BehaviourState.B_DaiJi:

                break;

            case BehaviourState.B_ZhuanShen1:
                // Checks the angle rather than waiting for the tween to finish, so the state moves
                // on just before the model reaches 180.
                if (xianRenZhang_modle.transform.rotation.eulerAngles.y > 175)
                {
                    setBState(BehaviourState.B_HuiFu);
                }
                break;

            case BehaviourState.B_ZhuanShen2:
                // Goes to none on the next frame, which then runs InitState and enters B_FuHuo.
                setBState(BehaviourState.none);

                break;

            case BehaviourState.B_GongJi:
                Attack();
                break;

            case BehaviourState.B_Hit:

                break;

            case BehaviourState.B_HuiFu:
                if (!animation.isPlaying)
                {
                    setBState(BehaviourState.B_GongJi);
                }
                break;

            case BehaviourState.B_ZhengChangDaiJi:
                // With the player gone, it waits for the current clip to stop before turning back.
                if (!EnterAttack)
                {
                    if (!animation.isPlaying)
                    {
                        setBState(BehaviourState.B_ZhuanShen2);
                    }
                }
                // With the player inside, it attacks once ArrivedInTime has counted a full
                // interval.
                if (EnterAttack)
                {
                    if (ArrivedInTime())
                    {
                        setBState(BehaviourState.B_GongJi);
                    }
                }

                break;

            case BehaviourState.B_Die:
                break;

            case BehaviourState.B_FuHuo:
                break;

            default:
                break;
        }
    }

    public override int getATK()
    {
        return DataEnemy.Instant.getAtk(id, GameBean.levelType);
    }

    /// <summary>
    /// Returns early when there is nothing to reset.
    /// </summary>
    private void InitState()
    {
        if (!EnterAttack && Timer == 0)
        {
            return;
        }
        EnterAttack = false;
        Timer = 0;
    }

    private void Attack()
    {
        // The hitbox opens from the clip's halfway point. At 0.9 the state returns to idle, and
        // entering B_ZhengChangDaiJi closes the hitbox.
        if (animation[ActionStateEnemy.attack.ToString()].normalizedTime >= 0.5f && !attbox.activeSelf)
        {
            Debug.Log("攻击盒子打开");
            attbox.SetActive(true);
        }
        if (animation[ActionStateEnemy.attack.ToString()].normalizedTime >= 0.9f)
        {
            Debug.Log("攻击动画播放完毕");
            setBState(BehaviourState.B_ZhengChangDaiJi);
        }
    }

    private void ActDie()
    {
        SetState(ActionStateEnemy.die);
        Timer_dieAnimTime += Time.deltaTime;
        if (Timer_dieAnimTime < dieAnimTime && animation["die"].wrapMode != WrapMode.Loop)
        {
            animation["die"].wrapMode = WrapMode.Loop;
        }
        else if (Timer_dieAnimTime >= dieAnimTime)
        {
            Destroy(gameObject);
        }
        if (enterCreatDaoJu == 0)
        {
            CreatDaoJu();
        }
    }

    private void TurnAround()
    {
        Debug.Log("旋转模型");
        // Tweens the model to y = 180 over rotateTime seconds; Update watches the angle to see
        // when the turn is done.
        xianRenZhang_modle.transform.DORotate(new Vector3(0, 180, 0), rotateTime);
    }

    private void TurnBack()
    {
        xianRenZhang_modle.transform.DORotate(new Vector3(0, 0, 0), rotateTime);
    }

    /// <summary>
    /// Accumulates frame time and resets it to 0 when it returns true. With AttackIntervalTime 3,
    /// it returns true about every 3 s.
    /// </summary>
    private bool ArrivedInTime()
    {
        Timer += Time.deltaTime;
        if (Timer >= AttackIntervalTime)
        {
            Timer = 0;
            return true;
        }
        return false;
    }

    private void CreatDaoJu()
    {
        enterCreatDaoJu = 1;
        System.Random DaoJu = new System.Random();
        int roll = DaoJu.Next(1, 100);
        if (roll - JiLv > 0)
        {
            Debug.Log("不生成道具");
        }
        else
        {
            Debug.Log("生成道具");
            int kind = DaoJu.Next(0, 2);
            if (kind == 0)
            {
                Debug.Log("生成红心");
            }
            else
            {
                Debug.Log("生成磁铁");
            }
        }
    }

    /// <summary>
    /// Runs only the entry action for a new state; unlike the timer in ArrivedInTime, nothing here
    /// is reset.
    /// </summary>
    private void setBState(BehaviourState newState)
    {
        if (newState == bState)
        {
            return;
        }
        bState = newState;
        switch (bState)
        {
            case BehaviourState.none:
                break;

            case BehaviourState.B_DaiJi:

                break;

            case BehaviourState.B_ZhuanShen1:
                TurnAround();
                break;

            case BehaviourState.B_ZhuanShen2:
                TurnBack();
                break;

            case BehaviourState.B_GongJi:
                SetState(ActionStateEnemy.attack);
                break;

            case BehaviourState.B_Hit:
                SetState(ActionStateEnemy.hit);
                break;

            case BehaviourState.B_HuiFu:
                SetState(ActionStateEnemy.huifu);
                break;

            case BehaviourState.B_ZhengChangDaiJi:
                SetState(ActionStateEnemy.idle);
                attbox.SetActive(false);
                break;

            case BehaviourState.B_Die:
                SetState(ActionStateEnemy.die);
                break;

            case BehaviourState.B_FuHuo:
                SetState(ActionStateEnemy.fuhuo);
                break;

            default:
                break;
        }
    }
}

/*
 * Runs one patrolling enemy as a per-frame state machine. Start reads health and attack from level
 * data and sets a patrol band of radius on each side of the model's starting X. Update then
 * applies gravity, hides the enemy when the player is far away in depth, switches particle
 * effects, and dispatches on bState. Every state change goes through setBState, which ignores
 * repeats, calls Init to reset AttState, charge speed and effects, and picks the matching
 * animation. Damage, capture by the vacuum weapon, rocks and stomps arrive through the public
 * overrides and the trigger handler, and they end in Die or a fly-off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Enemy_CiWei : EnemyBase
{
    /// <summary>
    /// Update handles each entry in its switch, and setBState handles entry into it. States without
    /// a case in setBState keep the animation state that was active before.
    /// </summary>
    private enum BehaviourState
    {
        none,
        B_Idle,             //空闲
        B_Run01,            //移动1
        B_Run02,            //移动2
        B_Attack,           //小怪的攻击动作  播放攻击动画
        B_Die,              //死亡， 不要AI了  死亡动画
        B_FaXian,           //旁边有喷子怪的时候 转身  转身动画
        B_StayAttack,       //叫一会  idle动画
        B_TuoLiShiXian,     //当player脱离喷子兽的视线时执行的 
        B_PengQiang,        //碰墙 ，朝反方向走 走路动画；
        B_XianzhiDian,      //触碰到自己的巡逻限制点 执行B_PengQiang状态
        B_BigStone,         //被大石头打到
        B_TakeAway,         //被吸尘器吸走
        B_BearOnTheHead,    //笨熊踩到喷子身上
        B_PlayerDie,        //主角死亡
    }

    public GameObject CiWei_Modle;
    /// <summary>
    /// attbox and caiTaBox are both switched off on death and on capture. caiTaBox is also hidden
    /// for as long as the attack01 clip plays.
    /// </summary>
    public GameObject attbox;
    public GameObject caiTaBox;
    public GameObject CiWeiHealthUI;     //喷子的血条
    /// <summary>
    /// The Slider on this object gets hpMax as its maximum and is set to hp after every hit.
    /// </summary>
    public GameObject ciWeiHealth;         //喷子血量
    public Canvas canvas;

    [Header("攻击时间间隔")]
    public float AttackIntervalTime = 2f;
    [Header("巡逻的半径")]
    public float radius = 5f;

    private EnemyTriggerBox enemyEye;   //怪物的眼睛
    private Transform player;       //player
    private BattlePlayer bear;       //player
    private CleanerBear cleanerBear;//吸尘器

    /// <summary>
    /// The first state is assigned directly, so Init and SetState do not run for it.
    /// </summary>
    private BehaviourState bState = BehaviourState.B_Run01;

    public Renderer _mRender = null;

    /// <summary>
    /// Index 0 is the attack effect, 1 the death effect and 2 the Run02 effect, so the array needs
    /// at least three entries.
    /// </summary>
    public ParticleSystem[] EffObj;

    private float originPos_X;      //原点坐标X
    private float leftLimit_X;      //Patrol左移动限制
    private float rightLimit_X;     //Patrol右移动限制
    /// <summary>
    /// One timer is shared by every timed state and by ArrivedInTime, and ClearTime resets it to
    /// zero.
    /// </summary>
    private float Timer;            //计时器  
    /// <summary>
    /// During a charge this grows by 0.3 each frame; Init resets it.
    /// </summary>
    private float addspeed;         //加速度
    /// <summary>
    /// This becomes true when the charge ray meets the player or a solid collider, or when the
    /// ground probe finds no floor. After that the charge slows down instead of speeding up.
    /// </summary>
    private bool isHitObject;       //是否撞到的状态切换
    /// <summary>
    /// It counts calls to Die, so the destroy and the sound happen only on the first call.
    /// </summary>
    private int isDie;              //喷子是否死亡第二次调用杀死怪物方法
    /// <summary>
    /// These are extra charge-up seconds, added to the faxian01 clip length before the attack
    /// starts.
    /// </summary>
    private float xuliTime;         //蓄力时间

    /// <summary>
    /// Init sets this to -1, a hit on the player sets 1, and the end of a charge sets 0. Idle
    /// reacts to the player only at -1, and the run states react whenever it is not 1.
    /// </summary>
    private int AttState = -2;      //攻击结果的判断状态 1 命中 0 未命中 -1 判断ing -2 开始时候什么都不是
    /// <summary>
    /// While this is true, UnAttack spawns the hit effect but takes no damage.
    /// </summary>
    private bool attState_boo;      //是正在攻击的状态还是在准备攻击的状态

    /// <summary>
    /// It lets the show-again branch run once when the player comes back within depth range.
    /// </summary>
    private bool IfrenderEnable;    //模型为可见的状态
    /// <summary>
    /// While true, the captured enemy shrinks as it approaches. Once its X scale is 0.35 or less it
    /// switches to the fast approach.
    /// </summary>
    private bool isTakeAwayNormal=true;  //喷子正常走向收集站 吸尘器吸取的状态
    private float time;            //喷子收缩变小的lerp计算时间
    private int takeAway;           //吸尘器吸取怪物状态，调用方法变为积分收集状态
    /// <summary>
    /// The trigger handler sets this and IsTakeAway clears it. While it is set, Update forces
    /// B_TakeAway every frame.
    /// </summary>
    private bool XiChenQi;          //吸尘器状态

    public override void Awake()
    {
        base.Awake();
        id = 2;
        // This is a single-bit mask for the Map layer. Only the ground probes use it; the wall
        // rays hit every layer.
        Map = 1 << LayerMask.NameToLayer(MyData.Layer.Map.ToString());
    }

    /// <summary>
    /// Raycast result reused by both AttackPlayer and RayCast.
    /// </summary>
    RaycastHit hit;
    LayerMask Map;

    //初始化
    public override void Start()
    {
        base.Start();

        id = 2;
        hpMax = DataEnemy.Instant.getHp(id,GameBean.levelType);
        // Health is always scaled. Attack is scaled only when powerState is 1, and is then
        // truncated: 7 × 1.5 = 10.5 becomes 10.
        hpMax *= GameRunSetting.enemyHP_AttPower();

        atkBase = DataEnemy.Instant.getAtk(id,GameBean.levelType);
        if (GameRunSetting.powerState() == 1) {
            atkBase = ((int)(atkBase*GameRunSetting.enemyHP_AttPower()));
        }


        // enemyDirection.x stays non-negative. Movement multiplies it by this ±1 sign, so the sign
        // alone picks left or right.
        SetEnemyDir(-1);

        hp = hpMax;
        speed = 2;
        enemyDirection = new Vector3(speed, 0, 0);
        // The band is measured from the model object's X, not from this transform.
        originPos_X = CiWei_Modle.transform.position.x;
        leftLimit_X = originPos_X - radius;
        rightLimit_X = originPos_X + radius;
        // Update reads seePlayer from this eye every frame, so a child EnemyTriggerBox must exist.
        enemyEye  = GetComponentInChildren<EnemyTriggerBox>();
        for (int i = 0; i < EffObj.Length; i++)
        {
            EffObj[i].Stop();
            EffObj[i].gameObject.SetActive(false);
        }

        Slider slider = ciWeiHealth.GetComponent<Slider>();
        ciWeiHealth.GetComponent<Slider>().maxValue = hpMax;
        slider.value = hpMax;
    }

    //初始化一些数据
    private void Init()
    {
        // Init runs on every state change and on every frame the player is out of depth range.
        // Resetting AttState to -1 lets Idle notice the player again after a charge.
        AttState = -1;
        addspeed = 0;

        for (int i = 0; i < EffObj.Length; i++)
        {
            EffObj[i].Stop();
            EffObj[i].gameObject.SetActive(false);
        }
    }

    //每桢都执行的逻辑判断
    void Update()
    {
        // Gravity runs before the player lookup, so it still applies on frames where Update
        // returns early.
        ApplyGravity();

        //攻击抬爪子的状态不要抬抓子的那个箱子碰撞体了
        if (animation.IsPlaying(ActionStateEnemy.attack01.ToString()))
        {
            caiTaBox.gameObject.SetActive(false);
        }
        else if (hp > 0)
        {
            caiTaBox.gameObject.SetActive(true);
        }

        //获取player引用
        if (bear == null && BattleManage.Instant.battleData.battleState == BattleState.Battle)
        {
            bear = StageManager.Instance.GetPlayer();
            if (bear == null)
                return;

            player = bear.transform;
        }


        if (XiChenQi)       //如果被收集 调用收集方法并锁定所有状态
        {
            setBState(BehaviourState.B_TakeAway);
        }


        //**********血条朝向摄像机**********
        CiWeiHealthUI.transform.rotation = Quaternion.identity;

        //像素资源所需的特效处理
        PlayEffObj();

        if (bear != null)
        {
            //如果玩家的z轴距离大于5则关闭怪物的更新和模型的显示
            if (Mathf.Abs(transform.position.z - player.position.z) > 5f)
            {
                SetState(ActionStateEnemy.idle01);
                CiWeiHealthUI.SetActive(false);
                _mRender.enabled = false;
                IfrenderEnable = false;
                Init();
                return;
            }
            else
            {
                if (!IfrenderEnable)
                {
                    CiWeiHealthUI.SetActive(true);
                    _mRender.enabled = true;
                    IfrenderEnable = true;
                }
            }

            //如果角色死亡或者游戏暂停
            if (bear.roleInfo.roleState == RoleState.Death || GameHUDControl.Instance.pause == 1)
            {
                if (bState != BehaviourState.B_Die && bState != BehaviourState.B_TakeAway && bState != BehaviourState.B_BigStone)
                {
                    setBState(BehaviourState.B_PlayerDie);
                    return;
                }
            }


            switch (bState)
            {
                case BehaviourState.B_PlayerDie:
                    if (bear.roleInfo.roleState != RoleState.Death)
                    {
                        setBState(BehaviourState.B_Idle);
                    }
                    break;
                case BehaviourState.B_BearOnTheHead:
                    // After being stomped, the enemy runs on in its current direction for two
                    // seconds, then goes idle.
                    Timer += Time.deltaTime;
                    animation.Play(ActionStateEnemy.run01.ToString());
                    move();
                    if (Timer >= 2f)
                    {
                        ClearTime();
                        setBState(BehaviourState.B_Idle);
                    }
                    // Rewinding normalizedTime makes run01 loop by hand once it reaches its end.
                    if (animation[ActionStateEnemy.run01.ToString()].normalizedTime >= 1)
                        animation[ActionStateEnemy.run01.ToString()].normalizedTime = 0;
                    break;
                case BehaviourState.B_BigStone:
                    // FlyOutSide follows the velocity that HitByRock set; that same call destroys
                    // the object three seconds later.
                    animation.Play(ActionStateEnemy.idle01.ToString());
                    FlyOutSide();
                    break;
                case BehaviourState.B_TakeAway:       //如果被吸尘器吸起来了 就朝指定的位置生成处飞过去 大小会改变
                    animation.Play(ActionStateEnemy.run01.ToString());
                    if (isTakeAwayNormal)
                    {
                        // Beyond 1 unit, the enemy moves at 3 units per second while shrinking;
                        // within 1 unit it moves at 6. The takeAway counter makes IsTakeAway run
                        // once, and the object keeps moving until its delayed destroy.
                        if (Vector3.Distance(transform.position, cleanerBear.boxFirePoint.position) > 1f)
                        {
                            transform.localScale = Vector3.Lerp(transform.localScale, 0.3f * Vector3.one, time);
                            transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 3f * Time.deltaTime);
                            // At 60 frames per second this closes about 5% of the remaining gap to
                            // 0.3 each frame. On its own it takes scale 1 below 0.35 in about 50
                            // frames.
                            transform.localScale = Vector3.Lerp(transform.localScale, 0.3f * Vector3.one, 3f * Time.deltaTime);
                            if (transform.localScale.x <= (0.35f))
                            {
                                isTakeAwayNormal = false;
                            }
                        }
                        else
                        {
                            transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 6f * Time.deltaTime);
                            if (takeAway == 0)
                            {
                                IsTakeAway();
                                takeAway++;
                            }
                        }
                    }
                    else
                    {
                        // After shrinking, the enemy homes in at 15 units per second.
                        transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 15f * Time.deltaTime);
                        if (takeAway == 0)
                        {
                            IsTakeAway();
                            takeAway++;
                        }

                    }

                    break;

                case BehaviourState.B_PengQiang:
                    //播放idle状态3秒后方向反转切换到B_Run状态
                    EffObj[2].Stop();
                    SetState(ActionStateEnemy.idle01);
                    animation.Play(ActionStateEnemy.idle01.ToString());
                    Timer += Time.deltaTime;

                    if (Timer >= 3.0f)
                    {
                        SetEnemyDir(GetEnemyDir() * (-1));
                        // Range(0, 10) gives 0–9, so values 4–9 choose Run01 (60%) and values 0–3
                        // choose Run02 (40%).
                        int random = Random.Range(0, 10);
                        if (random > 3)
                        {
                            ClearTime();
                            setBState(BehaviourState.B_Run01);
                        }
                        else
                        {
                            ClearTime();
                            setBState(BehaviourState.B_Run02);
                        }
                    }

                    // This check comes after the timer branch, so spotting the player overrides
                    // the chosen run state.
                    if (enemyEye.seePlayer)
                    {
                        ClearTime();
                        setBState(BehaviourState.B_FaXian);
                    }
                    break;
                case BehaviourState.B_StayAttack:
                    //如果bear还在视线内，让怪物朝向玩家，然后等待玩家位置，继续发动战斗
                    if (enemyEye.seePlayer)
                    {
                        animation.Play(ActionStateEnemy.idle01.ToString());
                        //等待两秒再次发动攻击
                        if (ArrivedInTime((int)AttackIntervalTime))
                        {
                            ClearTime();
                            setBState(BehaviourState.B_FaXian);
                        }
                    }
                    else
                    {
                        ClearTime();
                        setBState(BehaviourState.B_Idle);
                    }

                    break;
                case BehaviourState.none:

                    break;
                case BehaviourState.B_Idle:

                    Timer += Time.deltaTime;
                   
                    //播放idle状态3秒后切换到B_Run状态
                    if (Timer >= 3.0f)
                    {
                        // Range(0, 2) returns 0 or 1, giving an even split between the two run
                        // states.
                        int random = Random.Range(0, 2);
                        if (random == 0)
                        {
                            ClearTime();
                            setBState(BehaviourState.B_Run01);
                        }
                        else
                        {
                            ClearTime();
                            setBState(BehaviourState.B_Run02);
                        }
                    }

                    // AttState is -1 here because setBState called Init on entry to Idle.
                    if (enemyEye.seePlayer && AttState == -1)
                    {
                        ClearTime();
                        setBState(BehaviourState.B_FaXian);
                    }

                    break;
                case BehaviourState.B_FaXian:

                    // The enemy turns to face the player on every wind-up frame, so the charge
                    // goes toward where the player stands at its end.
                    SetEnemyOrientPlayer();

                    if (!animation.isPlaying)
                    {
                        animation.CrossFade(ActionStateEnemy.attack01.ToString());
                        EffObj[0].gameObject.SetActive(true);
                        EffObj[0].Play();
                    }

                    Timer += Time.deltaTime;

                    //蓄力时间加发现动画时长之后转换到攻击状态
                    if (Timer > (xuliTime + animation[ActionStateEnemy.faxian01.ToString()].length))
                    {
                        ClearTime();
                        setBState(BehaviourState.B_Attack);
                    }

                    break;

                case BehaviourState.B_Run01:
                    SetState(ActionStateEnemy.run01);

                    Timer += Time.deltaTime;

                    move();

                    //解决动画停止的时候卡主的问题
                    if (animation[ActionStateEnemy.run01.ToString()].normalizedTime >= 1)
                        animation[ActionStateEnemy.run01.ToString()].normalizedTime = 0;

                    // A frame with AttState 1 does not restart a wind-up.
                    if (enemyEye.seePlayer && AttState != 1)
                    {
                       setBState(BehaviourState.B_FaXian);
                    }

                    //5秒转换到idle
                    if (Timer >= 5.0f)
                    {
                        setBState(BehaviourState.B_Idle);
                        ClearTime();
                    }

                    break;
                case BehaviourState.B_Run02:

                    Timer += Time.deltaTime;

                    // Run02 sets no animation here; setBState already chose run02 on entry.
                    move();

                    //解决动画停止的时候卡主的问题
                    if (animation[ActionStateEnemy.run02.ToString()].normalizedTime >= 1)
                        animation[ActionStateEnemy.run02.ToString()].normalizedTime = 0;

                    if (enemyEye.seePlayer && AttState != 1)
                    {
                        setBState(BehaviourState.B_FaXian);
                    }

                    //5秒转换到idle
                    if (Timer >= 5.0f)
                    {
                        setBState(BehaviourState.B_Idle);
                        ClearTime();
                    }
                    break;

                case BehaviourState.B_Attack://撞击
                    //角色的攻击时间
                    attState_boo = true;

                    AttackPlayer();

                    // AttState reaches 0 only after the charge has slowed to a stop. Resetting
                    // enemyDirection restores the patrol speed and also clears the vertical
                    // component.
                    if (AttState == 0)
                    {
                        SetEnemyOrientPlayer();
                        enemyDirection = new Vector3(speed, 0, 0);
                        setBState(BehaviourState.B_StayAttack);
                        attState_boo = false;
                    }

                    break;

                case BehaviourState.B_Die:
                    // Die waits until no clip is playing, so the die01 clip can finish first.
                    if (!animation.isPlaying)
                    {
                        Die(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        //碰到吸尘器把怪物的吸尘状态设为true
        if (other.tag == MyData.Tag.weaponXiChenQi.ToString() && GameRunSetting.getBearID()==6)
        {
            Debug.Log("吸尘器=="+XiChenQi);
            cleanerBear = StageManager.Instance.GetPlayer().GetComponentInChildren<CleanerBear>();
            XiChenQi = true;
            attbox.SetActive(false);
            caiTaBox.gameObject.SetActive(false);
            enemyEye.gameObject.SetActive(false);
            ShadowCaster.SetActive(false);
        }
    }
    /// <summary>
    /// 死亡状态
    /// </summary>
    /// <param name="xiChenQi">如果被吸尘器吸走的调用不一样的方法</param>
    private void Die(bool xiChenQi)
    {
        if (!xiChenQi)
        {
            if (isDie == 0)
            {
                isDie++;
                Destroy(this.gameObject,0.5f);
                Music.Instance().playSound("sg_enemy_die");
                for (int i = 0; i < EffObj.Length; i++)
                {
                    if (i != 1)
                    {
                        EffObj[i].Stop();
                        EffObj[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        EffObj[1].gameObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (isDie == 0)
            {
                isDie++;
                Destroy(this.gameObject, 0.5f);
                for (int i = 0; i < EffObj.Length; i++)
                {
                        EffObj[i].Stop();
                        EffObj[i].gameObject.SetActive(false);
                }
                Music.Instance().playSound("sg_enemy_die");
            }
        }

    }

    //计时器方法让怪物移动指定的时间
    private bool ArrivedInTime(int time)
    {
        Timer +=  Time.deltaTime;
        if (Timer >= time)
        {
            Timer = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 播放不同状态下对应的特效
    /// </summary>
    private void PlayEffObj()
    {
        switch (bState)
        {
            case BehaviourState.B_Run02:
                for (int i = 0; i < EffObj.Length; i++)
                {
                    if (i != 2)
                    {
                        EffObj[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        EffObj[2].gameObject.SetActive(true);
                    }
                }
                EffObj[2].Play();
                break;
            case BehaviourState.B_Idle:
                if (EffObj[2].isPlaying)
                {
                    EffObj[2].Stop();
                }
                break;
            case BehaviourState.B_Attack:
                for (int i = 0; i < EffObj.Length; i++)
                {
                    if (i != 0)
                    {
                        EffObj[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        EffObj[0].gameObject.SetActive(true);
                    }
                }
                EffObj[0].Play();
                break;
            case BehaviourState.B_Die:

                // dieEffState makes the death effect start only once.
                if (isDead_stateOver() && (dieEffState == 0))
                {
                    dieEffState = 1;
                    for (int i = 0; i < EffObj.Length; i++)
                    {
                        if (i != 1)
                        {
                            EffObj[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            EffObj[1].gameObject.SetActive(true);
                        }
                    }
                    EffObj[1].Play();
                }
                break;
            case BehaviourState.B_PlayerDie:
                // When the player dies, every effect object is deactivated.
                for (int i = 0; i < EffObj.Length; i++)
                {
                    EffObj[i].gameObject.SetActive(false);
                }
                break;
            case BehaviourState.none:
                break;
            default:
                break;
        }
    }

    //清理计时器
    private void ClearTime()
    {
        Timer = 0;
    }

    //喷子怪物的移动
    public override void move()
    {
        // With speed 2, the enemy covers 2 units per second in the facing direction. The two
        // checks that follow may switch to B_PengQiang on the same frame.
        enemycharacterControl.Move(GetEnemyDir() * enemyDirection * Time.deltaTime);
        //有障碍和限制点的检测
        RayCast();
        JianCeXianZhiDianFuc();
    }

    private bool isGround;
    //判断是否在地面上
    private void ApplyGravity()
    {
        if (!isGround)
        {
            if (!enemycharacterControl.isGrounded)
            {
                enemyDirection.y -= gravity * Time.deltaTime;
                enemycharacterControl.Move((new Vector3(0, enemyDirection.y, 0)));
            }
            else
            {
                enemyDirection.y = 0;
                isGround = true;
            }
        }
    }

    /// <summary>
    /// 判断怪物是否是掉坑里去了
    /// </summary>
    /// <returns></returns>
    private bool IfAtScene()
    {
        	if (transform.position.y <= (-50))
			{
                return true;
			}
			return false;
    }

    //怪物的攻击移动
    void AttMove()
    {
        enemycharacterControl.Move(GetEnemyDir() * enemyDirection * Time.deltaTime);
    }

    int dieEffState;

    //喷子怪物子攻击方法
    private void AttackPlayer()
    {
        AttMove();
        if (!isHitObject)
        {
            enemyDirection.x = speed + (addspeed += 0.3f);
        }
        else
        {
            enemyDirection.x -= 0.8f;
            if (enemyDirection.x < 0)
            {
                enemyDirection.x = 0;
                isHitObject = false;
                AttState = 0;
            }
        }

        // The probe starts 1 unit above the feet and reaches 1 unit ahead. A solid collider also
        // reverses the direction, so the remaining slowdown carries the enemy backward.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), new Vector3(GetEnemyDir(), 0, 0), out hit, 1.0f))
        {
          
            if (hit.collider.tag == MyData.Tag.Player.ToString())
            {
               bear.UnAttack(getATK(),-1 * GetEnemyDir());         
                AttState = 1;
                
                isHitObject = true;
            }

            if (!hit.collider.isTrigger)
            {
                isHitObject = true;
                SetEnemyDir(GetEnemyDir() * (-1));
            }

        }

        //检测地面
        if (!Physics.Raycast(new Vector3(transform.position.x + GetEnemyDir() * 0.2f, transform.position.y + 0.5f, transform.position.z),
                                Vector3.down, out hit, 1.0f, Map))
        {
            isHitObject = true;

            SetEnemyDir(GetEnemyDir() * (-1));
        }
    }

    //ray射线 射线检测到障碍物或者前方没有地面就朝反方向走
    void RayCast()
    {
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), new Vector3(GetEnemyDir(), 0, 0), out hit, 1.0f))
        {
            if(!hit.collider.isTrigger)
            {
                if (hit.collider.tag != MyData.Tag.Enemy.ToString())
                {
                    setBState(BehaviourState.B_PengQiang);
                    ClearTime();
                }
            }
        }

        //检测地面
        if (!Physics.Raycast(new Vector3(transform.position.x + GetEnemyDir() * 1.5f, transform.position.y + 0.5f, transform.position.z),
                                Vector3.down, out hit, 0.8f,Map))
        {
            setBState(BehaviourState.B_PengQiang);
            ClearTime();
        }

    }

    //喷子怪物的巡逻范围检测
    void JianCeXianZhiDianFuc()
    {
        // A limit is checked only in the direction of travel, so an enemy outside the band can
        // still walk back into it.
        if (GetEnemyDir() == 1)
        {
            if (transform.position.x >= rightLimit_X)
            {
                ClearTime();
                setBState(BehaviourState.B_PengQiang);
            }
        }
        else if (GetEnemyDir() == -1)
        {
            if (transform.position.x <= leftLimit_X)
            {
                ClearTime();
                setBState(BehaviourState.B_PengQiang);
            }
        }
    }

    //让怪物始终面向玩家
    void SetEnemyOrientPlayer()
    {
        // A player at exactly the same X counts as being to the left.
        if (player.position.x - transform.position.x <= 0)
        {
            if (GetEnemyDir() == 1)
            {
                SetEnemyDir(-1);
            }
            else
            {
                return;
            }
        }
        else if (player.position.x - transform.position.x > 0)
        {
            if (GetEnemyDir() == -1)
            {
                SetEnemyDir(1);
            }
            else
            {
                return;
            }
        }
    }
  
    /// <summary>
    /// The hit effect spawns even when damage is ignored during a charge. Overkill clamps to zero:
    /// hp 10 hit for 12 becomes 0, the kill is counted, the boxes are disabled, and B_Die starts.
    /// </summary>
    public override void UnAttack(int attack)
    {
        EffectConsole.instance.addEff(caiTaBox.transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);

        if (!attState_boo)
        {
            if (hp <= 0)
            {
                return;
            }

            hp -= attack;
            ciWeiHealth.GetComponent<Slider>().value = hp;
            CreatHitText(canvas, attack);


            if (hp <= 0)
            {
                hp = 0;
                juqingScript.Instance.setEnemy(2);
                ciWeiHealth.GetComponent<Slider>().value = hp;
                GameHUDControl.Instance.setKillEnemy(1);
                caiTaBox.SetActive(false);
                attbox.SetActive(false);
                setBState(BehaviourState.B_Die);
            }
            else
                showhit();
        }
    }

    private void showhit()
    {
        Debug.Log("闪白");
        // Stopping all coroutines restarts the flash on each new hit; it also stops any other
        // coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(showHit());
    }

    /// <summary>
    /// The flashing renderer is found at child 1 of child 0. The loop toggles it every 0.05 seconds
    /// and stops after eleven toggles, about 0.55 seconds, then forces it visible.
    /// </summary>
    IEnumerator showHit()
    {
        Renderer renderer =((transform.GetChild(0).GetChild(1)).GetComponent<Renderer>());
        if (renderer)
        {
            int count = 0;
            while ( true)
            {
                count++;
                yield return new WaitForSeconds(0.05f);
                renderer.enabled = !renderer.enabled;
                if(count > 10)
                    break;
            }
            renderer.enabled = true;
            yield return null;
        }
        else
        {
            yield return null;
        }

    }

    public override int getATK()
    {
        return atkBase;
    }

    //设置状态
    private void setBState(BehaviourState newState)
    {
        // Returning on a repeat keeps Init from resetting the charge and the effects every frame.
        if (newState == bState)
            return;

        bState = newState;

        Init();
        switch (bState)
        {
            case BehaviourState.none:
                break;
            case BehaviourState.B_Run01:
                SetState(ActionStateEnemy.run01);
                break;
            case BehaviourState.B_Attack:
                SetState(ActionStateEnemy.attack01);
                break;
            case BehaviourState.B_Die:
                SetState(ActionStateEnemy.die01);
                break;
            case BehaviourState.B_FaXian:
                SetState(ActionStateEnemy.faxian01);
                break;
            case BehaviourState.B_Idle:
                SetState(ActionStateEnemy.idle01);
                break;
            case BehaviourState.B_Run02:
                SetState(ActionStateEnemy.run02);
                break;
            case BehaviourState.B_PlayerDie:
                SetState(ActionStateEnemy.idle01);
                // Leaving a charge because of B_PlayerDie clears the flag, so damage is accepted
                // again afterward.
                attState_boo = false;
                break;
            default:
                break;
        }
    }

    //如果吸尘器吸中了 积分方法
    public void IsTakeAway()
    {
        // Level type 1 counts the capture as a kill; other level types report this enemy's id
        // instead. Clearing XiChenQi stops the forced state, but bState stays B_TakeAway.
        if (GameBean.levelType == 1)
        {
            GameHUDControl.Instance.setKillEnemy(1);
        }
        else {
            juqingScript.Instance.setEnemy(id);//收集
        }
        StopAllCoroutines();
        attbox.SetActive(false);
        Die(true);
        XiChenQi = false;
    }
    /// <summary>
    /// This only switches the state; unlike HitByRock, it sets no velocity, takes no health and
    /// schedules no destroy.
    /// </summary>
    public void HitStone()
    {
        setBState(BehaviourState.B_BigStone);
    }
    public override void HitByRock(int direction)
    {
        // An already-dead enemy is ignored. Otherwise it is launched with velocity (3 × direction,
        // 5, -2), counted as a kill, and destroyed three seconds later.
        if (hp <= 0) return;
        enemyDirection = new Vector3(direction * 3,1,-2);
        setBState(BehaviourState.B_BigStone);
        enemyDirection.y = 5;
        GameHUDControl.Instance.setKillEnemy(1);
        hp = 0;
        Destroy(this.gameObject, 3);

    }
    //飞出地图
    private void FlyOutSide()
    {
        // The enemy moves at twice the stored velocity, and gravity lowers the vertical part each
        // frame, giving an arc.
        enemycharacterControl.Move(enemyDirection * Time.deltaTime * 2f);
        enemyDirection.y -= Time.deltaTime * gravity;
    }

    /// <summary>
    /// The player trigger callbacks do nothing here; this enemy polls enemyEye.seePlayer from
    /// Update instead.
    /// </summary>
    public override void PlayerExitTriggerBox()
    {
        ;
    }

    public override void PlayerStayTriggerBox()
    {
    }

    public override void PlayerEnterTriggerBox()
    {
    }

    public override void BearOnTheHead()
    {
        // A stomp on a living enemy starts the two-second run of B_BearOnTheHead.
        if (hp > 0f)
        {
            setBState(BehaviourState.B_BearOnTheHead);
        }
    }
}

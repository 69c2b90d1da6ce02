/*
 * Drives a patrolling enemy with a per-frame state machine. Update reads bState and calls one Do*
 * handler, and every change of state goes through setBState, which clears the shared Timer and
 * picks the animation. Two child trigger boxes report the player through PlayerEnterFaXianBox and
 * PlayerEnterTriggerBox, which start the B_FaXian and B_Attack chains. Run moves the body only
 * during part of the run clip, and RayCast turns it round at solid obstacles and ledges. Damage
 * arrives through UnAttack, HitByRock and OnTriggerEnter, which lead to B_Die, B_BigStone and
 * B_TakeAway respectively, each ending in a delayed Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Rabbit : EnemyBase
{
    /// <summary>
    /// Switched on for one slice of the attack clip by Attack. It is switched off again there, by
    /// setBState when entering B_Run, B_PlayerDie or B_BearOnTheHead, and on take-away.
    /// </summary>
    public GameObject attbox;

    /// <summary>
    /// Switched off by DisableTrigger when hp reaches 0, and by OnTriggerEnter and IsTakeAway
    /// during take-away.
    /// </summary>
    public GameObject selfattbox;
    /// <summary>
    /// Several of these states share the run animation (see setBState). B_TakeAway and B_BigStone
    /// have no entry there, so Update plays the run clip for them directly.
    /// </summary>
    private enum BehaviourState
    {
        none,
        B_Idle,
        B_Run,
        B_RunToPlayer,
        B_Attack,
        B_AfterAttack,
        B_Die,
        B_FaXian,
        B_TuoLiShiXian,
        B_BigStone,
        B_TakeAway,
        B_BearOnTheHead,
        B_PlayerDie,
        B_NotFindPlayerFor2s
    }

    /// <summary>
    /// The initial value is assigned without passing through setBState, so Update runs DoRun from
    /// the first frame the rabbit is in range.
    /// </summary>
    private BehaviourState bState = BehaviourState.B_Run;

    [Header("僵直时间")]
    public float JZtime = 0.5f;
    /// <summary>
    /// Name of the clip frozen by Stiff. showhit uses it to restore that clip's speed when a new
    /// hit cancels the coroutine; it is null before the first hit.
    /// </summary>
    string stiffing;

    public GameObject Rabbit_Modle;

    public GameObject RabbitHealthUI;
    public GameObject RabbitHealth;
    public BearStampedeAttack caitaBox;
    public Canvas canvas;

    /// <summary>
    /// The attack-range box. Its seePlayer flag, together with rabbitgEye's, picks the next state
    /// in DoAfterAttack and DoIgnoredPlayer.
    /// </summary>
    private EnemyTriggerBox attEye;
    private FaXianBox rabbitgEye;
    private Transform player;
    private BattlePlayer bear;
    private CleanerBear cleanerBear;
    /// <summary>
    /// Per-state timer. setBState resets it on every real change of state, and each handler adds
    /// Time.deltaTime and compares it with its own limit.
    /// </summary>
    private float Timer;

    [Header("表情")]
    public BQ_Effect bq_eff;

    public ParticleSystem attEff;

    /// <summary>
    /// Counts Die calls. The B_Die case only calls Die while this is 0, so the death sound and
    /// Destroy happen once.
    /// </summary>
    private int isDie;

    [Header("巡逻的半径")]
    public float radius = 5f;

    /// <summary>
    /// The patrol range is originPos_X ± radius. For example, an origin of 10 with radius 5 gives
    /// limits 5 and 15.
    /// </summary>
    private float originPos_X;
    private float leftLimit_X;
    private float rightLimit_X;
    /// <summary>
    /// Stays true while the body is still shrinking toward the cleaner's fire point. Once the scale
    /// is small enough it becomes false and the pull speeds up.
    /// </summary>
    private bool isTakeAwayNormal = true;
    /// <summary>
    /// Guards IsTakeAway so it is called only once, even though the B_TakeAway case keeps running
    /// every frame until Destroy.
    /// </summary>
    private int takeAway = 0;

    /// <summary>
    /// Remembers that the renderer and health UI are shown, so they are switched back on only once
    /// after the rabbit returns within range.
    /// </summary>
    private bool IfrenderEnable;
    private int randomTimes;
    private bool hasPlaySing;
    /// <summary>
    /// Shared by both raycasts in RayCast.
    /// </summary>
    private RaycastHit hit;
    private LayerMask Map;
    private Transform bq_effTransform;
    private Slider healthValue;

    public Renderer _mRender;

    /// <summary>
    /// Once true, MakeEnemyOnTheGround stops applying gravity for the rest of the rabbit's life.
    /// </summary>
    private bool isGround = false;

    // Use this for initialization
    public override void Awake()
    {
        base.Awake();
        // Key passed to DataEnemy.getHp in Start.
        id = 3;
        // Mask with only the Map layer's bit set, so the ledge probe in RayCast sees map colliders
        // only.
        Map = 1 << LayerMask.NameToLayer(MyData.Layer.Map.ToString());
    }

    public override void Start()
    {
        base.Start();
        // Base hp from the table for this id and level type, then scaled by the run setting
        // factor.
        hpMax = DataEnemy.Instant.getHp(id, GameBean.levelType);
        hpMax *= GameRunSetting.enemyHP_AttPower();
        hp = hpMax;
        // Direction +1 moves toward +x, because Run multiplies enemyDirection (x = speed) by
        // GetEnemyDir().
        SetEnemyDir(1);
        originPos_X = Rabbit_Modle.transform.position.x;
        speed = 2;

        // Also carries vertical speed: MakeEnemyOnTheGround and FlyOutSide change its y component.
        enemyDirection = new Vector3(speed, 0, 0);
        // Limits are fixed from the model's position at Start, so patrolling stays around the
        // spawn point.
        leftLimit_X = originPos_X - radius;
        rightLimit_X = originPos_X + radius;
        attEye = GetComponentInChildren<EnemyTriggerBox>();
        rabbitgEye = GetComponentInChildren<FaXianBox>();
        healthValue = RabbitHealth.GetComponent<Slider>();
        // Slider range is 0..hpMax, and UnAttack writes hp straight into value.
        RabbitHealth.GetComponent<Slider>().maxValue = hpMax;
        healthValue.value = hpMax;
        bq_effTransform = bq_eff.GetComponent<Transform>();
    }

    private void Update()
    {
        // Gravity is applied before the player checks, so the rabbit settles onto the ground even
        // while no player exists yet.
        MakeEnemyOnTheGround();
        EnemyUIAlwaysOrientScreen();
        // The player is only fetched during BattleState.Battle. Until then the frame ends here and
        // no state logic runs.
        if (bear == null)
        {
            if (BattleManage.Instant.battleData.battleState == BattleState.Battle)
            {
                bear = StageManager.Instance.GetPlayer();
            }
            if (bear == null)
            {
                return;
            }
            player = bear.transform;
        }
        if (bear != null)
        {
            // Only the z gap counts. For example, rabbit z = 0 and player z = 6 gives 6 > 5, so
            // the rabbit idles with its renderer and health bar hidden.
            if (Mathf.Abs(transform.position.z - player.position.z) > 5)//敌人只会在范围内处理相应的逻辑
            {
                SetState(ActionStateEnemy.idle);
                RabbitHealthUI.SetActive(false);
                _mRender.enabled = false;
                IfrenderEnable = false;
                return;
            }
            if (!IfrenderEnable)
            {
                RabbitHealthUI.SetActive(true);
                _mRender.enabled = true;
                IfrenderEnable = true;
            }
            // Player death or pause forces B_PlayerDie every frame, except in B_Die, B_TakeAway
            // and B_BigStone, which must keep running their own motion to reach Destroy.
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
                    // Reached only when the block above did not return, meaning the player is
                    // alive and the game is unpaused, so patrol resumes.
                    if (bear.roleInfo.roleState != RoleState.Death)
                    {
                        setBState(BehaviourState.B_Run);
                    }
                    break;

                case BehaviourState.B_BearOnTheHead:
                    DoBearOntheHead();
                    break;

                case BehaviourState.B_BigStone:
                    // HitByRock has already set enemyDirection, and FlyOutSide throws the body
                    // along it until the delayed Destroy.
                    animation.Play(ActionStateEnemy.run.ToString());

                    FlyOutSide();
                    break;

                case BehaviourState.B_TakeAway:
                    animation.Play(ActionStateEnemy.run.ToString());
                    // Phase one moves at 3 units/s while the scale lerps toward 0.3. At scale x ≤
                    // 0.35 the pull jumps to 15 units/s. If the body gets within 1 unit first, it
                    // moves at 6 units/s and is finished there.
                    if (isTakeAwayNormal)
                    {
                        if (Vector3.Distance(transform.position, cleanerBear.boxFirePoint.position) > 1)
                        {
                            transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 3 * Time.deltaTime);
                            transform.localScale = Vector3.Lerp(transform.localScale, 0.3f * Vector3.one, 3 * Time.deltaTime);
                            if (transform.localScale.x <= 0.35f)
                            {
                                isTakeAwayNormal = false;
                            }
                        }
                        else
                        {
                            transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 6 * Time.deltaTime);
                            if (takeAway == 0)
                            {
                                IsTakeAway();
                                takeAway++;
                            }
                        }
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 15 * Time.deltaTime);

                        if (takeAway == 0)
                        {
                            IsTakeAway();
                            takeAway++;
                        }
                    }

                    break;

                case BehaviourState.none:
                    break;
                case BehaviourState.B_Idle:
                    DoIdle(1.5f);
                    break;
                case BehaviourState.B_Run:
                    DoRun(1.5f);
                    break;
                case BehaviourState.B_RunToPlayer:
                    DoRunToPlayer();
                    break;
                case BehaviourState.B_Attack:
                    DoAttack();
                    break;
                case BehaviourState.B_Die:
                    // Waits for the die clip to stop before destroying, with isDie preventing
                    // repeat calls.
                    if (!animation.isPlaying && isDie == 0)
                    {
                        Die(false);
                    }
                    break;
                case BehaviourState.B_FaXian:
                    DoFindPlayer();
                    break;
                case BehaviourState.B_NotFindPlayerFor2s:
                    DoIgnoredPlayer();
                    break;
                case BehaviourState.B_AfterAttack:
                    DoAfterAttack(1.5f);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 徘徊巡逻状态
    /// </summary>
    private void DoRun(float time)
    {
        // The timer is reset on entry. With time 1.5, the expression plays at 0.75 s and the
        // rabbit goes idle at 1.5 s, then DoIdle returns it to B_Run after another 1.5 s.
        Run();
        EnemyAlwayPatrolInRange();
        caitaBox.gameObject.SetActive(true);
        Timer += Time.deltaTime;
        if (Timer > time)
        {
            // Cleared so the mid-run expression can play again on the next run phase.
            hasPlaySing = false;
            setBState(BehaviourState.B_Idle);
        }
        if (Timer > time / 2 && !hasPlaySing)
        {
            hasPlaySing = true;
            bq_effTransform.rotation = GetEnemyDir() == 1 ? Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, 360, 0);
            bq_eff.setPlayBQ(2);
        }
    }

    /// <summary>
    /// 狩猎静止
    /// </summary>
    private void DoIdle(float time)
    {
        // Only a timer; the rabbit stands still, and trigger callbacks can still change the state
        // meanwhile.
        Timer += Time.deltaTime;
        if (Timer > time)
        {
            setBState(BehaviourState.B_Run);
        }
    }

    /// <summary>
    /// 跑向玩家 没有攻击
    /// </summary>
    private void DoRunToPlayer()
    {
        // Has no timer; this state is left only through trigger callbacks or RayCast.
        Run();
        EnemyAlwaysOrientPlayer();
    }

    /// <summary>
    /// Faces the player for 1 s after spotting, then plays expression 0 and starts chasing.
    /// </summary>
    private void DoFindPlayer()
    {
        EnemyAlwaysOrientPlayer();
        Timer += Time.deltaTime;
        if (Timer > 1f)
        {
            bq_eff.setPlayBQ(0);
            setBState(BehaviourState.B_RunToPlayer);
        }
    }

    /// <summary>
    /// Attack handles the hitbox window, and the state ends once the attack clip stops playing.
    /// </summary>
    private void DoAttack()
    {
        Attack();
        if (!animation.isPlaying)
        {
            setBState(BehaviourState.B_AfterAttack);
        }
    }

    /// <summary>
    /// Cooldown after an attack. It keeps moving for cdTime, then picks Attack if attEye sees the
    /// player, RunToPlayer if only rabbitgEye does, otherwise Run.
    /// </summary>
    private void DoAfterAttack(float cdTime)
    {
        Run();
        if (rabbitgEye.seePlayer)
        {
            EnemyAlwaysOrientPlayer();
        }
        else
        {
            EnemyAlwayPatrolInRange();
        }
        Timer += Time.deltaTime;
        if (Timer > cdTime)
        {
            if (attEye.seePlayer)
            {
                setBState(BehaviourState.B_Attack);
            }
            else if (!attEye.seePlayer && rabbitgEye.seePlayer)
            {
                setBState(BehaviourState.B_RunToPlayer);
            }
            else if (!rabbitgEye.seePlayer)
            {
                setBState(BehaviourState.B_Run);
            }
        }
    }

    /// <summary>
    /// Entered after RayCast turns the rabbit round. Both eyes stay off for 1.5 s, so trigger
    /// callbacks cannot override the turn, and then the eyes' flags choose the next state.
    /// </summary>
    private void DoIgnoredPlayer()
    {
        Run();
        EnemyAlwayPatrolInRange();
        Timer += Time.deltaTime;
        rabbitgEye.gameObject.SetActive(false);
        attEye.gameObject.SetActive(false);
        if (Timer > 1.5f)
        {
            rabbitgEye.gameObject.SetActive(true);
            attEye.gameObject.SetActive(true);
            if (attEye.seePlayer)
            {
                setBState(BehaviourState.B_Attack);
            }
            else if (!attEye.seePlayer && rabbitgEye.seePlayer)
            {
                setBState(BehaviourState.B_RunToPlayer);
            }
            else if (!rabbitgEye.seePlayer)
            {
                setBState(BehaviourState.B_Run);
            }
        }
    }

    /// <summary>
    /// Same as DoIgnoredPlayer but lasting 2 s, and it always returns to B_Run.
    /// </summary>
    private void DoBearOntheHead()
    {
        Timer += Time.deltaTime;
        Run();
        EnemyAlwayPatrolInRange();
        rabbitgEye.gameObject.SetActive(false);
        attEye.gameObject.SetActive(false);
        if (Timer >= 2f)
        {
            rabbitgEye.gameObject.SetActive(true);
            attEye.gameObject.SetActive(true);
            setBState(BehaviourState.B_Run);
        }
    }

    private void EnemyUIAlwaysOrientScreen()
    {
        // Resets world rotation every frame, so the health bar stays upright however the parent is
        // turned.
        RabbitHealthUI.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// 与装甲车碰撞 或者范围内有 熊
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged weaponXiChenQi, with bear id 6 and the rabbit still alive, starts
        // take-away. cleanerBear is fetched here because the B_TakeAway case reads its
        // boxFirePoint.
        if (other.tag == MyData.Tag.weaponXiChenQi.ToString() && GameRunSetting.getBearID() == 6 && hp > 0)
        {
            cleanerBear = StageManager.Instance.GetPlayer().GetComponentInChildren<CleanerBear>();
            attbox.SetActive(false);
            selfattbox.SetActive(false);
            caitaBox.gameObject.SetActive(false);
            rabbitgEye.gameObject.SetActive(false);
            attEye.gameObject.SetActive(false);
            setBState(BehaviourState.B_TakeAway);
            ShadowCaster.SetActive(false);
        }
    }

    /// <summary>
    /// Left empty; movement comes from Run and the state handlers instead.
    /// </summary>
    public override void move()
    {
    }

    private void Run()
    {
        // Moves only while normalizedTime × 19 lies in 7..13. For example, 0.5 gives 9.5 and the
        // rabbit moves, while 0.8 gives 15.2 and it stands.
        if (animation[ActionStateEnemy.run.ToString()].normalizedTime * 19 >= 7)
        {
            if (animation[ActionStateEnemy.run.ToString()].normalizedTime * 19 <= 13)
            {
                enemycharacterControl.Move(GetEnemyDir() * enemyDirection * Time.deltaTime);
            }
        }
        // The integer part is 14 for normalizedTime from about 0.737 to 0.789, so the effect can
        // be added on several frames of that span.
        if ((int)(animation[ActionStateEnemy.run.ToString()].normalizedTime * 19) == 14)
        {
            EffectConsole.instance.addEff(transform.position, EffType.EFF_run_daimeng_Pre, 1.5f);
        }
        // Rewinds the clip by hand, so the movement window above repeats on every cycle.
        if (animation[ActionStateEnemy.run.ToString()].normalizedTime >= 1)
        {
            animation[ActionStateEnemy.run.ToString()].normalizedTime = 0;
        }
        RayCast();
    }

    private void MakeEnemyOnTheGround()
    {
        if (!isGround)
        {
            // Falls with accumulated speed until the controller first reports grounded, then
            // zeroes y so Run's moves stay horizontal.
            if (!enemycharacterControl.isGrounded)
            {
                enemyDirection.y -= gravity * Time.deltaTime;
                enemycharacterControl.Move(new Vector3(0, enemyDirection.y * Time.deltaTime, 0));
            }
            else
            {
                enemyDirection.y = 0;
                isGround = true;
            }
        }
    }

    public override void PlayerStayTriggerBox()
    {
    }

    public override void PlayerExitTriggerBox()
    {
    }

    /// <summary>
    /// setBState also refuses changes after B_Die, so this check repeats that rule.
    /// </summary>
    public override void PlayerEnterTriggerBox()
    {
        if (bState != BehaviourState.B_Die)
        {
            setBState(BehaviourState.B_Attack);
        }
    }

    public override void PlayerExitFaXianBox()
    {
    }

    public override void PlayerEnterFaXianBox()
    {
        if (bState != BehaviourState.B_Die)
        {
            // The expression is only played when the state change is allowed.
            bq_eff.setPlayBQ(1);
            setBState(BehaviourState.B_FaXian);
        }
    }

    private void Die(bool xichenqi)
    {
        // Plays the sound, increments isDie, and destroys the object 0.3 s later.
        Music.Instance().playSound("sg_enemy_die");
        if (!xichenqi)
        {
            isDie++;
            Destroy(gameObject, 0.3f);
        }
        else
        {
            isDie++;
            Destroy(gameObject, 0.3f);
        }
    }

    /// <summary>
    /// Called when hp reaches 0, so the dying rabbit's caitaBox and own attack box stop colliding.
    /// </summary>
    private void DisableTrigger()
    {
        caitaBox.gameObject.SetActive(false);
        selfattbox.SetActive(false);
    }

    private void ClearTimer()
    {
        Timer = 0;
    }

    public override int getATK()
    {
        // Returns atkBase as stored, with no level or setting factor applied.
        return atkBase;
    }

    public override void BearOnTheHead()
    {
        if (hp > 0)
        {
            setBState(BehaviourState.B_BearOnTheHead);
        }
    }

    /// <summary>
    /// The first ray looks 1 unit ahead from 0.5 above the pivot. Any solid collider not tagged
    /// Enemy turns the rabbit round; triggers and other enemies are ignored.
    /// </summary>
    private void RayCast()
    {
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), new Vector3(GetEnemyDir(), 0, 0), out hit, 1f))
        {
            if (!hit.collider.isTrigger)
            {
                if (hit.collider.tag != MyData.Tag.Enemy.ToString())
                {
                    SetEnemyDir(GetEnemyDir() * -1);
                    setBState(BehaviourState.B_NotFindPlayerFor2s);
                }
            }
        }
        // The second ray probes 0.8 down from 0.8 ahead, on the Map layer only. For example,
        // facing +1 at x = 3, it tests x = 3.8, and finding no ground turns the rabbit round
        // before it walks off.
        if (!Physics.Raycast(new Vector3(transform.position.x + GetEnemyDir() * 0.8f, transform.position.y + 0.5f, transform.position.z), Vector3.down, out hit, 0.8f, Map))
        {
            SetEnemyDir(GetEnemyDir() * -1);
            setBState(BehaviourState.B_NotFindPlayerFor2s);
        }
    }

    /// <summary>
    /// 敌人始终在范围内转向
    /// </summary>
    private void EnemyAlwayPatrolInRange()
    {
        // Only the limit in the current direction is tested. For example, heading right at x =
        // 15.1 with limit 15 flips to -1.
        if (GetEnemyDir() == 1)
        {
            if (transform.position.x >= rightLimit_X)
            {
                SetEnemyDir(-1);
            }
        }
        else
        {
            if (transform.position.x <= leftLimit_X)
            {
                SetEnemyDir(1);
            }
        }
    }

    /// <summary>
    /// 敌人始终面向玩家
    /// </summary>
    private void EnemyAlwaysOrientPlayer()
    {
        // A player directly above or below (dx = 0) counts as being on the left.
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

    private void Attack()
    {
        // The hitbox opens while normalizedTime × 19 has integer part 10, about 0.526 to 0.579,
        // and the !activeSelf check plays the effect once.
        if ((int)(animation[ActionStateEnemy.attack.ToString()].normalizedTime * 19) == 10 && !attbox.activeSelf)
        {
            attbox.SetActive(true);
            ShowTeXiao(0);
        }
        // Closes the hitbox at integer part 11. When it is already closed, the method returns
        // before the rewind check.
        if ((int)(animation[ActionStateEnemy.attack.ToString()].normalizedTime * 19) == 11)
        {
            if (attbox.activeSelf)
            {
                attbox.SetActive(false);
            }
            else
            {
                return;
            }
        }
        if (animation[ActionStateEnemy.attack.ToString()].normalizedTime >= 1)
        {
            animation[ActionStateEnemy.attack.ToString()].normalizedTime = 0;
        }
    }

    private void ShowTeXiao(int index)
    {
        // Only index 0 has an effect; other indices do nothing.
        switch (index)
        {
            case 0:
                attEff.Play();
                break;
        }
    }

    public override void UnAttack(int attack)
    {
        // The hit effect spawns even when hp is already 0; only the damage logic is skipped.
        EffectConsole.instance.addEff(caitaBox.transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);
        if (hp <= 0)
        {
            return;
        }
        // For example, hp 10 hit for 15 gives -5, which is clamped to 0 below and leads to B_Die.
        hp -= attack;

        CreatHitText(canvas, attack);
        healthValue.value = hp;
        if (hp <= 0)
        {
            hp = 0;
            juqingScript.Instance.setEnemy(0);
            RabbitHealth.GetComponent<Slider>().value = hp;
            GameHUDControl.Instance.setKillEnemy(1);
            DisableTrigger();
            setBState(BehaviourState.B_Die);
        }
        else
        {
            showhit();
        }
    }

    private void showhit()
    {
        Debug.Log("闪白");
        // StopAllCoroutines may cancel a Stiff that froze a clip, so its speed is restored first
        // or that clip would stay at 0.
        if (stiffing != null) animation[stiffing].speed = 1;
        StopAllCoroutines();
        StartCoroutine(showHit());
        StartCoroutine(Stiff());
    }

    private IEnumerator Stiff()
    {
        // Freezes the current state's clip for JZtime seconds, then lets it play on, and
        // crossfades back into it if it has stopped.
        animation[state.ToString()].speed = 0;
        stiffing = state.ToString();
        yield return new WaitForSeconds(JZtime);
        animation[stiffing].speed = 1;
        if (!animation.isPlaying)
        {
            animation.CrossFade(state.ToString());
        }
    }

    private IEnumerator showHit()
    {
        // Toggles this child renderer every 0.05 s. count runs 1..11, giving 11 toggles over about
        // 0.55 s.
        Renderer renderer = transform.GetChild(0).GetChild(1).GetComponent<Renderer>();
        if (renderer)
        {
            int count = 0;
            while (true)
            {
                count++;
                yield return new WaitForSeconds(0.05f);
                renderer.enabled = !renderer.enabled;
                if (count > 10)
                {
                    break;
                }
            }
            // 避免循环之前是以关闭的状，消失
            renderer.enabled = true;
            yield return null;
        }
        yield return null;
    }

    private void setBState(BehaviourState newState)
    {
        // Repeated requests do nothing and do not reset Timer, and nothing can leave B_Die.
        if (newState == bState || bState == BehaviourState.B_Die)
        {
            return;
        }
        bState = newState;
        // Each handler measures its own duration from zero.
        ClearTimer();
        switch (bState)
        {
            case BehaviourState.none:
                break;
            case BehaviourState.B_Idle:
                SetState(ActionStateEnemy.idle);
                break;
            case BehaviourState.B_Run:
                SetState(ActionStateEnemy.run);
                attbox.SetActive(false);
                break;
            case BehaviourState.B_Attack:
                SetState(ActionStateEnemy.attack);
                break;
            case BehaviourState.B_Die:
                SetState(ActionStateEnemy.die);
                break;
            case BehaviourState.B_FaXian:
                SetState(ActionStateEnemy.faxian);
                break;
            case BehaviourState.B_PlayerDie:
                SetState(ActionStateEnemy.run);
                attbox.SetActive(false);
                break;
            case BehaviourState.B_NotFindPlayerFor2s:
                SetState(ActionStateEnemy.run);
                break;
            case BehaviourState.B_AfterAttack:
                SetState(ActionStateEnemy.run);
                break;
            case BehaviourState.B_RunToPlayer:
                SetState(ActionStateEnemy.run);
                break;
            case BehaviourState.B_BearOnTheHead:
                SetState(ActionStateEnemy.run);
                attbox.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void IsTakeAway()
    {
        // Level type 1 counts a kill; other types report to juqingScript instead.
        if (GameBean.levelType == 1)
        {
            GameHUDControl.Instance.setKillEnemy(1);
        }
        else
        {
            juqingScript.Instance.setEnemy(0);
        }
        // Stops the hit flash and stiffness so they cannot touch the object during its last 0.3 s.
        StopAllCoroutines();
        attbox.SetActive(false);
        selfattbox.SetActive(false);

        Die(true);
    }

    private IEnumerator ShrinkEnemy()
    {
        while (true)
        {
            transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 4 * Time.deltaTime);
            yield return null;
        }
    }

    public override void HitByRock(int direction)
    {
        if (hp <= 0) return;
        // Sets the launch vector: x is direction × 3, z is -2, and y is raised to 5 right after,
        // so FlyOutSide starts moving upward.
        enemyDirection = new Vector3(direction * 3, 1, -2);
        setBState(BehaviourState.B_BigStone);
        enemyDirection.y = 5;
        GameHUDControl.Instance.setKillEnemy(1);
        // Setting hp to 0 makes later UnAttack, BearOnTheHead and HitByRock calls return early;
        // the object is destroyed 3 s later.
        hp = 0;
        Destroy(gameObject, 3f);
    }

    private void FlyOutSide()
    {
        // Moves at twice enemyDirection per second while gravity lowers y each frame, giving an
        // arc. With y = 5, the peak comes when gravity × elapsed time reaches 5.
        enemycharacterControl.Move(enemyDirection * Time.deltaTime * 2);
        enemyDirection.y -= Time.deltaTime * gravity;
    }
}

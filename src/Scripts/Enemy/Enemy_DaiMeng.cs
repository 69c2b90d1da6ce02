/*
 * Drives one patrolling enemy as a per-frame state machine. Update applies gravity and hides the
 * enemy and its health bar while the player is more than 5 units away on z. It then forces a
 * player-death state when needed and dispatches on bState to one handler. Handlers read two child
 * trigger boxes: enemyEye gates attacks and daiMengEye gates chasing. They change state only
 * through setBState, which zeroes the shared Timer and starts the matching clip. Damage arrives
 * through UnAttack, vacuum capture through OnTriggerEnter and rock hits through HitByRock. Start
 * must run first, since it fills eff, healthValue and the patrol limits.
 */
using UnityEngine;
using System.Collections;
using static MyData;
using UnityEngine.UI;

/// <summary>
/// Per-enemy behaviour on top of EnemyBase, which supplies hp, speed, the animation, the character
/// controller and SetState.
/// </summary>
public class Enemy_DaiMeng : EnemyBase {
    /// <summary>
    /// 怪物状态
    /// </summary>
    private enum BehaviourState {
        /// <summary>
        /// In this state Update's switch does nothing, so only gravity and the z-range check act
        /// until another call sets a state.
        /// </summary>
        none,
        B_Run,
        B_RunToPlayer,
        B_Attack,
        B_AfterAttack,
        B_Die,
        B_FaXian,
        B_TaoZou,
        B_TaoZouIdle,
        B_ZuanChuLai,
        B_TuoLiShiXian,
        /// <summary>
        /// Entered from HitByRock; Update plays run01 and calls FlyOutSide every frame until the
        /// delayed Destroy.
        /// </summary>
        B_BigStone,
        /// <summary>
        /// Entered from OnTriggerEnter when the vacuum weapon hits; Update pulls the enemy toward
        /// the CleanerBear fire point.
        /// </summary>
        B_TakeAway,
        B_BearOnTheHead,
        /// <summary>
        /// Entered while the player is dead or the HUD reports pause, and left for B_Run once the
        /// player is alive and the game unpaused.
        /// </summary>
        B_PlayerDie,
        B_NotFindPlayerFor2s,
    }

    /// <summary>
    /// 当前怪物状态
    /// </summary>
    private BehaviourState bState = BehaviourState.B_Run;

    /// <summary>
    /// Hit box that Attack switches on only in the strike frame; it is also turned off on entering
    /// B_Run, B_PlayerDie and B_BearOnTheHead, and on death or capture.
    /// </summary>
    public GameObject attbox;
    public GameObject selfattbox;
    public GameObject DaiMeng_Modle;

    /// <summary>
    /// Health bar root; kept at identity rotation each frame, hidden while out of z range or
    /// fleeing, and re-shown by Run.
    /// </summary>
    public GameObject DaiMengHealthUI;
    public GameObject DaiMengHealth;

    /// <summary>
    /// Seconds that Stiff freezes the current clip after a non-lethal hit.
    /// </summary>
    [Header("僵直时间")]
    public float JZtime = 0.5f;
    /// <summary>
    /// Name of the clip Stiff froze, so showhit can restore its speed before a new hit cancels the
    /// running coroutines.
    /// </summary>
    string stiffing;

    /// <summary>
    /// 触发事件同意管理
    /// </summary>
    private EnemyTriggerBox enemyEye;
    /// <summary>
    /// Sighting box; when it sees the player the enemy chases, and DoTaoZouIdle waits for it to
    /// lose the player.
    /// </summary>
    private FaXianBox daiMengEye;

    private Transform player;
    private BattlePlayer bear;
    private CleanerBear cleanerBear;

    /// <summary>
    /// 特效管理
    /// </summary>
    private GameObject[] eff;

    [Header("特效")]
    public GameObject obj_effAll;

    /// <summary>
    /// Its position is where hit effects spawn in UnAttack; it is re-enabled when B_ZuanChuLai
    /// finishes and by ZhengChangZhuangTai.
    /// </summary>
    public BearStampedeAttack caitaBox;
    public Canvas canvas;

    [Header("表情")]
    public BQ_Effect bq_eff;


    /// <summary>
    /// Shared by every timed state; setBState zeroes it on each real change, so each state measures
    /// time since it was entered.
    /// </summary>
    private float Timer;
    /// <summary>
    /// Counts Die calls; DoDie calls Die only while this is zero, so the end of die01 triggers Die
    /// once.
    /// </summary>
    private int isDie;


    /// <summary>
    /// Start x of the model, the centre of the patrol range.
    /// </summary>
    private float originPos_X;
    private float leftLimit_X;
    private float rightLimit_X;

    [Header("巡逻的半径")]
    public float radius = 5;

    private float faxianAnimTime;
    /// <summary>
    /// Stays 0 until IsTakeAway runs once in B_TakeAway; the increment stops later frames calling
    /// it again before the delayed Destroy.
    /// </summary>
    private int takeAway = 0;
    private int randomTimes;

    /// <summary>
    /// Whether the renderer and bar are shown, so re-enabling happens once when the player comes
    /// back within 5 units on z.
    /// </summary>
    private bool IfrenderEnable;

    /// <summary>
    /// Layer mask for the downward ground probe in RayCast; only colliders on its layers count as
    /// floor.
    /// </summary>
    private LayerMask Map = 2048;

    /// <summary>
    /// id 0 selects this enemy's rows in DataEnemy for HP and attack.
    /// </summary>
    public override void Awake() {
        base.Awake();
        //设置怪物id号
        id = 0;

    }

    public override void Start() {
        base.Start();

        // HP comes from the table by id and level type, then is always scaled by the power factor.
        hpMax = DataEnemy.Instant.getHp(id, GameBean.levelType);

        hpMax *= GameRunSetting.enemyHP_AttPower();

		atkBase = DataEnemy.Instant.getAtk (id,GameBean.levelType);
        // Attack is scaled only when powerState returns 1, and the int cast truncates; for
        // example, 7 times 1.5 gives 10.
        if (GameRunSetting.powerState() == 1) {
            atkBase = (int)(atkBase * GameRunSetting.enemyHP_AttPower());
        }
        //默认朝前
        SetEnemyDir(1);

        //默认怪物血量为满血
        hp = hpMax;
        //默认怪物原始点
        originPos_X = DaiMeng_Modle.transform.position.x;

        //默认怪物移速
        speed = 2f;
        //默认怪物长方向速度
        enemyDirection = new Vector3(speed, 0, 0);

        /// 左右限制位置
        leftLimit_X = originPos_X - radius;
        // Patrol spans radius on each side of the start; with start x 10 and radius 5, the enemy
        // turns at 5 and 15.
        rightLimit_X = originPos_X + radius;

        //获取设置在怪物身上的触发器
        enemyEye = GetComponentInChildren<EnemyTriggerBox>();
        daiMengEye = GetComponentInChildren<FaXianBox>();
        // eff holds each direct child of obj_effAll by index. ShowTeXiao uses index 0 during
        // attacks, 1 while fleeing and 2 on death.
        eff = new GameObject[obj_effAll.transform.childCount];
        for (int i = 0; i < eff.Length; i++) {
            eff[i] = obj_effAll.transform.GetChild(i).gameObject;
        }

        // The slider starts full at hpMax; UnAttack lowers its value together with hp.
        healthValue = DaiMengHealth.GetComponent<Slider>();
        healthValue.maxValue = hpMax;
        healthValue.value = hpMax;

        bq_effTransform = bq_eff.GetComponent<Transform>();
    }

    private Transform bq_effTransform;
    /// <summary>
    /// Shared result of both probes in RayCast.
    /// </summary>
    RaycastHit hit;

    Slider healthValue;

    /// <summary>
    /// Becomes true the first frame the controller reports grounded, after which ApplyGravity does
    /// nothing more.
    /// </summary>
    private bool isGround;

    void Update() {
        //重力设置
        ApplyGravity();
        UpdateUIRotation();

        // The player is looked up lazily and only while the battle state is Battle; if none exists
        // yet, the whole frame after gravity is skipped.
        if (bear == null && BattleManage.Instant.battleData.battleState == BattleState.Battle) {
            bear = StageManager.Instance.GetPlayer();
            if (bear == null) {
                return;
            }
            else {
                player = bear.transform;
            }
        }

        if (bear != null) {
            // More than 5 units apart on z hides the model and bar and returns before any handler
            // runs; for example, enemy z 0 and player z 6 skips the frame.
            if (Mathf.Abs(transform.position.z - player.position.z) > 5) {
                SetState(ActionStateEnemy.taozouidle01);
                DaiMengHealthUI.SetActive(false);
                _mRender.enabled = false;
                IfrenderEnable = false;
                return;
            }
            else {
                if (!IfrenderEnable)
                {
                    DaiMengHealthUI.SetActive(true);
                    _mRender.enabled = true;
                    IfrenderEnable = true;
                }
            }

            // Player death or pause overrides every state except death, capture and rock flight.
            // Because of this early return, the B_PlayerDie case below runs only once neither
            // holds, and it then goes back to B_Run.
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
                    if(bear.roleInfo.roleState != RoleState.Death)
                    {
                        setBState(BehaviourState.B_Run);
                    }
                    break;
                case BehaviourState.B_BearOnTheHead:
                    DoBearOnTheHead();
                    break;
                case BehaviourState.B_BigStone:
                    animation.Play(ActionStateEnemy.run01.ToString());
                    FlyOutSide();
                    break;
                case BehaviourState.B_TakeAway:
                    animation.Play(ActionStateEnemy.run01.ToString());

                    // First phase: move toward the fire point at 3 units per second while scale
                    // eases toward 0.3. Once scale x reaches 0.35, roughly 0.9 s from scale 1 at a
                    // steady frame rate, the fast pull takes over.
                    if (isTakeAwayNormal)
                    {
                        if (Vector3.Distance(transform.position, cleanerBear.boxFirePoint.position) > 1f)
                        {
                            transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 3f * Time.deltaTime);
                            transform.localScale = Vector3.Lerp(transform.localScale, 0.3f * Vector3.one, 3f * Time.deltaTime);

                            if (transform.localScale.x <= 0.35f)
                            {
                                isTakeAwayNormal = false;
                            }
                        }
                        else
                        {
                            // Within 1 unit of the fire point, capture is reported at once while
                            // the enemy keeps closing in at 6 units per second.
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
                        // After shrinking, the pull is 15 units per second and capture is reported
                        // on the first frame, whatever the distance.
                        transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 15f * Time.deltaTime);
                        if (takeAway==0)
                        {
                            IsTakeAway();
                            takeAway++;
                        }

                    }
                    break;
                case BehaviourState.none:
                    break;
                case BehaviourState.B_Run:
                    DoRun();
                    break;
                case BehaviourState.B_RunToPlayer:
                    DoRunToPlayer();
                    break;
                case BehaviourState.B_Attack:
                    DoAttack();
                    break;
                case BehaviourState.B_Die:
                    DoDie();
                    break;
                case BehaviourState.B_FaXian:
                    DoFindPlayer();//发现玩家动画，发现玩家动画之后再由此转换其他状态
                    break;
                case BehaviourState.B_TaoZou:
                    TaozouZhuangTai();
                    // Fleeing keeps the boxes and bar off every frame; when taozou01 ends, the
                    // flee effect turns on and the enemy waits in B_TaoZouIdle.
                    if (!animation.isPlaying)
                    {

                        ShowTeXiao(1, true);
                        setBState(BehaviourState.B_TaoZouIdle);
                    }
                    break;
                case BehaviourState.B_TaoZouIdle:
                    DoTaoZouIdle();
                    break;
                case BehaviourState.B_ZuanChuLai:
                    // caitaBox comes back only after the zuanchulai01 clip finishes.
                    if (!animation.isPlaying)
                    {
                        caitaBox.gameObject.SetActive(true);
                        setBState(BehaviourState.B_Run);
                    }
                    break;
                case BehaviourState.B_NotFindPlayerFor2s:
                    DoIgnoredPlayer();
                    break;
                case BehaviourState.B_AfterAttack:
                    // Half a second of cooldown before the next attack decision.
                    DoAfterAttack(0.5f);
                    break;
                default:
                    break;

            }


        }
    }
    /// <summary>
    /// Default patrol: moves, turns at the limits, shows expression 2 every 5 seconds and leaves
    /// for chase or attack as soon as a box sees the player.
    /// </summary>
    private void DoRun() {

        Run();

        EnemyAlwayPatrolInRange();

        Timer += Time.deltaTime;

        if (Timer > 5) {
            if (GetEnemyDir() == 1) {
                bq_effTransform.rotation = Quaternion.Euler(0, 0, 0f);
            }
            else {
                bq_effTransform.rotation = Quaternion.Euler(0, 360f, 0f);
            }

            // Restarting the count makes the expression repeat every 5 s of patrol.
            ClearTimer();
            bq_eff.setPlayBQ(2);
        }
        // The attack box wins: if enemyEye sees the player the enemy attacks, whether or not
        // daiMengEye does.
        if (daiMengEye.seePlayer && !enemyEye.seePlayer) {
            setBState(BehaviourState.B_RunToPlayer);
        }
        else if(enemyEye.seePlayer){
            setBState(BehaviourState.B_Attack);
        }
    }
    /// <summary>
    /// Chases by facing the player each frame. It has no exit of its own and relies on
    /// PlayerEnterTriggerBox, RayCast or the player-death check to change state.
    /// </summary>
    private void DoRunToPlayer() {
        Run();
        EnemyAlwaysOrientPlayer();
    }
    private void DoFindPlayer() {
        EnemyAlwaysOrientPlayer();
        Timer += Time.deltaTime;
        // After 0.5 s a roll from 1 to 100 sends 25 outcomes to flee and the rest to chase with
        // expression 0; for example, 25 flees and 26 chases.
        if (Timer > 0.5f) {
            int rndNum = Random.Range(1, 101);
            if (rndNum<=25)
            {
                setBState(BehaviourState.B_TaoZou);
            }
            else
            {
                if (GetEnemyDir() == 1) {
                    bq_effTransform.rotation = Quaternion.Euler(0, 0, 0f);
                }
                else {
                    bq_effTransform.rotation = Quaternion.Euler(0, 360f, 0f);
                }
                bq_eff.setPlayBQ(0);
                setBState(BehaviourState.B_RunToPlayer);
            }
            
        }
    }
    /// <summary>
    /// Stays in the attack until attack01 stops playing, then hides effect 0 and enters
    /// B_AfterAttack.
    /// </summary>
    private void DoAttack()
    {
        Attack();

        if (!animation.isPlaying) {
            ShowTeXiao(0, false);
            setBState(BehaviourState.B_AfterAttack);
        }

    }
    /// <summary>
    /// Keeps moving, facing the player if daiMengEye sees them or patrolling otherwise. After
    /// cdTime it picks attack, chase or patrol from the two boxes, in that order.
    /// </summary>
    void DoAfterAttack(float cdTime) {
        Run();
        if (daiMengEye.seePlayer) {
            EnemyAlwaysOrientPlayer();
        }
        else {
            EnemyAlwayPatrolInRange();
        }

        Timer += Time.deltaTime;
        if (Timer > cdTime) {
            if (enemyEye.seePlayer) {
                setBState(BehaviourState.B_Attack);
            }
            else if (!enemyEye.seePlayer && daiMengEye.seePlayer) {
                setBState(BehaviourState.B_RunToPlayer);
            }
            else if (!daiMengEye.seePlayer) {
                setBState(BehaviourState.B_Run);
            }
        }
    }

    /// <summary>
    /// Setting isTaoPao makes UnAttack and PlayerEnterTriggerBox ignore the player while hidden.
    /// Losing sight hides effect 1 and starts B_ZuanChuLai.
    /// </summary>
    void DoTaoZouIdle() {
        isTaoPao = true;
        if (!daiMengEye.seePlayer) {
            ShowTeXiao(1, false);
            setBState(BehaviourState.B_ZuanChuLai);
            isTaoPao = false;
        }
    }
    /// <summary>
    /// Entered after RayCast turns the enemy around. This handler patrols for 1.5 s before polling
    /// the boxes again.
    /// </summary>
    void DoIgnoredPlayer() {
        Run();
        EnemyAlwayPatrolInRange();

        Timer += Time.deltaTime;

        if (Timer > 1.5f) {
            if (enemyEye.seePlayer) {
                setBState(BehaviourState.B_Attack);
            }
            else if (!enemyEye.seePlayer && daiMengEye.seePlayer) {
                setBState(BehaviourState.B_RunToPlayer);
            }
            else if (!daiMengEye.seePlayer) {
                setBState(BehaviourState.B_Run);
            }
        }
    }

    private bool isTaoPao;

    /// <summary>
    /// Turns every trigger off each frame, then, when die01 finishes and Die has not run yet, calls
    /// Die.
    /// </summary>
    void DoDie() {
        attbox.gameObject.SetActive(false);
        selfattbox.gameObject.SetActive(false);
        caitaBox.gameObject.SetActive(false);
        daiMengEye.gameObject.SetActive(false);
        enemyEye.gameObject.SetActive(false);
        if (!animation.isPlaying && isDie == 0) {
            Die(false);
        }
    }
    /// <summary>
    /// For 2 s after the player lands on the enemy's head it patrols without sight. Run re-enables
    /// both boxes each frame, so they are switched off again right after it.
    /// </summary>
    void DoBearOnTheHead()
    {
        Timer += Time.deltaTime;
        Run();
        EnemyAlwayPatrolInRange();
        daiMengEye.gameObject.SetActive(false);
        enemyEye.gameObject.SetActive(false);
        if (Timer>=2.0f)
        {
            daiMengEye.gameObject.SetActive(true);
            enemyEye.gameObject.SetActive(true);
            setBState(BehaviourState.B_Run);
        }
    }
    /// <summary>
    /// Holds the bar at world identity rotation whatever the parent's rotation.
    /// </summary>
    private void UpdateUIRotation() {
        DaiMengHealthUI.transform.rotation = Quaternion.identity;
    }
    /// <summary>
    /// Only a vacuum-weapon hit while the selected bear id is 6 starts capture. It caches the
    /// player's CleanerBear for its fire point, disables every box and the shadow, and enters
    /// B_TakeAway.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag == Tag.weaponXiChenQi.ToString()) {
            if (GameRunSetting.getBearID() == 6)
            {
                cleanerBear = StageManager.Instance.GetPlayer().GetComponentInChildren<CleanerBear>();
                attbox.SetActive(false);
                selfattbox.SetActive(false);

                Debug.Log("吸尘器");
                caitaBox.gameObject.SetActive(false);
                daiMengEye.gameObject.SetActive(false);
                enemyEye.gameObject.SetActive(false);
                setBState(BehaviourState.B_TakeAway);
                ShadowCaster.SetActive(false);
            }
        }
    }
    /// <summary>
    /// daiMengEye stays on here because DoTaoZouIdle waits for it to stop seeing the player.
    /// </summary>
    void TaozouZhuangTai() {
        attbox.gameObject.SetActive(false);
        selfattbox.gameObject.SetActive(false);
        enemyEye.gameObject.SetActive(false);
        caitaBox.gameObject.SetActive(false);
        DaiMengHealthUI.SetActive(false);
    }
    /// <summary>
    /// Called from Run every frame, so any moving state re-enables the boxes and bar; attbox is
    /// left to Attack.
    /// </summary>
    void ZhengChangZhuangTai() {
        selfattbox.gameObject.SetActive(true);
        caitaBox.gameObject.SetActive(true);
        enemyEye.gameObject.SetActive(true);
        daiMengEye.gameObject.SetActive(true);
        DaiMengHealthUI.SetActive(true);
    }
    public override void move() {
    }
    /// <summary>
    /// Shared movement step for every walking state: moves on the clip's stride frames, loops the
    /// clip, probes for walls and edges, and keeps the bar visible.
    /// </summary>
    void Run() {
        ZhengChangZhuangTai();

        //前五帧 第18帧以后不动
        if ((animation[ActionStateEnemy.run01.ToString()].normalizedTime * 23f) >= 5f)
        {
            if ((animation[ActionStateEnemy.run01.ToString()].normalizedTime * 23f) <= 18f)
            {
                enemycharacterControl.Move(GetEnemyDir() * enemyDirection * Time.deltaTime);
            }
        }

        // Frame 20 covers normalizedTime from about 0.870 to 0.913; each Update inside that window
        // spawns one run effect.
        if ((int)(animation[ActionStateEnemy.run01.ToString()].normalizedTime * 23f) == 20)
        {
            EffectConsole.instance.addEff(this.transform.position, EffType.EFF_run_daimeng_Pre, 1.5f);
        }


        // Looping is done by hand, resetting the clip to its start once it passes the end.
        if (animation[ActionStateEnemy.run01.ToString()].normalizedTime >= 1f) {
            animation[ActionStateEnemy.run01.ToString()].normalizedTime = 0f;
        }
        // RayCast may flip direction and switch to B_NotFindPlayerFor2s.
        RayCast();

        ForceEnableHealthUI();
    }

    void ForceEnableHealthUI()
    {
        if(!DaiMengHealthUI.activeInHierarchy)
        {
            DaiMengHealthUI.SetActive(true);
        }
    }

    void ApplyGravity() {

        // Falls with accumulated vertical speed until first grounded; afterwards gravity is not
        // applied again by this method.
        if (!isGround) {
            if (!enemycharacterControl.isGrounded) {
                enemyDirection.y -= gravity * Time.deltaTime;
                enemycharacterControl.Move(new Vector3(0, enemyDirection.y * Time.deltaTime, 0));
            }
            else {
                enemyDirection.y = 0;
                isGround = true;
            }
        }


    }

    bool IfAtScene() {
        if (transform.position.y <= -50.0f) {
            return true;
        }
        return false;


    }
    public override void PlayerStayTriggerBox() {

    }
    public override void PlayerExitTriggerBox() {
    }
    /// <summary>
    /// Attacks on contact with enemyEye unless hiding; only DoTaoZouIdle sets isTaoPao to true.
    /// </summary>
    public override void PlayerEnterTriggerBox() {
        if (!isTaoPao) {
            setBState(BehaviourState.B_Attack);
        }
    }
    public override void PlayerExitFaXianBox() {
    }
    /// <summary>
    /// Sighting shows expression 1 and enters B_FaXian, where DoFindPlayer decides between fleeing
    /// and chasing.
    /// </summary>
    public override void PlayerEnterFaXianBox() {
        Debug.Log("<color=yellow>发现玩家</color>");
        bq_eff.setPlayBQ(1);
        setBState(BehaviourState.B_FaXian);
    }
    /// <summary>
    /// Plays the death sound and destroys the object 0.3 s later; only the non-vacuum path shows
    /// effect 2. isDie rises on both paths, so DoDie does not call again.
    /// </summary>
    void Die(bool xichenqi) {

        Music.Instance().playSound("sg_enemy_die");

        if (!xichenqi) {
            isDie++;
            ShowTeXiao(2, true);
            Destroy(gameObject, 0.3f);
        }
        else {
            isDie++;
            Destroy(gameObject, 0.3f);
        }

    }

    void DisableTrigger() {
        caitaBox.gameObject.SetActive(false);
        selfattbox.SetActive(false);
    }
    void ClearTimer() {
        Timer = 0;
    }

    public override int getATK() {

        return atkBase;
    }
    /// <summary>
    /// Ignored once hp has reached 0.
    /// </summary>
    public override void BearOnTheHead() {
        if (hp > 0) {

            setBState(BehaviourState.B_BearOnTheHead);
        }
    }

    public Renderer _mRender;

    /// <summary>
    /// Two probes start 0.5 above the enemy. A forward ray of 1 unit that hits a solid collider not
    /// tagged Enemy turns it around; triggers and other enemies are passed through.
    /// </summary>
    private void RayCast() {
        //射线
        if (Physics.Raycast(new Vector3(
            transform.position.x,
            transform.position.y + 0.5f,
            transform.position.z), new Vector3(GetEnemyDir(), 0, 0), out hit, 1f)) {
            if (!hit.collider.isTrigger) {
                if (hit.collider.tag != Tag.Enemy.ToString()) {

                    SetEnemyDir(GetEnemyDir() * (-1));
                    setBState(BehaviourState.B_NotFindPlayerFor2s);
                }
            }

        }
        // A downward ray 0.8 ahead, 0.8 long, must find a Map-layer collider, or the enemy treats
        // the spot as an edge and turns.
        if (Physics.Raycast(new Vector3(
            transform.position.x + GetEnemyDir() * 0.8f,
            transform.position.y + 0.5f,
            transform.position.z), Vector3.down, out hit, 0.8f, (int)Map)) {
        }
        else {

            SetEnemyDir(GetEnemyDir() * (-1));
            setBState(BehaviourState.B_NotFindPlayerFor2s);
            return;
        }
    }

    /// <summary>
    /// Turns only when moving toward a limit already reached, so an enemy pushed past a limit still
    /// walks back.
    /// </summary>
    private void EnemyAlwayPatrolInRange() {
        if (GetEnemyDir() == 1) {

            if (transform.position.x >= rightLimit_X)
            {
                SetEnemyDir(-1);
            }
        }
        else {
            if (transform.position.x <= leftLimit_X)
            {
                SetEnemyDir(1);
            }
        }
    }
    private void EnemyAlwaysOrientPlayer() {
        // An x difference of exactly 0 counts as the player being to the left.
        if ((player.position.x - transform.position.x) <= 0) {
            if (GetEnemyDir() == 1) {
                SetEnemyDir(-1);
            }
            else {
                return;
            }
        }
        else if ((player.position.x - transform.position.x) > 0) {
            if (GetEnemyDir() == -1) {
                SetEnemyDir(1);
            }
            else {
                return;
            }
        }
    }
    private void Attack() {

        // attack01 is treated as 19 frames, so frame 8 is normalizedTime of about 0.421 to 0.474.
        // In that window attbox turns on if it is off, and a frame that finds it already on turns
        // it off.
        if ((int)(animation[ActionStateEnemy.attack01.ToString()].normalizedTime * 19f) == 8 && !attbox.activeSelf) {
            attbox.SetActive(true);
            ShowTeXiao(0, true);
        }
        else {
            attbox.SetActive(false);
        }

        if (animation[ActionStateEnemy.attack01.ToString()].normalizedTime >= 1f) {
            animation[ActionStateEnemy.attack01.ToString()].normalizedTime = 0f;
        }
    }
    /// <summary>
    /// Index must be below the child count of obj_effAll.
    /// </summary>
    void ShowTeXiao(int index, bool active) {
        eff[index].SetActive(active);
    }
    /// <summary>
    /// Ignored while hiding or dying. Otherwise it spawns the hit effect, subtracts attack and
    /// updates the slider. At 0 or below it clamps hp to 0, reports the kill, disables triggers and
    /// enters B_Die; otherwise it flashes and stiffens. For example, hp 10 and attack 12 give -2,
    /// clamped to 0.
    /// </summary>
    public override void UnAttack(int attack) {
        if (!isTaoPao)
        {
            if (bState != BehaviourState.B_Die)
            {
                EffectConsole.instance.addEff(caitaBox.transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);

                if (hp < 0)
                    return;
                hp -= (attack);
                CreatHitText(canvas, attack);
                this.healthValue.value = hp;

                if (hp <= 0)
                {
                    hp = 0;
                    juqingScript.Instance.setEnemy(0);
                    DaiMengHealth.GetComponent<Slider>().value = hp;
                    GameHUDControl.Instance.setKillEnemy(1);
                    DisableTrigger();//禁用触发盒
                    setBState(BehaviourState.B_Die);
                }
                else
                {
                    showhit();
                }
            }

        }
            
    }
    void showhit() {
        Debug.Log("闪白");
        // Restores any clip frozen by the previous hit before StopAllCoroutines cancels that
        // Stiff, so it cannot stay at speed 0.
        if (stiffing != null) animation[stiffing].speed = 1;
        StopAllCoroutines();
        StartCoroutine(showHit());
        StartCoroutine(Stiff());
    }
    /// <summary>
    /// Freezes the current state's clip for JZtime seconds, then restores its speed and crossfades
    /// back to it if nothing is playing.
    /// </summary>
    IEnumerator Stiff() {
        animation[state.ToString()].speed = 0;
        stiffing = state.ToString();
        yield return new WaitForSeconds(JZtime);
        animation[stiffing].speed = 1;
        if (!animation.isPlaying)
        {
            animation.CrossFade(state.ToString());
        }

    }

    /// <summary>
    /// Toggles the renderer at child 0's child 1 every 0.05 s, 11 toggles over 0.55 s, and leaves
    /// it on.
    /// </summary>
    IEnumerator showHit() {
        Renderer renderer = transform.GetChild(0).GetChild(1).GetComponent<Renderer>();
        if (renderer) {
            int count = 0;
            while (true) {
                count++;
                yield return new WaitForSeconds(0.05f);
                renderer.enabled = !renderer.enabled;
                if (count > 10)
                    break;
            }
            renderer.enabled = true;
            yield return null;
        }
        else {
            yield return null;
        }

    }
    /// <summary>
    /// Repeats are ignored, so calling this every frame does not restart the clip or Timer. Each
    /// change zeroes Timer and starts the state's clip. B_BigStone and B_TakeAway start no clip
    /// here; Update plays run01 for them itself.
    /// </summary>
    void setBState(BehaviourState newState) {

        if (newState == bState)
            return;
        bState = newState;
        ClearTimer();
        switch (bState) {
            case BehaviourState.none:
                break;
            case BehaviourState.B_Run:
                SetState(ActionStateEnemy.run01);
                attbox.SetActive(false);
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
            case BehaviourState.B_TaoZou:
                SetState(ActionStateEnemy.taozou01);
                break;
            case BehaviourState.B_TaoZouIdle:
                SetState(ActionStateEnemy.taozouidle01);
                break;
            case BehaviourState.B_ZuanChuLai:
                SetState(ActionStateEnemy.zuanchulai01);
                break;
            case BehaviourState.B_PlayerDie:
                SetState(ActionStateEnemy.run01);
                attbox.SetActive(false);
                break;
            case BehaviourState.B_NotFindPlayerFor2s:
                SetState(ActionStateEnemy.run01);
                break;
            case BehaviourState.B_AfterAttack:
                SetState(ActionStateEnemy.run01);
                break;
            case BehaviourState.B_RunToPlayer:
                SetState(ActionStateEnemy.run01);
                break;
            case BehaviourState.B_BearOnTheHead:
                SetState(ActionStateEnemy.run01);
                attbox.SetActive(false);
                break;
            default:
                break;
        }

    }


    //标志位
    bool isTakeAwayNormal = true;
    /// <summary>
    /// Reports the capture, as a kill when levelType is 1 or otherwise to juqingScript with this
    /// id, stops running coroutines such as a pending Stiff, turns off both hit boxes and calls
    /// Die(true).
    /// </summary>
    public void IsTakeAway() {
        if (GameBean.levelType == 1)//生存模式
        {
            GameHUDControl.Instance.setKillEnemy(1);
        }
        else
        {
            juqingScript.Instance.setEnemy(id);
        }

        StopAllCoroutines();
        attbox.SetActive(false);
        selfattbox.SetActive(false);
        Die(true);

    }
    IEnumerator ShrinkEnemy() {
        while (true) {
            transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 4f * Time.deltaTime);
            yield return null;
        }
    }
    public override void HitByRock(int direction) {
        // The y of 1 is overwritten two lines later with 5, giving an upward launch with sideways
        // speed direction times 3 and z speed -2.
        enemyDirection = new Vector3(direction * 3, 1, -2);
        setBState(BehaviourState.B_BigStone);
        enemyDirection.y = 5;

        // The kill counts at once, and the object is removed after 3 s of flight.
        GameHUDControl.Instance.setKillEnemy(1);
        Destroy(gameObject, 3);
    }
    void FlyOutSide() {
        // Moves at twice enemyDirection per second while gravity lowers the vertical speed, so the
        // enemy follows an arc.
        enemycharacterControl.Move(enemyDirection * Time.deltaTime * 2f);
        enemyDirection.y -= Time.deltaTime * gravity;
    }
}

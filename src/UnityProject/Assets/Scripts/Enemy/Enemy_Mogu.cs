/*
 * Runs a patrolling enemy that walks back and forth around its start point, spots the player,
 * fires two projectiles and then cools down, all driven from Update through the private
 * BehaviourState machine. Update applies gravity, finds the player lazily and hides the enemy when
 * the player is far away in depth, then runs the case for bState. setBState changes the state and
 * starts the matching animation only on entry. Damage comes in through UnAttack and HitByRock, and
 * contact with a weaponXiChenQi collider starts a pull toward CleanerBear's boxFirePoint that ends
 * in IsTakeAway. Every removal path goes through Die or a timed Destroy.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 头顶蘑菇
/// </summary>
public class Enemy_Mogu : EnemyBase {
    [HeaderAttribute("巡逻的半径")]
    public float radius = 5;
    private float originPos_X;
    private float leftLimit_X; //巡逻区间 左
    private float rightLimit_X; //巡逻区间 右
    /// <summary>
    /// The state machine starts in B_Run. setBState ignores requests for the state that is already
    /// current.
    /// </summary>
    private BehaviourState bState = BehaviourState.B_Run;
    public GameObject attbox;//攻击盒子
    public GameObject caitaBox;
    public GameObject Mogu_Modle;
    public EnemyTriggerBox enemyEye;
    public ParticleSystem attEffObj; //攻击特效
    public ParticleSystem dieEffObj; //死亡特效
    private float bulletSpeet = 2.2f; //毒气炮速度
    /// <summary>
    /// Timer is shared by the CD, Run, Attack and Idle states and by ArrivedInTime, so each
    /// transition that depends on it calls ClearTime first.
    /// </summary>
    private float Timer = 0;
    /// <summary>
    /// isDie makes Die act only once, even if it is called again in later frames.
    /// </summary>
    private int isDie = 0;
    private float time = 0;
    /// <summary>
    /// takeAway keeps IsTakeAway from running more than once while the pull finishes.
    /// </summary>
    private int takeAway = 0;
    /// <summary>
    /// OnTriggerEnter sets XiChenQi and IsTakeAway clears it. While it is true, Update forces
    /// B_TakeAway every frame.
    /// </summary>
    private bool XiChenQi = false;
    /// <summary>
    /// DuQiPao counts the shots fired in the current attack and goes back to 0 after the second.
    /// </summary>
    private int DuQiPao = 0;//毒气炮个数
    /// <summary>
    /// This starts true and becomes false once the pulled enemy has shrunk to a scale of 0.35 or
    /// less. After that it moves at the faster pull speed.
    /// </summary>
    private bool isTakeAwayNormal = true;//true是吸小，false是吸大
    public GameObject MoGuHealthUI, MoGuHealth;
    public Canvas canvas;
    private Transform player;
    private BattlePlayer bear;
    private CleanerBear cleanerBear;
    /// <summary>
    /// IfrenderEnable remembers whether the enemy is visible, so the UI and renderer are turned
    /// back on only once after the player comes near in depth.
    /// </summary>
    private bool IfrenderEnable = false;
    [HideInInspector]
    public bool isTakeWay = false;//是否被吸尘器吸住了
    public override void Awake() {
        base.Awake();
        id = 1;
    }
    public override void Start() {
        base.Start();
        // hpMax and atkBase come from the data table for this id and level type. Health is always
        // scaled by the setting, but attack is scaled only when powerState is 1.
        hpMax = DataEnemy.Instant.getHp(id, GameBean.levelType);
        hpMax *= GameRunSetting.enemyHP_AttPower();
        atkBase = DataEnemy.Instant.getAtk(id, GameBean.levelType);
        if (GameRunSetting.powerState() == 1) {
            // The int cast truncates the result. For example, 7 * 1.5 = 10.5 becomes 10.
            atkBase = (int)(atkBase * GameRunSetting.enemyHP_AttPower());
        }
        SetEnemyDir(-1);
        hp = hpMax;
        // The patrol centre is taken from Mogu_Modle's x position, not from this transform.
        originPos_X = Mogu_Modle.transform.position.x;
        speed = 2;
        enemyDirection = new Vector3(speed, 0, 0);
        leftLimit_X = originPos_X - radius;
        rightLimit_X = originPos_X + radius;
        // The slider's range is set to the full health here so that UnAttack can write hp straight
        // into its value.
        var hpSlider = MoGuHealth.GetComponent<UnityEngine.UI.Slider>();
        MoGuHealth.GetComponent<UnityEngine.UI.Slider>().maxValue = this.hpMax;
        hpSlider.value = this.hpMax;
    }

    private void Init() {
    }

    public Renderer _mRender;
    void Update() {
        ApplyGravity();
        // The player is looked up only while the battle is in the Battle state. Until one is
        // found, Update stops after gravity.
        if (bear == null && BattleManage.Instant.battleData.battleState == BattleState.Battle) {
            bear = StageManager.Instance.GetPlayer();
            if (bear == null) {
                return;
            }
            this.player = bear.transform;
        }
        // This is checked before the player lookup result, so a pull in progress overrides
        // whatever state the enemy was in.
        if (XiChenQi) {
            setBState(BehaviourState.B_TakeAway);
        }
        // Resetting the health UI's rotation every frame keeps it from turning with the enemy.
        MoGuHealthUI.transform.rotation = Quaternion.identity;
        if (bear == null) {
            return;
        }
        // If the player is more than 5 units away on z, the enemy idles with its renderer and
        // health UI hidden, and the state machine is skipped entirely.
        if (Mathf.Abs(transform.position.z - player.position.z) > 5f) {
            SetState(ActionStateEnemy.idle01);
            MoGuHealthUI.SetActive(false);
            _mRender.enabled = false;
            IfrenderEnable = false;
            return;
        } else {
            if (!IfrenderEnable) {
                MoGuHealthUI.SetActive(true);
                _mRender.enabled = true;
                IfrenderEnable = true;
            }
        }
        if (bear.roleInfo.roleState == RoleState.Death || GameHUDControl.Instance.pause == 1) {
            // Dying, being pulled and being hit by a rock are excluded here, so those animations
            // play to the end even if the player dies or the game pauses.
            if (bState != BehaviourState.B_Die && bState != BehaviourState.B_TakeAway && bState != BehaviourState.B_BigStone) {
                setBState(BehaviourState.B_PlayerDie);
                return;
            }
        }
        switch (bState) {
            // B_CD is the cooldown after an attack. It keeps the run cycle going for 2 seconds and
            // then returns to B_Run.
            case BehaviourState.B_CD:
                Timer += Time.deltaTime;
                animation.Play(ActionStateEnemy.run01.ToString());
                // normalizedTime * 15 splits one run cycle into 15 steps, and the enemy only moves
                // during steps 5 to 11. For example, 0.4 gives 6, so it moves, while 0.8 gives 12,
                // so it stands still.
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 >= 5) {
                    if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 <= 11) {
                        move();
                    }
                }
                // Step 14 covers normalizedTime from 14/15 up to 1, so the effect is added on
                // every frame inside that window.
                if ((int)(animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15) == 14) {
                    EffectConsole.instance.addEff(transform.position, EffType.EFF_run_mogu_Pre, 1.5f);
                }
                // normalizedTime is wound back to 0 by hand here, which restarts the step counting
                // for the next cycle.
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime >= 1) {
                    animation[ActionStateEnemy.run01.ToString()].normalizedTime = 0;
                }
                if (Timer > 2f) {
                    ClearTime();
                    setBState(BehaviourState.B_Run);
                }
                break;
            case BehaviourState.B_PlayerDie:
                if (bear.roleInfo.roleState != RoleState.Death) {
                    setBState(BehaviourState.B_Run);
                }
                break;
            case BehaviourState.B_BigStone:
                // The enemy keeps its idle pose while FlyOutSide carries it along the arc set up
                // in HitByRock.
                animation.Play(ActionStateEnemy.idle01.ToString());
                FlyOutSide();
                break;
            case BehaviourState.B_TakeAway:
                animation.Play(ActionStateEnemy.idle01.ToString());
                // While the enemy is more than 1 unit from boxFirePoint, it moves at 3 units per
                // second and its scale eases toward 0.3. Once it is within 1 unit, or has shrunk
                // to 0.35, it speeds up to 6 or 15 and IsTakeAway fires once.
                if (isTakeAwayNormal) {
                    if (Vector3.Distance(transform.position, cleanerBear.boxFirePoint.position) > 1) {
                        transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 3f * Time.deltaTime);
                        // Lerp with a factor of 3 * deltaTime closes a fixed share of the
                        // remaining gap each frame. At 60 fps that is 5%, so the scale approaches
                        // 0.3 without landing on it exactly, which is why the check uses 0.35.
                        transform.localScale = Vector3.Lerp(transform.localScale, 0.3f * Vector3.one, 3f * Time.deltaTime);
                        if (transform.localScale.x <= 0.35f) {
                            isTakeAwayNormal = false;
                        }
                    } else {
                        transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 6f * Time.deltaTime);
                        if (takeAway == 0) {
                            IsTakeAway();
                            takeAway++;
                        }
                    }
                } else {
                    transform.position = Vector3.MoveTowards(transform.position, cleanerBear.boxFirePoint.position, 15f * Time.deltaTime);
                    if (takeAway == 0) {
                        IsTakeAway();
                        takeAway++;
                    }
                }

                break;
            case BehaviourState.none:
                break;
            // B_Run is the patrol. It switches to B_FaXian as soon as enemyEye sees the player, or
            // to B_Idle after more than 5 seconds without a sighting.
            case BehaviourState.B_Run:
                SetState(ActionStateEnemy.run01);
                Init();
                animation[ActionStateEnemy.run01.ToString()].wrapMode = WrapMode.Loop;
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 >= 5) {
                    if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 <= 11) {
                        move();
                    }
                }
                if ((int)(animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15) == 14) {
                    EffectConsole.instance.addEff(transform.position, EffType.EFF_run_mogu_Pre, 1.5f);
                }
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime >= 1) {
                    animation[ActionStateEnemy.run01.ToString()].normalizedTime = 0;
                }
                if (enemyEye.seePlayer) {
                    setBState(BehaviourState.B_FaXian);
                }
                Timer += Time.deltaTime;
                if (Timer > 5f && !enemyEye.seePlayer) {
                    ClearTime();
                    setBState(BehaviourState.B_Idle);
                }
                break;
            case BehaviourState.B_Attack:
                SetEnemyOrientPlayer();
                // Here the attack animation is split into 39 steps, and the particle effect plays
                // while step 8 is current.
                if ((int)(animation[ActionStateEnemy.attack01.ToString()].normalizedTime * 39) == 8) {
                    attEffObj.Play();
                }
                Timer += Time.deltaTime;
                // One projectile is fired for each full second spent in this state. The second
                // shot sends the enemy to B_CD, and if the animation ends before that, it returns
                // to B_Run instead.
                if (Timer > 1f) {
                    ClearTime();
                    Addbullet();
                    DuQiPao++;
                    if (DuQiPao == 2) {//射两个就切换状态
                        DuQiPao = 0;
                        setBState(BehaviourState.B_CD);
                    }
                }
                if (!animation.isPlaying) {
                    ClearTime();
                    setBState(BehaviourState.B_Run);
                }
                break;
            case BehaviourState.B_Die:
                // Stopping the coroutines ends any hit flash in progress, and Die is called only
                // after the death animation has finished.
                StopAllCoroutines();
                attbox.SetActive(false);
                if (!animation.isPlaying) {
                    Die(false);
                }
                break;
            // B_FaXian turns the enemy to face the player and waits for the faxian animation to
            // end before attacking.
            case BehaviourState.B_FaXian:
                SetEnemyOrientPlayer();
                if (!animation.isPlaying) {
                    ClearTime();
                    setBState(BehaviourState.B_Attack);
                }

                break;
            case BehaviourState.B_Idle:
                animation[ActionStateEnemy.idle01.ToString()].wrapMode = WrapMode.Loop;
                Timer += Time.deltaTime;
                // B_Idle uses the same 5-second Timer as B_Run, so idling and patrolling alternate
                // until the player is seen.
                if (Timer > 5f && !enemyEye.seePlayer) {
                    ClearTime();
                    setBState(BehaviourState.B_Run);
                }
                if (enemyEye.seePlayer) {
                    ClearTime();
                    setBState(BehaviourState.B_FaXian);
                }
                break;
            default:
                break;
        }
    }
    void OnTriggerEnter(Collider other) {
        // This reacts only when the player's bear id is 6. It stores the CleanerBear used for the
        // pull target and turns off the attack box, caitaBox, the eye and the shadow so the enemy
        // can no longer interact while it is being pulled.
        if (other.tag == MyData.Tag.weaponXiChenQi.ToString() && GameRunSetting.getBearID() == 6) {
            Debug.Log("吸尘器==" + XiChenQi);
            cleanerBear = StageManager.Instance.GetPlayer().GetComponentInChildren<CleanerBear>();
            XiChenQi = true;
            attbox.SetActive(false);
            caitaBox.SetActive(false);
            enemyEye.gameObject.SetActive(false);
            ShadowCaster.SetActive(false);
        }
    }
    /// <summary>
    /// The xichenqi flag only decides whether the death particles play. Both paths destroy the
    /// object after 0.5 seconds, turn off caitaBox and play the same sound.
    /// </summary>
    private void Die(bool xichenqi) {
        if (isDie == 0 && !xichenqi) {
            isDie++;
            dieEffObj.Play();
            Debug.Log("播放蘑菇死亡特效!!!!!!!");
            Destroy(gameObject, 0.5f);
            caitaBox.SetActive(false);
            Music.Instance().playSound("sg_enemy_die");
        } else if (isDie == 0 && xichenqi) {
            isDie++;
            Destroy(gameObject, 0.5f);
            caitaBox.SetActive(false);
            Music.Instance().playSound("sg_enemy_die");
        }

    }

    /// <summary>
    /// This adds the frame time to the shared Timer and returns true, with Timer reset, once the
    /// given number of seconds has passed.
    /// </summary>
    private bool ArrivedInTime(float time) {
        Timer += Time.deltaTime;
        if (Timer >= time) {
            Timer = 0;
            return true;
        }
        return false;
    }

    private void ClearTime() {
        Timer = 0;
    }

    public override int getATK() {
        return atkBase;
    }

    #region PATROL 巡逻
    /// <summary>
    /// The direction is first clamped to the patrol limits and the move is applied. RayCast then
    /// may reverse the direction for the next frame.
    /// </summary>
    public override void move() {
        SetMotionDir();
        enemycharacterControl.Move(GetEnemyDir() * enemyDirection * Time.deltaTime);
        RayCast();
    }
    #endregion

    #region GRAVITY && OUTSCENE 重力&&是否离场景太远
    bool isGround = false;
    /// <summary>
    /// Gravity applies only until the enemy first touches ground. After isGround is set, this
    /// method does nothing more.
    /// </summary>
    private void ApplyGravity() {
        if (!isGround) {
            if (!enemycharacterControl.isGrounded) {
                // enemyDirection.y acts as a falling speed that grows by gravity * deltaTime each
                // frame. Only the vertical part is passed to Move here.
                enemyDirection.y -= gravity * Time.deltaTime;
                enemycharacterControl.Move(new Vector3(0, enemyDirection.y * Time.deltaTime, 0));
            } else {
                enemyDirection.y = 0;
                isGround = true;
            }
        }
    }
    private bool IfAtScene() {
        // This returns true once the enemy has fallen to y = -50 or below.
        if (transform.position.y <= -50) {
            return true;
        } else
            return false;
    }
    #endregion

    #region OVERRIDE 重载方法
    //【接口方法】玩家离开了攻击区域
    public override void PlayerExitTriggerBox() {

    }
    //【接口方法】玩家进入攻击区域
    public override void PlayerStayTriggerBox() {

    }
    //【接口方法】玩家撞击到头顶
    public override void BearOnTheHead() {

    }
    #endregion

    #region OTHER 其它方法

    #region RAY 射线和方向
    RaycastHit hit;
    /// <summary>
    /// This is a layer mask containing just the Map layer, used by the ground probe in RayCast.
    /// </summary>
    private LayerMask Map = 1 << (int)MyData.Layer.Map;

    private void RayCast() {
        // A 1-unit ray is cast forward from half a unit above the feet. Any solid collider except
        // one tagged Enemy reverses the walk, so other enemies do not block each other.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z),
            new Vector3((float)GetEnemyDir(), 0, 0), out hit, 1.0f) && !hit.collider.isTrigger) {
            if (hit.collider.tag != MyData.Tag.Enemy.ToString()) {
                SetEnemyDir(GetEnemyDir() * -1);
            }
        }
        // A 0.8-unit downward ray is cast half a unit ahead against the Map layer. If it finds no
        // ground, the enemy turns back instead of walking off the edge.
        if (!Physics.Raycast(new Vector3(transform.position.x + GetEnemyDir() * 0.5f, transform.position.y + 0.5f, transform.position.z),
            Vector3.down, out hit, 0.8f, Map)) {
            SetEnemyDir(GetEnemyDir() * -1);
        }
    }

    /// <summary>
    /// This reverses the direction only when the enemy is moving toward a limit it has already
    /// reached or passed.
    /// </summary>
    private void SetMotionDir() {
        if (GetEnemyDir() == 1) {
            if (transform.position.x >= rightLimit_X) {
                SetEnemyDir(-1);
            }
        } else {
            if (transform.position.x <= leftLimit_X) {
                SetEnemyDir(1);
            }
        }
    }

    private void SetEnemyOrientPlayer() {
        // When the player is at exactly the same x, the enemy faces left.
        if ((player.position.x - transform.position.x) <= 0) {
            if (GetEnemyDir() == 1) {
                SetEnemyDir(-1);
            } else {
                return;
            }
        } else if ((player.position.x - transform.position.x) > 0) {
            if (GetEnemyDir() == -1) {
                SetEnemyDir(1);
            } else {
                return;
            }
        }
    }
    #endregion

    private enum BehaviourState {
        none, B_Idle, B_Run, B_Attack, B_Die, B_FaXian, B_Hit, B_TakeAway, B_BigStone,
        B_CD, B_BearOnTheHead, B_PlayerDie
    }


    private bool IsEscape() {
        // Random.Range with int arguments returns 0 to 99, so this condition matches 26 of the 100
        // values.
        if (UnityEngine.Random.Range(0, 100) <= 25) {
            return true;
        }

        return false;
    }

    private IEnumerator ChangeToRun() {
        while (true) {
            yield return new WaitForSeconds(0);
            if (!animation.isPlaying) {
                setBState(BehaviourState.B_Run);
                yield return null;
            }
        }
    }

    private IEnumerator _1miaoHou() {
        yield return new WaitForSeconds(1);
    }

    private void XunLuo() {
        if (!enemyEye.seePlayer && !animation.isPlaying) {
            setBState(BehaviourState.B_Run);
        }
    }

    public void Addbullet() {
        // The projectile spawns half a unit in front of the enemy and 0.6 units up. Its rotation
        // is 180 when the enemy faces left and 0 otherwise.
        GameObject bulletObj = BulletPoolMananger.instance.addEnemyBullet(transform.position + new Vector3(0.5f * GetEnemyDir(), 0.6f, 0) * 1f, BulletType.bullet_enemy_0_duqidan_Pre, 999);
        Bullet_enemy_duqidan bullet = bulletObj.GetComponent<Bullet_enemy_duqidan>();

        // The bullet's dir is the negative of the player's CheckHorizontal result. A result of 0
        // leaves dir as the bullet already had it.
        if (StageManager.Instance.GetPlayer().CheckHorizontal(transform) == -1) {
            bullet.dir = 1;
        } else if (StageManager.Instance.GetPlayer().CheckHorizontal(transform) == 1) {
            bullet.dir = -1;
        }
        bullet.init(getATK(), bulletSpeet, GetEnemyDir() == -1 ? 180 : 0, 4);
    }
    #region enemyhp

    public override void UnAttack(int attack) {
        // The hit effect plays even when hp is already 0. The return after it keeps the kill from
        // being counted twice.
        EffectConsole.instance.addEff(caitaBox.transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);
        if (hp <= 0) {
            return;
        }
        hp -= attack;
        MoGuHealth.GetComponent<UnityEngine.UI.Slider>().value = this.hp;
        CreatHitText(canvas, attack);
        // hp is clamped to 0 so the slider never goes negative. The kill is reported to both
        // counters before B_Die starts the death animation.
        if (hp <= 0) {
            hp = 0;
            juqingScript.Instance.setEnemy(1);
            this.MoGuHealth.GetComponent<UnityEngine.UI.Slider>().value = this.hp;
            GameHUDControl.Instance.setKillEnemy(1);
            setBState(BehaviourState.B_Die);
        } else {
            showhit();
        }
    }
    private void showhit() {
        StopAllCoroutines();
        StartCoroutine(showHit());
    }

    private IEnumerator showHit() {
        // The renderer is toggled every 0.05 seconds. The loop breaks after count reaches 11,
        // which is 11 toggles, or about 0.55 seconds, and the renderer is then left enabled.
        Renderer renderer = transform.GetChild(0).GetChild(1).GetComponent<Renderer>();
        if (renderer) {
            int count = 0;
            while (true) {
                count++;
                yield return new WaitForSeconds(0.05f);
                renderer.enabled = !renderer.enabled;
                if (count > 10) {
                    break;
                }
            }
            renderer.enabled = true;
            yield return null;
        } else {
            yield return null;

        }
    }
    #endregion
    /// <summary>
    /// The animation is set only on entering a state. B_CD, B_TakeAway and B_BigStone have no case
    /// here because Update plays their animations every frame.
    /// </summary>
    private void setBState(BehaviourState newState) {
        if (newState == bState) {
            return;
        }
        bState = newState;
        switch (bState) {
            case BehaviourState.none:
                break;
            case BehaviourState.B_Run:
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
            case BehaviourState.B_Hit:
                SetState(ActionStateEnemy.hit01);
                break;
            case BehaviourState.B_Idle:
                SetState(ActionStateEnemy.idle01);
                break;
            case BehaviourState.B_PlayerDie:
                SetState(ActionStateEnemy.run01);
                break;
            default:
                break;
        }
    }


    //吸尘器吸了
    public void IsTakeAway() {
        // Level type 1 reports the kill to the HUD, and other types report it through setEnemy.
        // Die(true) then removes the enemy without death particles.
        if (GameBean.levelType == 1) {
            GameHUDControl.Instance.setKillEnemy(1);
        } else {
            juqingScript.Instance.setEnemy(id);
        }
        StopAllCoroutines();
        attbox.SetActive(false);
        Die(true);
        XiChenQi = false;
    }
    public override void HitByRock(int direction) {
        // A second rock hit does nothing, because hp is already set to 0 below.
        if (hp <= 0) return;
        // The launch velocity is 3 * direction on x and -2 on z. The y value of 1 is replaced by 5
        // two lines later.
        enemyDirection = new Vector3(direction * 3, 1, -2);
        setBState(BehaviourState.B_BigStone);
        enemyDirection.y = 5;
        GameHUDControl.Instance.setKillEnemy(1);
        hp = 0;
        Destroy(gameObject, 3f);
    }
    private void FlyOutSide() {
        // The enemy moves at twice the stored velocity, and gravity lowers y each frame, which
        // bends the path into an arc until the timed Destroy.
        enemycharacterControl.Move(enemyDirection * Time.deltaTime * 2);
        enemyDirection.y -= Time.deltaTime * gravity;
    }
    #endregion
}

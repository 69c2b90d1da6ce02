/*
 * Drives an enemy that falls to the ground, hovers a short height above it, and then patrols
 * around its spawn x. It fires a bomb bullet at the player and dies in one of three ways. Each
 * frame, Update first runs the settle-and-hover step, then freezes the state machine while the
 * player is dead or the game is paused, then calls UpDateAction. UpDateAction dispatches on
 * currentState. State changes go only through SetBState, which resets the shared timer, so every
 * timed state counts from zero. Outside callers change the state through UnAttack, HitByRock,
 * DoSomethingHitByCleaner and Addbullet.
 */
using System;
using System.Collections;
using UnityEngine;

public class Enemy_IceDragon : EnemyBase
{
    private float birthPoint;

    private float birthPointLeft;

    private float birthPointRight;

    /// <summary>
    /// Shared clock for DoIdle, DoRun, DoAttack and DoCD. SetBState zeroes it on every accepted
    /// change.
    /// </summary>
    private float timer;

    /// <summary>
    /// Raised only by Addbullet. DoAttack leaves for cooldown once it equals 1, and DoCD resets it
    /// to 0.
    /// </summary>
    private int bombCount;

    private bool bearInTheViewBox;

    private bool hasDied;

    /// <summary>
    /// Both flags latch true once and are never cleared, so the settle phase runs only once per
    /// instance.
    /// </summary>
    private bool iceDragonReachItPos;

    private bool isGround;

    /// <summary>
    /// Keeps the run-state emote to one play per run. SetBState clears it.
    /// </summary>
    private bool hasPlayedSing;

    private BattlePlayer bear;

    public BearStampedeAttack iceDragonHead;

    public EnemyTriggerBox iceDragonEye;

    public EnemyAttack attBox;

    public GameObject EnemyUI;

    public GameObject health;

    [Header("表情")]
    public BQ_Effect bq_eff;

    private Transform bq_effTransform;

    public ParticleSystem AttackEff;

    /// <summary>
    /// Reused by every raycast in this class, so each cast overwrites the previous result.
    /// </summary>
    private RaycastHit hit;

    private LayerMask Map;

    /// <summary>
    /// Half-width of the patrol band. With spawn x 10 and radius 5, the band is 5 to 15.
    /// </summary>
    public int patrolRadius = 5;

    private float bulletSpeed = 3.5f;

    private float cdTime = 3f;

    /// <summary>
    /// Hover distance in world units checked by MakeIceDragonInTheAir.
    /// </summary>
    private int height = 1;

    private Enemy_IceDragon.BehaviourState currentState = Enemy_IceDragon.BehaviourState.B_Idle;

    public override void Awake()
    {
        base.Awake();
        // Start uses this id to look up the health table.
        this.id = 4;
        // Bit mask for the Map layer only, used by the hover ray and the ledge ray.
        this.Map = 1 << LayerMask.NameToLayer(MyData.Layer.Map.ToString());
    }

    public override void Start()
    {
        base.Start();
        this.SetEnemyDir(-1);
        this.InitIceDragonPatrolRange();
        this.speed = 2f;
        this.enemyDirection = new Vector3(this.speed, 0f, 0f);
        // Health is the table value for this id and level type, times the difficulty multiplier.
        // For example, 20 times 1.5 gives 30, which then fills the slider.
        this.hpMax = DataEnemy.Instant.getHp(this.id, GameBean.levelType);
        this.hpMax *= GameRunSetting.enemyHP_AttPower();
        this.hp = this.hpMax;
        this.health.GetComponent<UnityEngine.UI.Slider>().maxValue = this.hpMax;
        this.health.GetComponent<UnityEngine.UI.Slider>().value = this.hpMax;
        this.bq_effTransform = this.bq_eff.GetComponent<Transform>();
    }

    private void Update()
    {
        this.InitialIceDragonPos();
        this.EnemyUIAlwaysOrientScreen();
        // While the player is dead or the game is paused, the enemy is forced into B_PlayerDie and
        // the frame ends before UpDateAction. Die, TakeAway and BigStone are exempt, so their
        // animations keep running.
        if (this.battlePlayer.roleInfo.roleState == RoleState.Death || GameHUDControl.Instance.pause == 1)
        {
            if (this.currentState != Enemy_IceDragon.BehaviourState.B_Die && this.currentState != Enemy_IceDragon.BehaviourState.B_TakeAway && this.currentState != Enemy_IceDragon.BehaviourState.B_BigStone)
            {
                this.SetBState(Enemy_IceDragon.BehaviourState.B_PlayerDie);
                return;
            }
        }
        this.UpDateAction();
    }

    private void EnemyUIAlwaysOrientScreen()
    {
        // Resets the UI's world rotation every frame, so the health bar stays upright when the
        // body turns.
        this.EnemyUI.transform.rotation = Quaternion.identity;
    }

    private void InitIceDragonPatrolRange()
    {
        this.birthPoint = base.transform.position.x;
        // The band is fixed from the position at Start, before the dragon has settled or risen.
        this.birthPointLeft = this.birthPoint - (float)this.patrolRadius;
        this.birthPointRight = this.birthPoint + (float)this.patrolRadius;
    }

    /// <summary>
    /// Falls first, then rises. Rising starts only after isGround latches.
    /// </summary>
    private void InitialIceDragonPos()
    {
        if (!this.isGround)
        {
            this.MakeIceDragonOnTheGround();
        }
        else if (!this.iceDragonReachItPos)
        {
            this.MakeIceDragonInTheAir(this.height);
        }
    }

    private void MakeIceDragonInTheAir(int height)
    {
        // The ray reaches at most `height` units down. The dragon climbs at 1 unit per second only
        // while the ground is within that reach. Once the ray misses, Move is no longer called, so
        // the climb stops at about `height` above the ground.
        if (Physics.Raycast(base.transform.position, Vector3.down, out this.hit, (float)height, this.Map))
        {
            if (Mathf.Abs(this.hit.point.y - base.transform.position.y) < (float)height)
            {
                this.enemycharacterControl.Move(Vector3.up * Time.deltaTime);
            }
            else
            {
                this.iceDragonReachItPos = true;
            }
        }
    }

    private void MakeIceDragonOnTheGround()
    {
        if (!this.isGround)
        {
            if (!this.enemycharacterControl.isGrounded)
            {
                // Builds up downward speed each frame until the controller reports grounded, then
                // clears the vertical speed.
                this.enemyDirection.y = this.enemyDirection.y - this.gravity * Time.deltaTime;
                this.enemycharacterControl.Move(new Vector3(0f, this.enemyDirection.y * Time.deltaTime, 0f));
            }
            else
            {
                this.enemyDirection.y = 0f;
                this.isGround = true;
            }
        }
    }

    private void UpDateAction()
    {
        switch (this.currentState)
        {
            case Enemy_IceDragon.BehaviourState.B_Idle:
                this.DoIdle(2f);
                break;
            case Enemy_IceDragon.BehaviourState.B_Run:
                this.DoRun(2f);
                break;
            case Enemy_IceDragon.BehaviourState.B_Attack:
                this.DoAttack();
                break;
            case Enemy_IceDragon.BehaviourState.B_Die:
                this.DoDie(ref this.hasDied, Enemy_IceDragon.DieType.normal);
                break;
            case Enemy_IceDragon.BehaviourState.B_FaXian:
                this.DoFaXian();
                break;
            case Enemy_IceDragon.BehaviourState.B_TakeAway:
                this.DoCleaner();
                break;
            case Enemy_IceDragon.BehaviourState.B_BigStone:
                this.DoAttByStone();
                break;
            case Enemy_IceDragon.BehaviourState.B_AttackCD:
                this.DoCD(this.cdTime);
                break;
            case Enemy_IceDragon.BehaviourState.B_PlayerDie:
                this.DoPlayerDie();
                break;
        }
    }

    /// <summary>
    /// Returns to patrolling as soon as the player is alive again and the pause has ended, because
    /// Update never reaches here while paused.
    /// </summary>
    private void DoPlayerDie()
    {
        if (this.battlePlayer.roleInfo.roleState != RoleState.Death)
        {
            this.SetBState(Enemy_IceDragon.BehaviourState.B_Run);
        }
    }

    /// <summary>
    /// Keeps patrolling during cooldown. After cdTime seconds (3 by default), it attacks again if
    /// the eye still sees the player, and otherwise goes idle.
    /// </summary>
    private void DoCD(float time)
    {
        this.timer += Time.deltaTime;
        this.move();
        if (this.timer > time)
        {
            if (!this.iceDragonEye.seePlayer)
            {
                this.bombCount = 0;
                this.SetBState(Enemy_IceDragon.BehaviourState.B_Idle);
            }
            else
            {
                this.bombCount = 0;
                this.SetBState(Enemy_IceDragon.BehaviourState.B_Attack);
            }
        }
    }

    private void DoAttByStone()
    {
        this.StoneHitFlyOutSide();
    }

    /// <summary>
    /// Pulls the body toward the cleaner's fire point. In startUp, it moves at 3 units per second
    /// while farther than 1 unit and shrinks toward 0.3 scale. Reaching 0.35 scale switches it to
    /// the faster stage. Within 1 unit, it moves at 6 units per second. In any other stage, it
    /// moves at 15 units per second. In both of these last cases the kill is recorded, guarded by
    /// isKillByCleaner so it happens once.
    /// </summary>
    private void DoCleaner()
    {
        this.animation.Play(ActionStateEnemy.idle.ToString());
        if (this.currentMoveStage == MoveStage.startUp)
        {
            if (Vector3.Distance(base.transform.position, this.cleanerBearBase.boxFirePoint.position) > 1f)
            {
                base.transform.position = Vector3.MoveTowards(base.transform.position, this.cleanerBearBase.boxFirePoint.position, 3f * Time.deltaTime);
                base.transform.localScale = Vector3.Lerp(base.transform.localScale, 0.3f * Vector3.one, 3f * Time.deltaTime);
                if (base.transform.localScale.x <= 0.35f)
                {
                    this.currentMoveStage = MoveStage.moveAccelerate;
                }
            }
            else
            {
                base.transform.position = Vector3.MoveTowards(base.transform.position, this.cleanerBearBase.boxFirePoint.position, 6f * Time.deltaTime);
                if (!this.isKillByCleaner)
                {
                    this.SettingKilledByCleaner();
                }
            }
        }
        else
        {
            base.transform.position = Vector3.MoveTowards(base.transform.position, this.cleanerBearBase.boxFirePoint.position, 15f * Time.deltaTime);
            if (!this.isKillByCleaner)
            {
                this.SettingKilledByCleaner();
            }
        }
    }

    private void DoFaXian()
    {
        this.EnemyAlwaysOrientPlayer();
        // Waits for the discovery animation to finish before clearing the emote and attacking.
        if (!this.animation.isPlaying)
        {
            this.bq_eff.setPlayBQ(0);
            this.SetBState(Enemy_IceDragon.BehaviourState.B_Attack);
        }
    }

    /// <summary>
    /// Runs every frame while in B_Die, because SetBState refuses to leave that state. It disables
    /// the hit boxes, lets the body fall until grounded, and uses the ref flag so SetDie runs only
    /// once.
    /// </summary>
    private void DoDie(ref bool isDie, Enemy_IceDragon.DieType type = Enemy_IceDragon.DieType.normal)
    {
        this.iceDragonHead.gameObject.SetActive(false);
        this.attBox.gameObject.SetActive(false);
        if (!this.enemycharacterControl.isGrounded)
        {
            this.enemyDirection.y = this.enemyDirection.y - this.gravity * Time.deltaTime;
            this.enemycharacterControl.Move(new Vector3(0f, this.enemyDirection.y * Time.deltaTime, 0f));
        }
        if (!isDie)
        {
            isDie = true;
            this.SetDie(type);
        }
    }

    private void SetDie(Enemy_IceDragon.DieType type)
    {
        switch (type)
        {
            case Enemy_IceDragon.DieType.normal:
                // Leaves 2 seconds for the die animation and fall before the object is removed.
                UnityEngine.Object.Destroy(base.gameObject, 2f);
                break;
            case Enemy_IceDragon.DieType.byStone:
                break;
            case Enemy_IceDragon.DieType.byCleaner:
                UnityEngine.Object.Destroy(base.gameObject, 0.5f);
                this.iceDragonHead.gameObject.SetActive(false);
                this.attBox.gameObject.SetActive(false);
                Music.Instance().playSound("sg_enemy_die");
                break;
        }
    }

    /// <summary>
    /// Only turns to face the player. The attack leaves for cooldown once Addbullet has fired one
    /// bomb.
    /// </summary>
    private void DoAttack()
    {
        this.EnemyAlwaysOrientPlayer();
        this.timer += Time.deltaTime;
        if (this.bombCount == 1)
        {
            this.SetBState(Enemy_IceDragon.BehaviourState.B_AttackCD);
        }
    }

    /// <summary>
    /// Patrols for `time` seconds. With time 2, the emote plays once at 1 s and the state drops to
    /// idle at 2 s. Spotting the player is checked last, so it overrides the idle switch made in
    /// the same frame.
    /// </summary>
    private void DoRun(float time)
    {
        this.move();
        this.timer += Time.deltaTime;
        if (this.timer > time / 2f && !this.hasPlayedSing)
        {
            this.hasPlayedSing = true;
            this.bq_effTransform.rotation = ((this.GetEnemyDir() != 1) ? Quaternion.Euler(0f, 360f, 0f) : Quaternion.Euler(0f, 0f, 0f));
            this.bq_eff.setPlayBQ(2);
        }
        // Turning here as well as in EnemyAlwaysMovingInRange keeps the patrol inside the spawn
        // band.
        if (base.transform.position.x > this.birthPointRight || base.transform.position.x < this.birthPointLeft)
        {
            this.SetEnemyDir(-1 * this.GetEnemyDir());
        }
        if (this.timer > time)
        {
            this.SetBState(Enemy_IceDragon.BehaviourState.B_Idle);
        }
        if (this.iceDragonEye.seePlayer)
        {
            this.bq_eff.setPlayBQ(1);
            this.SetBState(Enemy_IceDragon.BehaviourState.B_FaXian);
        }
    }

    /// <summary>
    /// Stands for `time` seconds and then patrols. Spotting the player is checked last, so
    /// discovery wins if both happen in the same frame.
    /// </summary>
    private void DoIdle(float time)
    {
        this.timer += Time.deltaTime;
        if (this.timer > time)
        {
            this.SetBState(Enemy_IceDragon.BehaviourState.B_Run);
        }
        if (this.iceDragonEye.seePlayer)
        {
            this.bq_eff.setPlayBQ(1);
            this.SetBState(Enemy_IceDragon.BehaviourState.B_FaXian);
        }
    }

    public override void UnAttack(int attack)
    {
        if (!this.hasDied)
        {
            // The hit effect is spawned before the health check, so it also shows on a body that
            // is already at zero but not yet dead.
            EffectConsole.instance.addEff(this.iceDragonHead.transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);
            if (this.hp <= 0f)
            {
                return;
            }
            // For example, hp 10 and attack 4 leave 6 and start the flash. An attack of 12 gives
            // -2, which is clamped to 0, counted as a kill, and moves the enemy to B_Die.
            this.hp -= (float)attack;
            this.health.GetComponent<UnityEngine.UI.Slider>().value = this.hp;
            this.CreatHitText(this.EnemyUI.transform.GetChild(0).GetComponent<Canvas>(), attack);
            if (this.hp <= 0f)
            {
                this.hp = 0f;
                juqingScript.Instance.setEnemy(1);
                this.health.GetComponent<UnityEngine.UI.Slider>().value = this.hp;
                GameHUDControl.Instance.setKillEnemy(1);
                this.SetBState(Enemy_IceDragon.BehaviourState.B_Die);
            }
            else
            {
                this.showhit();
            }
        }
    }

    private void showhit()
    {
        // Stopping all coroutines restarts the flash on every new hit instead of stacking flashes.
        base.StopAllCoroutines();
        base.StartCoroutine(this.showHit());
    }

    /// <summary>
    /// Toggles the second child of the first child's renderer every 0.05 s. The counter goes from 1
    /// to 11, so there are 11 toggles over about 0.55 s, and then the renderer is forced visible.
    /// </summary>
    private IEnumerator showHit()
    {
        Renderer renderer = this.transform.GetChild(0).GetChild(1).GetComponent<Renderer>();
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
            renderer.enabled = true;
            yield return null;
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Corrects the facing against the band first, then steps at enemyDirection times facing. With
    /// speed 2, that is 2 units per second. It then probes for walls and ledges.
    /// </summary>
    public override void move()
    {
        this.EnemyAlwaysMovingInRange();
        this.enemycharacterControl.Move((float)this.GetEnemyDir() * this.enemyDirection * Time.deltaTime);
        this.RayCast();
    }

    private void RayCast()
    {
        // A horizontal ray, starting 0.5 below the center and 1 unit long in the facing direction,
        // turns the dragon at any solid collider not tagged Enemy. Triggers and other enemies do
        // not block it.
        if (Physics.Raycast(new Vector3(base.transform.position.x, base.transform.position.y - 0.5f, base.transform.position.z), new Vector3((float)this.GetEnemyDir(), 0f, 0f), out this.hit, 1f))
        {
            if (!this.hit.collider.isTrigger && this.hit.collider.tag != MyData.Tag.Enemy.ToString())
            {
                this.SetEnemyDir(this.GetEnemyDir() * -1);
            }
        }
        // Probes the Map layer 1.5 units down from 0.5 ahead of the dragon. No ground there means
        // a ledge, so it turns. If this ray and the wall ray both fire in one frame, the two flips
        // cancel.
        if (!Physics.Raycast(new Vector3(base.transform.position.x + (float)this.GetEnemyDir() * 0.5f, base.transform.position.y, base.transform.position.z), Vector3.down, out this.hit, 1.5f, this.Map))
        {
            this.SetEnemyDir(this.GetEnemyDir() * -1);
        }
    }

    private void EnemyAlwaysMovingInRange()
    {
        if (this.GetEnemyDir() == 1)
        {
            if (base.transform.position.x >= this.birthPointRight)
            {
                this.SetEnemyDir(-1);
            }
        }
        else if (base.transform.position.x <= this.birthPointLeft)
        {
            this.SetEnemyDir(1);
        }
    }

    private void EnemyAlwaysOrientPlayer()
    {
        // A player at exactly the same x counts as being on the left.
        if (this.battlePlayer.transform.position.x - base.transform.position.x <= 0f)
        {
            if (this.GetEnemyDir() == 1)
            {
                this.SetEnemyDir(-1);
            }
        }
        else if (this.battlePlayer.transform.position.x - base.transform.position.x > 0f && this.GetEnemyDir() == -1)
        {
            this.SetEnemyDir(1);
        }
    }

    public void Addbullet()
    {
        this.bombCount++;
        // The bomb spawns 0.5 units ahead on the facing side. Its angle is 180 when facing left
        // and 0 otherwise. Its dir is 1 when CheckHorizontal returns -1, and -1 when it returns 1.
        // Any other result leaves dir unchanged.
        GameObject bulletObj = BulletPoolMananger.instance.addEnemyBullet(base.transform.position + new Vector3(0.5f * (float)this.GetEnemyDir(), 0f, 0f) * 1f, BulletType.bullet_iceBomb_Pre, 999f);
        Bullet_enemy_iceBomb bullet = bulletObj.GetComponent<Bullet_enemy_iceBomb>();
        if (StageManager.Instance.GetPlayer().CheckHorizontal(base.transform) == -1)
        {
            bullet.dir = 1;
        }
        else if (StageManager.Instance.GetPlayer().CheckHorizontal(base.transform) == 1)
        {
            bullet.dir = -1;
        }
        bullet.init(this.getATK(), this.bulletSpeed, (float)((this.GetEnemyDir() != -1) ? 0 : 180), 4f);
    }

    public override int getATK()
    {
        return this.atkBase;
    }

    /// <summary>
    /// Disables the attack, head and eye boxes, so nothing can re-trigger combat. It then hands
    /// control to DoCleaner through B_TakeAway.
    /// </summary>
    public override void DoSomethingHitByCleaner()
    {
        base.DoSomethingHitByCleaner();
        this.attBox.gameObject.SetActive(false);
        UnityEngine.Debug.Log("吸尘器");
        this.iceDragonHead.gameObject.SetActive(false);
        this.iceDragonEye.gameObject.SetActive(false);
        this.SetBState(Enemy_IceDragon.BehaviourState.B_TakeAway);
        this.ShadowCaster.SetActive(false);
    }

    public void SettingKilledByCleaner()
    {
        this.isKillByCleaner = true;
        // Level type 1 counts the kill on the HUD. Every other level type reports it to
        // juqingScript instead.
        if (GameBean.levelType == 1)
        {
            GameHUDControl.Instance.setKillEnemy(1);
        }
        else
        {
            juqingScript.Instance.setEnemy(1);
        }
        base.StopAllCoroutines();
        this.SetDie(Enemy_IceDragon.DieType.byCleaner);
    }

    /// <summary>
    /// Health at or below zero means the enemy is already dying, so the hit is ignored. Otherwise
    /// it is launched with a horizontal speed of 3 times direction, an upward speed of 5 (the y
    /// value of 1 is overwritten right after) and a depth speed of -2. The kill is counted, and the
    /// object is removed after 3 seconds. Zero health also makes later UnAttack calls return early.
    /// </summary>
    public override void HitByRock(int direction)
    {
        if (this.hp <= 0f) return;
        this.enemyDirection = new Vector3((float)(direction * 3), 1f, -2f);
        this.SetBState(Enemy_IceDragon.BehaviourState.B_BigStone);
        this.enemyDirection.y = 5f;
        GameHUDControl.Instance.setKillEnemy(1);
        this.hp = 0f;
        UnityEngine.Object.Destroy(base.gameObject, 3f);
    }

    private void SetBState(Enemy_IceDragon.BehaviourState newState)
    {
        // Repeating the current state is ignored, and B_Die is terminal. Only accepted changes
        // reset timer and hasPlayedSing and choose an animation.
        if (this.currentState != newState && this.currentState != Enemy_IceDragon.BehaviourState.B_Die)
        {
            this.currentState = newState;
            this.timer = 0f;
            this.hasPlayedSing = false;
            switch (this.currentState)
            {
                case Enemy_IceDragon.BehaviourState.B_Idle:
                    this.SetState(ActionStateEnemy.idle);
                    break;
                case Enemy_IceDragon.BehaviourState.B_Run:
                    this.SetState(ActionStateEnemy.run);
                    break;
                case Enemy_IceDragon.BehaviourState.B_Attack:
                    this.SetState(ActionStateEnemy.attack);
                    break;
                case Enemy_IceDragon.BehaviourState.B_Die:
                    this.SetState(ActionStateEnemy.die);
                    break;
                case Enemy_IceDragon.BehaviourState.B_FaXian:
                    this.SetState(ActionStateEnemy.faxian);
                    break;
                case Enemy_IceDragon.BehaviourState.B_AttackCD:
                    this.SetState(ActionStateEnemy.idle);
                    break;
                case Enemy_IceDragon.BehaviourState.B_BigStone:
                    this.SetState(ActionStateEnemy.idle);
                    break;
                case Enemy_IceDragon.BehaviourState.B_PlayerDie:
                    this.SetState(ActionStateEnemy.idle);
                    break;
            }
        }
    }

    /// <summary>
    /// AttackCD, BigStone and PlayerDie all reuse the idle animation in SetBState. TakeAway picks
    /// no animation there, because DoCleaner plays idle itself.
    /// </summary>
    private enum BehaviourState
    {
        none,
        B_Idle,
        B_Run,
        B_Attack,
        B_Die,
        B_FaXian,
        B_TakeAway,
        B_BigStone,
        B_AttackCD,
        B_BearOnTheHead,
        B_PlayerDie
    }

    /// <summary>
    /// Chooses the removal delay in SetDie: 2 s for normal and 0.5 s with a sound for cleaner.
    /// byStone removes nothing here, because HitByRock already schedules the destruction.
    /// </summary>
    private enum DieType
    {
        normal,
        byStone,
        byCleaner
    }
}

/*
 * A patrolling enemy driven by a per-frame state machine. Update acts on bState to run, attack,
 * cool down, die or be pulled toward the player's cleaner, and setBState switches bState and
 * starts the matching clip through SetState. Running moves the body only during part of each run01
 * cycle, and it turns at the patrol limits, at walls and at ledges. When the player enters the
 * trigger box during B_Run, the enemy goes to B_FaXian, then to B_Attack, where it fires a bullet
 * each second and enters B_CD for about two seconds after two bullets. Damage through UnAttack
 * updates the slider and flashes the renderer, and zero hp leads to B_Die and then Die.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnemyExample : EnemyBase
{
    //行为状态
    private enum BehaviourState
    {
        none,
        B_Idle,
        B_Run,
        B_Attack,
        B_Die,
        B_FaXian,
        B_Hit,
        B_TakeAway,
        B_BigStone,
        B_CD,
        B_BearOnTheHead
    }

    /// <summary>
    /// setBState ignores a change to the current state, so calling it with B_Run has no effect
    /// until another state has been set first.
    /// </summary>
    private BehaviourState bState = BehaviourState.B_Run;

    public GameObject Mogu_Modle;

    public ParticleSystem dieEffObj;   //死亡特效

    private Transform player;  //角色
    private BattlePlayer bear;
    private CleanerBear cleanerBear;

    public GameObject MoGuHealthUI;

    public GameObject MoGuHealth;//蘑菇的血条

    public Canvas canvas;

    public GameObject caitaBox;

    [Header("巡逻的半径")]
    public float radius = 5f;
    //巡逻模块
    //==================
    private float originPos_X;
    /// <summary>
    /// Set in Start to originPos_X minus and plus radius; for example, origin 10 with radius 5
    /// gives a patrol range of 5 to 15.
    /// </summary>
    private float leftLimit_X;
    private float rightLimit_X;
    private int randomTimes = 0;

    /// <summary>
    /// Shared by B_CD, B_Attack, B_Idle and ArrivedInTime; ClearTime resets it before state changes
    /// so one state's elapsed time does not carry into the next.
    /// </summary>
    private float Timer = 0f;//定时器


    private int AttTimes = 0; //攻击的次数，一次攻击动画只进行一次
    /// <summary>
    /// Checked and incremented in Die, so the death effects, story and sound run only on the first
    /// call.
    /// </summary>
    private int isDie = 0;
    public int atk = 5;
    [HideInInspector]
    public bool isTakeWay = false; //是否被熊吸走

    private float time;

    /// <summary>
    /// Stays above 0 after the first arrival, so IsTakeAway runs once however many frames the enemy
    /// sits near the fire point.
    /// </summary>
    private int takeAway;//决定是否吸走播放一次函数.
    private bool XiChenQi = false;

    /// <summary>
    /// Counts bullets fired in the current attack; at 2 it is reset and the enemy cools down, and
    /// leaving attack because the clip ended keeps the count for the next attack.
    /// </summary>
    private int DuQiPao = 0;
    public override void Awake()
    {
        // Runs the base setup before id is set; the object is destroyed unless both guanID and
        // levelType are 0.
        base.Awake();
        id = 0;
        if (GameBean.guanID != 0 || GameBean.levelType != 0)
        {
            Destroy(gameObject);
        }

    }

    public override void Start()
    {
        base.Start();
        // Looks up hp using id 0 from Awake and the current levelType; hp starts at this value.
        hpMax = DataEnemy.Instant.getHp(id, GameBean.levelType);
        atk = 5;
        SetEnemyDir(-1);
        hp = hpMax;
        originPos_X = Mogu_Modle.transform.position.x;

        speed = 2;

        // Only the x component is set; move multiplies it by GetEnemyDir to choose left or right.
        enemyDirection = new Vector3(speed, 0f, 0f);
        //巡逻的区域
        leftLimit_X = originPos_X - radius;
        rightLimit_X = originPos_X + radius;

        // The slider's range and value start at hpMax so the bar begins full; UnAttack later
        // writes hp into the same slider.
        Slider hpSlider = MoGuHealth.GetComponent<Slider>();
        MoGuHealth.GetComponent<Slider>().maxValue = hpMax;
        hpSlider.value = hpMax;

    }
    void Init()
    {
        AttTimes = 0;
    }
    private void Update()
    {
        // The player is bound only once battle has started; if it does not exist yet, the frame
        // returns before any state logic.
        if (bear == null && BattleManage.Instant.battleData.battleState == BattleState.Battle)  //保证熊和角色创建出来后，绑定
        {
            bear = StageManager.Instance.GetPlayer();

            if (bear == null)
            {
                return;
            }
            player = bear.transform;
        }
        // Checked before the switch, so once set, B_TakeAway replaces whatever state was active on
        // every frame.
        if (XiChenQi)
        {
            setBState(BehaviourState.B_TakeAway);
        }

        // Resetting the world rotation keeps the health UI upright whatever the enemy's own
        // rotation is.
        MoGuHealthUI.transform.rotation = Quaternion.identity;


        switch (bState)
        {
            // Plays and moves like B_Run, but also counts Timer and returns to B_Run once more
            // than 2 seconds have passed.
            case BehaviourState.B_CD:
                Timer += Time.deltaTime;
                animation.Play(ActionStateEnemy.run01.ToString());

                // normalizedTime times 15 splits one run01 cycle into 15 steps, and motion happens
                // only from step 5 to step 11; for example, 0.5 gives 7.5 and moves, while 0.8
                // gives 12 and stands still.
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 >= 5)
                {
                    if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 <= 11)
                    {
                        move();

                    }
                }

                // The cast to int equals 14 for any progress from 14/15 up to 1, so the effect is
                // added on each frame in that part of the cycle.
                if ((int)(animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15) == 14)
                {
                    EffectConsole.instance.addEff(transform.position, EffType.EFF_run_mogu_Pre, 1.5f);
                }
                // Rewinding to 0 makes the step count start again for the next cycle.
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime >= 1)
                {
                    animation[ActionStateEnemy.run01.ToString()].normalizedTime = 0;
                }

                if (Timer > 2)
                {
                    ClearTime();
                    setBState(BehaviourState.B_Run);
                }
                break;

            case BehaviourState.B_TakeAway:

                animation.Play(ActionStateEnemy.idle01.ToString());

                // time grows by 0.08 per second and is never reset here, so both the rightward
                // step and the Lerp fraction increase; after 2 seconds the Lerp covers 16% of the
                // remaining distance per frame.
                if (Vector3.Distance(transform.position, cleanerBear.boxFirePoint.position) > 1)
                {
                    time += 0.08f * Time.deltaTime;
                    transform.Translate(Vector3.right * 0.5f * time, Space.World);
                    transform.position = Vector3.Lerp(transform.position, cleanerBear.boxFirePoint.position, time);
                }
                else
                {
                    // Within 1 unit of the fire point, the enemy is taken away once.
                    if (takeAway == 0)
                    {
                        IsTakeAway();
                        takeAway++;
                    }
                }
                break;



            case BehaviourState.none:
                break;

            case BehaviourState.B_Run:
                // Resets AttTimes on every running frame.
                Init();
                // Only sets looping; the clip itself is started by SetState in setBState.
                animation[ActionStateEnemy.run01.ToString()].wrapMode = WrapMode.Loop;
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 >= 5)
                {
                    if (animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15 <= 11)
                    {
                        move();
                    }
                }

                if ((int)(animation[ActionStateEnemy.run01.ToString()].normalizedTime * 15) == 14)
                {
                    EffectConsole.instance.addEff(transform.position, EffType.EFF_run_mogu_Pre, 1.5f);
                }
                if (animation[ActionStateEnemy.run01.ToString()].normalizedTime >= 1)
                {
                    animation[ActionStateEnemy.run01.ToString()].normalizedTime = 0;
                }

                break;

            case BehaviourState.B_Attack:
                // Keeps the enemy facing the player for the whole attack.
                SetEnemyOrientPlayer();

                if ((int)(animation[ActionStateEnemy.attack01.ToString()].normalizedTime * 39) == 8)
                {
                    AttTimes = 1;
                }

                Timer += Time.deltaTime;
                // Each time Timer passes 1 second, one bullet is fired; for example, bullets go
                // out near 1.0 s and 2.0 s, and the second one moves the enemy to B_CD.
                if (Timer > 1)
                {
                    ClearTime();
                    Addbullet();
                    DuQiPao++;
                    if (DuQiPao == 2)
                    {
                        DuQiPao = 0;
                        setBState(BehaviourState.B_CD);
                    }
                    //吐出气泡
                }

                // If the attack clip ends before two bullets are fired, the enemy goes back to
                // running instead of cooling down.
                if (!animation.isPlaying)
                {
                    ClearTime();//解决时间累加问题
                    setBState(BehaviourState.B_Run);
                }

                break;

            case BehaviourState.B_Die:
                // Stops the hit flash and any other coroutine each frame, then calls Die once the
                // die01 clip has stopped.
                StopAllCoroutines();
                if (!animation.isPlaying)
                {
                    Die(false);
                }
                break;

            case BehaviourState.B_FaXian:


                SetEnemyOrientPlayer();


                // Attack starts only after the faxian01 clip has finished.
                if (!animation.isPlaying)
                {
                    ClearTime();//解决时间累加问题
                    setBState(BehaviourState.B_Attack);
                }

                break;
            case BehaviourState.B_Idle:
                // Only accumulates Timer; nothing in this switch moves out of B_Idle.
                animation[ActionStateEnemy.idle01.ToString()].wrapMode = WrapMode.Loop;
                Timer += Time.deltaTime;
                break;
            default:
                break;
        }
    }
    void OnGUI()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // cleanerBear is fetched here because B_TakeAway reads its boxFirePoint from the next
        // Update onward.
        if (other.tag == MyData.Tag.weaponXiChenQi.ToString())
        {

            Debug.Log("吸尘器==" + XiChenQi);
            cleanerBear = StageManager.Instance.GetPlayer().GetComponentInChildren<CleanerBear>();
            XiChenQi = true;

        }
    }

    /// <summary>
    /// Both branches destroy the object after 0.5 s, start the story, hide the child
    /// BearStampedeAttack and play the sound; only a death with xichenqi false plays dieEffObj.
    /// </summary>
    private void Die(bool xichenqi)
    {
        if (isDie == 0 && !xichenqi)
        {
            isDie++;
            dieEffObj.Play();
            Destroy(gameObject, 0.5f);
            StoryManager.instance.startStory("s_0_1", true);
            GetComponentInChildren<BearStampedeAttack>().gameObject.SetActive(false);
            Music.Instance().playSound("sg_enemy_die");
        }
        else if (isDie == 0 && xichenqi)
        {
            isDie++;
            Destroy(gameObject, 0.5f);
            StoryManager.instance.startStory("s_0_1", true);
            GetComponentInChildren<BearStampedeAttack>().gameObject.SetActive(false);
            Music.Instance().playSound("sg_enemy_die");
        }


    }

    /// <summary>
    /// Adds this frame's time to the shared Timer and returns true on the frame it reaches the
    /// given time, resetting it to 0.
    /// </summary>
    private bool ArrivedInTime(float time)
    {
        Timer += Time.deltaTime;
        if (Timer >= time)
        {
            Timer = 0f;
            return true;
        }
        else
        {
            return false;
        }
    }
    private void ClearTime()
    {
        Timer = 0;
    }

    #region 父类方法的实现
    public override int getATK()
    {
        // Attack comes from DataEnemy by id and levelType, not from the atk field.
        return DataEnemy.Instant.getAtk(id, GameBean.levelType);
    }
    public override void move()
    {
        // The patrol-limit turn is applied before moving, and the wall and ledge checks run after
        // the move.
        SetMotionDir();
        enemycharacterControl.Move(GetEnemyDir() * enemyDirection * Time.deltaTime);
        RayCast();
    }

    public override void PlayerEnterTriggerBox()
    {
        // Only a running enemy reacts, so entering the box during attack, cooldown or death
        // changes nothing.
        if (bState == BehaviourState.B_Run)
        {
            setBState(BehaviourState.B_FaXian);
        }
    }

    public override void PlayerExitTriggerBox()
    {
    }

    public override void PlayerStayTriggerBox()
    {
    }
    public override void BearOnTheHead()
    {
    }
    #endregion

    RaycastHit hit;

    void RayCast()//碰到墙体转向
    {
        // A 1-unit ray from 0.5 above the feet, along the facing x direction; a non-trigger hit
        // reverses direction, and triggers are ignored.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), new Vector3(GetEnemyDir(), 0, 0),
            out hit, 1))
        {
            if (!hit.collider.isTrigger)
                SetEnemyDir(GetEnemyDir() * -1);
        }

        // A 0.2-unit downward ray from 0.2 ahead; finding no ground there reverses direction.
        if (!Physics.Raycast(new Vector3(transform.position.x + (GetEnemyDir() * 0.2f), transform.position.y, transform.position.z), Vector3.down,
            out hit, 0.2f))
        {
            SetEnemyDir(GetEnemyDir() * -1);
        }


    }

    void SetMotionDir()
    {
        // Flips only when moving toward the passed limit, so an enemy beyond the right limit and
        // facing left keeps walking back into range.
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



    void SetEnemyOrientPlayer()
    {
        // A player at the same x or to the left turns the enemy left; SetEnemyDir is called only
        // when the facing actually differs.
        if (player.position.x - transform.position.x <= 0)
        {
            if (GetEnemyDir() == 1)
                SetEnemyDir(-1);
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

    bool IsEscape()
    {
        // The integer Range returns 0 to 99, so 26 of the 100 values return true.
        if (UnityEngine.Random.Range(0, 100) <= 25)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Runs Attack to completion and then ChangeToRun in sequence.
    /// </summary>
    IEnumerator AttackToRun()//只播放一次动画 播放完后变成跑
    {
        yield return StartCoroutine(Attack());
        yield return StartCoroutine(ChangeToRun());
    }
    IEnumerator ChangeToRun()
    {
        // Polls each frame and sets B_Run once no animation plays; the loop continues until the
        // coroutines are stopped.
        while (true)
        {
            yield return new WaitForSeconds(0.0f);
            if (!animation.isPlaying)
            {
                setBState(BehaviourState.B_Run);
                yield return null;
            }
        }
    }
    IEnumerator Attack()
    {
        // Waits until attack01 reaches step 8 of 39, then fires one bullet; if AttTimes is already
        // 1, it fires none.
        while (AttTimes == 0)
        {
            yield return new WaitForSeconds(0.0f);
            if ((int)(animation[ActionStateEnemy.attack01.ToString()].normalizedTime * 39) == 8)
            {
                AttTimes = 1;
                StartCoroutine(_1miaoHou());
                Addbullet();
            }
        }
        yield return null;
    }
    IEnumerator _1miaoHou()
    {
        yield return new WaitForSeconds(1.0f);

    }

    void XunLuo()
    {
    }


    public void Addbullet()
    {
        //生成子弹
        GameObject bulletObj = BulletPoolMananger.instance.addEnemyBullet(transform.position + new Vector3(0.5f * GetEnemyDir(), 0.6f, 0f) * 1, BulletType.bullet_enemy_0_duqidan_Pre, 999);
        Bullet_enemy_duqidan bullet = bulletObj.GetComponent<Bullet_enemy_duqidan>();
        // dir is set opposite to the CheckHorizontal result; any other result leaves the bullet's
        // dir unchanged.
        if (StageManager.Instance.GetPlayer().CheckHorizontal(transform) == -1)
        {
            bullet.dir = 1;
        }
        else if (StageManager.Instance.GetPlayer().CheckHorizontal(transform) == 1)
        {
            bullet.dir = -1;

        }
        // The angle is 180 when facing left and 0 otherwise, with the damage taken from getATK.
        bullet.init(getATK(), bullet.speed, GetEnemyDir() == -1 ? 180 : 0, 4);
    }

    public override void UnAttack(int attack)
    {
        // The hit effect plays before the hp check, so it also shows on an enemy that is already
        // dead; the early return stops a second death.
        EffectConsole.instance.addEff(caitaBox.transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);
        if (hp <= 0)
            return;
        hp -= attack;
        MoGuHealth.GetComponent<Slider>().value = hp;
        CreatHitText(canvas, attack);

        if (hp <= 0)
        {
            hp = 0;
            // On the killing hit, the enemy and kill counters are updated, the bar is set to 0 and
            // the die clip starts.
            juqingScript.Instance.setEnemy(1);
            MoGuHealth.GetComponent<Slider>().value = hp;
            GameHUDControl.Instance.setKillEnemy(1);
            setBState(BehaviourState.B_Die);
        }
        else
        {
            showhit();
        }
    }

    void showhit()
    {
        // Stopping all coroutines first means only one flash runs at a time, and this also ends
        // any other running coroutine.
        StopAllCoroutines();
        StartCoroutine(showHit());
    }
    IEnumerator showHit()
    {
        // Toggles the second child of the first child every 0.05 s; with count running from 1 to
        // 11, that is 11 toggles in about 0.55 s, after which it is forced visible.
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



    void setBState(BehaviourState newState)
    {
        // Repeated states are ignored so their clip does not restart; B_CD, B_TakeAway and the
        // remaining states fall to default, and Update plays their clips itself.
        if (newState == bState)
            return;
        bState = newState;
        switch (bState)
        {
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

            default:
                break;
        }
    }





    public void IsTakeAway()
    {
        // With levelType 1, the kill goes to the HUD count; otherwise the id is passed to
        // juqingScript. Die(true) then removes the enemy without dieEffObj.
        if (GameBean.levelType == 1)
        {
            GameHUDControl.Instance.setKillEnemy(1);
        }
        else
        {
            juqingScript.Instance.setEnemy(id);
        }
        StopAllCoroutines();

        Die(true);

        XiChenQi = false;
    }
}

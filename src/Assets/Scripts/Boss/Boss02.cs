/*
 * Runs the second boss as a timed state machine whose next state is drawn at random from weighted
 * tables. Start calls Init to read attack and hp from config, hook animation events and switch off
 * attack effects, then hides the meshes until ActiveBoss shows them and clears bossSleep. Each
 * Update, RefreshState counts down timer. When it runs out, GetNextState picks the next state from
 * the hp ratio, the player's distance and the GetNextRate table, and SwitchState plays the clip
 * and sets a new timer. AttackBoss is the damage entry point: at zero hp it forces Die, which
 * halts the loop, and DefeatBoss removes the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// bossId, attack, RegistClipEvent and CreatHitText are used here without being declared, so they
/// come through BossBase; attack is also read by Boss02Attack and by Boss02Spike through
/// StageManager.Instance.boss.
/// </summary>
public class Boss02 : BossBase
{
    public enum StateType
    {
        Sleep,    //睡眠
        Idle1,    //发呆1
        Idle2,    //发呆2
        Attack1,  //攻击1
        Attack2,  //攻击2
        Attack3,  //攻击3
        Attack4,  //攻击4
        Run,      //移动
        Die       //死亡
    }

    /// <summary>
    /// 动画
    /// </summary>
    new Animation animation;

    /// <summary>
    /// While true, RefreshState returns at once, so neither the timer nor movement advances; Init
    /// sets it, ActiveBoss clears it, and entering Die sets it again.
    /// </summary>
    bool bossSleep;

    /// <summary>
    /// Horizontal speed in world units per second during Run; at 60 frames per second that is 30/60
    /// = 0.5 units per frame.
    /// </summary>
    float speed = 30;
    /// <summary>
    /// Starts true and is then flipped by the run clip's events, so RefreshState moves the boss
    /// only during part of each run cycle.
    /// </summary>
    bool canMove = true;  //Boss是否可移动
    float hp;
    float hpMax;

    /// <summary>
    /// Distance between attackPos and the player below which GetNextState takes the close-range
    /// branch (Attack1 or Idle2) whatever the hp phase.
    /// </summary>
    float attackRange;

    /// <summary>
    /// Holds the state that is playing now; GetNextState rewrites it in place through its ref
    /// parameter.
    /// </summary>
    StateType state;
    /// <summary>
    /// Seconds left in the current state; SwitchState sets it per state and RefreshState subtracts
    /// Time.deltaTime.
    /// </summary>
    float timer;
    Transform target;

    /// <summary>
    /// A fixed offset from the boss, recomputed on each non-Attack3, non-Idle1 decision; it is used
    /// for the range check and to choose which way Run moves.
    /// </summary>
    Vector3 attackPos;

    /// <summary>
    /// Taken from the most recently created head and passed to CreatHitText, so hit numbers appear
    /// on that head's canvas; it stays null until CreatHead has run once.
    /// </summary>
    Canvas canvas;
    //雪花刺池
    public SpikeRoot spikeRoot;
    //头颅
    public GameObject headPrefab;
    /// <summary>
    /// Latest head spawned by CreatHead; SwitchState destroys it when Attack4 begins.
    /// </summary>
    GameObject head;
    //警戒视野
    public GameObject sight;//选中攻击范围预警

    /// <summary>
    /// Filled in Start after Init; SetMeshRender toggles every renderer in it to hide or show the
    /// boss.
    /// </summary>
    SkinnedMeshRenderer[] childMeshRenders;

    //攻击盒子
    public GameObject attBox;

    //攻击的头
    Boss02Head snowManHead;

    //Boss特效
    public GameObject[] txAttack1;
    public GameObject[] txAttack2;
    public GameObject[] txAttack3;
    public GameObject[] txAttack4;
    /// <summary>
    /// effect1 must carry a TrailRenderer, because CreatEffect reads it with GetComponent; its
    /// trail and effect2 are on only for Attack3 and Attack4.
    /// </summary>
    public GameObject effect1;
    public GameObject effect2;


    /// <summary>
    /// 初始化信息
    /// </summary>
    protected override void Init()
    {
        // Key used with GameBean.levelType to fetch this boss's attack and hp row from the config
        // tables.
        bossId = 2;

        //Boss状态操作
        BossData bossData = ConfigManage.Instant.excelManage.ReadBossData(bossId,GameBean.levelType);
        //最大攻击力
        attack = bossData.attack;
        //血量
        hp = bossData.hp;
        // Kept as the full-health value so that hp / hpMax gives the 0–1 ratio for the HUD bar and
        // for the 0.75 and 0.30 phase thresholds.
        hpMax = hp;
        //一定范围内才攻击
        attackRange = 2;
        //状态
        bossSleep = true;
        // The boss begins asleep; ActiveBoss later replays Sleep, whose 5 s timer leads into the
        // first real decision.
        state = StateType.Sleep;

        //目标位置
        target = StageManager.Instance.GetPlayer().transform;

        // Every clip name used below and in SwitchState must exist on this Animation component.
        animation = GetComponent<Animation>();

        //移动的时候，使Boss的移动停止
        AnimationClip runClip = animation.GetClip("run");
        // ActiveMove then DeactiveMove fire at these points of the run clip, so canMove is true
        // only in the window between them on each pass.
        RegistClipEvent(runClip, "ActiveMove", 0.08f);
        RegistClipEvent(runClip, "DeactiveMove", 0.16f);

        //在zuogong2的时候，创造雪刺
        AnimationClip attack02Clip = animation.GetClip("attack02");
        // attack02 triggers CreatSpike partway through, which asks spikeRoot to drop icicles.
        RegistClipEvent(attack02Clip, "CreatSpike", 0.24f);

        //boss死亡
        AnimationClip dieClip = animation.GetClip("die");

        RegistClipEvent(dieClip, "Death", 1.28f);

        // The melee hitbox starts off, so it can only hurt the player in the attack01 window
        // below.
        DisableAttBox();

        //雪碧棍攻击
        AnimationClip attack01 = animation.GetClip("attack01");
        // attBox is active only between these two event times of attack01; Boss02Attack also
        // checks that the state is Attack1 before dealing damage.
        RegistClipEvent(attack01, "EnableAttBox", 1.4f);
        RegistClipEvent(attack01, "DisableAttBox", 1.6f);

        // No case in CreatEffect matches 0, so this call only turns every attack effect off.
        CreatEffect(0);
    }

    void Start()
    {
        // Init has to run first, because SetMeshRender below and RefreshState depend on fields it
        // sets.
        Init();
        // Registers this boss with StageManager; Boss02Spike reads its attack from there.
        StageManager.Instance.boss = this;

        childMeshRenders = transform.GetComponentsInChildren<SkinnedMeshRenderer>();

        // Keeps the boss hidden until ActiveBoss makes it visible.
        SetMeshRender(false);
    }

    void SetMeshRender(bool visible)
    {
        foreach(SkinnedMeshRenderer renderer in childMeshRenders)
        {
            renderer.enabled = visible;
        }
    }

    void Update()
    {
        RefreshState();
    }

    void OnGUI()
    {
    }
    //激活Ｂｏｓｓ
    public void ActiveBoss()
    {
        // Lets RefreshState run, opens the HP bar after a 5 s delay, and replays the Sleep
        // entrance. When its 5 s timer expires, GetNextState turns Sleep into Idle2 and chooses
        // from there.
        bossSleep = false;
        StartCoroutine(CallBloodSlider(5));
        SetMeshRender(true);
        state = StateType.Sleep;
        SwitchState(state);
    }

    /// <summary>
    /// Applies damage and updates the HUD with the new hp/hpMax ratio. When hp reaches zero or
    /// below, it clamps hp to 0 and switches to Die, which sets bossSleep. It then closes the HP
    /// bar, destroys any live head, requests the next level page and starts DefeatBoss.
    /// </summary>
    public void AttackBoss(int attack)
    {
        this.hp -= attack;
        // canvas is the one taken from the latest head; Boss02Head forwards player hits here
        // through its OnTriggerEnter.
        CreatHitText(canvas, attack);
        GameHUDControl.Instance.setBossHp(this.hp/this.hpMax);
       
        if (this.hp <= 0)
        {
            this.hp = 0;
            state = StateType.Die;
            SwitchState(state);
            GameHUDControl.Instance.openBossHp(1);
            if(snowManHead != null)
            {
                snowManHead.DestroyGameObject();
            }
            LevelDownLoadManager.Instance.DownLoadNextPage(GameBean.guanID);
            StartCoroutine(DefeatBoss());
        }
    }

    /// <summary>
    /// After 3.5 s, levels other than type 0 notify the player through OnBossEnd; 0.1 s later the
    /// boss is destroyed. Unity defers Destroy to the end of the frame, so the story start for
    /// level type 0 still runs in this step.
    /// </summary>
    IEnumerator DefeatBoss()
    {
        yield return new WaitForSeconds(3.5f);
        if (GameBean.levelType != 0) StageManager.Instance.GetPlayer().OnBossEnd();
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);

        if (GameBean.levelType == 0)
        {
            StoryManager.instance.startStory("s_23_1", true);
        }
        
    }

    /// <summary>
    /// Waits the given seconds, then opens the boss HP bar; ActiveBoss passes 5.
    /// </summary>
    IEnumerator CallBloodSlider(float time)
    {
        yield return new WaitForSeconds(time);
        GameHUDControl.Instance.openBossHp(0);
    }

    /// <summary>
    /// Does nothing while asleep. When timer expires it picks and plays the next state. Otherwise,
    /// in Run with canMove set, it steps the boss along x toward the side the player is on,
    /// comparing the player with attackPos rather than with the boss's own position.
    /// </summary>
    void RefreshState()
    {
        if(bossSleep)
        {
            return;
        }

        //计时器
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            // state is the field itself, so GetNextState overwrites it directly and SwitchState
            // then plays the new value and resets timer.
            GetNextState(ref state);
            SwitchState(state);
        }
        else if (state == StateType.Run && canMove)
        {
            if (attackPos.x < target.position.x)
            {
                transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
            }
            else
            {
                transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// 获得下一个状态
    /// </summary>
    /// <param name="state">State.</param>
    void GetNextState(ref StateType state)
    {
        // Sleep has no row in the rate tables, so it is turned into Idle2 first and the choice
        // below is made from Idle2's row.
        if (state == StateType.Sleep)
        {
            state = StateType.Idle2;
        }
        // range is the hp fraction: 0.75 and up is the first phase, 0.30 up to 0.75 the second,
        // and below 0.30 the third. For example, 600 of 1000 hp gives 0.6, which is the second
        // phase.
        float range = hp / hpMax;
        // The entries read below are: 0 for the Attack1 chance at close range, 2 for Attack2, 3
        // for Attack3, 4 for Attack4 after Attack3, and 5 for Run. Later outcomes compare one
        // random value against running sums of these entries.
        float[] rate = GetNextRate(range, state);

        // Attack3 is settled before any distance check. Every Attack3 row has rate[4] = 0, and
        // Random.value is never below 0, so Attack3 always leads to Idle1 and a head is spawned.
        if (state == StateType.Attack3)
        {
            state = UnityEngine.Random.value < rate[4] ? StateType.Attack4 : StateType.Idle1;
            if(state == StateType.Idle1)
            {
                CreatHead();
            }
        }
        else if (state == StateType.Idle1)
        {
            // Idle1 always leads to Attack4, and SwitchState destroys the head when Attack4
            // starts, giving the chain Attack3 → Idle1 → Attack4.
            state = StateType.Attack4;
        }
        else
        {
            //这里调整触发技能的区域，使技能释放位置靠近Boss
            attackPos = transform.position + new Vector3(-5.12f, 1.1f, -6);
            // Close to the player, the choice is Attack1 or Idle2 only. For example, the
            // first-phase Idle2 row has rate[0] = 0.85, so an 85% chance of Attack1.
            if (Vector3.Distance(attackPos, target.position) < attackRange)
            {
                state = UnityEngine.Random.value < rate[0] ? StateType.Attack1 : StateType.Idle2;
            }
            else
            {
                // First phase at a distance: Attack2 is never chosen. For example, from Attack1
                // with rate[3] = 0.4 and rate[5] = 0.4, a value below 0.4 gives Attack3, 0.4 to
                // 0.8 gives Run, and the remaining 20% gives Idle2.
                if (range >= 0.75f)
                {
                    switch (state)
                    {
                        case StateType.Idle2:
                            state = UnityEngine.Random.value < rate[3] ? StateType.Attack3 : StateType.Run;
                            break;
                        case StateType.Attack1:
                            float ran1 = UnityEngine.Random.value;
                            if (ran1 < rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran1 >= rate[3] && ran1 < rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        case StateType.Attack2:
                            float ran2 = UnityEngine.Random.value;
                            if (ran2 < rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran2 >= rate[3] && ran2 < rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        case StateType.Attack3:
                            state = UnityEngine.Random.value < rate[4] ? StateType.Attack4 : StateType.Idle1;
                            break;
                        case StateType.Attack4:
                            float ran3 = UnityEngine.Random.value;
                            if (ran3 < rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran3 >= rate[3] && ran3 < rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        // From Run in the first phase there is no further Run: rate[3] = 0.6, so
                        // 60% Attack3 and 40% Idle2.
                        case StateType.Run:
                            state = UnityEngine.Random.value < rate[3] ? StateType.Attack3 : StateType.Idle2;
                            break;
                    }
                }
                else if (range < 0.75f && range >= 0.30f)
                {
                    // Second phase, where Attack2 joins through rate[2]. For example, from Idle2
                    // with rate[2] = 0.4 and rate[3] = 0.4, a value below 0.4 gives Attack2, 0.4
                    // to 0.8 gives Attack3, and the rest (20%) gives Run.
                    switch (state)
                    {
                        case StateType.Idle2:
                            float ran1 = UnityEngine.Random.value;
                            if (ran1 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran1 >= rate[2] && ran1 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = StateType.Run;
                            }
                            break;
                        // Four-way split on cumulative sums. With this phase's Attack1 row (0.35,
                        // 0.4, 0.15), a value below 0.35 gives Attack2, below 0.75 gives Attack3,
                        // below 0.9 gives Run, and the last 10% gives Idle2.
                        case StateType.Attack1:
                            float ran2 = UnityEngine.Random.value;
                            if (ran2 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran2 >= rate[2] && ran2 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran2 >= rate[2] + rate[3] && ran2 < rate[2] + rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        // Attack2 can follow itself, so icicle drops can chain.
                        case StateType.Attack2:
                            float ran3 = UnityEngine.Random.value;
                            if (ran3 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran3 >= rate[2] && ran3 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran3 >= rate[2] + rate[3] && ran3 < rate[2] + rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        case StateType.Attack3:
                            state = UnityEngine.Random.value < rate[4] ? StateType.Attack4 : StateType.Idle1;
                            break;
                        case StateType.Attack4:
                            float ran4 = UnityEngine.Random.value;
                            if (ran4 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran4 >= rate[2] && ran4 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran4 >= rate[2] + rate[3] && ran4 < rate[2] + rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        // From Run only Attack2, Attack3 or Idle2 can follow; the Run row's
                        // rate[5] is 0 and is not read here.
                        case StateType.Run:
                            float ran5 = UnityEngine.Random.value;
                            if (ran5 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran5 >= rate[2] && ran5 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                    }
                }
                else
                {
                    // Third phase, same branching as the second phase but with weights from the
                    // lowest-hp table. For example, from Run (0.55, 0.35): 55% Attack2, 35%
                    // Attack3, and 10% Idle2.
                    switch (state)
                    {
                        case StateType.Idle2:
                            float ran1 = UnityEngine.Random.value;
                            if (ran1 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran1 >= rate[2] && ran1 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = StateType.Run;
                            }
                            break;
                        case StateType.Attack1:
                            float ran2 = UnityEngine.Random.value;
                            if (ran2 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran2 >= rate[2] && ran2 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran2 >= rate[2] + rate[3] && ran2 < rate[2] + rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        case StateType.Attack2:
                            float ran3 = UnityEngine.Random.value;
                            if (ran3 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran3 >= rate[2] && ran3 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran3 >= rate[2] + rate[3] && ran3 < rate[2] + rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        case StateType.Attack3:
                            state = UnityEngine.Random.value < rate[4] ? StateType.Attack4 : StateType.Idle1;
                            break;
                        case StateType.Attack4:
                            float ran4 = UnityEngine.Random.value;
                            if (ran4 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran4 >= rate[2] && ran4 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else if (ran4 >= rate[2] + rate[3] && ran4 < rate[2] + rate[3] + rate[5])
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                        case StateType.Run:
                            float ran5 = UnityEngine.Random.value;
                            if (ran5 < rate[2])
                            {
                                state = StateType.Attack2;
                            }
                            else if (ran5 >= rate[2] && ran5 < rate[2] + rate[3])
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = StateType.Idle2;
                            }
                            break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// 获取下一状态的概率
    /// </summary>
    /// <returns>The next rate.</returns>
    /// <param name="range">Range.</param>
    /// <param name="type">Type.</param>
    float[] GetNextRate(float range, StateType type)
    {
        // Returns an 8-entry weight row chosen by hp phase and the current state. Sleep and Die
        // have no case and yield null; GetNextState maps Sleep to Idle2 first, and once in Die
        // RefreshState stops calling it.
        float[] rate = null;

        // These 0.75 and 0.30 thresholds match the ones in GetNextState, so a row is always read
        // under the phase it was written for.
        if (range >= 0.75f)
        {
            switch (type)
            {
                case StateType.Idle1:
                    rate = new float[] { 0, 0, 0, 0, 1, 0, 0, 0 };
                    break;
                case StateType.Idle2:
                    rate = new float[] { 0.85f, 0.15f, 0f, 0.5f, 0f, 0.5f, 0.0f, 0f };
                    break;
                case StateType.Attack1:
                    rate = new float[] { 0.5f, 0.5f, 0.0f, 0.4f, 0.0f, 0.4f, 0.0f, 0.2f };
                    break;
                case StateType.Attack2:
                    rate = new float[] { 0.5f, 0.5f, 0.0f, 0.3f, 0.0f, 0.4f, 0.0f, 0.2f };
                    break;
                case StateType.Attack3:
                    rate = new float[] { 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0 };
                    break;
                case StateType.Attack4:
                    rate = new float[] { 0.5f, 0.5f, 0f, 0.4f, 0f, 0.4f, 0.0f, 0.2f };
                    break;
                case StateType.Run:
                    rate = new float[] { 0.7f, 0.3f, 0f, 0.6f, 0f, 0f, 0.0f, 0.4f };
                    break;
            }
        }
        else if (range < 0.75f && range >= 0.30f)
        {
            switch (type)
            {
                case StateType.Idle1:
                    rate = new float[] { 0, 0, 0, 0, 1, 0, 0, 0 };
                    break;
                case StateType.Idle2:
                    rate = new float[] { 0.9f, 0.1f, 0.4f, 0.4f, 0f, 0.2f, 0.0f, 0f };
                    break;
                case StateType.Attack1:
                    rate = new float[] { 0.6f, 0.4f, 0.35f, 0.4f, 0f, 0.15f, 0.0f, 0.1f };
                    break;
                case StateType.Attack2:
                    rate = new float[] { 0.6f, 0.4f, 0.35f, 0.4f, 0f, 0.15f, 0.0f, 0.1f };
                    break;
                case StateType.Attack3:
                    rate = new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f };
                    break;
                case StateType.Attack4:
                    rate = new float[] { 0.6f, 0.4f, 0.4f, 0.35f, 0f, 0.15f, 0.0f, 0.1f };
                    break;
                case StateType.Run:
                    rate = new float[] { 0.8f, 0.2f, 0.5f, 0.3f, 0f, 0f, 0.0f, 0.2f };
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case StateType.Idle1:
                    rate = new float[] { 0, 0, 0, 0, 1, 0, 0, 0 };
                    break;
                case StateType.Idle2:
                    rate = new float[] { 1f, 0f, 0.4f, 0.4f, 0f, 0.2f, 0.0f, 0f };
                    break;
                case StateType.Attack1:
                    rate = new float[] { 0.7f, 0.3f, 0.4f, 0.4f, 0f, 0.1f, 0.0f, 0.1f };
                    break;
                case StateType.Attack2:
                    rate = new float[] { 0.7f, 0.3f, 0.35f, 0.55f, 0f, 0.05f, 0.0f, 0.05f };
                    break;
                case StateType.Attack3:
                    rate = new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f };
                    break;
                case StateType.Attack4:
                    rate = new float[] { 0.7f, 0.3f, 0.35f, 0.45f, 0f, 0.1f, 0.0f, 0.1f };
                    break;
                case StateType.Run:
                    rate = new float[] { 0.9f, 0.1f, 0.55f, 0.35f, 0f, 0f, 0.0f, 0.1f };
                    break;
            }
        }

        return rate;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="state">State.</param>
    void SwitchState(StateType state)
    {
        // Each case cross-fades the state's clip over 0.1 s and sets timer to how long the boss
        // stays in that state before the next decision.
        switch (state)
        {
            case StateType.Sleep:
                animation.CrossFade("chuchang", 0.1f);
                timer = 5f;
                break;
            case StateType.Idle1:
                animation.CrossFade("idle01", 0.1f);
                timer = 4.8f;
                break;
            case StateType.Idle2:
                animation.CrossFade("idle02", 0.1f);
                timer = 2.4f;
                break;
            case StateType.Attack1:
                // Rewinds attack01 when it is already playing, so a repeated Attack1 starts from
                // the beginning, replays its hitbox events, and does not just carry on.
                if(animation.IsPlaying("attack01"))
                {
                    animation["attack01"].normalizedTime = 0;
                }
                animation.CrossFade("attack01", 0.1f);
                CreatEffect(1);
                timer = 2.2f;
                break;
            case StateType.Attack2:
                animation.CrossFade("attack02", 0.1f);
                CreatEffect(2);
                timer = 1.28f;
                break;
            case StateType.Attack3:
                animation.CrossFade("attack03", 0.1f);
                CreatEffect(3);
                timer = 4.1f;
                break;
            case StateType.Attack4:
                // Removes the head spawned during the preceding Idle1 before the Attack4 animation
                // starts.
                if (head!=null)
                {
                    Destroy(head);
                }
                animation.CrossFade("attack04", 0.1f);
                CreatEffect(4);
                timer = 5f;
                break;
            case StateType.Run:
                animation.CrossFade("run", 0.1f);
                timer = 1;
                break;
            // Setting bossSleep here stops RefreshState, so no later decision can pull the boss
            // out of Die.
            case StateType.Die:
                animation.CrossFade("die", 0.1f);
                timer = 3.33f;
                bossSleep = true;
                break;
            default:
                break;
        }
        Debug.Log("当前状态" + state + "当前时间:" + timer);
    }

    /// <summary>
    /// First switches off all four effect groups, the effect1 trail and effect2. It then turns on
    /// the group matching id 1–4, and ids 3 and 4 also turn the trail and effect2 back on. Any
    /// other id, such as the 0 from Init, leaves everything off.
    /// </summary>
    void CreatEffect(int id)
    {
        for (int i = 0; i < txAttack1.Length; i++)
        {
            txAttack1[i].SetActive(false);
        }
        for (int i = 0; i < txAttack2.Length; i++)
        {
            txAttack2[i].SetActive(false);
        }
        for (int i = 0; i < txAttack3.Length; i++)
        {
            txAttack3[i].SetActive(false);
        }
        for (int i = 0; i < txAttack4.Length; i++)
        {
            txAttack4[i].SetActive(false);
        }

        effect1.GetComponent<TrailRenderer>().enabled = false;
        effect2.SetActive(false);

        switch (id)
        {
            case 1:
                for (int i = 0; i < txAttack1.Length; i++)
                {
                    txAttack1[i].SetActive(true);
                }

                break;
            case 2:
                for (int i = 0; i < txAttack2.Length; i++)
                {
                    txAttack2[i].SetActive(true);
                }
                break;
            case 3:
                for (int i = 0; i < txAttack3.Length; i++)
                {
                    txAttack3[i].SetActive(true);
                }

                effect1.GetComponent<TrailRenderer>().enabled = true;
                effect2.SetActive(true);
                break;
            case 4:
                for (int i = 0; i < txAttack4.Length; i++)
                {
                    txAttack4[i].SetActive(true);
                }
                effect1.GetComponent<TrailRenderer>().enabled = true;
                effect2.SetActive(true);
                break;
        }
    }



    /// <summary>
    /// 创建头颅
    /// </summary>
    void CreatHead()
    {
        Debug.Log("创建一个头");
        // A warning marker from the sight prefab appears at the player's x, 1.25 above the boss,
        // as a child of the boss, and is destroyed after 1 s.
        GameObject obj = Instantiate(sight);
        obj.transform.parent = transform;
        obj.transform.localScale = Vector3.one;

        obj.transform.position = new Vector3(target.position.x, transform.position.y + 1.25f, 0);

        Destroy(obj, 1f);

        // The head is parented to the boss, and Boss02Head relies on this: it finds Boss02 through
        // its parent in Start, in OnDestroy and when forwarding damage.
        head = Instantiate(headPrefab, transform);
        AssignObjectForSnowManHead(head.GetComponent<Boss02Head>());
        // Hit numbers from AttackBoss are shown on the canvas inside this head.
        canvas = head.GetComponentInChildren<Canvas>();

        // forward is true when the boss stands to the right of the player.
        bool forward = transform.position.x > target.transform.position.x;
        head.GetComponent<Boss02Head>().SetInit(target.position, attack, transform.position.y + 1.25f, forward);
        // The head starts 30 local units above the boss; the DOMove started in SetInit then drops
        // it toward the player's x.
        head.transform.localPosition = new Vector3(0, 30, 0);
        head.transform.localScale = Vector3.one;
        head.transform.rotation = Quaternion.identity;

    }

    /// <summary>
    /// 雪刺下落
    /// </summary>
    void CreatSpike()
    {
        // Called by the attack02 animation event registered in Init.
        spikeRoot.FallSpikes();
    }

    void Death()
    {

    }

    /// <summary>
    /// Animation event on the run clip that lets RefreshState move the boss.
    /// </summary>
    void ActiveMove()
    {
        canMove = true;
    }

    /// <summary>
    /// Animation event on the run clip that stops movement until ActiveMove fires again.
    /// </summary>
    void DeactiveMove()
    {
        canMove = false;
    }

    /// <summary>
    /// Read by Boss02Attack to gate melee damage and by Boss02Head to skip its rise after death.
    /// </summary>
    public StateType CurrentState
    {
        get { return state; }
    }

    /// <summary>
    /// 开启攻击盒子
    /// </summary>
    void EnableAttBox()
    {
        // Called by the attack01 event to turn on the melee hitbox.
        attBox.SetActive(true);
    }

    /// <summary>
    /// 关闭攻击盒子
    /// </summary>
    void DisableAttBox()
    {
        attBox.SetActive(false);
    }

    /// <summary>
    /// 清空头颅引用
    /// </summary>
    public void AssignSnowManHeadToNull()
    {
        // Called from Boss02Head.OnDestroy, so AttackBoss does not try to destroy a head that is
        // already gone.
        snowManHead = null;
    }

    /// <summary>
    /// Stores the head component so AttackBoss can destroy the head when the boss dies.
    /// </summary>
    void AssignObjectForSnowManHead(Boss02Head external)
    {
        snowManHead = external;
    }

}

/*
 * Runs a boss enemy as a timer-driven state machine: Update calls RefreshState, which counts timer
 * down and, when it runs out, lets GetNextState pick the next StateType by a weighted random draw
 * and SwitchState play its animation, set a fresh timer and start its effects. The weights come
 * from GetNextRate and depend on the current state and on which band the remaining HP fraction
 * falls in (0.75 and up, 0.3 up to 0.75, below 0.3). The boss starts asleep and raised out of view
 * until ActiveBoss wakes it, and AttackBoss lowers hp and leads into the Die path, which ends in
 * the object being destroyed. The laser sweep (Attack3) bypasses the timer: a tween and a
 * coroutine move the boss, and an animation event on the clip attack03_03 calls ChangeToNextState
 * to resume choosing. Two spawned SaucerMan objects are tracked in alien01 and alien02, and
 * GetNextState never picks Attack4 while either is still set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Boss03 : BossBase
{
    #region 字段以及变量属性声明
    /// <summary>
    /// States of the boss AI. Sleep is the state set in Init, Die is entered only from AttackBoss,
    /// and GetNextState chooses among Idle, Attack1 to Attack4 and Run.
    /// </summary>
    public enum StateType
    {
        Sleep=0,
        Idle,
        Hit,
        Attack1,
        Attack2,
        Attack3,
        Attack4,
        Run,
        Die
    }

    /// <summary>
    /// Legacy Animation component, fetched in Init and used for every CrossFade and for the clips
    /// whose events Start registers.
    /// </summary>
    private Animation animation;
    /// <summary>
    /// While true, RefreshState does nothing. It is true from Init until ActiveBoss, and again once
    /// the Die state is entered.
    /// </summary>
    private bool bossSleep;
    /// <summary>
    /// Current hit points, loaded from config in Init and reduced by AttackBoss. Divided by hpMax,
    /// it selects the behaviour band in GetNextState.
    /// </summary>
    private float hp;
    private float hpMax;
    private float attackRange;
    /// <summary>
    /// Horizontal speed of the Attack3 sweep in units per second. Attack03Player multiplies it by
    /// moveDir and the frame time.
    /// </summary>
    private float speed=3;

    private bool canMove=true;
    private StateType state;
    /// <summary>
    /// Seconds left in the current state. SwitchState sets it and RefreshState counts it down,
    /// picking a new state when it reaches zero or below. It is ignored during Attack3.
    /// </summary>
    private float timer;

    /// <summary>
    /// The player's transform. Attack1 moves toward its x, and GetDir compares against it.
    /// </summary>
    private Transform target;
    private Vector3 attackPos;
    private Vector2 range;
    /// <summary>
    /// Target position for the Run state, set once by SwitchState and tweened toward each frame by
    /// RefreshState.
    /// </summary>
    private Vector3 destination;

    public Canvas canvas;
    public LaserRoot laserRoot;
    public GameObject effAttack2;
    public GameObject effAttack3;
    public GameObject effHit;
    public GameObject effDie;

    public GameObject alien;
    public Transform alienBirthPos;
    private float creatAlienTime;

    public ParticleSystem LaserBeam;

    /// <summary>
    /// Horizontal bounds, 7 units either side of the spawn x. Run turns back at them, the Attack3
    /// sweep stops at them, and Attack3 is allowed only strictly between them.
    /// </summary>
    private float RightPos_X;
    private float LeftPos_X;

    private float movingTime;

    private float UpPos_Y;
    private float DownPos_Y;
    /// <summary>
    /// Direction of the Attack3 sweep, -1 or +1, chosen by GetDir when the sweep starts.
    /// </summary>
    private int moveDir;

    /// <summary>
    /// References to the two aliens spawned by Attack4. They are cleared by AssignSaucerManToNull
    /// and read by SaucerMenInSceneIsNull to decide whether another spawn is allowed.
    /// </summary>
    private SaucerMan alien01;
    private SaucerMan alien02;

    /// <summary>
    /// Resting height, captured in Awake before Init lifts the boss out of view. Both the entry
    /// descent and the return after Attack3 move the boss back to it.
    /// </summary>
    private float originalPos_Y;
    private float att3Pos_Y;

    //协程对象
    private Coroutine attack03_coroutine;
    #endregion

    #region 基类方法重写
    /// <summary>
    /// Loads stats for boss id 3 and the current level type, then puts the boss into its dormant
    /// setup. It runs from Start, so the Awake values already exist when it lifts the boss by 7
    /// units.
    /// </summary>
    protected override void Init()
    {

        //武器在此处有配置表可以读取
        bossId = 3;

        // The config row gives attack and hp, and hpMax keeps the starting hp so later hp / hpMax
        // gives a fraction from 1 down to 0.
        BossData _singleData = ConfigManage.Instant.excelManage.ReadBossData(bossId, GameBean.levelType);

        this.attack = _singleData.attack;
        this.hp = _singleData.hp;

        hpMax = hp;

        attackRange = 5;
        range = new Vector2(10, 6);
        bossSleep = true;
        state = StateType.Sleep;
        target = StageManager.Instance.GetPlayer().transform;
        animation = GetComponent<Animation>();
        // Hides the Attack3 and death effects until their states turn them on. The death effect is
        // re-enabled only by SwitcheEffect for Die.
        effAttack3.SetActive(false);
        effDie.SetActive(false);
		// Moves the boss 7 units up. PresentInPlayerView later tweens it back to originalPos_Y,
		// which Awake recorded before this lift.
		GetOutOfPlayerView ();
    }
    #endregion

    #region Unity脚本周期
    /// <summary>
    /// Records the arena bounds and heights from the spawn position. Awake runs before Start, so
    /// these values come from the un-lifted position.
    /// </summary>
    void Awake()
    {
        LeftPos_X = transform.position.x - 7f;
        RightPos_X = transform.position.x + 7f;

        this.UpPos_Y = transform.position.y + 3f;
        this.DownPos_Y = transform.position.y - 2f;

        this.movingTime = 5;

        this.creatAlienTime = 1;

        this.originalPos_Y = transform.position.y;
        //此为面具的高度
        this.att3Pos_Y = 62.16f;
    }

    // Use this for initialization
    void Start()
    {
        // Init must run before the clip lookups below, because it assigns the animation field they
        // use.
        Init();

        // Registers this boss with the stage so other code can reach it, for example to call
        // AttackBoss or AssignSaucerManToNull.
        StageManager.Instance.boss = this;


        AnimationClip _attack3_03_clip = animation.GetClip("attack03_03");
        // The method names are passed as strings, so renaming ChangeToNextState or CreatAtt02Bomb
        // would break these event hookups without any compile error. The attack03_03 event at 0.6
        // s is the only way out of Attack3, and the attack02 event at 0.8 s drops the bomb.
        RegistClipEvent(_attack3_03_clip, "ChangeToNextState", 0.6f);

        AnimationClip _attack2_clip = animation.GetClip("attack02");
        RegistClipEvent(_attack2_clip, "CreatAtt02Bomb", 0.8f);
    }

    // Update is called once per frame
    void Update()
    {
        RefreshState();
    }
    #endregion
    

    #region 供其他类调用的方法
    /// <summary>
    /// Wakes the boss: it starts idling while still lifted, begins descending at 1 s (a 3 s tween,
    /// so it arrives at about 4 s) and opens the boss HP bar at 2.5 s.
    /// </summary>
    public void ActiveBoss()
    {
        bossSleep = false;
        state = StateType.Idle;
        SwitchState(state);
		StartCoroutine (DelayFunc (1, () => {
			PresentInPlayerView();
		}));

		StartCoroutine (DelayFunc (2.5f, () => {
			GameHUDControl.Instance.openBossHp(0);
		}));
    }

    /// <summary>
    /// Applies player damage: shakes the boss, shows floating damage text, updates the HP bar with
    /// hp / hpMax, and starts the death sequence on the first hit that takes hp to 0 or below.
    /// </summary>
    public void AttackBoss(int attack)
    {
        Debug.Log("Boss03收到伤害："+attack);

        this.transform.DOShakePosition(1, 0.1f);

        hp -= attack;
        CreatHitText(canvas, attack);

        GameHUDControl.Instance.setBossHp(hp / hpMax);

        // The state check means that hits landing after death has begun do not start a second
        // DefeatBoss or restart the Die state.
        if (hp <= 0 && state != StateType.Die)
        {
            hp = 0;
            state = StateType.Die;
            SwitchState(state);

            StartCoroutine(DefeatBoss());
        }
    }

    /// <summary>
    /// Waits 3 s so the die animation and the rising death effect can play, then destroys the
    /// object with a further 1 s delay, tells the player the fight ended and calls openBossHp(1).
    /// </summary>
    private IEnumerator DefeatBoss()
    {
        yield return new WaitForSeconds(3.0f);

        Death();

        StageManager.Instance.GetPlayer().OnBossEnd();

        GameHUDControl.Instance.openBossHp(1);
    }
    #endregion

    #region 内部工具方法
    /// <summary>
    /// Per-frame driver. It skips everything while sleeping or dead, and during Attack3, whose end
    /// comes from the attack03_03 clip event through ChangeToNextState rather than from the timer.
    /// </summary>
    private void RefreshState()
    {
        if (bossSleep)
        {
            return;
        }

        if (state==StateType.Attack3)
        {
            return;
        }

        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            // State is passed by ref, so GetNextState overwrites the field and SwitchState then
            // applies the new value and resets timer.
            GetNextState(ref state);
            SwitchState(state);
        }
        else
        {
            if (state == StateType.Run)
            {
                // Each Run frame starts a new 1 s linear tween toward the destination fixed when
                // Run was entered.
                transform.DOMove(destination, 1).SetEase(Ease.Linear);
            }
        }
    }

    /// <summary>
    /// Picks the next state from the current one. It draws Random.value in [0,1] and walks
    /// cumulative sums of the weights from GetNextRate. Index 0 weights Attack1, 1 Attack2, 2
    /// Attack3, 3 Attack4, 4 Run and 5 Idle, though each branch adds them in its own order.
    /// Whatever the thresholds leave uncovered, including a draw of exactly 1, falls to the last
    /// branch. That branch is Run if an alien is alive, otherwise Attack4. Attack3 is never picked
    /// in the top HP band.
    /// </summary>
    private void GetNextState(ref StateType state)
    {
        // HP fraction that selects the band, for example hp 600 of hpMax 1000 gives 0.6, the
        // middle band.
        float _hp = hp / hpMax;
        float[] rate = GetNextRate(_hp, state);

        attackPos = transform.position;

        // Top band. Example from Attack1 with weights {0.1,0.3,0,0.3,0.2,0.1}: a draw below 0.1
        // repeats Attack1, 0.1 to 0.2 gives Idle, 0.2 to 0.4 Run, 0.4 to 0.7 Attack2, and 0.7 or
        // more gives Run if an alien is alive, otherwise Attack4.
        if (_hp >= 0.75f)
        {
            switch (state)
            {
                case StateType.Run:
                    // With any alien still alive, Run, Attack4 and Idle keep the boss running. A
                    // new Attack4 spawn waits until both aliens are gone.
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState = UnityEngine.Random.value;
                        if (_getState < rate[1])
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState >= rate[1] && _getState < (rate[1] + rate[5]))
                        {
                            state = (StateType.Idle);
                        }
                        else if (_getState >= (rate[1] + rate[5]) && _getState < (rate[1] + rate[5] + rate[0]))
                        {
                            state = StateType.Attack1;
                        }
                        else if (!SaucerMenInSceneIsNull())
                        {
                            state = StateType.Run;
                        }
                        else
                        {
                            state = StateType.Attack4;
                        }
                    }
                    break;
                case StateType.Attack1:
                    float _getState1 = UnityEngine.Random.value;
                    if (_getState1 < rate[0])
                    {
                        state = StateType.Attack1;
                    }
                    else if (_getState1 >= rate[0] && _getState1 < (rate[0] + rate[5]))
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState1 >= (rate[0] + rate[5]) && _getState1 < (rate[0] + rate[5] + rate[4]))
                    {
                        state = StateType.Run;
                    }
                    else if (_getState1 >= (rate[0] + rate[5] + rate[4]) && _getState1 < (rate[0] + rate[5] + rate[4] + rate[1]))
                    {
                        state = StateType.Attack2;
                    }
                    else if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        state = StateType.Attack4;
                    }
                    break;
                case StateType.Attack2:
                    float _getState2 = UnityEngine.Random.value;
                    if (_getState2 < rate[1])
                    {
                        state = StateType.Attack2;
                    }
                    else if (_getState2 >= rate[1] && _getState2 < (rate[1] + rate[5]))
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState2 >= (rate[1] + rate[5]) && _getState2 < (rate[1] + rate[5] + rate[4]))
                    {
                        state = StateType.Run;
                    }
                    else if (_getState2 >= (rate[1] + rate[5] + rate[4]) && _getState2 < (rate[1] + rate[5] + rate[4] + rate[0]))
                    {
                        state = StateType.Attack1;
                    }
                    else if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        state = StateType.Attack4;
                    }
                    break;
                // Attack3 and Hit keep the current state in this band. The Attack3 weights here
                // are all zero and nothing in this band switches to Attack3.
                case StateType.Attack3:
                    break;
                case StateType.Attack4:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState4 = UnityEngine.Random.value;
                        if (_getState4 < rate[3])
                        {
                            if (!SaucerMenInSceneIsNull())
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Attack4;
                            }
                        }
                        else if (_getState4 >= rate[3] && _getState4 < (rate[3] + rate[5]))
                        {
                            state = StateType.Idle;
                        }
                        else if (_getState4 >= (rate[3] + rate[5]) && _getState4 < (rate[3] + rate[5] + rate[0]))
                        {
                            state = StateType.Attack1;
                        }
                        else if (_getState4 >= (rate[3] + rate[5] + rate[0]) && _getState4 < (rate[3] + rate[5] + rate[1]))
                        {
                            state = StateType.Attack2;
                        }
                        else
                        {
                            state = StateType.Run;
                        }
                    }
                    break;
                case StateType.Idle:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState5 = UnityEngine.Random.value;
                        if (_getState5 < rate[1])
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState5 >= rate[1] && _getState5 < (rate[2] + rate[4]))
                        {
                            state = StateType.Run;
                        }
                        else if (_getState5 >= (rate[2] + rate[4]) && _getState5 < (rate[2] + rate[4] + rate[0]))
                        {
                            state = StateType.Attack1;
                        }
                        else if (!SaucerMenInSceneIsNull())
                        {
                            state = StateType.Run;
                        }
                        else
                        {
                            state = StateType.Attack4;
                        }
                    }
                    break;
                case StateType.Hit:
                    break;
            }
        }
        else if (_hp < 0.75f && _hp >= 0.3f)
        {
            switch (state)
            {
                case StateType.Run:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState = UnityEngine.Random.value;
                        if (_getState < rate[5])
                        {
                            state = StateType.Idle;
                        }
                        else if (_getState >= rate[5] && _getState < (rate[5] + rate[2]))
                        {
                            // Attack3 needs x strictly inside the bounds so the sweep has room to
                            // travel. At or past a bound, a coin flip gives Attack1 or Attack2
                            // instead.
                            if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                            }
                        }
                        else if (_getState >= (rate[5] + rate[2]) && _getState < (rate[5] + rate[2] + rate[1]))
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState >= (rate[5] + rate[2] + rate[1]) && _getState < (rate[5] + rate[2] + rate[1] + rate[3]))
                        {
                            if (!SaucerMenInSceneIsNull())
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Attack4;
                            }
                        }
                        else 
                        {
                            state = StateType.Attack1;
                        }
                    }
                    break;
                case StateType.Attack1:
                    float _getState1 = UnityEngine.Random.value;
                    if (_getState1 < rate[5])
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState1 >= rate[5] && _getState1 < (rate[5] + rate[0]))
                    {
                        state = StateType.Attack1;
                    }
                    else if (_getState1 >= (rate[5] + rate[0]) && _getState1 < (rate[5] + rate[0] + rate[1]))
                    {
                        state = StateType.Attack2;
                    }
                    else if (_getState1 >= (rate[5] + rate[0] + rate[1]) && _getState1 < (rate[5] + rate[0] + rate[1] + rate[2]))
                    {
                        if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                        {
                            state = StateType.Attack3;
                        }
                        else
                        {
                            state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                        }
                    }
                    else if (_getState1 >= (rate[5] + rate[0] + rate[1] + rate[2]) && _getState1 < (rate[5] + rate[0] + rate[1] + rate[2] + rate[4]))
                    {
                        state = StateType.Run;
                    }
                    else if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        state = StateType.Attack4;
                    }
                    break;
                case StateType.Attack2:
                    float _getState2 = UnityEngine.Random.value;
                    if (_getState2 < rate[5])
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState2 >= rate[5] && _getState2 < (rate[5] + rate[1]))
                    {
                        state = StateType.Attack2;
                    }
                    else if (_getState2 >= (rate[5] + rate[1]) && _getState2 < (rate[5] + rate[1] + rate[0]))
                    {
                        state = StateType.Attack1;
                    }
                    else if (_getState2 >= (rate[5] + rate[1] + rate[0]) && _getState2 < (rate[5] + rate[1] + rate[0] + rate[2]))
                    {
                        if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                        {
                            state = StateType.Attack3;
                        }
                        else
                        {
                            state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                        }
                    }
                    else if (_getState2 > (rate[5] + rate[1] + rate[0] + rate[2])
                        && _getState2 < (rate[5] + rate[1] + rate[0] + rate[2] + rate[4]))
                    {
                        state = StateType.Run;
                    }
                    else if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        state = StateType.Attack4;
                    }
                    break;
                case StateType.Attack3:
                    float _getState3 = UnityEngine.Random.value;
                    if (_getState3 < rate[5])
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState3 >= rate[5] && _getState3 < (rate[5] + rate[2]))
                    {
                        if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                        {
                            state = StateType.Attack3;
                        }
                        else
                        {
                            state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                        }
                    }
                    else if (_getState3 >= (rate[5] + rate[2]) && _getState3 < (rate[5] + rate[2] + rate[0]))
                    {
                        state = StateType.Attack1;
                    }
                    else if (_getState3 >= (rate[5] + rate[2] + rate[0]) && _getState3 < (rate[5] + rate[2] + rate[0] + rate[1]))
                    {
                        state = StateType.Attack2;
                    }
                    else if (_getState3 >= (rate[5] + rate[2] + rate[0] + rate[1])
                        && _getState3 < (rate[5] + rate[2] + rate[0] + rate[1] + rate[4]))
                    {
                        state = StateType.Run;
                    }
                    else if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        state = StateType.Attack4;
                    }
                    break;
                case StateType.Attack4:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState4 = UnityEngine.Random.value;
                        if (_getState4 < rate[5])
                        {
                            state = StateType.Idle;
                        }
                        else if (_getState4 >= rate[5] && _getState4 < (rate[5] + rate[3]))
                        {
                            if (!SaucerMenInSceneIsNull())
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Attack4;
                            }
                        }
                        else if (_getState4 >= (rate[5] + rate[3]) && _getState4 < (rate[5] + rate[3] + rate[0]))
                        {
                            state = StateType.Attack1;
                        }
                        else if (_getState4 >= (rate[5] + rate[3] + rate[0]) && _getState4 < (rate[5] + rate[3] + rate[0] + rate[1]))
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState4 >= (rate[5] + rate[3] + rate[0] + rate[1])
                        && _getState4 < (rate[5] + rate[3] + rate[0] + rate[1] + rate[2]))
                        {
                            if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                            }
                        }
                        else
                        {
                            state = StateType.Run;
                        }
                    }
                    break;
                case StateType.Idle:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState5 = UnityEngine.Random.value;
                        if (_getState5 < rate[0])
                        {
                            state = StateType.Attack1;
                        }
                        else if (_getState5 >= rate[0] && _getState5 < (rate[0] + rate[1]))
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState5 >= (rate[0] + rate[1]) && _getState5 < (rate[0] + rate[1] + rate[2]))
                        {
                            if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                            }
                        }
                        else if (_getState5 >= (rate[0] + rate[1] + rate[2]) && _getState5 < (rate[0] + rate[1] + rate[2] + rate[3]))
                        {
                            if (!SaucerMenInSceneIsNull())
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Attack4;
                            }
                        }
                        else
                        {
                            state = StateType.Run;
                        }
                    }
                    break;
            }
        }
        else
        {
            switch (state)
            {
                case StateType.Run:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState = UnityEngine.Random.value;
                        if (_getState < rate[5])
                        {
                            state = StateType.Idle;
                        }
                        else if (_getState >= rate[5] && _getState < (rate[5] + rate[1]))
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState >= (rate[5] + rate[1]) && _getState < (rate[5] + rate[1] + rate[0]))
                        {
                            state = StateType.Attack1;
                        }
                        else if (_getState >= (rate[5] + rate[1] + rate[0]) && _getState < (rate[5] + rate[1] + rate[0] + rate[2]))
                        {
                            if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                            }
                        }
                        else if (!SaucerMenInSceneIsNull())
                        {
                            state = StateType.Run;
                        }
                        else
                        {
                            state = StateType.Attack4;
                        }
                    }
                    break;
                case StateType.Attack1:
                    float _getState1 = UnityEngine.Random.value;
                    if (_getState1 < rate[5])
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState1 >= rate[5] && _getState1 < (rate[5] + rate[0]))
                    {
                        state = StateType.Attack1;
                    }
                    else if (_getState1 >= (rate[5] + rate[0]) && _getState1 < (rate[5] + rate[0] + rate[1]))
                    {
                        state = StateType.Attack2;
                    }
                    else if (_getState1 >= (rate[5] + rate[0] + rate[1]) && _getState1 < (rate[5] + rate[0] + rate[1] + rate[4]))
                    {
                        state = StateType.Run;
                    }
                    else if (_getState1 >= (rate[5] + rate[0] + rate[1] + rate[4]) && _getState1 < (rate[5] + rate[0] + rate[1] + rate[4] + rate[2]))
                    {
                        if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                        {
                            state = StateType.Attack3;
                        }
                        else
                        {
                            state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                        }
                    }
                    else if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        state = StateType.Attack4;
                    }
                    break;
                case StateType.Attack2:
                    float _getState2 = UnityEngine.Random.value;
                    if (_getState2 < rate[5])
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState2 >= rate[5] && _getState2 < (rate[5] + rate[4]))
                    {
                        state = StateType.Run;
                    }
                    else if (_getState2 >= (rate[5] + rate[4]) && _getState2 < (rate[5] + rate[4] + rate[1]))
                    {
                        state = StateType.Attack2;
                    }
                    else if (_getState2 >= (rate[5] + rate[4] + rate[1]) && _getState2 < (rate[5] + rate[4] + rate[1] + rate[0]))
                    {
                        state = StateType.Attack1;
                    }
                    else if (_getState2 >= (rate[5] + rate[4] + rate[1] + rate[0]) && _getState2 < (rate[5] + rate[4] + rate[1] + rate[0] + rate[2]))
                    {
                        if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                        {
                            state = StateType.Attack3;
                        }
                        else
                        {
                            state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                        }
                    }
                    else if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        state = StateType.Attack4;
                    }
                    break;
                case StateType.Attack3:
                    float _getState3 =UnityEngine.Random.value;
                    if (_getState3 < rate[5])
                    {
                        state = StateType.Idle;
                    }
                    else if (_getState3 >= rate[5] && _getState3 < (rate[5] + rate[2]))
                    {
                        if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                        {
                            state = StateType.Attack3;
                        }
                        else
                        {
                            state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                        }
                    }
                    else if (_getState3 >= (rate[5] + rate[2]) && _getState3 < (rate[5] + rate[2] + rate[0]))
                    {
                        state = StateType.Attack1;
                    }
                    else if (_getState3 >= (rate[5] + rate[2] + rate[0]) && _getState3 < (rate[5] + rate[2] + rate[0] + rate[3]))
                    {
                        if (!SaucerMenInSceneIsNull())
                        {
                            state = StateType.Run;
                        }
                        else
                        {
                            state = StateType.Attack4;
                        }
                    }
                    else if (_getState3 >= (rate[5] + rate[2] + rate[0] + rate[3]) && _getState3 < (rate[5] + rate[2] + rate[0] + rate[3] + rate[1]))
                    {
                        state = StateType.Attack2;
                    }
                    else
                    {
                        state = StateType.Run;
                    }
                    break;
                case StateType.Attack4:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState4 = UnityEngine.Random.value;
                        if (_getState4 < rate[5])
                        {
                            state = StateType.Idle;
                        }
                        else if (_getState4 >= rate[5] && _getState4 < (rate[5] + rate[3]))
                        {
                            if (!SaucerMenInSceneIsNull())
                            {
                                state = StateType.Run;
                            }
                            else
                            {
                                state = StateType.Attack4;
                            }
                        }
                        else if (_getState4 >= (rate[5] + rate[3]) && _getState4 < (rate[5] + rate[3] + rate[0]))
                        {
                            state = StateType.Attack1;
                        }
                        else if (_getState4 >= (rate[5] + rate[3] + rate[0]) && _getState4 < (rate[5] + rate[3] + rate[0] + rate[1]))
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState4>=(rate[5]+rate[3]+rate[0]+rate[1]) && _getState4 < (rate[5] + rate[3] + rate[0] + rate[1] + rate[4]))
                        {
                            state = StateType.Run;
                        }
                        else 
                        {
                            if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                            }
                        }
                    }
                    break;
                case StateType.Idle:
                    if (!SaucerMenInSceneIsNull())
                    {
                        state = StateType.Run;
                    }
                    else
                    {
                        float _getState5 = UnityEngine.Random.value;
                        // Example with the Idle weights {0.2,0.2,0.25,0.25,0.1,0}: below 0.1 gives
                        // Run, 0.1 to 0.3 Attack1, 0.3 to 0.5 Attack2, 0.5 to 0.75 Attack3
                        // (position permitting), and 0.75 or more Run or Attack4.
                        if (_getState5 < rate[4])
                        {
                            state = StateType.Run;
                        }
                        else if (_getState5 >= rate[4] && _getState5 < (rate[4] + rate[0]))
                        {
                            state = StateType.Attack1;
                        }
                        else if (_getState5 >= (rate[4] + rate[0]) && _getState5 < (rate[4] + rate[0] + rate[1]))
                        {
                            state = StateType.Attack2;
                        }
                        else if (_getState5 >= (rate[4] + rate[0] + rate[1]) && _getState5 < (rate[4] + rate[0] + rate[1] + rate[2]))
                        {
                            if (transform.position.x > LeftPos_X && transform.position.x < RightPos_X)
                            {
                                state = StateType.Attack3;
                            }
                            else
                            {
                                state = (UnityEngine.Random.value < 0.5f) ? StateType.Attack1 : StateType.Attack2;
                            }
                        }
                        else if (!SaucerMenInSceneIsNull())
                        {
                            state = StateType.Run;
                        }
                        else
                        {
                            state = StateType.Attack4;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the six transition weights for a band and current state. Index i weights the target
    /// state listed in GetNextState. Here range is the HP fraction and hides the Vector2 field of
    /// the same name. For Hit, Die and Sleep no case matches and the result is null.
    /// </summary>
    private float[] GetNextRate(float range, StateType type)
    {
        float[] re = null;
        if (range >= 0.75f)
        {
            switch (type)
            {
                case StateType.Run:
                    re = new float[] { 0.3f, 0.2f, 0, 0.3f, 0, 0.2f };
                    break;
                case StateType.Attack1:
                    re = new float[] { 0.1f, 0.3f, 0, 0.3f, 0.2f, 0.1f };
                    break;
                case StateType.Attack2:
                    re = new float[] { 0.3f, 0.1f, 0, 0.3f, 0.2f, 0.1f };
                    break;
                case StateType.Attack3:
                    re = new float[] { 0, 0, 0, 0, 0, 0 };
                    break;
                case StateType.Attack4:
                    re = new float[] { 0.2f, 0.3f, 0, 0.1f, 0.3f, 0.1f };
                    break;
                case StateType.Idle:
                    re = new float[] { 0.3f, 0.2f, 0, 0.3f, 0.2f, 0 };
                    break;
            }
        }
        else if (range < 0.75f && range >= 0.3f)
        {
            switch (type)
            {
                case StateType.Run:
                    re = new float[] { 0.3f, 0.2f, 0.15f, 0.25f, 0f, 0.1f };
                    break;
                case StateType.Attack1:
                    re = new float[] { 0.1f, 0.2f, 0.2f, 0.25f, 0.2f, 0.05f };
                    break;
                case StateType.Attack2:
                    re = new float[] { 0.2f, 0.1f, 0.2f, 0.25f, 0.2f, 0.05f };
                    break;
                case StateType.Attack3:
                    re = new float[] { 0.2f, 0.2f, 0.1f, 0.25f, 0.2f, 0.05f };
                    break;
                case StateType.Attack4:
                    re = new float[] { 0.2f, 0.2f, 0.2f, 0.15f, 0.2f, 0.05f };
                    break;
                case StateType.Idle:
                    re = new float[] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0 };
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case StateType.Run:
                    re = new float[] { 0.25f, 0.2f, 0.25f, 0.25f, 0, 0.05f };
                    break;
                case StateType.Attack1:
                    re = new float[] { 0.1f, 0.15f, 0.25f, 0.25f, 0.2f, 0.05f };
                    break;
                case StateType.Attack2:
                    re = new float[] { 0.2f, 0.15f, 0.25f, 0.25f, 0.1f, 0.05f };
                    break;
                case StateType.Attack3:
                    re = new float[] { 0.2f, 0.25f, 0.05f, 0.2f, 0.25f, 0.05f };
                    break;
                 case StateType.Attack4:
                    re = new float[] { 0.2f, 0.2f, 0.25f, 0.1f, 0.2f, 0.05f };
                    break;
                 case StateType.Idle:
                    re = new float[] { 0.2f, 0.2f, 0.25f, 0.25f, 0.1f, 0 };
                    break;
            }
        }
        return re;
    }

    /// <summary>
    /// Applies a state: stops the laser particles, cross-fades the animation, sets how long the
    /// state lasts in timer, and starts any movement, then hands off to SwitcheEffect for spawned
    /// effects.
    /// </summary>
    private void SwitchState(StateType state)
    {
        LaserBeam.Stop();
        switch (state)
        {
            case StateType.Idle:
                animation.CrossFade("idle", 0.1f);
                timer = 3.3f;
                break;
            case StateType.Hit:
                animation.CrossFade("hit", 0.1f);
                timer = 1.0f;
                break;
            case StateType.Attack1:
                animation.CrossFade("attack01", 0.1f);
                // Attack1 slides toward the player's x over 3 s while laserRoot drops lasers (see
                // SwitcheEffect), and the state lasts 5 s.
                transform.DOMoveX(target.position.x, 3.0f);
                timer = 5;
                break;
            case StateType.Attack2:
                animation.CrossFade("attack02", 0.1f);
                timer = 1.2f;
                break;
            // Attack3 sets no timer because RefreshState skips this state. It queues the two intro
            // clips and rises to att3Pos_Y over 1 s, and only then arms the beam, its collider and
            // the sweep coroutine.
            case StateType.Attack3:
                animation.CrossFade("attack03_01", 0.1f);
                animation.CrossFadeQueued("attack03_02", 0.1f);
                transform.DOMoveY(att3Pos_Y, 1.0f).OnComplete(()=> {
                    LaserBeam.Play();
                    LaserBeam.GetComponent<Animator>().SetTrigger("Enter");
                    // Turns on the damage collider of the child Boss03Attack03 for the sweep.
                    // ChangeToNextState turns it off again.
                    GetComponentInChildren<Boss03Attack03>().GetComponent<BoxCollider>().enabled = true;
                    this.moveDir = GetDir();
                    this.attack03_coroutine = StartCoroutine(Attack03Player());
                });
                break;
            case StateType.Attack4:
                animation.CrossFade("attack04", 0.1f);
                timer = 2.2f;
                break;
            case StateType.Run:
                animation.CrossFade("run", 0.1f);
                timer = 2.2f;
                // Both arguments are ints, so Unity's integer overload returns -4 to 3. At or past
                // the right bound a positive step is negated (3 becomes -3). At or below the left
                // bound a zero or negative step is negated (-4 becomes 4, 0 stays 0). Anywhere
                // else the step is kept as drawn.
                float dir=Random.Range(-4,4);
                if (this.transform.position.x >=this.RightPos_X)
                {
                    if (dir>0)
                    {
                        dir *= -1;
                    }
                }
                else if (this.transform.position.x <=this.LeftPos_X)
                {
                    if (dir <= 0)
                    {
                        dir *= -1;
                    }
                }
                destination = new Vector3(transform.position.x + dir, transform.position.y, transform.position.z);
                break;
            case StateType.Die:
                animation.CrossFade("die", 0.1f);
                LaserBeam.gameObject.SetActive(false);
                timer = 0.6f;
                // Putting the boss to sleep stops RefreshState, so the 0.6 s timer never triggers
                // another state. DefeatBoss handles the rest of the death.
                bossSleep = true;
                break;
        };
        SwitcheEffect(state);
        Debug.Log("当前状态" + state + "当前时间:" + timer);
    }

    /// <summary>
    /// Starts the extra effects for a state. effDie is turned off first on every switch, so it
    /// stays active only while the state is Die.
    /// </summary>
    private void SwitcheEffect(StateType state)
    {

        effDie.SetActive(false);

        switch (state)
        {
            case StateType.Hit:

                break;
            case StateType.Attack1:
                laserRoot.LasersFall();
                break;
            case StateType.Attack2:
                
                break;
            case StateType.Attack3:
                
                break;
            case StateType.Attack4:
                Debug.Log("<color=green>创建机器人</color>");
                StartCoroutine(CreatAlien());
                break;
            case StateType.Die:
                effDie.SetActive(true);
                // During death the boss floats 5 units up over 4 s while DefeatBoss waits 3 s and
                // then destroys the object after 1 s more.
                transform.DOMoveY(transform.position.y+5,4).SetEase(Ease.Linear);
                break;
        };
    }

    private void Death()
    {
        // Removes the boss object 1 s after this call.
        Destroy(this.gameObject,1);
    }

    private void OnDestroy()
    {
    }

    //创造炸弹伤害
    private void CreatAtt02Bomb()
    {
        // Called by the attack02 clip event at 0.8 s. It spawns the effAttack2 prefab at the boss
        // position.
        GameObject _go=Instantiate(effAttack2, this.transform.position, Quaternion.identity);
    }

    //创造外星人伤害
    private IEnumerator CreatAlien() 
    {
        // Spawns the two aliens creatAlienTime (1 s) apart, both at alienBirthPos.
        CreatAlien01();
        yield return new WaitForSeconds(creatAlienTime);
        CreatAlien02();
    }

    /// <summary>
    /// The ID of 1 or 2 lets AssignSaucerManToNull clear the matching field when that alien reports
    /// back through BossObj.
    /// </summary>
    private void CreatAlien01()
    {
        GameObject _go = Instantiate(this.alien, this.alienBirthPos.transform.position, Quaternion.identity);
        this.alien01=_go.GetComponent<SaucerMan>();
        this.alien01.ID=1;
        this.alien01.BossObj=this;
    }

    private void CreatAlien02()
    {
        GameObject _go = Instantiate(this.alien, this.alienBirthPos.transform.position, Quaternion.identity);
        this.alien02 = _go.GetComponent<SaucerMan>();
        this.alien02.ID = 2;
        this.alien02.BossObj = this;
    }

    //获取Boss当前状态
    public StateType CurrentState
    {
        // Read-only view of the AI state for other classes.
        get { return this.state; }
    }

    //面具发射的激光（但是没有生成激光的物体 虽然有激光的效果）
    private IEnumerator Attack03Player() 
    {
        // After a 0.5 s pause, moves the boss sideways at speed in moveDir every frame until x
        // reaches or passes a bound. It then holds for 3 s, ends the beam and plays attack03_03,
        // whose 0.6 s clip event calls ChangeToNextState. From the spawn x, reaching a bound 7
        // units away takes about 7 / 3 ≈ 2.3 s.
        yield return new WaitForSeconds(0.5f);
        while (true) 
        {
            this.transform.position += this.moveDir * Vector3.right * Time.deltaTime * this.speed;
            if (this.transform.position.x>=this.RightPos_X || this.transform.position.x<=this.LeftPos_X )
            {
                yield return new WaitForSeconds(3);
                this.LaserBeam.Stop();
                this.LaserBeam.GetComponent<Animator>().SetTrigger("Exit");
                animation.CrossFade("attack03_03", 0.1f);
                break;
            }
            yield return null;
        }
        StopCoroutine(this.attack03_coroutine);
    }

    /// <summary>
    /// Returns the sweep direction toward the player: -1 when the boss is to the player's right,
    /// otherwise +1, including when both share the same x.
    /// </summary>
    private int GetDir() 
    {
        if ((this.transform.position.x-this.target.transform.position.x)>0)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Ends Attack3: disables the laser collider, descends to the resting height over 2 s, and only
    /// then picks and applies the next state. The sweep stopped with x at or past a bound and this
    /// tween changes only y, so the Attack3 position check fails on this pick unless something else
    /// has moved the boss.
    /// </summary>
    private void ChangeToNextState() 
    {
        this.GetComponentInChildren<Boss03Attack03>().GetComponent<BoxCollider>().enabled = false;
        this.transform.DOMoveY(this.originalPos_Y,2).OnComplete(()=> { GetNextState(ref state);
            SwitchState(state); });
    }

    /// <summary>
    /// Clears the field for a departing alien. ID 1 clears alien01 and any other ID clears alien02.
    /// </summary>
    public void AssignSaucerManToNull(SaucerMan obj)
    {
        if (obj.ID==1)
        {
            this.alien01 = null;
        }
        else 
        {
            this.alien02 = null;
        }
    }

    /// <summary>
    /// True only when both alien references are null. The result gates Attack4 and forces Run in
    /// GetNextState.
    /// </summary>
    private bool SaucerMenInSceneIsNull() 
    {
        if (this.alien01 == null && this.alien02 == null)
        {
            return true;
        }
        return false;
    }
    #endregion

    private void GetOutOfPlayerView()
    {
        // Lifts the boss 7 units so it starts out of view. PresentInPlayerView later brings it
        // back down.
        this.transform.position += 7 * Vector3.up;
    }

    /// <summary>
    /// Runs func once after time seconds of scaled game time. ActiveBoss uses it to stagger the
    /// entry descent and the HP bar.
    /// </summary>
    private IEnumerator DelayFunc(float time, McDelegateFunc func)
    {
        yield return new WaitForSeconds(time);
        func();
    }

    private void PresentInPlayerView()
    {
        // Tweens back to the resting height recorded in Awake over 3 s.
        this.transform.DOMoveY(this.originalPos_Y, 3);
    }
}

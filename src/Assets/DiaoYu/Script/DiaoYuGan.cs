/*
 * Drives one round of a fishing minigame on the rod. It moves a state value through cast, bite,
 * fight and reel-in, and cross-fades the matching rod animation on each change. A round starts
 * when ShuaiGan casts. Update then moves the rod on by timers and animation ends, and runs a
 * countdown that fails the round when it passes zero. DiaoYu is fed the fish's current hp from
 * outside and chooses between landing the fish, failing and fighting on. Once the reel-in
 * animation passes a set point, one-shot HUD, screen-effect, fish and camera actions fire, and
 * when it ends the round's counters are reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
public class DiaoYuGan : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several rods exist it holds whichever one woke last.
    /// </summary>
    public static DiaoYuGan Instance;
    /// <summary>
    /// 水滴特效
    /// </summary>
    private DiaoYuEff diaoyuEff;
    /// <summary>
    /// 鱼干动画状态
    /// </summary>
    [HideInInspector]
    public YuGanState state;
    /// <summary>
    /// 鱼干动画
    /// </summary>
    private Animation anim;
    /// <summary>
    /// 渣主摄像机初始Y轴
    /// </summary>
    private float Camera_Y;
    /// <summary>
    /// 渣主摄像机摄像鸟瞰视角Y轴
    /// </summary>
    private float CameraUp_Y;
    private float CameraUpSpeed;
    private float CameraDownSpeed;
    /// <summary>
    /// 渣主摄像机的初始旋转量
    /// </summary>
    private Vector3 cameraInitRotation;
    private int CameraState;
    /// <summary>
    /// One-shot guard for the reel-in actions in Update: 0 means they have not fired yet in this
    /// reel-in; it goes back to 0 when the reel-in animation ends.
    /// </summary>
    private int laChuYu;
    #region 钓鱼状态控制
    /// <summary>
    /// 是否钓到鱼
    /// </summary>
    private bool isGetFish;
    /// <summary>
    /// 计时器
    /// </summary>
    private float Timer;
    /// <summary>
    /// 开始钓鱼
    /// </summary>
    private int startFishing;
    /// <summary>
    /// 钓鱼动画停留1.5秒后开始钓鱼
    /// </summary>
    private float AI_time;
    /// <summary>
    /// 鱼的生命值
    /// </summary>
    private int fishCurrentHp;
    /// <summary>
    /// Makes InitFishHp store hp only once per round: 0 means the next DiaoYu call records the hp,
    /// and EndFishing or FailFishing set it back to 0.
    /// </summary>
    private int hpInitCount;
    /// <summary>
    /// 相机旋转缓动
    /// </summary>
    private Tween rotation;
    /// <summary>
    /// When true and the guide value in GameBean is above 498, Update counts FishTime down every
    /// frame.
    /// </summary>
    public bool startCountTime;

    private float fishTime;
    /// <summary>
    /// Seconds left in the round. It is seeded from the chosen FishStyle when a fish bites and is
    /// set to 0 by EndFishing and FailFishing.
    /// </summary>
    public float FishTime
    {
        get { return fishTime; }
        set { fishTime = value; }
    }

    #endregion
    [Header("GameObject Reference")]
    [SerializeField] private Text uiTime;
    [SerializeField] Transform Camera;

    /// <summary>
    /// 特效-画面
    /// </summary>
    private BleedBehavior effBleed;

    FishCtr fishctr;
    /// <summary>
    /// Passed to FishCtr.ShangGou during the reel-in, so whoever sets it picks which fish is pulled
    /// up.
    /// </summary>
    public int fishiId;
    /// <summary>
    /// Every value has a clip in setState. Update moves the rod through shuaiGan, idle, yuYaoGan
    /// and shangGouIdle, and DiaoYu leads to yuLaChu. The shangGou1 to 3 values are only reached by
    /// calling setState from outside, after which ChangeFishingRodMotion cycles through them.
    /// </summary>
    public enum YuGanState
    {
        /// <summary>
        /// 1.空闲状态
        /// </summary>
        idle,
        shangGouIdle,
        /// <summary>
        /// 2.上钩
        /// </summary>
        shangGou1,
        shangGou2,
        /// <summary>
        /// 3.甩杆
        /// </summary>
        shuaiGan,
        shangGou3,
        /// <summary>
        /// 4.收杆
        /// </summary>
        yuLaChu,
        /// <summary>
        /// 5.与鱼拉扯
        /// </summary>
        yuYaoGan
    }


    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {

        state = YuGanState.idle;
        anim = GetComponentInChildren<Animation>();
        //钓鱼参数==============================================
        Camera_Y = Camera.position.y;
        CameraUp_Y = Camera.position.y + 5;
        CameraUpSpeed = 10f;
        CameraDownSpeed = 3f;
        cameraInitRotation = Camera.localRotation.eulerAngles;
        CameraState = 0;

        laChuYu = 0;

        isGetFish = false;
        Timer = 0;
        startFishing = -1;
        AI_time = 1.5f;
        diaoyuEff = GetComponentInChildren<DiaoYuEff>();

        effBleed = Camera.GetComponent<BleedBehavior>();
        // Expects a scene object named Fish that carries FishCtr. The bite code in Update uses
        // FishCtr.Instance instead, while the reel-in uses this reference.
        fishctr = GameObject.Find("Fish").GetComponent<FishCtr>();
        Debug.Log("cameraInitRotation==" + cameraInitRotation);
    }



    /// <summary>
    /// Casts the rod and starts a round. Setting startFishing to 1 lets the idle case in Update
    /// begin timing the bite once the cast animation has finished and the state has gone back to
    /// idle.
    /// </summary>
    public void ShuaiGan()
    {
        if (!transform.GetChild(0).gameObject.activeSelf)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        setState(YuGanState.shuaiGan);
        //使鱼钩和渔干都掉入水中，屏幕接收水滴落下的声音便开始。
        isGetFish = false;
        Timer = 0;
        startFishing = 1;
        Music.Instance().playSound("sg_fish_th");
    }
    private void OnGUI()
    {

    }
    /// <summary>
    /// Runs the countdown first and then the per-state step, so a timeout in this frame has already
    /// switched the state to idle before the switch reads it.
    /// </summary>
    private void Update()
    {
        if (startCountTime && GameBean.ui_yindao > 498)
        {
            fishTime -= Time.deltaTime;
            uiTime.text = ((int)fishTime).ToString();
            // Below 10 seconds biaoDoudong is called on every frame, not just once.
            if (fishTime < 10)
            {
                DiaoyuHUDControl.Instance.biaoDoudong();
            }
            // On timeout the display is clamped to 0 and the round is ended. Because EndFishing
            // clears startCountTime, this block does not run again.
            if (fishTime < 0)
            {
                fishTime = 0;
                uiTime.text = ((int)fishTime).ToString();
                LoseFish();
                EndFishing();
                setState(YuGanState.idle);
                StartCoroutine(DiaoyuHUDControl.Instance.OpenDiaoYuPannel(0, 0.5f));
            }
        }


        switch (state)
        {
            case YuGanState.idle:
                // The bite waits AI_time (1.5 s) in idle after the cast. Raising startFishing to 2
                // below keeps a second bite from firing in the same round.
                if (startFishing == 1)
                {
                    Timer += Time.deltaTime;
                    if (Timer > AI_time)
                    {
                        Timer = 0;
                        Debug.Log("鱼上钩");
                        diaoyuEff.PlayEff(0);
                        StartCountTime();
                        DiaoyuHUDControl.Instance.moveUI(0);

                        // Picks a fish at random from FishCtr's children. Random.Range with ints
                        // excludes the top value, so with 4 children the index is 0 to 3, and that
                        // fish's time becomes the countdown.
                        FishStyle fishstyle = new FishStyle(UnityEngine.Random.Range(0, FishCtr.Instance.gameObject.transform.childCount));
                        fishTime = fishstyle.GetFishTime;
                        uiTime.text = ((int)fishTime).ToString();
                        startFishing++;
                        isGetFish = true;
                        setState(DiaoYuGan.YuGanState.yuYaoGan);
                    }
                }
                break;


            // The cast animation plays once; when it stops, the rod drops to idle so the bite
            // timer can run.
            case YuGanState.shuaiGan:
                if (!anim.isPlaying)
                {
                    setState(YuGanState.idle);

                }
                break;
            // The struggle clip plays out and then rests in shangGouIdle, which does nothing on
            // its own until DiaoYu or setState is called from outside.
            case YuGanState.yuYaoGan:
                if (!anim.isPlaying)
                {
                    setState(YuGanState.shangGouIdle);

                }
                break;
            case YuGanState.shangGouIdle:

                break;
            case YuGanState.yuLaChu:
                // Fires once the reel-in clip's normalized time times 44 reaches 25, that is at
                // about 0.57 of the clip. For example, 0.6 × 44 = 26.4 passes the check.
                if (anim["diaoyuganyulachu"].normalizedTime * 44 >= 25 && laChuYu == 0)
                {
                    DiaoyuHUDControl.Instance.moveUI(1);
                    effBleed.enabled = true;
                    // The effect waits 1 s and the fish pull-up 0.7 s after this point. Being
                    // coroutines, they stop if this object is disabled first.
                    StartCoroutine(TimeDelayFunc(1f, delegate ()
                    {
                        diaoyuEff.PlayEff(1);
                    }));
                    StartCoroutine(TimeDelayFunc(0.7f, delegate ()
                    {
                        fishctr.ShangGou(fishiId);
                    }));
                    // Blocks the actions above for the rest of the clip. The camera tween that
                    // follows is kept alive (SetAutoKill false) so that, on completion,
                    // DOPlayBackwards on the camera transform can run it in reverse back to the
                    // starting tilt.
                    laChuYu++;
                    //渔镜头旋转（拉起鱼）
                    rotation = Camera.DOLocalRotate(new Vector3(-12, cameraInitRotation.y, cameraInitRotation.z), 0.5f, RotateMode.Fast).SetAutoKill(false).OnComplete(delegate ()
                    {
                        //渔镜头恢复
                        Camera.DOPlayBackwards();
                    });
                    //拉起鱼
                    Music.Instance().playSound("sg_fish_th");


                }
                // When the reel-in clip ends, the first child is hidden (ShuaiGan shows it again)
                // and the guard and round counters are reset. The state is left at yuLaChu.
                if (!anim.isPlaying)
                {
                    transform.GetChild(0).gameObject.SetActive(false);
                    laChuYu = 0;
                    FishingOver();
                    EndFishing();
                }
                break;


        }

    }

    private void StartCountTime()
    {
        startCountTime = true;
    }

    private void LoseFish()
    {
    }


    /// <summary>
    /// Waits the given seconds, then runs the callback once.
    /// </summary>
    IEnumerator TimeDelayFunc(float time, McDelegateFunc func)
    {
        yield return new WaitForSeconds(time);
        func();
    }

    //特效
    public void WaterEff()
    {

        // Moves four effect values to their targets in 0.01 s, which in effect sets them at once:
        // edge sharpness 1, min alpha 0.35, max alpha 1 and distortion 0.78.
        DOTween
               .To(delegate ()
               {
                   return effBleed.EdgeSharpness;
               }, delegate (float x)
               {
                   effBleed.EdgeSharpness = x;
               }, 1, 0.01f).SetEase(Ease.InExpo);

        DOTween
               .To(delegate ()
               {
                   return effBleed.minAlpha;
               }, delegate (float x)
               {
                   effBleed.minAlpha = x;
               }, 0.35f, 0.01f).SetEase(Ease.InExpo);

        DOTween
            .To(delegate ()
            {
                return effBleed.maxAlpha;
            }, delegate (float x)
            {
                effBleed.maxAlpha = x;
            }, 1, 0.01f).SetEase(Ease.InExpo);

        DOTween//f扭曲
            .To(delegate ()
            {
                return effBleed.distortion;
            }, delegate (float x)
            {
                effBleed.distortion = x;
            }, 0.78f, 0.01f).SetEase(Ease.InExpo);
    }

    /// <summary>
    /// Slow counterpart to WaterEff. Over 10 s with the default ease it moves min alpha to 0 and
    /// distortion to 0.2, while edge sharpness and max alpha go to 1.
    /// </summary>
    public void WaterEffFade()
    {
        DOTween
               .To(delegate ()
               {
                   return effBleed.EdgeSharpness;
               }, delegate (float x)
               {
                   effBleed.EdgeSharpness = x;
               }, 1, 10f);

        DOTween
               .To(delegate ()
               {
                   return effBleed.minAlpha;
               }, delegate (float x)
               {
                   effBleed.minAlpha = x;
               }, 0f, 10f);


        DOTween
            .To(delegate ()
            {
                return effBleed.maxAlpha;
            }, delegate (float x)
            {
                effBleed.maxAlpha = x;
            }, 1, 10f);



        DOTween//扭曲
            .To(delegate ()
            {
                return effBleed.distortion;
            }, delegate (float x)
            {
                effBleed.distortion = x;
            }, 0.2f, 10f);
    }

    /// <summary>
    /// The single place the state changes. Each state cross-fades its own clip over 0.1 s.
    /// </summary>
    public void setState(YuGanState newState)
    {
        // Asking for the state the rod is already in returns early, so the clip is not restarted.
        // For example, a second ShuaiGan during a cast does not replay the cast animation.
        if (newState == state) return;
        state = newState;
        switch (state)
        {
            case YuGanState.idle:
                anim.CrossFade("diaoyuganidle", 0.1f);
                break;
            case YuGanState.shangGouIdle:
                anim.CrossFade("diaoyuganshanggouidle", 0.1f);
                break;
            case YuGanState.shangGou1:
                anim.CrossFade("diaoyuganshanggou1", 0.1f);
                break;
            case YuGanState.shangGou2:
                anim.CrossFade("diaoyuganshanggou2", 0.1f);
                break;
            case YuGanState.shuaiGan:
                anim.CrossFade("diaoyuganshuaigan", 0.1f);
                break;
            case YuGanState.shangGou3:
                anim.CrossFade("diaoyuganshanggou3", 0.1f);
                break;
            case YuGanState.yuLaChu:
                anim.CrossFade("diaoyuganyulachu", 0.1f);
                break;
            case YuGanState.yuYaoGan:
                anim.CrossFade("diaoyuganyuyaogan", 0.1f);
                break;
        }
    }

    private void FishingOver()
    {


    }

    /// <summary>
    /// Takes a new hp only when it is more than 1 below the stored one. For example, stored 10 and
    /// input 8 gives a gap of 2, so 8 is kept and the motion changes, while input 9 gives a gap of
    /// 1 and is ignored.
    /// </summary>
    public void FightingFish(int YuHpPutIn)
    {
        if (fishCurrentHp - YuHpPutIn > 1)
        {

            fishCurrentHp = YuHpPutIn;
            ChangeFishingRodMotion();
        }
    }

    /// <summary>
    /// Puts the rod back into the struggle clip, which on finishing returns to shangGouIdle through
    /// Update.
    /// </summary>
    private void FightingFish()
    {
        setState(YuGanState.yuYaoGan);

    }

    /// <summary>
    /// Cycles shangGou1 to shangGou2 to shangGou3 and back to shangGou1. In any other state it does
    /// nothing.
    /// </summary>
    private void ChangeFishingRodMotion()
    {
        switch (state)
        {
            case YuGanState.shangGou1:
                setState(YuGanState.shangGou2);
                break;
            case YuGanState.shangGou2:
                setState(YuGanState.shangGou3);
                break;
            case YuGanState.shangGou3:
                setState(YuGanState.shangGou1);
                break;
        }
    }

    /// <summary>
    /// Checks the round against time and hp: time left with hp at or below 0 lands the fish, no
    /// time with hp left fails, and time with hp left keeps fighting. No time with no hp matches no
    /// branch and changes nothing.
    /// </summary>
    public void DiaoYu(int FishCurrentHp)
    {
        InitFishHp(FishCurrentHp);
        if (fishTime > 0 && FishCurrentHp <= 0)
        {
            setState(YuGanState.yuLaChu);
            EndFishing();
        }
        else if (fishTime <= 0 && FishCurrentHp > 0)
        {
            // Unlike EndFishing, FailFishing leaves startCountTime set.
            setState(YuGanState.idle);
            FailFishing();
        }
        else if (fishTime > 0 && FishCurrentHp > 0)
        {
            FightingFish();
        }


    }

    /// <summary>
    /// Only the first hp after a reset is stored. For example, DiaoYu(20) and then DiaoYu(15)
    /// leaves fishCurrentHp at 20.
    /// </summary>
    private void InitFishHp(int Hp)
    {
        if (hpInitCount == 0)
        {
            fishCurrentHp = Hp;
            hpInitCount++;
        }
    }


    /// <summary>
    /// Stops the countdown and clears the per-round counters, so the next DiaoYu stores a fresh hp.
    /// </summary>
    private void EndFishing()
    {
        fishTime = 0;
        startCountTime = false;
        hpInitCount = 0;
        Timer = 0;
    }

    /// <summary>
    /// Clears the time and counters but not startCountTime, so the countdown block keeps running
    /// with FishTime at 0.
    /// </summary>
    private void FailFishing()
    {
        fishTime = 0;
        hpInitCount = 0;
        Timer = 0;
    }

    /// <summary>
    /// Only hides the timer text. The countdown itself still runs.
    /// </summary>
    public void closeTime()
    {
        uiTime.gameObject.SetActive(false);
    }

}

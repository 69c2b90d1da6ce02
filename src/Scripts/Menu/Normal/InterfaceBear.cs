/*
 * Drives the bear on the main menu. Every clip is played through SetPlayAnimation, which sets a
 * timer to the clip's length; when that timer runs out, Update chooses the next idle clip, so the
 * idle clips chain on their own. Clicks on the body parts play a reaction clip with a sound and
 * remove the yawn effect. Entry and Exit use DOTween to move the bear between its start position
 * and a forward spot, then spin it back to face 340°. Each clears a CameraMotion flag so the
 * opposite move cannot start until the spin ends. The skin comes from GameBean.bearCurrentIndex at
 * Start.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// 界面熊
/// </summary>
public class InterfaceBear : MenuBearBase
{
    /// <summary>
    /// Set in Awake; with several instances, the last one to wake is kept.
    /// </summary>
    public static InterfaceBear instance;
    public new Animation animation;

    /// <summary>
    /// The three positions are taken in Start from the scene position: destination is offset by
    /// (2.5, 0, -4.8) and outPos by -2 on x.
    /// </summary>
    private Vector3 originPos;
    private Vector3 destination;
    private Vector3 outPos;

    [Header("熊哈气特效实例化的位置")]
    public Transform tx_haqi_position;

    /// <summary>
    /// Created under tx_haqi_position when the idle chooser picks fengmianxiuxiandaiji, and
    /// destroyed by every click handler. The null check keeps a second copy from being made while
    /// one exists.
    /// </summary>
    private GameObject tx_haqi;

    /// <summary>
    /// Seconds left in the current clip. It is reset by SetPlayAnimation, and Start sets it to 3 so
    /// the first idle change comes after three seconds.
    /// </summary>
    private float timer;  //计时器
    private string curAnimation;    //当前动画

    private int index = 2;
    private string ani = string.Empty;

    [HideInInspector]
    public bool showHeroUp = false;

    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        originPos = transform.position;
        destination = originPos + new Vector3(2.5f, 0, -4.8f);
        outPos = originPos + new Vector3(-2f, 0, 0);

        index = 2;
        timer = 3f;
        SwitchSkin(GameBean.bearCurrentIndex);
    }

    void Update()
    {
        if (ani != curAnimation)
        {
            ani = curAnimation;
        }
        // The timer only counts while it is positive, so the chooser runs once per clip. The clip
        // it starts sets a new timer. The chain is: a reaction clip, then fengmianidle, then a
        // coin-flip between the two idle clips, and so on.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {

                if (curAnimation == "youjiao" || curAnimation == "zuojiao" || curAnimation == "duzi" || curAnimation == "tou")
                {
                    SetPlayAnimation("fengmianidle", 0f);
                }
                else
                {
                    if (Random.value < 0.5f)
                    {
                        SetPlayAnimation("xiuxianidle01", 0f);
                    }
                    else
                    {
                        SetPlayAnimation("fengmianxiuxiandaiji", 0f);

                        if (tx_haqi == null)
                        {
                            // The effect is parented to the anchor and its local position is set
                            // to zero, so it sits exactly on tx_haqi_position.
                            tx_haqi = Instantiate(Resources.Load("Prefabs/Effect/TX_DMX@caboli") as GameObject,tx_haqi_position);
                            tx_haqi.transform.localPosition = new Vector3(0, 0, 0);
                        }
                    }
                }
            }
        }
    }

    private void OnGUI()
    {
    }

    ///出场
    public void PlayChuping()
    {
        // The bear turns to 80° and runs to outPos over one second, then resets its rotation and
        // deactivates. While it is inactive its Update stops, so the idle timer freezes.
        transform.rotation = Quaternion.Euler(0, 80, 0);
        SetPlayAnimation("run01", 0.1f);
        transform.DOMove(outPos, 1f).OnComplete(() =>
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            SetPlayAnimation("fengmianidle", 0.1f);
            gameObject.SetActive(false);
        });
    }

    ///进场
    public IEnumerator PlayRuping()
    {
        // The object is activated first so the bear is visible. It moves back to originPos only
        // after 0.1 s, once the ruping clip has begun, and returns to idle when the clip's length
        // has passed.
        gameObject.SetActive(true);
        transform.rotation = Quaternion.Euler(0, 340, 0);
        SetPlayAnimation("ruping", 0.1f);
        yield return new WaitForSeconds(0.1f);
        transform.position = originPos;
        yield return new WaitForSeconds(animation["ruping"].length);
        SetPlayAnimation("fengmianidle", 0.1f);
    }

    public void PlayChu()
    {
        SetPlayAnimation("chuping", 0.1f);
    }

    public void PlayRu()
    {
        SetPlayAnimation("ruping", 0.1f);
    }

    public IEnumerator PlayChuping_sj()
    {
        SetPlayAnimation("chuping", 0f);
        // Waits the full chuping clip before hiding. The bear is then parked at outPos until
        // PlayRuping_sj moves it back to originPos.
        yield return new WaitForSeconds(animation["chuping"].length);
        gameObject.SetActive(false);
        transform.position = outPos;
    }

    public IEnumerator PlayRuping_sj()
    {
        gameObject.SetActive(true);
        SetPlayAnimation("ruping", 0.1f);
        yield return new WaitForSeconds(0.2f);
        transform.position = originPos;
        yield return new WaitForSeconds(animation["ruping"].length);
        SetPlayAnimation("fengmianidle", 0.1f);
    }

    public void ClickBear()
    {
        SetPlayAnimation("fengmianidle", 0.1f);
    }

    public void ClickBearRightLeg()
    {
        if (tx_haqi != null)
        {
            Destroy(tx_haqi);
        }
        // The effect is removed even when this guard returns, so a repeated click on a playing
        // reaction only clears the effect. The other click handlers follow the same pattern.
        if (animation.IsPlaying("zuojiao")) return;
        SetPlayAnimation("zuojiao", 0f);
        Music.Instance().playSound("sg_bear3");
    }

    public void ClickBearLeftLeg()
    {
        if (tx_haqi != null)
        {
            Destroy(tx_haqi);
        }

        if (animation.IsPlaying("youjiao")) return;
        SetPlayAnimation("youjiao", 0f);
        Music.Instance().playSound("sg_bear3");
    }

    public void ClickBearTripe()
    {
        if (tx_haqi != null)
        {
            Destroy(tx_haqi);
        }
        if (animation.IsPlaying("duzi")) return;
        SetPlayAnimation("duzi", 0f);
        Music.Instance().playSound("sg_bear2");
    }

    public void ClickBearHead()
    {
        if (tx_haqi != null)
        {
            Destroy(tx_haqi);
        }

        if (animation.IsPlaying("tou")) return;
        SetPlayAnimation("tou", 0f);
        Music.Instance().playSound("sg_bear1");
    }

    private void openHeroUp()
    {
        showHeroUp = true;
        HUDControl.Instance.openHeroUp();
    }

    public void Entry()
    {
        transform.rotation = Quaternion.Euler(0, 340, 0);
        SetPlayAnimation("run01", 0.1f);
        // Exit stays blocked until SelectEntry finishes the turn and sets canExit back to true.
        CameraMotion._instance.canExit = false;

        transform.DOMove(destination, 1f).OnComplete(() =>
        {
            SetPlayAnimation("zhuanshen", 0.1f);
            StartCoroutine(SelectEntry());
        });

    }

    public void SetPosition()
    {
        transform.rotation = Quaternion.Euler(0, 340, 0);
        transform.position = destination;
        SetPlayAnimation("zhuanshen", 0.1f);
        StartCoroutine(SelectEntry());
    }

    public IEnumerator SelectEntry()
    {
        // Euler yaw reads in the range [0, 360), and each frame adds 8°. Once the yaw reaches 340
        // or more, the rotation is snapped to exactly 340.
        while (transform.rotation.eulerAngles.y < 340)
        {
            transform.eulerAngles += new Vector3(0, 8, 0);
            yield return 0;
        }

        transform.rotation = Quaternion.Euler(0, 340, 0);
        SetPlayAnimation("fengmianidle", 0.1f);
        CameraMotion._instance.canExit = true;
    }

    public void Exit()
    {
        transform.rotation = Quaternion.Euler(0, 155, 0);
        SetPlayAnimation("run01", 0f);
        // Entry stays blocked until SelectExit finishes and sets canEntry back to true.
        CameraMotion._instance.canEntry = false;

        transform.DOMove(originPos, 1f).OnComplete(() =>
        {
            SetPlayAnimation("zhuanshen", 0.1f);
            StartCoroutine(SelectExit());
        });
    }

    public IEnumerator SelectExit()
    {

        // From the 155° set by Exit, 24 frames bring the yaw to 347°, then the next line snaps it
        // to 340°.
        while (transform.rotation.eulerAngles.y < 340)
        {
            transform.eulerAngles += new Vector3(0, 8, 0);
            yield return 0;
        }
        transform.rotation = Quaternion.Euler(0, 340, 0);
        SetPlayAnimation("fengmianidle", 0f);
        CameraMotion._instance.canEntry = true;
    }

    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="clip">动画片段的名字</param>
    /// <param name="time">过渡时间</param>
    private void SetPlayAnimation(string clip, float time = 0.1f)
    {
        animation.CrossFade(clip, time);
        // The timer is set to the clip's length, without the crossfade time. Clips played directly
        // on the animation component would skip this and leave timer and curAnimation out of step.
        timer = animation[clip].length;
        curAnimation = clip;
    }
}

/*
 * Runs a lottery wheel. choujiang1 checks that the player has enough tickets or a free draw,
 * blocks repeat taps through boo1, and requests the prize over HTTP while playing a particle
 * effect. choujiangOK(id) then receives the prize index and spins the wheel. Its coroutine charges
 * the tickets, waits out the 3 s spin, records the prize in a history capped at ten entries,
 * grants the item and clears boo1. A prize of type -2 makes the next draw free through the static
 * mianfei flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
public class jubaopen_panel_Script : MonoBehaviour
{
    private static jubaopen_panel_Script _instance;
    public Transform zhuanpan1;
    public Animator ZhuanPanEffAnimator;
    public Text num;
    public bool boo1;//判断是否能抽奖
    private int zhongjiangID;
    /// <summary>
    /// Static, so a pending free draw carries over to other instances; zhongjiang1 sets it and the
    /// next draw uses it up.
    /// </summary>
    public static bool mianfei;

    [Header("GameObject Reference")]
    [SerializeField]
    private ParticleSystem chouJiangEff;

    public static jubaopen_panel_Script Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new jubaopen_panel_Script();
            }
            return _instance;
        }
    }
	
    public void Awake()
    {
        _instance = this;
    }
    
	void Start ()
    {
        SetNum(GameBean.choujiangXiaohaoNum);
	}
	
    void Update()
    {
    }

    //抽奖
    public void choujiang1(bool boo)
    {
        Debug.Log("执行时间" + System.DateTime.Now.Second + "::" + System.DateTime.Now.Millisecond);
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        // The draw needs tickets at least equal to the cost, or a pending free draw; otherwise the
        // HUD item panel opens.
        if (GameBean.choujiangjuan >= GameBean.choujiangXiaohaoNum || mianfei)
        {
            // boo1 stays true until zhongjiang1 ends, or is cleared at once when there is no
            // network.
            if (boo1)
            {
                return;
            }
            boo1 = true;
            if (HttpUtility.IsHttpConnection())
            {
                chongshiScript.type = 1;
                MyHttp.Instance.GetLuckyAward_new("作弊");
                PlayEff();
            }
            else
            {
                MyTips.Instance.openTips("网络不可用，请联网后再试！");
                boo1 = false;
            }
        }
        else
        {
            HUDControl.Instance.openDaoju(false);
        }
    }

    public void choujiangOK(int id)
    {
        TalkingDataControl.OnEvent_other(6, string.Empty, string.Empty);
        GameData.Instance.setRenwu(5, 1);
        zhongjiangID = id;
        // Each prize slot is 40 degrees, and 1800 adds five full turns. For id 3 that is
        // -(3*40+1800) = -1920 degrees. FastBeyond360 makes the wheel spin all the turns instead
        // of taking the shortest path.
        zhuanpan1.DOLocalRotate(new Vector3(0, 0, -(zhongjiangID * 40 + 1800)), 3f, RotateMode.FastBeyond360).OnComplete(delegate ()
        {
            StartCoroutine(CameraMotion._instance.turntableBear.PlayIdle());
        });
        // The coroutine's 3 s wait matches the 3 s spin, so the prize is granted as the wheel
        // stops.
        StartCoroutine(zhongjiang1());
        StartPlay();
    }

    IEnumerator zhongjiang1()
    {
        // A free draw costs nothing and only clears the flag; a paid draw is charged when the spin
        // starts, not after it.
        if (mianfei)
        {
            mianfei = false;
        }
        else
        {
            GameBean.choujiangjuan -= GameBean.choujiangXiaohaoNum;
            HUDControl.Instance.setHongdian();
        }

        yield return new WaitForSeconds(3f);
        // Drops the oldest entry first so the history never holds more than ten.
        if (GameBean.jubaopenBean.Count >= 10)
        {
            GameBean.jubaopenBean.RemoveAt(0);
        }
        jubaopenBean data = new jubaopenBean();
        data.time = System.DateTime.Now.ToString("MM月dd日");
        data.type = GameData.jubaopen[zhongjiangID].zhongjiType;
        data.num = GameData.jubaopen[zhongjiangID].zhongjiNum;
        GameBean.jubaopenBean.Add(data);
        StartCoroutine(GameData.addItem(GameData.jubaopen[zhongjiangID].zhongjiType, GameData.jubaopen[zhongjiangID].zhongjiNum, 0.5f, true));
        NoticePlat.Instance.CreatItem(System.DateTime.Now.ToString("MM月dd日"), GameData.jubaopen[zhongjiangID].zhongjiNum, GameData.jubaopen[zhongjiangID].zhongjiType);
        Music.Instance().playSound("sg_get");
        boo1 = false;
        StopPlay();
        // A type -2 prize shows a cost of x0 and sets up the free draw.
        if (GameData.jubaopen[zhongjiangID].zhongjiType != -2)
        {
            SetNum(GameBean.choujiangXiaohaoNum);
        }
        else
        {
            SetNum(0);
            mianfei = true;
        }
    }

    private void StartPlay()
    {
        ZhuanPanEffAnimator.SetBool("Start", true);
        ZhuanPanEffAnimator.SetBool("Over", false);
    }

    private void StopPlay()
    {
        ZhuanPanEffAnimator.SetBool("Start", false);
        ZhuanPanEffAnimator.SetBool("Over", true);
    }

    public void SetNum(int count)
    {
        num.text = "x" + count;
    }

    private void PlayEff()
    {
        chouJiangEff.Play(true);
        // The draw effect stops after one second, before the spin ends.
        StartCoroutine(DelayExecuteFun(1f, () =>
        {
            chouJiangEff.Stop(true);
        }));   
    }

    private IEnumerator DelayExecuteFun(float time, McDelegateFunc func)
    {
        yield return new WaitForSeconds(time);
        func();
    }

    /// <summary>
    /// Only plays the click sound; closing is left to other code.
    /// </summary>
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
    }
}

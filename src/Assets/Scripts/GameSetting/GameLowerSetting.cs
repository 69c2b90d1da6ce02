/*
 * Shows a settings panel that scales in, then counts down from 10 seconds and closes itself at
 * zero. Confirm shows the confirm box for 0.2 s, sets quality level 0 and GameBean.xiaoguo to 0,
 * then closes. Close stops both coroutines and shrinks the panel. When the shrink finishes, it
 * calls CameraControl.Instance.setInitFpsLevel() and resets the counter to 10, so each opening
 * starts a fresh countdown.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Rendering;


public class GameLowerSetting : MonoBehaviour
{
    /// <summary>
    /// 外层面板
    /// </summary>
    GameObject pannel;
    /// <summary>
    /// 确认框
    /// </summary>
    GameObject setPannel;


    private static GameLowerSetting instance;
    /// <summary>
    /// 倒计时
    /// </summary>
    int time;

    public Text timeUI;

    //倒计时协程
    Coroutine countDown;
    //确认框 协程
    Coroutine settingFinished;

    public static GameLowerSetting Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            // Not cached here; until Start sets instance, every access searches the scene.
            return FindObjectOfType<GameLowerSetting>();
        }
    }

    void Start ()
    {
        instance = this;

        // Relies on child order: child 0 is the outer panel and child 1 is the confirm box.
        pannel = transform.GetChild(0).gameObject;
        setPannel = transform.GetChild(1).gameObject;
        // Starts at zero scale so that OpenPannel's tween grows the panel from 0 to 1.
        pannel.transform.localScale = Vector3.zero;
        pannel.SetActive(false);
        setPannel.SetActive(false);
        time = 10;
        timeUI.text = time.ToString() + "秒";
	}	

	void Update ()
    {
        
	}
    /// <summary>
    /// 设置
    /// </summary>
    public void Confirm()
    {
        settingFinished =  StartCoroutine(SettingFinished());
    }
    /// <summary>
    /// 取消
    /// </summary>
    public void Cancel()
    {
        Close();
    }
    public void Close()
    {
        if (settingFinished != null)
        { StopCoroutine(settingFinished); }
        setPannel.SetActive(false);
        // The countdown is stopped only in OnComplete, so it keeps ticking during the 0.3 s
        // shrink; the reset afterwards overwrites any change.
        pannel.transform.rectTransform().DOScale(0.0f, 0.3f).SetEase(Ease.OutBounce).OnComplete(delegate ()
        {
            pannel.SetActive(false);
            CameraControl.Instance.setInitFpsLevel();
            if (countDown != null)
            { StopCoroutine(countDown); }
            time = 10;
            timeUI.text = time.ToString() + "秒";
        });
    }
    /// <summary>
    /// 打开面板
    /// </summary>
    public void OpenPannel()
    {
        pannel.SetActive(true);
        pannel.transform.rectTransform().DOScale(1.0f, 0.3f).SetEase(Ease.OutBounce).OnComplete(delegate ()
        {   //动画结束之后在做操作
            // Starting the countdown after the tween means the 10 seconds begin once the panel is
            // at full size.
            countDown = StartCoroutine(CountDown());
        });
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator CountDown()
    {
        // Each pass waits one scaled second before decrementing, so from 10 the label goes "9秒" …
        // "0秒" over ten seconds.
        while(time>0)
        {
            yield return new WaitForSeconds(1);
            time--;
            timeUI.text = time.ToString()+"秒";
        }
        if(time<=0)
        {
            time = 0;
            timeUI.text = time.ToString() + "秒";
            Close();
        }
        yield return null;
    }

    private IEnumerator SettingFinished()
    {
        setPannel.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        GameBean.xiaoguo = 0;
        // Passing true also applies the settings that are costly to change.
        QualitySettings.SetQualityLevel(0, true);
        Close();
    }
}

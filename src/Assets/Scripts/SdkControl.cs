/*
 * Start sends the register, GetCS_new and notice requests through MyHttp. Billing only logs and
 * shows a failure tip, and showWX only logs.
 */
using UnityEngine;

/// <summary>
/// 渠道sdk 挂在常驻物体上 计费总是未支付
/// </summary>
public class SdkControl : MonoBehaviour
{
    public static SdkControl _Instance;

    /// <summary>
    /// 计费渠道名
    /// </summary>
    public static string sdkCName = "咪咕";

    public void Awake()
    {
        _Instance = this;
    }

    void Start()
    {
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetRegister());
        MyHttp.Instance.GetCS_new();
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetNotice());
    }

    /// <summary>
    /// 计费 没有支付渠道 总是未支付
    /// </summary>
    public static void onBilling(int id)
    {
        Debug.Log("SdkControl onBilling " + id + " " + sdkCName + " 未支付");
        // The tip is skipped when no MyTips instance exists, and no purchase-complete method is
        // called from here.
        if (MyTips.Instance != null)
        {
            MyTips.Instance.openTips("支付失败");
        }
    }

    /// <summary>
    /// 微信分享 isTimeline:朋友圈
    /// </summary>
    public void showWX(bool isTimeline)
    {
        Debug.Log("SdkControl showWX " + isTimeline);
    }
}

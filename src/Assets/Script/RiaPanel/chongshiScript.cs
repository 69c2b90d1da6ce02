/*
 * Confirm dialog that reruns a network action: whoever opens it first sets the static type code,
 * and queding then runs the matching action and closes the panel. Without a connection it only
 * shows a "network unavailable" tip and stays open, so the user can confirm again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class chongshiScript : MonoBehaviour {

    /// <summary>
    /// Picks the action queding runs. -1, or any code outside 0 to 12, matches no case, so
    /// confirming only closes the panel. Nothing here resets it, so it keeps the last value set.
    /// </summary>
    public static int type = -1;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void queding()
    {
        Music.Instance().playSound("sg_click");
        if (HttpUtility.IsHttpConnection())
        {
            switch (type)
            {
                case 0:
                    WinScript.Instance.shangchuan();
                    break;
                case 1:
                    jubaopen_panel_Script.Instance.choujiang1(false);
                    break;
                case 2:
                    // Reopens the mail entry whose child index under the settings panel's list is
                    // stored in mailID.
                    shezhi_panel_Script.Instance.listParent.GetChild(shezhi_panel_Script.Instance.mailID).GetComponent<mail_obj_Script>().open();
                    break;
                case 3:
                    shezhi_panel_Script.Instance.duihuan();
                    break;
                case 4:
                    leyuanScript.Instance.click();
                    break;
                case 5:
                    setName_Script.Instance.queding();
                    break;
                case 6:
                    MyHttp.Instance.GetOneselfWorldTop_new();
                    break;
                case 7:
                    MyHttp.Instance.GetQurMail_new();
                    break;
                case 8:
                    // Both the level ranking and the player's own record are requested for the
                    // same current levelID.
                    MyHttp.Instance.GetQurGkTop_new(HUDControl.Instance.levelID);
                    MyHttp.Instance.GetOneselfGkMsg_new(HUDControl.Instance.levelID);
                    break;
                case 9:
                    MyHttp.Instance.GetOpenAllMail_new();
                    break;
                case 10:
                    mailInfo_Script.Instance.shanchu();
                    break;
                case 11:
                    MyHttp.Instance.GetDeleAllMail_new();
                    break;
                case 12:
                    MyHttp.Instance.GetAwardMsg_new();
                    break;
            }
            // Passing false skips a second click sound, since queding already played one.
            close(false);
        }
        else
        {
            MyTips.Instance.openTips("网络不可用，请联网后再试！");
        }
    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        // Closing goes through the openZijiemian component on the first child instead of
        // destroying this object here.
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }
}

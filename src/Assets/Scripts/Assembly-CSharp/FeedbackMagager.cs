/*
 * Keeps the feedback list parsed from server strings and reacts to fetch and submit results with
 * tips, a saved time and UI refreshes when those panels exist.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 意见反馈列表
/// </summary>
public class FeedbackMagager
{
    public static FeedbackMagager Instance = new FeedbackMagager();

    public class FeedbackMsg
    {
        public string question;
        public string answer;
        public string questionTime;
    }

    public List<FeedbackMsg> list_feedbackMsg = new List<FeedbackMsg>();

    public void setFeedbackList(List<string> list)
    {
        list_feedbackMsg.Clear();
        foreach (string s in list)
        {
            list_feedbackMsg.Add(getMsg(s));
        }
        if (HUDControl.Instance != null)
        {
            HUDControl.Instance.openFankui1();
        }
    }

    public void setFeedbackList_fail()
    {
        GameBean.upDataFankui = false;
        MyTips.Instance.openTips("网络不可用，请联网后再试！");
    }

    public void addNewFeedbackData(string data)
    {
        list_feedbackMsg.Add(getMsg(data));
        // Stores now plus five minutes as a string, and the save below persists it.
        GameBean.fankuiTime = DateTime.Now.AddMinutes(5).ToString();
        SaveData.save();
        MyTips.Instance.openTips("提交成功");
        if (fankui_panel_Script.Instance != null)
        {
            fankui_panel_Script.Instance.updateInfo();
        }
    }

    public void addNewFeedbackData_Fail()
    {
        MyTips.Instance.openTips("提交失败");
    }

    /// <summary>
    /// "问题|回复|时间"
    /// </summary>
    static FeedbackMsg getMsg(string s)
    {
        string[] a = s.Split('|');
        int n = a.Length;
        FeedbackMsg msg = new FeedbackMsg();
        // The last field is the time and the one before it the answer, so extra pipes stay in the
        // question: "a|b|c|t" gives question "a|b", answer c, time t; a plain "q" gives an empty
        // answer and time.
        msg.questionTime = n > 2 ? a[n - 1] : string.Empty;
        msg.answer = n > 1 ? a[Math.Max(1, n - 2)] : string.Empty;
        msg.question = string.Join("|", a, 0, Math.Max(1, n - 2));
        return msg;
    }
}

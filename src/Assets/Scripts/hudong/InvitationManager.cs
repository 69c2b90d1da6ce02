/// <summary>
/// 邀请码信息
/// </summary>
public class InvitationManager
{
    public static InvitationManager Instance = new InvitationManager();

    public class InvitationMsg
    {
        public string myKEY;
        public string invitationKEY;
        public string invitationNum;
        public string award;
        public string JianJieNum;
        public string JianJieAward;
    }

    public InvitationMsg invitationMsg;

    /// <summary>
    /// "我的邀请码|已绑定的邀请码|直接邀请人数|直接邀请奖励|间接邀请人数|间接邀请奖励"
    /// </summary>
    public void setInvitationMsg(string data)
    {
        // Needs at least six '|'-separated fields in the summary's order; any extra fields are
        // ignored.
        string[] a = data.Split('|');
        invitationMsg = new InvitationMsg();
        invitationMsg.myKEY = a[0];
        invitationMsg.invitationKEY = a[1];
        invitationMsg.invitationNum = a[2];
        invitationMsg.award = a[3];
        invitationMsg.JianJieNum = a[4];
        invitationMsg.JianJieAward = a[5];
        // A non-empty bound code marks the code as already submitted. An empty field leaves
        // GameBean.yaoqingmaTijiao as it was and never resets it to 0.
        if (a[1].Length > 0)
        {
            GameBean.yaoqingmaTijiao = 1;
        }
        updata();
    }

    public void setInvitationMsg_Fail()
    {
        MyTips.Instance.openTips("获取邀请信息失败");
    }

    /// <summary>
    /// 绑定成功 data为绑定后的邀请信息
    /// </summary>
    public void setSendFinishMsg(string data)
    {
        setInvitationMsg(data);
        // The flag is forced to 1 even if the returned data has an empty bound-code field, and it
        // is persisted before the tip is shown.
        GameBean.yaoqingmaTijiao = 1;
        SaveData.save();
        MyTips.Instance.openTips("提交成功");
    }

    public void setSendFinishMsg_Fail()
    {
        MyTips.Instance.openTips("无效的邀请码");
    }

    void updata()
    {
        // The null check runs first, so the huodongObj access only happens when the panel exists.
        // The refresh only runs while its object at index 3 is active.
        if (huodong_panel_Script.Instance != null && huodong_panel_Script.Instance.huodongObj[3].activeSelf)
        {
            huodong_panel_Script.Instance.setBiaoqian(3, false);
        }
    }
}

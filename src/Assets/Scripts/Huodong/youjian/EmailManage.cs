/*
 * Holds the mail list and applies server results. Delete, clear and attachment claiming each call
 * updata to refresh the settings panel and HUD red dot when they exist, and notify the relevant
 * open panel. Claiming marks a mail as taken and queues its items with staggered 0.2-second
 * delays.
 */
using System.Collections.Generic;

/// <summary>
/// 邮件列表
/// </summary>
public class EmailManage
{
    public static EmailManage Instant = new EmailManage();

    public List<EmailData> emailList = new List<EmailData>();

    public void setNewMailList(List<EmailData> list)
    {
        // Replaces the list reference without refreshing any panel.
        emailList = list;
    }

    /// <summary>
    /// 未领取邮件的id 逗号分隔
    /// </summary>
    public string getCloseEmailID()
    {
        List<string> ids = new List<string>();
        foreach (EmailData data in emailList)
        {
            if (data.adjunctType == 0)
            {
                ids.Add(data.mid.ToString());
            }
        }
        return string.Join(",", ids);
    }

    public void DeleteEmail(int mid)
    {
        // Removes every mail with that id, so duplicates all go.
        emailList.RemoveAll(data => data.mid == mid);
        updata();
        if (mailInfo_Script.Instance != null)
        {
            mailInfo_Script.Instance.shanchuOK();
        }
    }

    public void ClearEmail()
    {
        emailList.Clear();
        updata();
        if (shanchuMail_panel_Script.Instance != null)
        {
            shanchuMail_panel_Script.Instance.shanchuOK();
        }
    }

    public void OpenEmail(int mid)
    {
        EmailData data = open(mid);
        updata();
        // Nothing is shown when the mail is missing or already claimed, since open returns null
        // then.
        if (data != null && mailInfo_Script.Instance != null)
        {
            mailInfo_Script.Instance.init(data);
        }
    }

    public void openAllEmail(int[] mids)
    {
        foreach (int mid in mids)
        {
            open(mid);
        }
        if (shezhi_panel_Script.Instance != null)
        {
            shezhi_panel_Script.Instance.yijianlingquOK();
        }
        updata();
    }

    /// <summary>
    /// 领取附件
    /// </summary>
    EmailData open(int mid)
    {
        EmailData data = emailList.Find(d => d.mid == mid);
        // Only adjunctType 0 proceeds, so a mail cannot pay out twice.
        if (data == null || data.adjunctType != 0)
        {
            return null;
        }
        data.adjunctType = 1;
        List<int[]> list = data.GetAccessory();
        for (int i = 0; i < list.Count; i++)
        {
            // Field 0 is the item type and field 2 the amount; item i waits i*0.2 seconds, so the
            // third waits 0.4.
            FrameworkInit.Instance.StartCoroutine(GameData.addItem(list[i][0], list[i][2], i * 0.2f, true));
        }
        return data;
    }

    void updata()
    {
        if (shezhi_panel_Script.Instance != null)
        {
            shezhi_panel_Script.Instance.updateMail();
        }
        if (HUDControl.Instance != null)
        {
            HUDControl.Instance.setHongdian();
        }
    }
}

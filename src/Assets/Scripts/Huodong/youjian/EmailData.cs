/*
 * Mail record filled from server JSON; attachments parse through MyTools.getAwards, and sendtime
 * is in milliseconds since 1970.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 邮件 由服务器json映射
/// </summary>
public class EmailData
{
    public int mid;
    public string account = string.Empty;
    public string addresser = string.Empty;
    public string content = string.Empty;
    /// <summary>
    /// 附件 "类型:0:数量,..."
    /// </summary>
    public string adjunct = string.Empty;
    /// <summary>
    /// 0未领取 1已领取
    /// </summary>
    public int adjunctType;
    public long sendtime;

    public List<int[]> GetAccessory()
    {
        return MyTools.getAwards(adjunct);
    }

    public string getEmailTime()
    {
        // Integer division drops the milliseconds; ToLocalTime treats the 1970 date as UTC and
        // shifts it to local time before formatting.
        return new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(sendtime / 1000).ToString("yyyy-MM-dd");
    }
}

/*
 * Start requests activity times, and setActivityTime keeps only activities running now and
 * requests details for activity 3. setActivityDetails stores activity 1 or 3 and refreshes that
 * activity's open tab or the HUD red dot. Timestamps are milliseconds since 1970, converted to
 * local time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动时间与活动内容 挂在常驻物体上
/// </summary>
public class ActivityManager : MonoBehaviour
{
    public static ActivityManager Instance;

    public class ActivityTime
    {
        public int id;
        public string name;
        public string time;
        public int hotType;
    }

    public List<ActivityTime> list_activityTime = new List<ActivityTime>();

    /// <summary>
    /// 分享返利 活动1
    /// </summary>
    public ActivityDetails activity_FXFL;

    /// <summary>
    /// 王者段位 活动3
    /// </summary>
    public ActivityDetails activity_WZDW;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        MyHttp.Instance.GetActivityTime_new();
    }

    /// <summary>
    /// 每项 "id|名称|标签|开始毫秒|结束毫秒"
    /// </summary>
    public void setActivityTime(string[] list)
    {
        list_activityTime.Clear();
        foreach (string s in list)
        {
            string[] a = s.Split('|');
            DateTime start = getTime(a[3]), end = getTime(a[4]);
            // Entries outside their window are dropped, with both ends inclusive, and only kept
            // entries can request details.
            if (DateTime.Now < start || DateTime.Now > end)
            {
                continue;
            }
            ActivityTime t = new ActivityTime();
            t.id = int.Parse(a[0]);
            t.name = a[1];
            t.hotType = int.Parse(a[2]);
            t.time = start.ToString("yyyy.MM.dd") + "-" + end.ToString("yyyy.MM.dd");
            list_activityTime.Add(t);
            if (t.id == 3)
            {
                getActivityMsg(3);
            }
        }
        if (HUDControl.Instance != null)
        {
            HUDControl.Instance.setHongdian();
        }
    }

    /// <summary>
    /// 限时礼包 "[id,开始毫秒,结束毫秒]"
    /// </summary>
    public void setXianShiLiBaoTime(string str)
    {
        // Trims brackets and spaces, then splits on commas or pipes, so "[5,1000,2000]" gives 5,
        // 1000 and 2000.
        string[] a = str.Trim('[', ']', ' ').Split(',', '|');
        GameBean.xianshilibaoTime = string.Empty;
        // The time is cleared first and set to the end only when at least three fields exist and
        // now is within the start-inclusive, end-exclusive window.
        if (a.Length > 2 && DateTime.Now >= getTime(a[1]) && DateTime.Now < getTime(a[2]))
        {
            GameBean.xianshilibaoTime = getTime(a[2]).ToString();
        }
    }

    public void setActivityTime_Fail()
    {
        Debug.Log("获取活动时间失败");
    }

    public void getActivityMsg(int id)
    {
        MyHttp.Instance.GetActivityMsg_new(id.ToString());
    }

    public void setActivityDetails(ActivityDetails details)
    {
        int tab = -1;
        if (details.id == 1)
        {
            activity_FXFL = details;
            tab = 2;
        }
        else if (details.id == 3)
        {
            activity_WZDW = details;
            tab = 4;
        }
        // Tab 2 or 4 is redrawn only while its panel is open; otherwise, including for unknown
        // ids, the HUD red dot is refreshed.
        if (tab > 0 && huodong_panel_Script.Instance != null && huodong_panel_Script.Instance.huodongObj[tab].activeSelf)
        {
            huodong_panel_Script.Instance.setBiaoqian(tab, false);
        }
        else if (HUDControl.Instance != null)
        {
            HUDControl.Instance.setHongdian();
        }
    }

    static DateTime getTime(string ms)
    {
        // ToLocalTime treats the 1970 date as UTC; non-numeric text makes long.Parse throw.
        return new DateTime(1970, 1, 1).ToLocalTime().AddMilliseconds(long.Parse(ms.Trim()));
    }
}

/*
 * Event hooks that only write a Debug.Log line with a fixed prefix and the arguments; nothing is
 * sent elsewhere.
 */
using UnityEngine;

/// <summary>
/// 统计事件 只记录日志
/// </summary>
public static class TalkingDataControl
{
    public enum Event { world_rank }

    public static void OnEvent_Once(object id)
    {
        log("OnEvent_Once " + id);
    }

    public static void OnEvent_Activity(int id)
    {
        log("OnEvent_Activity " + id);
    }

    public static void OnEvent_Pay(int type, string name)
    {
        log("OnEvent_Pay " + type + " " + name);
    }

    /// <summary>
    /// Arguments are joined with single spaces: id 5, a "x", b "y" logs "TalkingData OnEvent_other
    /// 5 x y".
    /// </summary>
    public static void OnEvent_other(object id, string a, string b)
    {
        log("OnEvent_other " + id + " " + a + " " + b);
    }

    public static void onBegin(string level)
    {
        log("onBegin " + level);
    }

    public static void onGameOver(bool win, Component player)
    {
        log("onGameOver " + win);
    }

    public static void onLevel(int guanID)
    {
        log("onLevel " + guanID);
    }

    static void log(string str)
    {
        Debug.Log("TalkingData " + str);
    }
}

public enum TDType { 反馈提交 }

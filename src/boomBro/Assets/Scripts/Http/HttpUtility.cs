/*
 * Network helpers: a coroutine GET with its own timeout, and connectivity checks based on
 * Application.internetReachability.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// http工具 协程请求与网络状态
/// </summary>
public static class HttpUtility
{
    /// <summary>
    /// GET请求 回调code 0成功 -1连接失败 -2无网络
    /// </summary>
    public static IEnumerator OnGetData(string url, HttpDelegate.HttpCallBack callBack, int timeout)
    {
        if (!IsHttpConnection())
        {
            callBack(-2, string.Empty);
            yield break;
        }
        Debug.Log("httpGet=><color=#00ffff>" + url + "</color>");
        WWW w = new WWW(url);
        // The timeout counts wall-clock seconds taken from DateTime.Now, so it does not depend on
        // game time or timeScale.
        DateTime end = DateTime.Now.AddSeconds(timeout);
        while (!w.isDone && DateTime.Now < end)
        {
            yield return null;
        }
        // A request still running at the deadline counts as failed and is disposed without waiting
        // any longer.
        if (!w.isDone || !string.IsNullOrEmpty(w.error))
        {
            Debug.Log("url=" + url + " 连接失败 " + w.error);
            callBack(-1, "-1");
        }
        else
        {
            callBack(0, w.text);
        }
        w.Dispose();
    }

    public static bool IsHttpConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// -1无网络 0wifi/局域网 1运营商网络
    /// </summary>
    public static int getHttpType()
    {
        // Any reachability other than LAN or carrier maps to -1, which is also returned when there
        // is no network.
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork: return 0;
            case NetworkReachability.ReachableViaCarrierDataNetwork: return 1;
            default: return -1;
        }
    }
}

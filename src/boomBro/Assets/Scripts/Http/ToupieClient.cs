/*
 * One shared client; CloseSocket only logs that it was called.
 */
using UnityEngine;

/// <summary>
/// 长连接客户端
/// </summary>
public class ToupieClient
{
    public static ToupieClient Instant = new ToupieClient();

    public void CloseSocket()
    {
        Debug.Log("ToupieClient CloseSocket");
    }
}

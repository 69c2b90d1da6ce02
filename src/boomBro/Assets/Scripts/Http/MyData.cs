/*
 * Holds the game's tag names, the map layer number and fixed game identifiers. myUid reads a
 * stored id; when that id is empty, it creates a new 32-hex-digit GUID, saves it and returns it.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏标识与标签
/// </summary>
public static class MyData
{
    public enum Tag { Player, PlayerAttack, Enemy, EnemyBoss, Map, Organ, Jg_Chongsheng, weaponGouZhua, weaponXiChenQi }

    /// <summary>
    /// Level scenes give the ground this layer, 11, along with tag Map.
    /// </summary>
    public enum Layer { Map = 11 }

    public static string gameUid = "10001";
    public static string gameCid = "1000";
    public static string gameVer = "1.0.0";
    public static string merchant = "0";

    /// <summary>
    /// 玩家id 首次生成后保存在PlayerPrefs
    /// </summary>
    public static string myUid
    {
        get
        {
            string uid = PlayerPrefs.GetString("myUid", string.Empty);
            if (uid.Length == 0)
            {
                uid = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString("myUid", uid);
            }
            return uid;
        }
    }
}

/*
 * Converts every public static field of GameBean to and from LitJson data by reflection, leaving
 * out the names in skip. It handles ints, strings, bools, arrays, lists, and objects whose public
 * instance fields are converted the same way, recursively. gameDataToJsonData places the fields
 * under "user", next to uid, channel, version, merchant and save time. jsonDataToGameData writes a
 * "user" object back into the existing field values and then saves through SaveData.
 */
using System;
using System.Collections;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// 存档数据 GameBean的静态数据与json互转 用于本地存档和服务器同步
/// </summary>
public static class RawData
{
    /// <summary>
    /// 只在本次运行中有效的数据 不存档
    /// </summary>
    static readonly string[] skip = { "rand", "netMiao", "tilihuifuTime", "isNewDay", "upDataMail", "upDataMyRank", "upDataRank", "upDataFankui" };

    /// <summary>
    /// 长度由存档决定的列表
    /// </summary>
    static readonly string[] free = { "baoxiangBean", "jubaopenBean" };

    public static JsonData gameDataToJsonData()
    {
        JsonData user = new JsonData();
        foreach (FieldInfo f in typeof(GameBean).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (Array.IndexOf(skip, f.Name) < 0)
            {
                user[f.Name] = toJson(f.GetValue(null));
            }
        }
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        json["gameUid"] = MyData.gameUid;
        json["channel"] = MyData.gameCid;
        json[MyHttp.GAME_VER] = MyData.gameVer;
        json["merchant"] = MyData.merchant;
        // This is the value SaveData.save stored, in milliseconds since 1970, or 0 before the
        // first save.
        json["time"] = long.Parse(PlayerPrefs.GetString("saveTime", "0"));
        json["user"] = user;
        return json;
    }

    public static void jsonDataToGameData(JsonData user)
    {
        foreach (FieldInfo f in typeof(GameBean).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (Array.IndexOf(skip, f.Name) >= 0 || !user.Contains(f.Name) || user[f.Name] == null)
            {
                continue;
            }
            // Lists in free are cleared first so that their length comes from the data; other
            // lists keep any extra existing items.
            if (Array.IndexOf(free, f.Name) >= 0)
            {
                ((IList)f.GetValue(null)).Clear();
            }
            f.SetValue(null, fromJson(f.FieldType, user[f.Name], f.GetValue(null)));
        }
        SaveData.save();
    }

    static JsonData toJson(object v)
    {
        if (v == null) return null;
        if (v is int i) return i;
        if (v is string s) return s;
        if (v is bool b) return b;
        JsonData d = new JsonData();
        if (v is IList list)
        {
            foreach (object o in list) d.Add(toJson(o));
            // An empty list is written as an explicit empty array.
            return list.Count > 0 ? d : JsonMapper.ToObject("[]");
        }
        foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            d[f.Name] = toJson(f.GetValue(v));
        }
        return d;
    }

    static object fromJson(Type t, JsonData d, object cur)
    {
        // A nested null keeps the current value.
        if (d == null) return cur;
        if (t == typeof(int)) return int.Parse(d.ToString());
        if (t == typeof(string)) return d.ToString();
        if (t == typeof(bool)) return bool.Parse(d.ToString());
        if (t.IsArray)
        {
            // Arrays are filled in place up to the shorter length: a saved array of 5 read into a
            // field of 8 sets items 0 to 4 and keeps items 5 to 7.
            Array a = (Array)cur ?? Array.CreateInstance(t.GetElementType(), d.Count);
            for (int i = 0; i < a.Length && i < d.Count; i++) a.SetValue(fromJson(t.GetElementType(), d[i], a.GetValue(i)), i);
            return a;
        }
        if (cur is IList list)
        {
            Type et = t.GetGenericArguments()[0];
            for (int i = 0; i < d.Count; i++)
            {
                // Existing list items are updated in place, and surplus data items become new
                // instances of the element type.
                if (i < list.Count) fromJson(et, d[i], list[i]);
                else list.Add(fromJson(et, d[i], Activator.CreateInstance(et)));
            }
            return list;
        }
        foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (d.Contains(f.Name)) f.SetValue(cur, fromJson(f.FieldType, d[f.Name], f.GetValue(cur)));
        }
        return cur;
    }
}

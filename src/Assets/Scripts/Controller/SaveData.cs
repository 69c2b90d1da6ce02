/*
 * Stores GameBean in PlayerPrefs as LitJson text built and parsed by RawData. It keeps the power
 * timer counting across sessions: save records the exit moment moved back by the seconds already
 * counted toward the next power point. read turns the time since that moment into a backlog in
 * tilihuifuTime, and upDataTime converts the backlog into power. Most save variants simply write
 * the whole state.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// 本地存档 GameBean的数据存入PlayerPrefs 并负责计时(秒数与体力恢复)
/// </summary>
public static class SaveData
{
    /// <summary>
    /// 游戏运行的秒数
    /// </summary>
    public static int miao;

    private static float time;

    public static void read()
    {
        string exitTime = PlayerPrefs.GetString("ExitTime", string.Empty);
        if (exitTime.Length > 0)
        {
            // Example: save stores ExitTime 30 s (plus netMiao) before the moment of saving when
            // tilihuifuTime is 30; reading 600 s later with the same netMiao gives 630.
            GameBean.tilihuifuTime = (int)(DateTime.Now - DateTime.Parse(exitTime).AddSeconds(GameBean.netMiao)).TotalSeconds;
        }
        string user = PlayerPrefs.GetString("GameBean", string.Empty);
        if (user.Length > 0)
        {
            RawData.jsonDataToGameData(JsonMapper.ToObject(user));
        }
        else
        {
            // With no stored GameBean, a new player starts at full power.
            GameBean.power = GameBean.powerMax;
        }
        for (int i = 0; i < GameBean.heroShiyongTime.Length; i++)
        {
            if (GameBean.heroShiyongTime[i] == null)
            {
                GameBean.heroShiyongTime[i] = string.Empty;
            }
        }
        GameBean.ui_yindao = PlayerPrefs.GetInt("ui_yindao", GameBean.ui_yindao);
        // Server data is requested only when MyHttp exists and the device reports a network.
        if (MyHttp.Instance != null && HttpUtility.IsHttpConnection())
        {
            MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetRawData());
        }
    }

    public static void save()
    {
        PlayerPrefs.SetString("saveTime", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString());
        PlayerPrefs.SetString("GameBean", RawData.gameDataToJsonData()["user"].ToJson());
        // ui_yindao never decreases here because the larger of the stored and current values is
        // kept, whereas saveYindao writes the given id as it is.
        PlayerPrefs.SetInt("ui_yindao", Math.Max(PlayerPrefs.GetInt("ui_yindao", 0), GameBean.ui_yindao));
        PlayerPrefs.SetString("ExitTime", DateTime.Now.AddSeconds(-GameBean.tilihuifuTime - GameBean.netMiao).ToString());
        PlayerPrefs.Save();
    }

    public static void savePower()
    {
        save();
    }

    public static void saveTilihuifuTime()
    {
        save();
    }

    public static void saveQiandaoTime()
    {
        GameBean.qiandaoTime = GameBean.severTime;
        save();
    }

    /// <summary>
    /// 记录看过的剧情
    /// </summary>
    public static void saveStory(string name)
    {
        PlayerPrefs.SetInt("story_" + name, 1);
        save();
    }

    /// <summary>
    /// 记录挑战关卡最高分
    /// </summary>
    public static void saveTiaozhanLevel(int score)
    {
        // Only levelType 1 records scores; other modes return without saving.
        if (GameBean.levelType != 1)
        {
            return;
        }
        for (int i = 0; i < GameBean.levelBean.Count; i++)
        {
            if (GameBean.levelBean[i].guan == GameBean.guanID)
            {
                if (score > GameBean.levelBean[i].count)
                {
                    GameBean.levelBean[i].setCount(score);
                }
                // The first entry for the current guan is updated only when the new score beats
                // it, and the search stops there either way.
                break;
            }
        }
        save();
    }

    /// <summary>
    /// 记录引导进度 中途退出后从这里开始
    /// </summary>
    public static void saveYindao(int id)
    {
        PlayerPrefs.SetInt("ui_yindao", id);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 每帧由MyHttp.Update调用 计秒并恢复体力
    /// </summary>
    public static void upDataTime()
    {
        time += Time.unscaledDeltaTime;
        // Whole seconds are drained in a loop, so a long frame still counts every second.
        while (time >= 1)
        {
            time -= 1;
            miao++;
            if (GameBean.power >= GameBean.powerMax)
            {
                GameBean.tilihuifuTime = 0;
                continue;
            }
            GameBean.tilihuifuTime++;
            if (GameBean.tilihuifuTime >= GameBean.tilihuifuTimeMax)
            {
                // Example: with tilihuifuTimeMax 300, a backlog of 650 and three points missing,
                // power rises by 2 and 50 seconds are kept; once power reaches powerMax the
                // remainder is cleared.
                while (GameBean.power < GameBean.powerMax && GameBean.tilihuifuTime >= GameBean.tilihuifuTimeMax)
                {
                    GameBean.tilihuifuTime -= GameBean.tilihuifuTimeMax;
                    GameBean.power++;
                }
                if (GameBean.power >= GameBean.powerMax)
                {
                    GameBean.tilihuifuTime = 0;
                }
                savePower();
            }
        }
    }
}

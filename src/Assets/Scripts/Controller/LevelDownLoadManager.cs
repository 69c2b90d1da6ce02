/*
 * Makes sure a level's AssetBundle files are on disk under FrameworkInit.downPath before play, and
 * downloads missing ones in coroutines run on FrameworkInit.Instance. Asset rows are looked up by
 * "Level0_" plus a guan number. When a row's common is not "-", it names a shared row that is
 * handled first, recursively. joinGame downloads and then checks that every file exists: it calls
 * onReady only when all are present and shows a network tip otherwise. DownLoadNextPage prefetches
 * the next guan with no check afterwards.
 */
using System;
using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;

public class LevelDownLoadManager
{
    private static LevelDownLoadManager _instance;

    public static LevelDownLoadManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LevelDownLoadManager();
            }
            return _instance;
        }
    }

    //进入关卡前确认关卡资源已下载
    public void joinGame(int levelId, Action<int> onReady)
    {
        FrameworkInit.Instance.StartCoroutine(join(levelId, onReady));
    }

    //提前下载下一关的资源
    public void DownLoadNextPage(int guanID)
    {
        FrameworkInit.Instance.StartCoroutine(downLoad(getData(guanID + 1)));
    }

    AssetData getData(int guanID)
    {
        return ConfigManage.Instant.excelManage.ReadAssetData("Level0_" + guanID);
    }

    IEnumerator join(int levelId, Action<int> onReady)
    {
        // The row comes from the guan of GameData.level[levelId], not from levelId itself.
        AssetData data = getData(GameData.level[levelId].guan);
        yield return FrameworkInit.Instance.StartCoroutine(downLoad(data));
        if (isReady(data))
        {
            onReady(levelId);
        }
        else
        {
            MyTips.Instance.openTips("网络不可用，请联网后再试！");
        }
    }

    bool isReady(AssetData data)
    {
        if (data == null)
        {
            return true;
        }
        // A missing shared file makes the level not ready, even when the level's own file exists.
        if (!data.common.Equals("-") && !isReady(ConfigManage.Instant.excelManage.ReadAssetData(data.common)))
        {
            return false;
        }
        return File.Exists(FrameworkInit.downPath + data.fileName);
    }

    IEnumerator downLoad(AssetData data)
    {
        if (data == null)
        {
            yield break;
        }
        if (!data.common.Equals("-"))
        {
            yield return FrameworkInit.Instance.StartCoroutine(downLoad(ConfigManage.Instant.excelManage.ReadAssetData(data.common)));
        }
        // Files already on disk are skipped, so repeated calls fetch only what is missing.
        if (!File.Exists(FrameworkInit.downPath + data.fileName))
        {
            Directory.CreateDirectory(FrameworkInit.downPath);
            JsonData json = new JsonData();
            json["id"] = data.id;
            WWW w = new WWW(HttpDelegate.MySrvicesUrl.mDownLoadUrl + json.ToJson());
            yield return w;
            MyHttp.downLoad(data.fileName, w);
            w.Dispose();
        }
    }
}

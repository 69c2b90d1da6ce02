/*
 * Checks for a newer game version at start by sending the stored version, falling back to
 * MyData.gameVer. If the server lists files, each one is downloaded by id through
 * FileDownLoad.getFile. The version that MyHttp.getFileVerIsNew ranks newest is written back only
 * after every file succeeds. The first failure ends the run and keeps the stored version.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 游戏版本更新 挂在常驻物体上 下载新版本的文件 版本号记在PlayerPrefs "gameVer"
/// </summary>
public class VerDownLoad : MonoBehaviour
{
    public static VerDownLoad Instance;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        JsonData json = new JsonData();
        MyHttp.Instance.setInitMyJsonData(json);
        // A stored version takes precedence over the built-in MyData.gameVer once one has been
        // saved.
        json[MyHttp.GAME_VER] = PlayerPrefs.GetString(MyHttp.GAME_VER, MyData.gameVer);
        MyHttp.Instance.GetVersions_new(json.ToJson());
    }

    /// <summary>
    /// files为null时已是最新
    /// </summary>
    public void serviceCallBack(List<ServiceVerFileName> files)
    {
        if (files == null || files.Count == 0 || FrameworkInit.downPath == null)
        {
            Debug.Log("游戏版本已是最新");
            return;
        }
        StartCoroutine(downLoad(files));
    }

    public void serviceCallBack_fail()
    {
        Debug.Log("获取游戏版本失败");
    }

    IEnumerator downLoad(List<ServiceVerFileName> files)
    {
        string ver = PlayerPrefs.GetString(MyHttp.GAME_VER, MyData.gameVer);
        foreach (ServiceVerFileName file in files)
        {
            WWW w = FileDownLoad.getFile(file.id);
            yield return w;
            if (w.error != null)
            {
                Debug.LogError("VerDownLoad " + file.name + " " + w.error);
                w.Dispose();
                yield break;
            }
            MyHttp.downLoad(file.name, w);
            w.Dispose();
            if (file.ver != null && MyHttp.getFileVerIsNew(file.ver, ver))
            {
                ver = file.ver;
            }
        }
        // Unlike FileDownLoad, this run reports no progress and sends no finish message.
        PlayerPrefs.SetString(MyHttp.GAME_VER, ver);
        PlayerPrefs.Save();
    }
}

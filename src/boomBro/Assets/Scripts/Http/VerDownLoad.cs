using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 资源版本更新 挂在常驻物体上 下载新版本的文件并记录版本号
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
        json[MyHttp.GAME_FILEOLDVER] = PlayerPrefs.GetString(MyHttp.GAME_FILEOLDVER, GameData.oldVer);
        MyHttp.Instance.GetVersions_new(json.ToJson());
    }

    /// <summary>
    /// files为null时已是最新
    /// </summary>
    public void serviceCallBack(List<ServiceVerFileName> files)
    {
        if (files == null || files.Count == 0 || FrameworkInit.downPath == null)
        {
            Debug.Log("资源版本已是最新");
            return;
        }
        StartCoroutine(downLoad(files));
    }

    public void serviceCallBack_fail()
    {
        Debug.Log("获取资源版本失败");
    }

    IEnumerator downLoad(List<ServiceVerFileName> files)
    {
        string ver = PlayerPrefs.GetString(MyHttp.GAME_FILEOLDVER, GameData.oldVer);
        foreach (ServiceVerFileName file in files)
        {
            WWW w = FileDownLoad.getFile(file.id);
            yield return w;
            if (w.error != null)
            {
                Debug.LogError("VerDownLoad " + file.name + " " + w.error);
                yield break;
            }
            MyHttp.downLoad(file.name, w);
            if (MyHttp.getFileVerIsNew(file.ver, ver))
            {
                ver = file.ver;
            }
        }
        GameData.oldVer = ver;
        PlayerPrefs.SetString(MyHttp.GAME_FILEOLDVER, ver);
        PlayerPrefs.Save();
    }
}

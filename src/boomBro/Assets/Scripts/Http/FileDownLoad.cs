/*
 * Updates resource files at start by sending the stored resource version and the uid to MyHttp.
 * serviceCallBack then receives the files to fetch. The files are downloaded one by one by id into
 * FrameworkInit.downPath, and progress rises after each one. The newest version among them, as
 * judged by MyHttp.getFileVerIsNew, is stored only after every file succeeds, so an interrupted
 * run asks again from the old version next time. getFile is shared with VerDownLoad.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 资源文件更新 挂在常驻物体上 本地资源版本为GameData.oldVer
/// </summary>
public class FileDownLoad : MonoBehaviour
{
    public static FileDownLoad Instance;

    /// <summary>
    /// 下载进度 0-1
    /// </summary>
    public float progress;

    /// <summary>
    /// 要下载的总字节数
    /// </summary>
    public int size;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameData.oldVer = PlayerPrefs.GetString(MyHttp.GAME_FILEOLDVER, GameData.oldVer);
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        json["ver"] = GameData.oldVer;
        MyHttp.Instance.GetFileVersions_new(json.ToJson());
    }

    /// <summary>
    /// files为null时已是最新
    /// </summary>
    public void serviceCallBack(List<ServiceFileName> files, int size)
    {
        if (files == null || files.Count == 0 || FrameworkInit.downPath == null)
        {
            Debug.Log("资源文件已是最新");
            return;
        }
        // On a carrier network, updates run only when kaiguan_4Gdownload is nonzero.
        if (HttpUtility.getHttpType() == 1 && GameData.kaiguan_4Gdownload == 0)
        {
            Debug.Log("移动网络下不更新资源文件");
            return;
        }
        this.size = size;
        StartCoroutine(downLoad(files));
    }

    public void serviceCallBack_fail()
    {
        Debug.Log("获取资源文件版本失败");
    }

    public void close()
    {
        // Stops a running download without storing any version.
        StopAllCoroutines();
        progress = 0;
    }

    IEnumerator downLoad(List<ServiceFileName> files)
    {
        progress = 0;
        if (HUDControl.Instance != null)
        {
            // The download panel opens only while HUDControl exists.
            GameData.Instance.openDownLoad(files.Count);
        }
        string ver = GameData.oldVer;
        for (int i = 0; i < files.Count; i++)
        {
            WWW w = getFile(files[i].id);
            yield return w;
            if (w.error != null)
            {
                Debug.LogError("FileDownLoad " + files[i].name + " " + w.error);
                w.Dispose();
                // Stopping here leaves oldVer unchanged and sends no finish message.
                yield break;
            }
            MyHttp.downLoad(files[i].name, w);
            w.Dispose();
            if (files[i].ver != null && MyHttp.getFileVerIsNew(files[i].ver, ver))
            {
                ver = files[i].ver;
            }
            // Example: with 4 files, progress reads 0.25, 0.5, 0.75 and then 1 as each file
            // completes.
            progress = (i + 1f) / files.Count;
        }
        GameData.oldVer = ver;
        PlayerPrefs.SetString(MyHttp.GAME_FILEOLDVER, ver);
        PlayerPrefs.Save();
        MyHttp.Instance.addFileDownLoadFinish_MSG();
    }

    /// <summary>
    /// 按id下载文件
    /// </summary>
    public static WWW getFile(int id)
    {
        Directory.CreateDirectory(FrameworkInit.downPath);
        JsonData json = new JsonData();
        json["id"] = id;
        return new WWW(HttpDelegate.MySrvicesUrl.mDownLoadUrl + json.ToJson());
    }
}

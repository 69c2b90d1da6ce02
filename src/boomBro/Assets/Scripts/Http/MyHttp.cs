/*
 * Sends the game's HTTP requests and hands their results back on Unity's main thread. Most
 * requests append a JSON-serialized parameter object to a server endpoint URL. Http runs the
 * request on a new background thread through the blocking HttpGet and queues a MyCallBack under a
 * lock. Update later takes one queued entry per frame and dispatches it by name to the static
 * MyHttpCallback handlers. A few requests run as coroutines through HttpUtility.OnGetData instead.
 * The resource update path starts at getVer_FH: getVerCallBack fills the static downFile queue
 * when the server version is newer, then getFile downloads the files in turn and stores the new
 * version after the last one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine;

/// <summary>
/// 游戏所有的http请求   这个类。只能挂在资源常驻的gameObject里面
/// </summary>
public class MyHttp : MonoBehaviour
{
    /// <summary>
    /// 类实例对象
    /// </summary>
    public static MyHttp Instance;

    /// <summary>
    /// 用来记录文件版本   PlayerPrefs 用来保存文件数据
    /// </summary>
    public const string GAME_FILEOLDVER = "oldVer";

    /// <summary>
    /// Key under which MyData.gameVer is written into request payloads; also used as a JSON field
    /// name, not as a PlayerPrefs key.
    /// </summary>
    public const string GAME_VER = "gameVer";

    /// <summary>
    /// 下载队列
    /// </summary>
    static List<DownFile> downFile = new List<DownFile>();

    /// <summary>
    /// 记录结构体
    /// </summary>
    private class DownFile
    {
        /// <summary>
        /// 记录id
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 记录 文件名
        /// </summary>
        public string name { get; set; }
    }

    /// <summary>
    /// 回调队列
    /// </summary>
    private List<MyCallBack> callBackList = new List<MyCallBack>();

    /// <summary>
    /// One queued result: code 0 means the request returned a body, -1 means connection failure and
    /// -2 means no network. callbackName picks the branch in Update, and action is used only by
    /// "DoAction" entries.
    /// </summary>
    private class MyCallBack
    {
        public MyCallBack(int code, string result, string callbackName, System.Action action = null)
        {
            this.code = code;
            this.result = result;
            this.callbackName = callbackName;
            this.action = action;
        }

        public int code;
        public string result;
        public string callbackName = string.Empty;
        public System.Action action;
    }

    /// <summary>
    /// Guards callBackList between the worker threads started in Http, the other enqueue methods
    /// and the main-thread Update that reads and removes entries.
    /// </summary>
    private object locker = new object();

    /// <summary>
    /// awake方法
    /// </summary>
    public void Awake()
    {
        // Other scripts reach this component through Instance, so any use before this Awake runs
        // sees null.
        Instance = this;
    }

    /// <summary>
    /// Start方法
    /// </summary>
    public void Start()
    {
        // The server time request starts as soon as the component starts; its result goes straight
        // to MyHttpCallback.GetSeverTimeCallBack through the coroutine, not through callBackList.
        StartCoroutine(GetSeverTime());
    }

    /// <summary>
    /// 初始化数据结构
    /// </summary>
    /// <returns></returns>
    private JsonData init()
    {
        // Builds a device-info payload in which only the model is read from the device; spaces in
        // the model name are replaced by '*', e.g. "Pixel 3" becomes "Pixel*3".
        JsonData json = new JsonData
        {
            ["gameUid"] = MyData.gameUid,
            ["channelUid"] = MyData.gameCid,
            [GAME_VER] = MyData.gameVer,
            ["iccid"] = "iccid",
            ["imei"] = "0000000000000",
            ["imsi"] = "1111111111111",
            ["carrier"] = "0",
            ["osVersion"] = "5.0",
            ["model"] = SystemInfo.deviceModel.Replace(' ', '*'),
            ["mac"] = "xxxxxxxxxxxxx",
            ["ip"] = "192.168.1.1",
            ["androidid"] = "192.168.1.1",
            ["brand"] = "192.168.1.1",
            ["uid"] = "桌面测试Sam"
        };
        return json;
    }

    /// <summary>
    /// Server resource version from the latest getVerCallBack; getFile copies it into
    /// GameData.oldVer and PlayerPrefs only after the last queued file downloads.
    /// </summary>
    private string st_newVer = string.Empty;

    /// <summary>
    /// 注册
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetRegister()
    {
        JsonData json = new JsonData();
        setInitMyJsonData(json);
        // The register URL is the endpoint plus the string from PhoneData.getPhoneData(); the
        // result goes directly to GetRegisterCallBack with a timeout argument of 5.
        string url = HttpDelegate.MySrvicesUrl.mRegisterUrl + PhoneData.getPhoneData();
        yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetRegisterCallBack,
            5));
    }

    public void setInitMyJsonData(JsonData json)
    {
        // Clears first so a reused JsonData keeps no keys from an earlier request, then writes the
        // shared identity fields used by several requests.
        json.Clear();
        json["uid"] = MyData.myUid;
        json["gameUid"] = MyData.gameUid;
        json["channel"] = MyData.gameCid;
        json[GAME_VER] = MyData.gameVer;
        json["merchant"] = MyData.merchant;
    }

    public IEnumerator GetSeverTime()
    {
        // The server time endpoint takes no parameters.
        string url = HttpDelegate.MySrvicesUrl.mSeverTimeUrl;
        yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetSeverTimeCallBack,
            5));
    }

    /// <summary>
    /// 获取cs
    /// </summary>
    public void GetCS_new()
    {
        // On Android the request is handed to the Java activity's "UpNet" method, which is given
        // this GameObject's name and "GetCsCallBack" as the method to report back to. Other
        // platforms make the HTTP call here with the waiting panel enabled.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Wraps the Java call in runOnUiThread so it runs on the Android UI thread rather than
            // Unity's thread.
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate ()
            {
                curActivity.Call("UpNet", gameObject.name, "GetCsCallBack", MyHttpCallback.TYPE_2_Cs, "");
            }));
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            string url = HttpDelegate.MySrvicesUrl.mCsUrl + json.ToJson();
            Http(url, "GetCsCallBack", true);
        }
    }

    /// <summary>
    /// Receiver for the native side's result: it queues the string with code 0 whatever its
    /// content, so MyHttpCallback.GetCsCallBack runs on the next Update that reaches it.
    /// </summary>
    public void GetCsCallBack(string res)
    {
        Debug.Log("u3d 获取到Android cs");
        lock (locker)
        {
            callBackList.Add(new MyCallBack(0, res, "GetCsCallBack"));
        }
    }

    /// <summary>
    /// 上传数据
    /// </summary>
    /// <param name="score"></param>
    /// <param name="time"></param>
    /// <param name="kill"></param>
    /// <param name="collect"></param>
    public void GetUploading_new(int score, int time, int kill, int collect, int id, string cheat, string bruin)
    {
        JsonData json = new JsonData {["uid"] = MyData.myUid};
        json["score"] = score;
        json["time"] = time;
        json["kill"] = kill;
        json["collect"] = collect;
        // The server receives a one-based id, so level index 0 is sent as 1; GetOneselfGkMsg_new
        // and GetQurGkTop_new apply the same +1.
        json["id"] = id + 1;
        json["cheat"] = cheat;
        json["bruin"] = bruin;
        string url = HttpDelegate.MySrvicesUrl.mUploading + json.ToJson();
        Http(url, "GetUploadingCallBack");
    }

    /// <summary>
    /// 获取自己的关卡排行
    /// </summary>
    /// <param name="id"></param>
    public void GetOneselfGkMsg_new(int id)
    {
        JsonData json = new JsonData {["uid"] = MyData.myUid};
        json["id"] = id + 1;
        string url = HttpDelegate.MySrvicesUrl.mOneselfGkMsg + json.ToJson();
        Http(url, "GetOneselfGkMsgCallBack");
    }

    /// <summary>
    /// 获取自己的世界总排行
    /// </summary>
    public void GetOneselfWorldTop_new()
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        string url = HttpDelegate.MySrvicesUrl.mOneselfWorldTop + json.ToJson();
        Http(url, "GetOneselfWorldTopCallBack");
    }

    /// <summary>
    /// 获取他人的的世界总排行
    /// </summary>
    public void GetWorldTop_new()
    {
        JsonData json = new JsonData {["uid"] = MyData.myUid};
        string url = HttpDelegate.MySrvicesUrl.mWorldTop + json.ToJson();
        Http(url, "GetWorldTopCallBack");
    }

    /// <summary>
    /// 获取某关排行
    /// </summary>
    /// <param name="id"></param>
    public void GetQurGkTop_new(int id)
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        json["id"] = id + 1;
        string url = HttpDelegate.MySrvicesUrl.mQurGkTop + json.ToJson();
        Http(url, "GetQurGkTopCallBack");
    }

    /// <summary>
    /// 改名
    /// </summary>
    /// <param name="newName"></param>
    public void GetUpName_new(string newName)
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        json["name"] = newName;
        string url = HttpDelegate.MySrvicesUrl.mUpName + json.ToJson();
        Http(url, "GetUpNameCallBack");
    }

    /// <summary>
    /// 获取未领邮件
    /// </summary>
    public void GetQurMail_new()
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        string url = HttpDelegate.MySrvicesUrl.mQurMailUrl + json.ToJson();
        Http(url, "GetQurMailCallBack");
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="mid"></param>
    public void GetDeleMail_new(int mid)
    {
        JsonData json = new JsonData();
        json["mid"] = mid;
        string url = HttpDelegate.MySrvicesUrl.mDeleMailUrl + json.ToJson();
        Http(url, "DeleteEmailCallBack");
    }

    /// <summary>
    /// 领取邮件
    /// </summary>
    /// <param name="mid"></param>
    public void GetOpenMail_new(int mid)
    {
        JsonData json = new JsonData();
        json["mid"] = mid;
        string url = HttpDelegate.MySrvicesUrl.mReceiveMailUrl + json.ToJson();
        Http(url, "OpenEmailCallBack");
    }

    /// <summary>
    /// 一键领取
    /// </summary>
    public void GetOpenAllMail_new()
    {
        JsonData json = new JsonData();
        // An empty string of unopened mail IDs ends the call with no request, so no
        // OpenAllEmailCallBack is queued.
        string str = EmailManage.Instant.getCloseEmailID();
        if (str.Length == 0)
        {
            Debug.Log("没有未打卡的邮件");
            return;
        }
        // The ID string from EmailManage is sent as-is under "content".
        json["content"] = str;
        string url = HttpDelegate.MySrvicesUrl.mAllReceiveUrl + json.ToJson();
        Http(url, "OpenAllEmailCallBack");
    }

    /// <summary>
    /// 一键删除
    /// </summary>
    public void GetDeleAllMail_new()
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        string url = HttpDelegate.MySrvicesUrl.mDeleAllMailUrl + json.ToJson();
        Http(url, "DeleAllMailCallBack");
    }

    /// <summary>
    /// 验证cdk
    /// </summary>
    /// <param name="cdk"></param>
    public void GetCdkKey_new(string cdk)
    {
        JsonData json = new JsonData();
        json["redeem"] = cdk;
        json["uid"] = MyData.myUid;
        string url = HttpDelegate.MySrvicesUrl.mCdkUrl + json.ToJson();
        Http(url, "GetCDKeyCallBack");
    }

    /// <summary>
    /// /兑换抽奖券
    /// </summary>
    /// <param name="luckybehavior"></param>
    public void GetLuckyAward_new(string luckybehavior)
    {
        JsonData json = new JsonData();
        json["luckybehavior"] = luckybehavior;
        json["uid"] = MyData.myUid;
        string url = HttpDelegate.MySrvicesUrl.mLuckyAwardUrl + json.ToJson();
        Http(url, "GetLuckyAwardCallBack");
    }

    /// <summary>
    /// 获取抽奖奖池
    /// </summary>
    public void GetAwardMsg_new()
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        string url = HttpDelegate.MySrvicesUrl.mAwardMsgUrl + json.ToJson();
        Http(url, "GetAwardMsgCallBack");
    }

    /// <summary>
    /// 获取活动时间
    /// </summary>
    public void GetActivityTime_new()
    {
        JsonData json = new JsonData {["uid"] = MyData.myUid};
        json["channel"] = MyData.gameCid;
        string url = HttpDelegate.MySrvicesUrl.mActivityTimeUrl + json.ToJson();
        Http(url, "GetActivityTimeCallBack");
    }

    /// <summary>
    /// 获取活动内容
    /// </summary>
    public void GetActivityMsg_new(string aid)
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        json["aid"] = aid;
        string url = HttpDelegate.MySrvicesUrl.mActivityMsgUrl + json.ToJson();
        Http(url, "GetActivityMsgCallBack");
    }

    /// <summary>
    /// 查询反馈
    /// </summary>
    public void GetQueryFeedback_new()
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        string url = HttpDelegate.MySrvicesUrl.mQueryFeedbackUrl + json.ToJson();
        Http(url, "GetQueryFeedbackCallBack");
    }

    /// <summary>
    /// 反馈
    /// </summary>
    /// <param name="message"></param>
    public void GetCreationFeedback_new(string message)
    {
        JsonData json = new JsonData();
        json["uid"] = MyData.myUid;
        json["message"] = message;
        string url = HttpDelegate.MySrvicesUrl.mCreationFeedbackUrl + json.ToJson();
        Http(url, "GetCreationFeedbackCallBack");
    }

    /// <summary>
    /// 邀请码查询邀请
    /// </summary>
    public void GetQueryInvition_new()
    {
        JsonData json = new JsonData {["uid"] = MyData.myUid};
        string url = HttpDelegate.MySrvicesUrl.mQueryInvitionUrl + json.ToJson();
        Http(url, "GetQueryInvitionCallBack");
    }

    /// <summary>
    /// 绑定邀请码更改
    /// </summary>
    /// <param name="pcdkey"></param>
    public void GetUpdateInvition_new(string pcdkey)
    {
        JsonData json = new JsonData { ["uid"] = MyData.myUid };
        json["pcdkey"] = pcdkey;
        string url = HttpDelegate.MySrvicesUrl.mUpdateInvitionUrl + json.ToJson();
        Http(url, "GetUpdateInvitionCallBack");
    }

    /// <summary>
    /// 获取文件版本
    /// </summary>
    public void GetFileVersions_new(string verString)
    {
        // Version requests append the raw verString rather than JSON, and pass false so no waiting
        // panel opens.
        string url = HttpDelegate.MySrvicesUrl.mFileVersionsUrl + verString;
        Http(url, "GetFileVersionsCallBack", false);
    }

    /// <summary>
    /// 获取游戏版本
    /// </summary>
    public void GetVersions_new(string verString)
    {
        // Same form as GetFileVersions_new, with results dispatched to GetVersionsCallBack.
        string url = HttpDelegate.MySrvicesUrl.mVersionsUrl + verString;
        Http(url, "GetVersionsCallBack", false);
    }

    /// <summary>
    /// http请求 在子线程中执行 请求结束后把结果加入回调队列 由Update执行回调
    /// 请求失败时同样会加入回调队列
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callBack"></param>
    private void Http(string url, string callBack, bool isOpenWaitMenu = true)
    {
        // The waiting panel opens only when chongshiScript.type is above -1 and the caller asked
        // for it.
        if (chongshiScript.type > -1 && isOpenWaitMenu)
        {
            netWaitingScript.Instance.openWaiting();
        }

        // When HttpUtility reports no connection, no thread starts. A -2 entry with an empty
        // result is queued at once, so the caller's handler still runs.
        if (HttpUtility.IsHttpConnection())
        {
            // Each request gets its own thread because HttpGet blocks for up to its 10-second
            // timeout.
            Thread th = new Thread(() =>
            {
                string result = HttpGet(url, string.Empty);
                int code = 0;
                // The sentinel strings become codes: "-1" (HttpGet's value on any exception) gives
                // -1, "-2" gives -2, and anything else is code 0 with the body as result. A server
                // body of exactly "-1" is therefore treated as a failure.
                if (result.Equals("-1"))
                {
                    Debug.Log("连接失败");
                    code = -1;
                }
                else if (result.Equals("-2"))
                {
                    code = -2;
                    Debug.Log("无网络");
                }
                else
                {
                    code = 0;
                    Debug.Log("正常获取");
                }

                Debug.Log("httpCallBack=>" + callBack + "=><color=#00ff00>" + result + "</color>");

                lock (locker)
                {
                    // Appended under the lock; the handler runs later on the main thread in
                    // Update, in arrival order.
                    callBackList.Add(new MyCallBack(code, result, callBack));
                }
            });

            th.Start();
        }
        else
        {
            Debug.Log("无网络");
            lock (locker)
            {
                callBackList.Add(new MyCallBack(-2, string.Empty, callBack));
            }
        }
    }

    /// <summary>
    /// 同步数据
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetRawData()
    {
        JsonData json = RawData.gameDataToJsonData();
        // The whole game state from RawData.gameDataToJsonData is serialized into the URL; the
        // result goes directly to GetRawDataCallBack.
        string url = HttpDelegate.MySrvicesUrl.mSyncDataUrl + json.ToJson();
        yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetRawDataCallBack,
            5));
    }

    /// <summary>
    /// 获取云公告
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetNotice()
    {
        JsonData json = new JsonData();
        setInitMyJsonData(json);

        string url = HttpDelegate.MySrvicesUrl.mNoticeUrl + json.ToJson();
        yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetNoticeCallBack,
            5));
    }

    public IEnumerator getVer_FH() {
        JsonData json = new JsonData();
        setInitMyJsonData(json);
        // Sends the in-memory resource version under "oldVer" together with the common identity
        // fields.
        json[GAME_FILEOLDVER] = GameData.oldVer;

        string url = HttpDelegate.MySrvicesUrl.mVerUrl + json.ToJson();
        // getVerCallBack is passed straight to the coroutine, so it runs without going through
        // callBackList.
        yield return StartCoroutine(HttpUtility.OnGetData(url, getVerCallBack,
            5));
    }

    public void getVerCallBack(int code, string result) {
        if (FrameworkInit.Instance.isNetLog)
        {
            Debug.LogError("MyHttp:getVerCallBack==>code = " + code + " result = " + result);
        }
        try
        {
            // Expects {"object":{"newVer":..., "fileVOs":[{"id":..,"name":..}, ...]}}. A parse
            // error, a missing key or a non-numeric id lands in the catch, which logs and queues
            // nothing further.
            JsonData json = JsonMapper.ToObject(result);
            string ss = json["object"].ToString();
            st_newVer = json["object"]["newVer"].ToString();
            JsonData fileListJson = json["object"]["fileVOs"];

            // The saved version comes from PlayerPrefs, falling back to GameData.oldVer when none
            // has been saved yet.
            string m_oldVer = PlayerPrefs.GetString(GAME_FILEOLDVER, GameData.oldVer);
            // Files are queued only when the server version is newer. For example, newVer "1.2.0"
            // against "1.1.9" compares 1=1, then 2>1, so it is new. Entries are appended, so
            // anything already in downFile stays ahead of them.
            if (getFileVerIsNew(st_newVer, m_oldVer) && fileListJson.Count > 0)
            {
                for (int i = 0; i < fileListJson.Count; i++)
                {
                    DownFile d = new DownFile();
                    d.id = int.Parse(fileListJson[i]["id"].ToString());
                    d.name = fileListJson[i]["name"].ToString();
                    downFile.Add(d);
                }
                StartCoroutine(getFile());
            }

            if (FrameworkInit.Instance.isNetLog)
            {
                Debug.Log("st_newVer==================" + st_newVer + "      fileListJson.Count==" + fileListJson.Count);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("MyHttp:GetCsCallBack==> Err = " + e.Message);
        }
    }

    public IEnumerator getFile() {
        // Handles downFile[0] and then re-enters itself as a nested coroutine until the queue is
        // empty. An empty queue on entry does nothing.
        if (downFile.Count > 0) {
            JsonData jsonData = new JsonData();
            jsonData["id"] = downFile[0].id;
            string url = HttpDelegate.MySrvicesUrl.mDownLoadUrl + jsonData.ToJson();
            Debug.Log("下载文件------------->" + url);
            // The download URL is the endpoint plus {"id":n}, and the coroutine waits until WWW
            // finishes.
            WWW w = new WWW(url);
            yield return w;

            // downLoad runs before the error check because it logs and returns by itself when
            // w.error is set.
            downLoad(downFile[0].name, w);
            if (w.error != null)
            {
                w.Dispose();
                // On error the whole queue is dropped and the version is not saved, so the next
                // version check with the same older saved version queues the files again.
                downFile.Clear();
                yield break;
            }
            w.Dispose();
            downFile.RemoveAt(0);

            // The version is persisted only when the last file is removed; with three files it is
            // saved after the third succeeds.
            if (downFile.Count == 0)
            {
                GameData.oldVer = st_newVer;
                PlayerPrefs.SetString(MyHttp.GAME_FILEOLDVER, GameData.oldVer);
            }

            // Waits on the nested call so the remaining files download one at a time.
            yield return StartCoroutine(getFile());
        }
    }

    /// <summary>
    /// 下载文件并保存
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="w"></param>
    public static void downLoad(string fileName, WWW w) {
        // A failed request writes no file.
        if (w.error != null) {
            Debug.LogError("downLoad==================WWW.error>" + w.error);
            return;
        }

        Stream fStr = null;
        try {
            string nameAndPath = FrameworkInit.downPath + "/" + fileName;
            // Rejects names that resolve outside downPath, such as "../x" or an absolute path, and
            // writes nothing for them.
            if (!isInsideFolder(FrameworkInit.downPath + "/", nameAndPath)) {
                Debug.LogError("MyHttp:downLoad=> invalid fileName===" + fileName);
                return;
            }
            // FileMode.Create overwrites any existing file of that name; an empty body leaves a
            // zero-length file.
            fStr = new FileStream(nameAndPath, FileMode.Create);
            byte[] bArr = w.bytes;
            int length = bArr.Length;
            if (length > 0) {
                fStr.Write(bArr, 0, length);
            }
        } catch (Exception e) {
            Debug.LogError("MyHttp:downLoad=> Err ====================================fileName===" + fileName + "====Exception===" + e.Message);
        } finally {
            if (fStr != null) {
                fStr.Close();
            }
        }
    }

    /// <summary>
    /// 判断路径是否位于指定目录之内
    /// </summary>
    private static bool isInsideFolder(string folder, string path)
    {
        // Both paths are made absolute with GetFullPath. The base gets a trailing separator so
        // "/d/down" does not match "/d/download/x", and the path must be strictly longer, so the
        // folder itself is rejected. The comparison is ordinal, which makes it case-sensitive.
        string baseDir = Path.GetFullPath(folder);
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(baseDir, StringComparison.Ordinal) && fullPath.Length > baseDir.Length;
    }

    /// <summary>
    /// 获取是否为新版本游戏
    /// apkVer
    /// saveVer
    /// </summary>
    public static bool getVerIsNew(string apkVer, string saveVer)
    {
        Debug.Log(apkVer + "    " + saveVer);

        // Compares dot-separated numeric parts from left to right, and the first differing part
        // decides; equal versions give false. "1.10.0" against "1.9.5" gives true because 10>9 as
        // numbers. The loop length comes from apkVer, so saveVer needs at least as many parts, and
        // a non-numeric part makes int.Parse throw.
        string[] pVer = apkVer.Split('.');
        string[] gVer = saveVer.Split('.');
        int[] m_pVers = new int[pVer.Length];
        int[] m_gVers = new int[pVer.Length];
        bool isNew = false;
        for (int i = 0; i < m_pVers.Length; i++)
        {
            m_pVers[i] = int.Parse(pVer[i]);
            m_gVers[i] = int.Parse(gVer[i]);
            Debug.Log("m_pVers[i]=" + m_pVers[i] + "  m_gVers[i]=" + m_gVers[i]);
            if (m_pVers[i] > m_gVers[i])
            {
                isNew = true;
                break;
            }
            else if (m_pVers[i] < m_gVers[i])
            {
                break;
            }
        }

        return isNew;
    }

    /// <summary>
    /// 获取是否为新版本资源文件
    /// newVer
    /// oldVer
    /// </summary>
    public static bool getFileVerIsNew(string newVer, string oldVer)
    {
        Debug.Log("版本控制  newVer=" + newVer + "    oldVer==" + oldVer);

        // Same comparison as getVerIsNew without the per-part logging. When called from
        // getVerCallBack, any parse exception is caught there.
        string[] pVer = newVer.Split('.');
        string[] gVer = oldVer.Split('.');
        int[] m_pVers = new int[pVer.Length];
        int[] m_gVers = new int[pVer.Length];
        bool isNew = false;
        for (int i = 0; i < m_pVers.Length; i++)
        {
            m_pVers[i] = int.Parse(pVer[i]);
            m_gVers[i] = int.Parse(gVer[i]);
            if (m_pVers[i] > m_gVers[i])
            {
                isNew = true;
                break;
            }
            else if (m_pVers[i] < m_gVers[i])
            {
                break;
            }
        }

        return isNew;
    }

    /// <summary>
    /// 是否删档处理  （暂停使用了）
    /// </summary>
    /// <param name="isDel"></param>
    public static void setDelData(bool isDel)
    {
        if (isDel)
        {
        }
    }

    private void OnDestroy()
    {
        // Closes the ToupieClient socket when this component is destroyed, tying the socket's
        // lifetime to this object.
        ToupieClient.Instant.CloseSocket();
        Debug.Log("Http onDestroy");
    }

    /// <summary>
    /// 同步请求http 并获得返回值
    /// </summary>
    /// <param name="Url"></param>
    /// <param name="postDataStr"></param>
    /// <returns></returns>
    public string HttpGet(string Url, string postDataStr)
    {
        HttpWebRequest request = null;
        HttpWebResponse response = null;
        Stream myResponseStream = null;
        StreamReader myStreamReader = null;

        Debug.Log("httpGet=><color=#00ffff>" + Url + "</color>");
        string retString = string.Empty;
        try
        {
            // Synchronous GET, called from the worker threads in Http. Any exception, including a
            // WebException from GetResponse for an error status or the 10000 ms timeout, makes the
            // method return "-1".
            request = (HttpWebRequest) WebRequest.Create(Url);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            request.Timeout = 10000;
            response = (HttpWebResponse) request.GetResponse();
            myResponseStream = response.GetResponseStream();
            myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("utf-8"));
            retString = myStreamReader.ReadToEnd();
        }
        catch (Exception ex)
        {
            retString = "-1";
            Debug.Log("url=" + Url + "  Exception st===================================" + ex.ToString());
        }
        finally
        {
            // Each resource is set to null after Close, so the later checks in this block skip it.
            if (myStreamReader != null)
            {
                myStreamReader.Close();
                myStreamReader = null;
            }

            if (myResponseStream != null)
            {
                myResponseStream.Close();
                myResponseStream = null;
            }

            if (response != null)
            {
                response.Close();
                response = null;
            }

            if (response != null)
            {
                response.Close();
                response = null;
            }

            if (request != null)
            {
                request = null;
            }

            if (myResponseStream != null)
            {
                myResponseStream.Close();
                myResponseStream = null;
            }

            if (myStreamReader != null)
            {
                myStreamReader.Close();
                myStreamReader = null;
            }
        }

        return retString;
    }

    /// <summary>
    /// 同步请求http 并获得返回值 和HttpGet不同的是 POST方式
    /// </summary>
    /// <param name="url"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public string GetPostString(string url, string data)
    {
        HttpWebRequest request = null;
        Stream newStream = null;
        HttpWebResponse res = null;
        StreamReader strRdr = null;
        string retString = string.Empty;
        try
        {
            // The body is encoded as UTF-8 and ContentLength is its byte count, e.g. "你好" is 6
            // bytes, not 2. Setting Proxy to null bypasses any system proxy.
            byte[] buf = Encoding.GetEncoding("utf-8").GetBytes(data);

            request = (HttpWebRequest) WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/html;charset=UTF-8";
            request.Timeout = 10000;
            request.ContentLength = buf.Length;
            request.Proxy = null;

            newStream = request.GetRequestStream();
            newStream.Write(buf, 0, buf.Length);
            // The request stream must be closed before GetResponse sends the request and waits for
            // the reply.
            newStream.Close();

            res = (HttpWebResponse) request.GetResponse();
            strRdr = new StreamReader(res.GetResponseStream(), Encoding.GetEncoding("utf-8"));
            retString = strRdr.ReadToEnd();
        }
        catch (Exception ex)
        {
            // On failure the method returns an empty string, unlike HttpGet's "-1", so a failure
            // looks the same as an empty body.
            Debug.Log("ex.Message==================" + ex.Message);
        }
        finally
        {
            if (strRdr != null)
            {
                strRdr.Close();
                strRdr = null;
            }

            if (res != null)
            {
                res.Close();
                res = null;
            }

            if (newStream != null)
            {
                newStream.Close();
                newStream = null;
            }

            if (request != null)
            {
                request = null;
            }
        }

        return retString;
    }

    //-------------------------- 回调数据处理 -------------------------

    public void Update()
    {
        // Handles at most one entry per frame. The head is read under the lock, dispatched outside
        // it and then removed under the lock. Other methods only append at the end, so index 0 is
        // still the same entry when it is removed.
        if (callBackList.Count > 0)
        {
            MyCallBack myCallBack;
            lock (locker)
            {
                myCallBack = callBackList[0];
            }
            Debug.Log("回调:" + myCallBack.callbackName);
            // A name with no matching case is dropped without any call. "DeleAllMailCallBack" and
            // "OpenAllEmailCallBack" map to handlers with different names.
            switch (myCallBack.callbackName)
            {
                case "GetCsCallBack":
                    MyHttpCallback.GetCsCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetUploadingCallBack":
                    MyHttpCallback.GetUploadingCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetOneselfGkMsgCallBack":
                    MyHttpCallback.GetOneselfGkMsgCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetOneselfWorldTopCallBack":
                    MyHttpCallback.GetOneselfWorldTopCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetWorldTopCallBack":
                    MyHttpCallback.GetWorldTopCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetQurGkTopCallBack":
                    MyHttpCallback.GetQurGkTopCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetUpNameCallBack":
                    MyHttpCallback.GetUpNameCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetQurMailCallBack":
                    MyHttpCallback.GetQurMailCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "DeleteEmailCallBack":
                    MyHttpCallback.DeleteEmailCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "OpenEmailCallBack":
                    MyHttpCallback.OpenEmailCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetCDKeyCallBack":
                    MyHttpCallback.GetCDKeyCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetLuckyAwardCallBack":
                    MyHttpCallback.GetLuckyAwardCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetAwardMsgCallBack":
                    MyHttpCallback.GetAwardMsgCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "DeleAllMailCallBack":
                    MyHttpCallback.GetDeleAllMailCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "OpenAllEmailCallBack":
                    MyHttpCallback.GetOpenAllEmailCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetActivityTimeCallBack":
                    MyHttpCallback.GetActivityTimeCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetActivityMsgCallBack":
                    MyHttpCallback.GetActivityMsgCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetQueryFeedbackCallBack":
                    MyHttpCallback.GetQueryFeedbackCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetCreationFeedbackCallBack":
                    MyHttpCallback.GetCreationFeedbackCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetQueryInvitionCallBack":
                    MyHttpCallback.GetQueryInvitionCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetUpdateInvitionCallBack":
                    MyHttpCallback.GetUpdateInvitionCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetFileVersionsCallBack":
                    MyHttpCallback.GetFileVersionsCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "GetVersionsCallBack":
                    MyHttpCallback.GetVersionsCallBack(myCallBack.code, myCallBack.result);
                    break;
                case "FileDownLoadFinish":
                    // Queued by addFileDownLoadFinish_MSG; it closes the download UI with false
                    // when one exists.
                    if (downLoadScript.Instance != null)
                    {
                        downLoadScript.Instance.close(false);
                    }
                    break;
                case "DoAction":
                    // Runs the action on the main thread, letting other threads hand work to Unity
                    // through addDoAction.
                    if (myCallBack.action != null)
                    {
                        myCallBack.action();
                    }
                    break;
            }

            lock (locker)
            {
                callBackList.RemoveAt(0);
            }
        }

        // Runs every frame whether or not an entry was handled.
        upDataHttpType();
        SaveData.upDataTime();
    }

    /// <summary>
    /// Starts at -1000 so the first real type passed to setHttpType always counts as a change.
    /// </summary>
    private int httpType = -1000; //记录http的类型

    /// <summary>
    /// 更新http链接状态
    /// </summary>
    private void upDataHttpType()
    {
        if (LoadLevel.isNextGameScene)
        {
            // The network type is polled only once LoadLevel.isNextGameScene is true.
            setHttpType(HttpUtility.getHttpType());
        }
    }

    /// <summary>
    /// 设置http类型
    /// </summary>
    /// <param name="newType"></param>
    private void setHttpType(int newType)
    {
        // Only a change from type 0 to type 1 has an effect: it closes FileDownLoad.Instance.
        // Every other change, e.g. 1 to 0, just records the new type.
        if (httpType != newType)
        {
            //先处理上一个类型的网络状态
            switch (httpType)
            {
                case -1:
                    break;
                case 0:
                    {
                        if (newType == 1)
                        {
                            FileDownLoad.Instance.close();
                        }
                    }
                    break;
                case 1:
                    break;
                default:
                    break;
            }

            httpType = newType;
        }
    }

    //----------------------------- 结束 ----------------------------

    public void addFileDownLoadFinish_MSG()
    {
        // The result is null with code 0, and the entry is handled only in the
        // "FileDownLoadFinish" branch of Update.
        MyCallBack myCallBack = new MyCallBack(0, null, "FileDownLoadFinish");
        lock (locker)
        {
            callBackList.Add(myCallBack);
        }
    }

    public void addDoAction(System.Action action)
    {
        // Can be called from any thread. The action runs in a later Update, after the entries
        // already queued, one entry per frame.
        MyCallBack myCallBack = new MyCallBack(0, null, "DoAction",action);
        lock (locker)
        {
            callBackList.Add(myCallBack);
        }
    }
}

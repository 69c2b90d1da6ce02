/*
 * Handles the responses to the game's HTTP requests. Each public static method takes a transport
 * code and the raw response body; the code is 0 on success, and several handlers also treat -1 as
 * a connection failure and -2 as no network. Most handlers parse the body with LitJson and check a
 * second "code" field inside the JSON. They then write into shared static state in GameBean and
 * GameData, or hand the payload to a manager singleton, and on success close the netWaitingScript
 * waiting indicator. The server-time handler also works out the device clock offset netMiao and
 * uses it at once to credit stamina earned while the game was closed. setOffOn turns the switch
 * string fetched by GetCsCallBack into feature and payment flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

/// <summary>
/// Derives from MonoBehaviour, but every method here is static, so none of them touches instance
/// state.
/// </summary>
public class MyHttpCallback : MonoBehaviour {

    public static int TYPE_0_Notice = 0;
    public static int TYPE_1_Mails = 1;
    public static int TYPE_2_Cs = 2;
    public static int TYPE_3_Time = 3;
    public static int TYPE_4_CDK = 4;

    string[] str = new string[]{  };


    /// <summary>
    /// 获取服务器时间
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="result">Result.</param>
    public static void GetSeverTimeCallBack(int code, string result)
    {
        // Logged through LogError on every call, whereas GetCsCallBack, GetRawDataCallBack and
        // GetNoticeCallBack log the raw response only when isNetLog is set.
        Debug.LogError("MyHttp: GetSeverTimeCallBack code = "+code+" result = "+result);
        try 
        {
            // result is the server time in milliseconds since the Unix epoch. A non-numeric body
            // makes long.Parse throw and the catch only logs; the stamina step below still runs
            // with the previous netMiao.
            if(code==0)
            {
                // ToLocalTime treats the unspecified-kind epoch as UTC and converts it to local
                // time, then whole seconds are added. Integer division drops the milliseconds, so
                // 1500000000999 adds 1500000000 seconds.
                DateTime dt = new DateTime (1970, 1, 1).ToLocalTime ().AddSeconds (long.Parse(result)/1000);
                // Seconds since the timestamp stored in severTime_mark. The mark is replaced only
                // when the calendar date changes, so this measures from the first sync of the last
                // recorded day. A mark that is not a number throws here and skips the whole daily
                // reset.
                long d=(long.Parse (result) - long.Parse (GameBean.severTime_mark))/1000;
                // Whole days, truncated: 250000 s gives 2 and 172799 s gives 1.
                long day=d/86400;
                Debug.Log("差多少天=="+day);
                string newServerTime=dt.ToString ("MM/dd/yyyy");
                Debug.Log("newServerTime=="+newServerTime);
                // Needs at least 172800 s since the mark. A mark from Monday 09:00 and a sync on
                // Wednesday 10:00 is 49 hours, which gives 2 and resets qiandaoNum; a mark from
                // the day before gives 1 and keeps it.
                if(day>1)
                {
                    GameBean.qiandaoNum=0;
                }
                // The day change is found by comparing MM/dd/yyyy strings built from the server
                // time, so the device date never decides it. The first sync that shows a different
                // date zeroes the daily counters below once and stores this response as the new
                // mark.
                if(!GameBean.severTime.Equals(newServerTime))
                {
                    GameBean.severTime=newServerTime;
                    GameBean.severTime_mark=result;
                    GameBean.isNewDay=true;
                    SaveData.miao=0;
                    GameBean.gameNum=0;
                    GameBean.tiaozhanNum=0;
                    GameBean.huoyuedu=0;
                    GameBean.buyPowerNum=0;
                    GameBean.buyGoldNum=0;
                    // A new zero-filled array of five slots replaces the old one instead of
                    // clearing it, so any holder of the previous array still sees the old values.
                    GameBean.huoyuelingqu=new int[5];
                    GameBean.jinriqiandao = 0;
                    GameBean.meirizongsongLingqu1 = 0;
                    GameBean.meirizongsongLingqu2 = 0;
                    GameBean.fenxianghaoyouNum = 0;
                    GameBean.fenxianghaoyouLingqu = 0;
                    GameBean.fenxiangpengyouquanNum = 0;
                    GameBean.fenxiangpengyouquanLingqu = 0;
                    GameBean.newRenwu();
                }
                // Round-tripping Now through ToString and Parse drops the fraction of a second. dt
                // is also whole seconds, so the difference below is whole seconds.
                DateTime time1 =DateTime. Parse( DateTime.Now.ToString());
                TimeSpan ts = time1 - dt;
                // Device clock minus server clock in whole seconds, positive when the device runs
                // ahead: a device at 12:00:30 against a server at 12:00:00 gives 30. Summing Days,
                // Hours, Minutes and Seconds this way equals the truncated TotalSeconds.
                GameBean.netMiao = ts.Days*24*60*60 + ts.Hours*60*60 +ts.Minutes*60 + ts.Seconds;
            }
            else if (FrameworkInit.Instance.isNetLog)
            {
                Debug.LogError("MyHttp: GetSeverTimeCallBackgetcs失败");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("MyHttp:GetSeverTimeCallBack Err = "+e.Message);
        }
		//_______________ 处理体力恢复
		string exiteTiem=PlayerPrefs.GetString("ExitTime");
		if(exiteTiem!=null&&exiteTiem.Length>0)
		{
			DateTime time1 =DateTime. Parse( DateTime.Now.ToString());
			// The exit time is moved forward by the clock offset before subtracting. With exit at
			// 10:00:00, device now at 11:00:00 and netMiao at 90, the elapsed time is 3600 − 90 =
			// 3510 s.
			DateTime time2 = DateTime.Parse (exiteTiem).AddSeconds (GameBean.netMiao);
			TimeSpan ts = time1 - time2;
			// Assigns the offline seconds to tilihuifuTime, so any value it held before this call
			// is replaced, not added to.
			GameBean.tilihuifuTime = ts.Days*24*60*60 + ts.Hours*60*60 +ts.Minutes*60 + ts.Seconds;
			// Turns banked seconds into stamina at one point per tilihuifuTimeMax. With an
			// interval of 300, 1000 banked seconds, power 3 and powerMax 5, it steps to 700 s with
			// power 4, then 400 s with power 5; power is now full, so the bank is zeroed and the
			// loop ends. If power is still below max and less than one interval remains, the
			// remainder is kept toward the next point.
			while (true)
            {
				if (GameBean.power < GameBean.powerMax) 
                {
					if (GameBean.tilihuifuTime >= GameBean.tilihuifuTimeMax)
                    {
						GameBean.tilihuifuTime -= GameBean.tilihuifuTimeMax;
						GameBean.power ++;
					}
                    else
                    {
						break;
					}
				}
				// Also reached when power already starts at or above powerMax; that zeroes the
				// bank without adding any stamina.
				if (GameBean.power >= GameBean.powerMax)
                {
					GameBean.tilihuifuTime = 0;
					break;
				}
			}
		}
		// Both values are saved on every call, including when no ExitTime was stored and nothing
		// changed.
		SaveData.savePower();
		SaveData.saveTilihuifuTime();
    }

    /// <summary>
    /// 获取用户信息\账户信息是否需要更新回调
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="result">Result.</param>
    public static void GetRegisterCallBack(int code ,string result)
    {
        // Only logs the response when isNetLog is set; nothing in the body is parsed or stored.
        if  (FrameworkInit.Instance.isNetLog) 
        {
            Debug.LogError("MyHttp: GetRegisterCallBack code = "+code+" result = "+result);
        }
        try 
        {
        }
        catch (Exception e)
        {
            Debug.LogError("MyHttp:GetRegisterCallBack Err = "+e.Message);
        }
    }

    /// <summary>
    /// 获取开关
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="result">Result.</param>
    public static void GetCsCallBack(int code, string result)
    {
        if (FrameworkInit.Instance.isNetLog)
        {
            Debug.LogError("MyHttp: GetCsCallBack code = "+code+" result = "+result);
        }
        try 
        {
            if(code==0)
            {
                // The body is a JSON object whose "object" member holds the whole switch list as
                // one comma-separated string.
                LitJson.JsonData jd = LitJson.JsonMapper.ToObject(result);
                if (jd.Contains("object")) 
                {
                    string st_Cs = jd["object"].ToString();
                    if (FrameworkInit.Instance.isNetLog)
                    {
                        Debug.Log("st_Cs==================>" + st_Cs);
                    }
                    // setOffOn reads the first 18 comma-separated integers by position; see the
                    // field order there.
                    setOffOn(st_Cs);
                }
                else
                {
                    Debug.LogError("MyHttp: GetCsCallBack 无开关");
                }
                // Closes the waiting indicator whether or not the switch string was present. A
                // nonzero transport code or a parse error does not reach this line.
                netWaitingScript.Instance.closeWaiting();
            }
            else if (FrameworkInit.Instance.isNetLog)
            {
                Debug.LogError("MyHttp: GetCsCallBackgetcs失败");
            }
        }
        catch (Exception e) 
        {
            Debug.LogError("MyHttp:GetCsCallBack Err = "+e.Message);
        }
    }
    /// <summary>
    /// 获取最新数据
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="result">Result.</param>
    public static void GetRawDataCallBack(int code, string result)
    {
        if (FrameworkInit.Instance.isNetLog) 
        {
            Debug.LogError("MyHttp: GetRawDataCallBack code = "+code+" result = "+result);
        }
        try 
        {
            if(code==0)
            {
                LitJson.JsonData jd=LitJson.JsonMapper.ToObject(result);
                // When the "object" member holds a "user" entry, that entry is written into game
                // data through RawData.jsonDataToGameData. Otherwise game state is left as it is
                // and only a log line is written.
                if(jd["object"].Contains("user"))
                {
                    RawData.jsonDataToGameData(jd["object"]["user"]);
                    if (FrameworkInit.Instance.isNetLog)
                    {
                        Debug.Log("user有则服务器存档为最新");
                    }
                }
                else
                {
                    if (FrameworkInit.Instance.isNetLog)
                    {
                        Debug.Log("user没有则本地存档为最新");
                    }
                }

            }
            else if (FrameworkInit.Instance.isNetLog)
            {
                Debug.LogError("MyHttp: GetRawDataCallBackRawDataCall失败");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("MyHttp:GetRawDataCallBack Err = "+e.Message);
        }
    }
    /// <summary>
    /// 获取邮件 
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="result">Result.</param>
    public static void GetQurMailCallBack(int code,string result)
    {
        try 
        {
            if(code==0)
            {
                //"{'code':0,'data':[{'eid':0,'title':'标题','text':'内容','award':'3,龙人疑冢钥匙#3,黑暗之门钥匙','sendtime':0,'state':0}]}"
                LitJson.JsonData jd=LitJson.JsonMapper.ToObject(result);
                // Two status levels must both be 0 before the list is read: the transport code and
                // the JSON code field.
                int code1=int.Parse(jd["code"].ToString());
                if(code1==0)
                {
                    // data is turned back into JSON text and mapped onto List<EmailData>, so its
                    // keys must match EmailData's members. An empty array still reaches
                    // setNewMailList with zero items.
                    List<EmailData> list=JsonMapper.ToObject<List<EmailData>>(jd["data"].ToJson());
                    EmailManage.Instant.setNewMailList(list);
                    // upDataMail is raised and the red dot refreshed only while a HUDControl
                    // exists; without one, the list is stored but no flag is set.
                    if(HUDControl.Instance!=null)
                    {
                        GameBean.upDataMail=true;
                        HUDControl.Instance.setHongdian();
                    }
                    Debug.Log("邮件获取成功 length="+list.Count);
                    if (list.Count == 0)
                    {
                        Debug.Log("当前无邮件");
                    }
                    // The waiting indicator closes only on a JSON code of 0. Transport errors,
                    // other codes and exceptions do not close it here.
                    netWaitingScript.Instance.closeWaiting();
                }
                else
                {
                    Debug.Log("邮件获取失败");
                }
            }
            else if (FrameworkInit.Instance.isNetLog)
            {
                Debug.LogError("GetQurMailCallBack");
            }
        }
        catch (Exception e) 
        {
            Debug.LogError("GetQurMailCallBack Err = "+e.Message);
        }
    }
    /// <summary>
    /// 删除一个邮件请求返回
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void DeleteEmailCallBack(int code, string result)
    {
        Debug.Log("删除邮件返回信息："+result);
        if (code == 0)
        {
            try
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int c = int.Parse((ld["code"]).ToString());
                // Only JSON codes 0 and 1 are handled; any other value falls through without a log
                // line.
                if (c == 0)
                {
                    // On success, data is the id of the removed mail, parsed as an int and passed
                    // to EmailManage.DeleteEmail. A non-integer value throws and is logged by the
                    // catch below.
                    int a = int.Parse((ld["data"]).ToString());
                    EmailManage.Instant.DeleteEmail(a);
                    netWaitingScript.Instance.closeWaiting();
                }
                else if (c == 1)
                {
                    Debug.Log("删除邮件失败");
                }
            }
            catch (Exception e)
            {
                Debug.Log("解析数据错误：" + e.Message);
            }
        }
        else
        {
            Debug.Log("不成功");
        }
    }
    /// <summary>
    /// 打开一个请求回应
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void OpenEmailCallBack(int code, string result)
    {
        Debug.Log("打开邮件返回信息："+result);
        if (code == 0)
        {
            try
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int c = int.Parse((ld["code"]).ToString());
                if (c == 0)
                {
                    // data is compared with the string "-1" before parsing, so that value is only
                    // logged and never reaches EmailManage.OpenEmail. Any other value must parse
                    // as an int id.
                    string d = ld["data"].ToString();
                    if (d.Equals("-1"))
                    {
                        Debug.Log("打开邮件失败 data=-1");
                    }
                    else
                    {
                        int a = int.Parse(d);
                        EmailManage.Instant.OpenEmail(a);
                        netWaitingScript.Instance.closeWaiting();
                    }
                }
                else if (c == 1)
                {
                    Debug.Log("打开邮件失败 code=-1");
                }
            }
            catch (Exception e)
            {
                Debug.Log("解析数据错误：" + e.Message);
            }
        }
        else
        {
            Debug.Log("不成功");
        }
    }
    public static void GetDeleAllMailCallBack(int code, string result)
    {
        Debug.Log("删除邮件返回信息："+result);
        if (code == 0)
        {
            try
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int c = int.Parse((ld["code"]).ToString());
                if (c == 0)
                {
                    // Success clears all local mail without reading data.
                    EmailManage.Instant.ClearEmail();
                    netWaitingScript.Instance.closeWaiting();
                }
                else if (c == 1)
                {
                    Debug.Log("删除邮件失败");
                }
            }
            catch (Exception e)
            {
                Debug.Log("解析数据错误：" + e.Message);
            }
        }
        else
        {
            Debug.Log("不成功");
        }
    }
    public static void GetOpenAllEmailCallBack(int code, string result)
    {
        Debug.Log("打开邮件返回信息："+result);
        if (code == 0)
        {
            try
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int c = int.Parse((ld["code"]).ToString());
                if (c == 0)
                {
                    string d = ld["data"].ToString();
                    // An empty data string returns before the waiting indicator is closed.
                    // Otherwise data is a comma-separated id list such as "3,7,9", split by
                    // MyTools.getArrayInt on ',' and passed to openAllEmail.
                    if (d.Length==0)
                    {
                        return;
                    }
                    else
                    {
                        EmailManage.Instant.openAllEmail(MyTools.getArrayInt(d,','));
                        netWaitingScript.Instance.closeWaiting();
                    }
                }
                else if (c == 1)
                {
                    Debug.Log("打开邮件失败 code=-1");
                }
            }
            catch (Exception e)
            {
                Debug.Log("解析数据错误：" + e.Message);
            }
        }
        else
        {
            Debug.Log("不成功");
        }
    }


   /// <summary>
   /// CDK兑换
   /// </summary>
   /// <param name="code"></param>
   /// <param name="result"></param>
    public static void GetCDKeyCallBack(int code, string result)
    {
        try
        {
            // CDKManage.setCdkData receives a status: the server's JSON code, with the data string
            // only when that code is 0, or 3 for a transport failure or an exception. A server
            // reply of 3 therefore reaches CDKManage looking the same as a local failure.
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int c = int.Parse((ld["code"]).ToString());
                if (c == 0)
                {
                    CDKManage.Instant.setCdkData(c, ld["data"].ToString());
                }
                else
                {
                    CDKManage.Instant.setCdkData(c, null);
                }
            }
            else
            {
                CDKManage.Instant.setCdkData(3, null);

            }
            // Closed both for a parsed server reply and for a transport failure, but not when the
            // catch runs.
            netWaitingScript.Instance.closeWaiting();
        }
        catch (Exception e)
        {
            CDKManage.Instant.setCdkData(3, null);
            Debug.LogError("GetCDKeyCallBack Err = " + e.Message);
        }
    }

    /// <summary>
    /// 抽奖协议回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetLuckyAwardCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // data is the id of the prize that was drawn; a negative id is handled like a
                    // failed draw.
                    int id = int.Parse((ld["data"]).ToString());
                    if (id >= 0)
                    {
                        Debug.Log("抽到了" + id + "奖品");
                        if (jubaopen_panel_Script.Instance != null)
                        {
                            // The turntable animation runs as a coroutine on
                            // FrameworkInit.Instance, not on this component, and only while
                            // jubaopen_panel_Script.Instance exists. PlayZhuanpan is given the
                            // prize id to stop on.
                            FrameworkInit.Instance.StartCoroutine(CameraMotion._instance.turntableBear.PlayZhuanpan(id));//执行转盘动作
                        }
                        // The waiting indicator closes for any valid id, even when no panel is
                        // open to animate it.
                        netWaitingScript.Instance.closeWaiting();
                    }
                    else
                    {
                        // Every failure path, the catch included, sets boo1 back to false on the
                        // panel when the panel exists.
                        if (jubaopen_panel_Script.Instance != null)
                        {
                            jubaopen_panel_Script.Instance.boo1 = false;
                        }
                    }
                }
                else
                {
                    if (jubaopen_panel_Script.Instance != null)
                    {
                        jubaopen_panel_Script.Instance.boo1 = false;
                    }
                }
            }
            else
            {
                if (jubaopen_panel_Script.Instance != null)
                {
                    jubaopen_panel_Script.Instance.boo1 = false;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetLuckyAwardCallBack Err = " + e.Message);
            if (jubaopen_panel_Script.Instance != null)
            {
                jubaopen_panel_Script.Instance.boo1 = false;
            }
        }
    }

    /// <summary>
    /// 获取抽奖跑马灯
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetAwardMsgCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // Each entry of data is a "name|id" string, and the id indexes
                    // GameData.jubaopen. An entry without '|', a non-numeric id or an id outside
                    // the table throws, and the catch drops the whole marquee.
                    List<string> list = JsonMapper.ToObject<List<string>>(ld["data"].ToJson());
                    Debug.Log("拿到跑马灯文字 长度="+list.Count);
                    List<String> names = new List<string>();
                    List<int> ids = new List<int>();
                    // Names and ids go into parallel lists, so ids[i] always belongs to names[i].
                    foreach (string s in list)
                    {
                        string[] strs = s.Split('|');
                        names.Add(strs[0]);
                        ids.Add(int.Parse(strs[1]));
                    }
                    // Nothing is shown when the list is empty or no HUD exists, but the waiting
                    // indicator below is still closed.
                    if (names.Count > 0 && HUDControl.Instance != null)
                    {
                        string s = string.Empty;
                        for (int i = 0; i < names.Count; i++)
                        {
                            // Builds one rich-text line in which each entry is the player name in
                            // one color tag and the prize name in another. zhongjiNum follows the
                            // prize name only when that prize's zhongjiType is above -1. Entries
                            // are joined by a run of spaces, with none after the last. For
                            // ["A|2","B|5"], where prize 2 has type 0 and count 100 and prize 5
                            // has type -1, the line holds A, prize 2's name and 100, then the
                            // spaces, then B and prize 5's name.
                            if (GameData.jubaopen[ids[i]].zhongjiType > -1)
                            {
                                if (i < names.Count - 1)
                                {
                                    s = s + "<color=#c47ddb>"+names[i] + "</color>获得<color=#00ff00>" + GameData.jubaopen[ids[i]].name + "</color>" + GameData.jubaopen[ids[i]].zhongjiNum + "          ";
                                }
                                else
                                {
                                    s = s + "<color=#c47ddb>" + names[i] + "</color>获得<color=#00ff00>" + GameData.jubaopen[ids[i]].name + "</color>" + GameData.jubaopen[ids[i]].zhongjiNum;
                                }
                            }
                            else
                            {
                                if (i < names.Count - 1)
                                {
                                    s = s + "<color=#c47ddb>" + names[i] + "</color>获得<color=#00ff00>" + GameData.jubaopen[ids[i]].name + "</color>          ";
                                }
                                else
                                {
                                    s = s + "<color=#c47ddb>" + names[i] + "</color>获得<color=#00ff00>" + GameData.jubaopen[ids[i]].name + "</color>";
                                }
                            }
                        }
                        HUDControl.Instance.openPaomadengOK(s);
                    }
                    netWaitingScript.Instance.closeWaiting();
                }
                else
                {
                }
            }
            else
            {
            }
        }
        catch (Exception e) 
        {
            Debug.LogError("GetAwardMsgCallBack Err = " + e.Message);
        }
    }

    /// <summary>
    /// 获取公告
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="result">Result.</param>
    public static void GetNoticeCallBack(int code, string result)
    {
        if (FrameworkInit.Instance.isNetLog)
        {
            Debug.LogError("MyHttp: GetNoticeCallBack code = "+code+" result = "+result);
        }
        try 
        {
            if(code==0)
            {
                LitJson.JsonData jd=LitJson.JsonMapper.ToObject(result);
                LitJson.JsonData c=null;
                if (jd.Contains("object"))
                {
                    // The notice list is replaced only when the response has an "object" member;
                    // otherwise the previous notices stay.
                    GameData.noitce.Clear();
                    for (int i = 0; i < jd["object"].Count; i++)
                    {
                        string noticeText = jd["object"][i].ToString();

                        // A '~' inside a notice becomes a line break, so "Line one~Line two" shows
                        // on two lines.
                        noticeText = noticeText.Replace('~', '\n');

                        GameData.noitce.Add(noticeText);
                    }
                    Debug.Log("GameData.noitce.Count========================" + GameData.noitce.Count);
                }
                // jd.Count is the number of members in the response object, not the number of
                // notices, so this can log success even when "object" was absent.
                if (jd.Count > 0)
                {
                    if (FrameworkInit.Instance.isNetLog)
                    {
                        Debug.Log("公告获取成功 length=" + jd.Count);
                    }
                }
                else if (FrameworkInit.Instance.isNetLog)
                {
                    Debug.Log("当前无公告");
                }
                Debug.Log("公告获取成功 length=" + GameData.noitce.Count);
            }
			else if (FrameworkInit.Instance.isNetLog)
			{
			}
        }
        catch (Exception e)
        {
            Debug.LogError("GetNoticeCallBack Err = "+e.Message);
        }
    }

    /// <summary>
    /// 上传我的最高闯关排行榜 成就5
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetUploadingCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                //{thistop} 本次游戏排名 {thisscore} 本次游戏分数 {cachescore} 历史服务器缓存分数 {award} 奖励 {surpasstop} 超越排名
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                string Econtext = (ld["context"]).ToString();
                if (Ecode == 0)
                {
                    // Success clears both rank refresh flags before the result is shown.
                    GameBean.upDataRank = false;
                    GameBean.upDataMyRank = false;
                    // thistop is zero-based and is shown as thistop + 1, so 0 is displayed as
                    // first place.
                    int thistop = int.Parse((ld["data"]["thistop"]).ToString());
                    int thisscore = int.Parse((ld["data"]["thisscore"]).ToString());
                    int cachescore = int.Parse((ld["data"]["cachescore"]).ToString());
                    string award = (ld["data"]["award"]).ToString();
                    string surpasstop = (ld["data"]["surpasstop"]).ToString();//"1|name|1200"
                    // The win screen is updated only while WinScript.Instance exists, but the
                    // flags above and the activity rank below are updated either way.
                    if (WinScript.Instance != null)
                    {
                        WinScript.Instance.shangchuanOK(thistop + 1, thisscore, MyTools.getAwards(award), cachescore, 1);
                    }


                    // For each activity entry with id 3, while activity_WZDW is loaded, the
                    // current guanID is compared with num[0][0] and num[1][0]. On a match, the
                    // lowest rank so far is kept in wangzheduanweiRank, where a negative value
                    // means none yet. A stored -1 followed by thistop 4 gives 4, and a later 7
                    // leaves it at 4. This stored rank stays zero-based, unlike the displayed one.
                    for (int i = 0; i < ActivityManager.Instance.list_activityTime.Count; i++)
                    {
                        if (ActivityManager.Instance.list_activityTime[i].id == 3 && ActivityManager.Instance.activity_WZDW != null)
                        {
                            if (GameBean.guanID == ActivityManager.Instance.activity_WZDW.num[0][0] || GameBean.guanID == ActivityManager.Instance.activity_WZDW.num[1][0])
                            {
                                if (thistop < GameBean.wangzheduanweiRank || GameBean.wangzheduanweiRank < 0)
                                {
                                    GameBean.wangzheduanweiRank = thistop;
                                }
                            }
                        }
                    }

                    // A surpasstop exactly two characters long counts as nothing to surpass. Any
                    // other value must hold rank|name|score, or the Split indexing below throws
                    // into the catch.
                    if (surpasstop.Length == 2)
                    {
                        Debug.Log("没有需要超越的");
                    }
                    else
                    {
                        string[] surpass = surpasstop.Split('|');
                        int tops = int.Parse(surpass[0]);
                        string names = surpass[1];
                        // The score is parsed as a double and truncated to int when passed on:
                        // "1|name|1200.7" gives rank 2, the name, and 1200.
                        double scores = double.Parse(surpass[2]);

                        if (WinScript.Instance != null)
                        {
                            WinScript.Instance.setChaoyueInfo(tops + 1, names, (int)(scores), 1);
                        }
                    }
                    // Closes the waiting indicator only on a JSON code of 0.
                    netWaitingScript.Instance.closeWaiting();
                }
                else
                {
                    Debug.Log("GetUploadingCallBack失败:" + Econtext);
                }
            }
            else if (code == -1)
            {
                Debug.Log("GetUploadingCallBack连接失败");
            }
            else if (code == -2)
            {
                Debug.Log("GetUploadingCallBack无网络");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetUploadingCallBack err=" + e.Message);
        }
    }



    /// <summary>
    /// 乐园中关卡排行的自己的数据
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetOneselfGkMsgCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                string Econtext = (ld["context"]).ToString();
                if (Ecode == 0)
                {
                    // data is the player's own level-rank record as a single string, parsed by
                    // myLevelRank.init.
                    GameData.myLevelRank.init(ld["data"].ToString());
                    if (levelInfo_Script.Instance != null)
                    {
                        levelInfo_Script.Instance.updateMyData();
                    }
                    netWaitingScript.Instance.closeWaiting();
                }
                else if (Ecode == -1)
                {
                    string uid = GameData.myWorldRank.name;
                    GameData.myLevelRank.count = 0;
                    if (levelInfo_Script.Instance != null)
                    {
                        levelInfo_Script.Instance.updateMyData();
                    }
                    Debug.Log("第一次闯关 无内容");
                }
                else if (Ecode == 1)
                {
                    Debug.Log("GetOneselfGkMsgCallBack 失败:" + Econtext);
                }
            }
            else if (code == -1)
            {
                Debug.Log("GetOneselfGkMsgCallBack 连接失败");
            }
            else if (code == -2)
            {
                Debug.Log("GetOneselfGkMsgCallBack 无网络");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetOneselfGkMsgCallBack err=" + e.Message);
        }
    }

    /// <summary>
    /// 获取自己世界通关排行数据
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetOneselfWorldTopCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                string Econtext = (ld["context"]).ToString();
                if (Ecode == 0)
                {
                    string[] rankDatabuf = ld["data"].ToString().Split('|');

                    // myWorldRank is filled from the raw data string, and upDataMyRank is set to
                    // true, the opposite of what GetUploadingCallBack does on success.
                    GameData.myWorldRank.init(ld["data"].ToString());
                    GameBean.upDataMyRank = true;
                    // rank is zero-based, and the honor board shows rank + 1 unless rank is
                    // negative or rank + 1 has six or more digits, in which case it shows 0. Rank
                    // 99998 shows 99999, while rank 99999 gives 100000 and shows 0. Achievement 3
                    // is updated only when a rank is shown.
                    if (GameData.myWorldRank.rank < 0 || (GameData.myWorldRank.rank + 1).ToString().Length >= 6)
                    {
                        HonorStoneRank.Instance.FreshScore(0);
                    }
                    else
                    {
                        HonorStoneRank.Instance.FreshScore(GameData.myWorldRank.rank + 1);
                        GameData.Instance.setChengjiu(3, GameData.myWorldRank.rank + 1);
                    }
                    netWaitingScript.Instance.closeWaiting();
                }
                else
                {
                    Debug.Log("GetOneselfWorldTopCallBack 失败:" + Econtext);
                }
            }
            else if (code == -1)
            {
                Debug.Log("GetOneselfWorldTopCallBack 连接失败");
            }
            else if (code == -2)
            {
                Debug.Log("GetOneselfWorldTopCallBack 无网络");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetOneselfWorldTopCallBack err=" + e.Message);
        }
    }


    /// <summary>
    /// 获取世界通关排行数据
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetWorldTopCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {

                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                string Econtext = (ld["context"]).ToString();
                if (Ecode == 0)
                {
                    // The world list is rebuilt from scratch, and each element of data is one
                    // record string parsed by worldRankData.init.
                    GameData.worldRank.Clear();
                    for (int i = 0; i < ld["data"].Count; i++)
                    {
                        string s = (ld["data"][i]).ToString();
                        worldRankData data = new worldRankData();
                        data.init(s);
                        GameData.worldRank.Add(data);
                    }
                    if (HUDControl.Instance != null)
                    {
                        // Finds the player's own record by matching suid against MyData.myUid and
                        // applies the same display rule as GetOneselfWorldTopCallBack, stopping at
                        // the first match. This step is skipped when no HUD exists.
                        for (int i = 0; i < GameData.worldRank.Count; i++)
                        {
                            if (GameData.worldRank[i].suid.Equals(MyData.myUid))
                            {
                                if (GameData.worldRank[i].rank < 0 || (GameData.worldRank[i].rank + 1).ToString().Length >= 6)
                                {
                                    HonorStoneRank.Instance.FreshScore(0);
                                }
                                else
                                {
                                    HonorStoneRank.Instance.FreshScore((GameData.worldRank[i].rank + 1));
                                    GameData.Instance.setChengjiu(3, GameData.worldRank[i].rank + 1);
                                }
                                break;
                            }
                        }
                    }
                    if (leyuanScript.Instance != null)
                    {
                        // The leyuan screen is told the list is ready whether or not the player's
                        // own record was found.
                        leyuanScript.Instance.openOK();
                    }
                    netWaitingScript.Instance.closeWaiting();
                }
                else
                {
                    Debug.Log("GetWorldTopCallBack 失败:" + Econtext);
                    {
                        // Each failure shows a tip as well as a log line; other nonzero transport
                        // codes show nothing.
                        MyTips.Instance.openTips("失败");
                    }
                }
            }
            else if (code == -1)
            {
                Debug.Log("GetWorldTopCallBack 连接失败");
                {
                    MyTips.Instance.openTips("连接失败");
                }
            }
            else if (code == -2)
            {
                Debug.Log("GetWorldTopCallBack 无网络");
                {
                    MyTips.Instance.openTips("无网络");
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetWorldTopCallBack err=" + e.Message);
        }
    }


    public static void GetQurGkTopCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {

                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                string Econtext = (ld["context"]).ToString();
                if (Ecode == 0)
                {
                    GameData.levelRank.Clear();
                    // A data value whose string form is one character or shorter is treated as no
                    // entries. The list was already cleared, so the panel refresh below shows an
                    // empty ranking.
                    if ((ld["data"].ToString().Length) > 1)
                    {
                        for (int i = 0; i < ld["data"].Count; i++)
                        {
                            string s = (ld["data"][i]).ToString();
                            levelRankData data = new levelRankData();
                            data.init(s);
                            GameData.levelRank.Add(data);
                        }
                    }
                    else
                    {
                        Debug.Log("关卡中无数据");
                    }
                    if (levelInfo_Script.Instance != null)
                    {
                        levelInfo_Script.Instance.updata();
                    }
                    netWaitingScript.Instance.closeWaiting();
                }
                else
                {
                    Debug.Log("GetQurGkTopCallBack 失败:" + Econtext);
                }
            }
            else if (code == -1)
            {
                Debug.Log("GetQurGkTopCallBack 连接失败");
            }
            else if (code == -2)
            {
                Debug.Log("GetQurGkTopCallBack 无网络");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetQurGkTopCallBack err=" + e.Message);
        }
    }



    /// <summary>
    /// 修改昵称
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetUpNameCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                string Econtext = (ld["context"]).ToString();
                if (Ecode == 0)
                {
                    // data is the accepted nickname. It is copied into myWorldRank and into the
                    // player's entries in worldRank and levelRank, matched by suid, stopping at
                    // the first match in each list.
                    string suname = (ld["data"]).ToString();
                    MyTips.Instance.openTips("昵称修改成功");
                    GameData.myWorldRank.name = suname;
                    for (int i = 0; i < GameData.worldRank.Count; i++)
                    {
                        if (GameData.worldRank[i].suid.Equals(GameData.myWorldRank.suid))
                        {
                            GameData.worldRank[i].name = suname;
                            // leyuan_panel_Script is refreshed only when the player appears in the
                            // world list.
                            if (leyuan_panel_Script.Instance != null)
                            {
                                leyuan_panel_Script.Instance.updata();
                            }
                            break;
                        }
                    }
                    for (int i = 0; i < GameData.levelRank.Count; i++)
                    {
                        if (GameData.levelRank[i].suid.Equals(GameData.myWorldRank.suid))
                        {
                            GameData.levelRank[i].name = suname;
                            break;
                        }
                    }
                    setName_Script.Instance.setNameOK();
                    netWaitingScript.Instance.closeWaiting();
                }
                else
                {
                    Debug.Log("GetUpNameCallBack 失败:" + Econtext);
                }
            }
            else if (code == -1)
            {
                Debug.Log("GetUpNameCallBack 连接失败");
            }
            else if (code == -2)
            {
                Debug.Log("GetUpNameCallBack 无网络");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetUpNameCallBack err=" + e.Message);
        }
    }



    /// <summary>
    /// 获取活动时间与限时礼包时间
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetActivityTimeCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    //[[1, 1, 5, 1483257600000, 1485935999000]|[2, 6, 10, 1483257600000, 1485935999000]|[3, 11, 20, 1483257600000, 1485935999000]|
                    //[4, 3, 10, 1483257600000, 1485935999000]|[5, 15, 20, 1483257600000, 1485935999000]|[6, 21, 25, 1483257600000, 1485935999000]|
                    //[7, 26, 30, 1483257600000, 1483257600000]|[8, 3, 5, 1483257600000, 1485935999000]|[9, 6, 10, 1483257600000, 1485935999000]
                    //~[10,1479884182000,1487832182000]
                    string[] buf = (ld["data"]).ToString().Split('~');
                    // data has two parts separated by '~': the activity entries before it and the
                    // limited-time pack window after it. An empty first part skips
                    // setActivityTime; otherwise the pieces from splitting it on ',' are passed on
                    // unparsed.
                    if (buf[0].Length > 0)
                    {
                        string[] listBuf = buf[0].Split(',');
                        ActivityManager.Instance.setActivityTime(listBuf);
                    }
                    // A data value without '~' throws here on buf[1], and the catch calls
                    // setActivityTime_Fail even when setActivityTime has already run.
                    ActivityManager.Instance.setXianShiLiBaoTime(buf[1]);
                }
                else
                {
                    ActivityManager.Instance.setActivityTime_Fail();
                }
                // Closes the waiting indicator for any JSON code, but not for a transport failure
                // or an exception.
                netWaitingScript.Instance.closeWaiting();
            }
            else
            {
                ActivityManager.Instance.setActivityTime_Fail();
            }
        }
        catch (Exception e) 
        {
            Debug.LogError("GetActivityTimeCallBack Err = " + e.Message);
            ActivityManager.Instance.setActivityTime_Fail();
        }
    }





    /// <summary>
    /// 获取活动详细信息
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetActivityMsgCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // data is turned back into JSON text and mapped onto ActivityDetails, so its
                    // keys must match that type's members. A nonzero JSON code does nothing beyond
                    // closing the waiting indicator.
                    ActivityDetails details = JsonMapper.ToObject<ActivityDetails>(ld["data"].ToJson());
                    ActivityManager.Instance.setActivityDetails(details);
                }
                else
                {
                }
                netWaitingScript.Instance.closeWaiting();
            }
            else
            {
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetActivityMsgCallBack Err = " + e.Message);
        }
    }




    /// <summary>
    /// 获取意见反馈
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetQueryFeedbackCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // data must be a JSON array of strings. Each path through this handler, the
                    // catch included, ends in either setFeedbackList or setFeedbackList_fail.
                    List<string> strs = JsonMapper.ToObject<List<string>>(ld["data"].ToJson());
                    FeedbackMagager.Instance.setFeedbackList(strs);
                }
                else
                {
                    FeedbackMagager.Instance.setFeedbackList_fail();
                }
                netWaitingScript.Instance.closeWaiting();
            }
            else
            {
                FeedbackMagager.Instance.setFeedbackList_fail();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetQueryFeedbackCallBack Err = " + e.Message);
            FeedbackMagager.Instance.setFeedbackList_fail();
        }
    }





    /// <summary>
    /// 意见反馈
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetCreationFeedbackCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // data is passed to addNewFeedbackData as a raw string, with the same success
                    // and failure pairing as the query handler above.
                    FeedbackMagager.Instance.addNewFeedbackData(ld["data"].ToString());
                }
                else
                {
                    FeedbackMagager.Instance.addNewFeedbackData_Fail();
                }
                netWaitingScript.Instance.closeWaiting();
            }
            else
            {
                FeedbackMagager.Instance.addNewFeedbackData_Fail();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetCreationFeedbackCallBack Err = " + e.Message);
            FeedbackMagager.Instance.addNewFeedbackData_Fail();
        }

    }



    /// <summary>
    /// 获取邀请好友
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetQueryInvitionCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // data goes to InvitationManager as a raw string; every failure branch and the
                    // catch call setInvitationMsg_Fail.
                    InvitationManager.Instance.setInvitationMsg(ld["data"].ToString());
                }
                else
                {
                    InvitationManager.Instance.setInvitationMsg_Fail();
                }
                netWaitingScript.Instance.closeWaiting();
            }
            else
            {
                InvitationManager.Instance.setInvitationMsg_Fail();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetQueryInvitionCallBack Err = " + e.Message);
            InvitationManager.Instance.setInvitationMsg_Fail();
        }

    }



    /// <summary>
    /// 请求更新邀请信息
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetUpdateInvitionCallBack(int code, string result)
    {
        try
        {
            // Unlike GetQueryInvitionCallBack, no path in this handler closes the waiting
            // indicator.
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    InvitationManager.Instance.setSendFinishMsg(ld["data"].ToString());
                }
                else
                {
                    InvitationManager.Instance.setSendFinishMsg_Fail();
                }
            }
            else
            {
                InvitationManager.Instance.setSendFinishMsg_Fail();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetUpdateInvitionCallBack Err = " + e.Message);
            InvitationManager.Instance.setSendFinishMsg_Fail();
        }
    }




    #region 资源更新

    /// <summary>
    /// 获取最新素材文件名
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetFileVersionsCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // A JSON code of 0 passes a null list and size 0, while -1 passes the server's
                    // file list and its size. Any other code, a transport error or an exception
                    // goes to serviceCallBack_fail. No path here closes the waiting indicator.
                    FileDownLoad.Instance.serviceCallBack(null,0);
                }
                else if (Ecode == -1)
                {
                    List<ServiceFileName> filelist = JsonMapper.ToObject<List<ServiceFileName>>(ld["data"].ToJson());
                    // size is read from the top level of the response, beside data, not from
                    // inside it.
                    int size = int.Parse((ld["size"]).ToString());
                    FileDownLoad.Instance.serviceCallBack(filelist, size);
                }
                else
                {
                    FileDownLoad.Instance.serviceCallBack_fail();
                }
            }
            else
            {
                FileDownLoad.Instance.serviceCallBack_fail();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GetFileVersionsCallBack Err = " + e.Message);
            FileDownLoad.Instance.serviceCallBack_fail();
        }
    }

    /// <summary>
    /// 获取服务器版本文件名
    /// </summary>
    /// <param name="code"></param>
    /// <param name="result"></param>
    public static void GetVersionsCallBack(int code, string result)
    {
        try
        {
            if (code == 0)
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(result);
                int Ecode = int.Parse((ld["code"]).ToString());
                if (Ecode == 0)
                {
                    // Uses the same code mapping as GetFileVersionsCallBack, without a size. The
                    // waiting indicator closes on every path except the catch.
                    VerDownLoad.Instance.serviceCallBack(null);
                }
                else if (Ecode == -1)
                {
                    List<ServiceVerFileName> filelist = JsonMapper.ToObject<List<ServiceVerFileName>>(ld["data"].ToJson());
                    VerDownLoad.Instance.serviceCallBack(filelist);
                }
                else
                {
                    VerDownLoad.Instance.serviceCallBack_fail();
                }
            }
            else
            {
                VerDownLoad.Instance.serviceCallBack_fail();
            }
            netWaitingScript.Instance.closeWaiting();
        }
        catch (Exception e)
        {
            Debug.LogError("GetVersionsCallBack Err = " + e.Message);
            VerDownLoad.Instance.serviceCallBack_fail();
        }
    }

    #endregion

    public static void setOffOn(String offons)
    {
        // offons is the comma-separated switch list. Fields 0 to 17 are read by position, each
        // into one GameData switch, and any fields past index 17 are ignored.
        string[] offon=offons.Split(',');
        if(offon==null)
        {
            Debug.LogError("MyData==>setOffOn: offon==null");
            return;
        }
        try
        {
            // A short list or a non-integer field throws partway through. Fields before it are
            // already assigned, later ones keep their old values, and the SDK name and log setting
            // below are not updated. With 10 fields, for example, indexes 0 to 9 apply and
            // offon[10] throws.
            GameData.kaiguan_DebugLog = int.Parse(offon[0]);
            GameData.kaiguan_XianShi = int.Parse(offon[1]);
            GameData.kaiguan_XianShiNum = int.Parse(offon[2]);
            GameData.kaiguan_JuBaoPenOpen = int.Parse(offon[3]);
            GameData.kaiguan_FanKuiOpen = int.Parse(offon[4]);
            GameData.kaiguan_XiongTuiJian = int.Parse(offon[5]);
            GameData.kaiguan_pay_YD = int.Parse(offon[6]);
            GameData.kaiguan_pay_LT = int.Parse(offon[7]);
            GameData.kaiguan_pay_DX = int.Parse(offon[8]);
            GameData.kaiguan_pay_SC = int.Parse(offon[9]);
            GameData.kaiguan_pay_WX = int.Parse(offon[10]);
            GameData.kaiguan_game_ShuaiJian = int.Parse(offon[11]);
            GameData.kaiguan_jifei30 = int.Parse(offon[12]);
            GameData.kaiguan_zuanshilibao = int.Parse(offon[13]);
            GameData.kaiguan_qiangzuanshi = int.Parse(offon[14]);
            GameData.kaiguan_qidonglibao = int.Parse(offon[15]);
            GameData.kaiguan_loseTuijian = int.Parse(offon[16]);
            GameData.kaiguan_4Gdownload = int.Parse(offon[17]);
            // sdkCName follows the first payment switch set to 1, in the order pay_YD, pay_LT,
            // pay_WX. pay_DX and pay_SC do not affect it, and if none of the three is 1 the name
            // is left unchanged.
            if (GameData.kaiguan_pay_YD == 1)
                SdkControl.sdkCName = "咪咕";
            else if (GameData.kaiguan_pay_LT == 1)
                SdkControl.sdkCName = "联通";
            else if (GameData.kaiguan_pay_WX == 1)
                SdkControl.sdkCName = "渠道";
            // With isHttpDebug set, Unity logging is on only when switch 0 is 1; otherwise logging
            // is always enabled.
            if(FrameworkInit.Instance.isHttpDebug)
				Debug.logger.logEnabled = (GameData.kaiguan_DebugLog == 1);
			else
				Debug.logger.logEnabled = true;
        }
        catch(Exception e)
        {
            Debug.LogError("MyData==>setOffOn:==>"+offons+" error"+e.ToString());
        }
    }
}

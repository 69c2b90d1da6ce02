/*
 * Builds the device JSON from MyHttp's initial fields, then the model (spaces turned to '*') and
 * the platform.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 注册用的设备信息
/// </summary>
public static class PhoneData
{
    public static string getPhoneData()
    {
        JsonData json = new JsonData();
        MyHttp.Instance.setInitMyJsonData(json);
        json["model"] = SystemInfo.deviceModel.Replace(' ', '*');
        json["platform"] = Application.platform.ToString();
        return json.ToJson();
    }
}

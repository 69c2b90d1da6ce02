/*
 * Declares shared delegate signatures: an HTTP callback taking a status code and result text, a
 * bool input check, load start/progress/end callbacks, and parameterless actions.
 */
using UnityEngine;

/// <summary>
/// 封装委托，方便后续扩展
/// </summary>

namespace HttpDelegate
{
    public delegate void HttpCallBack(int code, string result);
}

public delegate bool IsInput();
public delegate void ScenarioDele();

internal delegate void McDelegateFunc();
public delegate void loadStart(string name);
public delegate void loadUpdate(int progress);

public delegate void loadEnd(string name);

public delegate void Show();

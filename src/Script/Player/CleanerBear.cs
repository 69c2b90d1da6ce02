using UnityEngine;

/// <summary>
/// 吸尘器熊
/// </summary>
public class CleanerBear : BearSkin
{
    //吸尘器口 吸住的怪物飞到这里
    public Transform boxFirePoint;
}

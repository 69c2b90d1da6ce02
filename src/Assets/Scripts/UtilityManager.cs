/*
 * getAngle gives the direction from point 1 to point 2 in degrees via Atan2, and getX_ and getY_
 * turn a degree angle and a length into x and y parts.
 */
using UnityEngine;

/// <summary>
/// 角度计算
/// </summary>
public class UtilityManager
{
    public static float getAngle(float x1, float y1, float x2, float y2)
    {
        return getAngle_radian(x1, y1, x2, y2) * Mathf.Rad2Deg;
    }

    public static float getAngle_radian(float x1, float y1, float x2, float y2)
    {
        return Mathf.Atan2(y2 - y1, x2 - x1);
    }

    public static float getX_(float angle, float len)
    {
        return Mathf.Cos(angle * Mathf.Deg2Rad) * len;
    }

    public static float getY_(float angle, float len)
    {
        return Mathf.Sin(angle * Mathf.Deg2Rad) * len;
    }
}

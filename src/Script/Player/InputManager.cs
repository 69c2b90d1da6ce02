/*
 * Static input state. UI buttons write the public flags, and gameplay polls them along with the
 * Unity axes. joystickStop forces every axis to 0 until joystickPlay is called. Direction checks
 * use a 0.5 threshold on those axes.
 */
using UnityEngine;

/// <summary>
/// 输入 摇杆(方向轴)和界面按钮
/// </summary>
public class InputManager
{
    public static bool Stampede;
    public static bool isUIJumpButtonDown;
    public static bool lastTimeJumpButtonDown;
    public static bool isUIAttackButtonDown;
    public static bool duogongnengDown;
    //在传送带上
    public static bool chuansongdai;
    private static bool joystickEnable = true;

    public static void joystickPlay()
    {
        joystickEnable = true;
    }

    public static void joystickStop()
    {
        joystickEnable = false;
    }

    public static float GetAxis(string axis)
    {
        return joystickEnable ? Input.GetAxis(axis) : 0;
    }

    public static bool IsAttackButtonDown()
    {
        return isUIAttackButtonDown;
    }

    //按下的一帧
    public static bool IsJumpButtonDown()
    {
        // Only the rising edge counts. Every call updates lastTimeJumpButtonDown, so if two
        // callers poll in the same frame after a press, the first gets true and the second false.
        bool down = isUIJumpButtonDown && !lastTimeJumpButtonDown;
        lastTimeJumpButtonDown = isUIJumpButtonDown;
        return down;
    }

    public static bool IsShang()
    {
        return GetAxis("Vertical") > 0.5f;
    }

    public static bool IsXia()
    {
        return GetAxis("Vertical") < -0.5f;
    }

    public static bool IsLeft()
    {
        return GetAxis("Horizontal") < -0.5f;
    }

    public static bool IsRight()
    {
        return GetAxis("Horizontal") > 0.5f;
    }

    //0无 1右 2上 3左 4下
    public static int getDirID()
    {
        // Checks run in a fixed order, so a diagonal up-right input returns 1 and up-left returns
        // 2.
        if (IsRight()) return 1;
        if (IsShang()) return 2;
        if (IsLeft()) return 3;
        if (IsXia()) return 4;
        return 0;
    }
}

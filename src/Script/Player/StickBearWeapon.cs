/*
 * After either call exactly one of backBat and handBat is active, moving the bat between back and
 * hand.
 */
using UnityEngine;

/// <summary>
/// 木棍熊的武器 攻击时木棍从背上到手里
/// </summary>
public class StickBearWeapon : MonoBehaviour
{
    public GameObject backBat;
    public GameObject handBat;

    //攻击 背上的木棍隐藏 手上的显示
    public void HideBackBat()
    {
        backBat.SetActive(false);
        handBat.SetActive(true);
    }

    public void HideHandBat()
    {
        handBat.SetActive(false);
        backBat.SetActive(true);
    }
}

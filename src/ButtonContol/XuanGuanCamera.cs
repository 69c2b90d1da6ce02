using UnityEngine;

/// <summary>
/// 选关摄像机 带PhysicsRaycaster 点击关卡
/// </summary>
public class XuanGuanCamera : MonoBehaviour
{
    public static XuanGuanCamera Instance;

    void Awake()
    {
        Instance = this;
    }
}

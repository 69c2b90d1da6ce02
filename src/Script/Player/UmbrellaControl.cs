using UnityEngine;

/// <summary>
/// 扔出去的伞 飞出的距离和时间
/// </summary>
public class UmbrellaControl : MonoBehaviour
{
    public float move_x = 5f;
    public float time = 0.5f;
}

/*
 * Exposes the most recently awakened map arrow through the static Instance.
 */
using UnityEngine;

/// <summary>
/// 选关地图上的箭头 第一个子物体是箭头模型
/// </summary>
public class ChooseLevelArrowInstance : MonoBehaviour
{
    public static ChooseLevelArrowInstance Instance;

    void Awake()
    {
        Instance = this;
    }
}

/*
 * Only holds inspector values for a lens splash effect: edge sharpness, alpha range and
 * distortion.
 */
using UnityEngine;

/// <summary>
/// 摄像机上的水花溅到镜头效果 钓鱼时鱼跳出水面打开
/// </summary>
public class BleedBehavior : MonoBehaviour
{
    public float EdgeSharpness = 1;
    public float minAlpha = 0;
    public float maxAlpha = 1;
    public float distortion = 0;
}

using UnityEngine;

/// <summary>
/// 摄像机要去观看的机关 镜头移过去后激活机关 停留一会再回到熊
/// </summary>
public class LookOrganControl : MonoBehaviour
{
    [Header("镜头在机关处停留的时间")]
    public float waitPlayerTimeMax = 1;
    [Header("镜头移到机关的时间")]
    public float moveToOrganTimeMax = 1;
}

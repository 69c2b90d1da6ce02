using UnityEngine;
using DG.Tweening;

/// <summary>
/// 关卡中的摄像机
/// </summary>
public class CameraControl : MonoBehaviour
{
    public static CameraControl Instance;

    public CameraLookType cameraType = CameraLookType.Type_Normal;
    public Transform target;
    public GameObject lookObj;
    public Vector3 offset = new Vector3(0, 3, -15);

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        setInitFpsLevel();
    }

    void LateUpdate()
    {
        if (target != null && cameraType != CameraLookType.Type_Fixed)
        {
            transform.position = target.position + offset;
        }
    }

    public void setCameraType(CameraLookType type, Transform target, GameObject look)
    {
        cameraType = type;
        if (target != null)
        {
            this.target = target;
        }
        lookObj = look;
    }

    //剧情镜头 偏移和角度
    public void setStoryMoveRotate(int x, int y, int z, int rx, int ry, int rz, float time)
    {
        offset = new Vector3(x, y, z);
        transform.DORotate(new Vector3(rx, ry, rz), time);
    }

    //根据画质设置帧率
    public void setInitFpsLevel()
    {
        Application.targetFrameRate = GameBean.xiaoguo == 0 ? 30 : 35;
    }
}

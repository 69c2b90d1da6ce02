/*
 * In-level camera. LateUpdate places it at target plus offset unless the type is Fixed or
 * LookAtOrgan, and pins it to lookObj for the path type. setCameraType switches modes and restores
 * the gameplay offset and rotation saved in Awake when going back to normal. The LookAtOrgan type
 * starts a coroutine that tweens to the organ, activates it, waits, then switches back. Update
 * watches frame time while xiaoguo is on and opens the settings panel after a sustained low frame
 * rate. setInitFpsLevel sets the target frame rate and restarts that watch.
 */
using UnityEngine;
using System.Collections;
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
    //游戏中的镜头 剧情镜头结束后回到它
    private Vector3 playOffset;
    private Quaternion playRotation;
    //特效开着而帧率长期偏低的时长 -1为不计
    private float lowFpsTime = -1;

    void Awake()
    {
        Instance = this;
        playOffset = offset;
        playRotation = transform.rotation;
    }

    void Start()
    {
        setInitFpsLevel();
    }

    //帧率持续远低于目标时 弹出降低画质的提示 提示关闭后setInitFpsLevel重新计时
    void Update()
    {
        // A lowFpsTime of -1 pauses the watch. It is also skipped when xiaoguo is 0 or time is
        // paused.
        if (lowFpsTime < 0 || GameBean.xiaoguo == 0 || Time.timeScale == 0) return;
        // Frames slower than 1/25 s add their unscaled time, and any faster frame resets the count
        // to 0. For example, 5 s of uninterrupted 0.05 s frames means 100 slow frames in a row.
        lowFpsTime = Time.unscaledDeltaTime > 1f / 25 ? lowFpsTime + Time.unscaledDeltaTime : 0;
        if (lowFpsTime > 5)
        {
            // Setting -1 stops the watch until setInitFpsLevel runs again.
            lowFpsTime = -1;
            GameHUDControl.Instance.OpenSettingPannel();
        }
    }

    void LateUpdate()
    {
        //引路鸽 镜头沿路径飞
        if (cameraType == CameraLookType.Type_DoTweenPath && lookObj != null)
        {
            transform.position = lookObj.transform.position;
            return;
        }
        // Fixed and LookAtOrgan leave the position alone so tweens can move the camera.
        if (target != null && cameraType != CameraLookType.Type_Fixed && cameraType != CameraLookType.Type_LookAtOrgan)
        {
            transform.position = target.position + offset;
        }
    }

    public void setCameraType(CameraLookType type, Transform target, GameObject look)
    {
        cameraType = type;
        if (type == CameraLookType.Type_Normal)
        {
            offset = playOffset;
            transform.rotation = playRotation;
        }
        // A null target keeps the old one, except in normal mode with a StageManager present,
        // where the player bear becomes the target.
        if (target != null)
        {
            this.target = target;
        }
        else if (type == CameraLookType.Type_Normal && StageManager.Instance != null)
        {
            this.target = StageManager.Instance.battleBear.transform;
        }
        lookObj = look;
        if (type == CameraLookType.Type_LookAtOrgan && look != null && look.GetComponent<LookOrganControl>() != null)
        {
            StartCoroutine(lookOrgan(look.GetComponent<LookOrganControl>()));
        }
    }

    //镜头移到机关 激活机关 停留后回到熊
    IEnumerator lookOrgan(LookOrganControl loc)
    {
        // The tween aims at the organ plus the current offset, the same kind of spot LateUpdate
        // uses for a target.
        transform.DOMove(loc.transform.position + offset, loc.moveToOrganTimeMax);
        yield return new WaitForSeconds(loc.moveToOrganTimeMax);
        if (loc.GetComponent<OrganBase>() != null)
        {
            loc.GetComponent<OrganBase>().activation();
        }
        yield return new WaitForSeconds(loc.waitPlayerTimeMax);
        // Switching back to normal restores the gameplay offset and rotation and re-targets the
        // bear.
        setCameraType(CameraLookType.Type_Normal, null, null);
    }

    //传送门的黑屏效果
    public void setCameraEff(bool isOpen, float time)
    {
        if (isOpen)
        {
            GameHUDControl.Instance.openHeiping();
        }
        else
        {
            GameHUDControl.Instance.closeHeiping();
        }
    }

    //剧情镜头 偏移和角度
    public void setStoryMoveRotate(int x, int y, int z, int rx, int ry, int rz, float time)
    {
        // Only the offset changes here. It takes effect in the next LateUpdate and lasts until
        // setCameraType with Type_Normal restores the gameplay offset.
        offset = new Vector3(x, y, z);
        transform.DORotate(new Vector3(rx, ry, rz), time);
    }

    //根据画质设置帧率
    public void setInitFpsLevel()
    {
        // For example, xiaoguo 0 gives a target of 30 fps and any other value gives 35. The
        // low-frame-rate count restarts from 0.
        Application.targetFrameRate = GameBean.xiaoguo == 0 ? 30 : 35;
        lowFpsTime = 0;
    }
}

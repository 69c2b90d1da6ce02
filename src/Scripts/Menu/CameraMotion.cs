/*
 * Menu camera that moves between the ZhuCheng, XuanGuan and JuBaoPen views through Animator
 * triggers. It keeps the current view in static type and shows or hides the bears and the
 * level-select camera object to match. GoToXuanGuan jumps straight there by playing the state,
 * while the CameraMoveTo methods trigger animated transitions. CameraMoveToZhuCheng undoes
 * whichever view type names, so type must be set only through these methods.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 主城摄像机 在主城 选关 聚宝盆之间移动
/// </summary>
public class CameraMotion : MonoBehaviour
{
    public enum StateType
    {
        TYPE_ZhuCheng,
        TYPE_XuanGuan,
        TYPE_JuBaoPen,
    }

    public static CameraMotion _instance;
    /// <summary>
    /// Being static, type keeps its value across scene loads.
    /// </summary>
    public static StateType type = StateType.TYPE_ZhuCheng;

    public Camera camera;
    public Animator theAnimator;
    public Vector3 cameraInitPos;
    public bool canExit = true;
    public bool canEntry = true;
    public GameObject obj_grayImage;
    public InterfaceBear interfaceBear;
    public TurntableBear turntableBear;
    public ChooseLevelBear chooseLevelBear;
    //选关摄像机
    public GameObject XuanGuanXiangJi_Script;

    void Awake()
    {
        _instance = this;
        if (camera == null)
        {
            camera = GetComponent<Camera>();
        }
        if (theAnimator == null)
        {
            theAnimator = GetComponent<Animator>();
        }
        cameraInitPos = transform.localPosition;
    }

    //直接进入选关(从关卡返回)
    public void GoToXuanGuan()
    {
        type = StateType.TYPE_XuanGuan;
        // Play enters the state directly instead of going through a trigger transition.
        theAnimator.Play("XuanGuan");
        XuanGuanXiangJi_Script.SetActive(true);
        interfaceBear.gameObject.SetActive(false);
        chooseLevelBear.Entry();
    }

    public void CameraMoveToXuanGuan()
    {
        type = StateType.TYPE_XuanGuan;
        theAnimator.SetTrigger("ToXuanGuan");
        XuanGuanXiangJi_Script.SetActive(true);
        interfaceBear.Exit();
        chooseLevelBear.Entry();
        HUDControl.Instance.StartCoroutine("setTiaozhanButtonY");
        //引导 点了冒险 关掉高亮 摄像机到了选关再指向关卡
        if (GameBean.ui_yindao == 5 || GameBean.ui_yindao == 106)
        {
            HUDControl.Instance.openYindao(GameBean.ui_yindao + 1);
            HUDControl.Instance.openYindao(GameBean.ui_yindao + 1);
        }
    }

    public void CameraMoveToJuBaoPen(bool isChuping)
    {
        type = StateType.TYPE_JuBaoPen;
        theAnimator.SetTrigger("ToJuBaoPen");
        //转盘熊入场 抽奖时由它转转盘 界面熊出场
        StartCoroutine(turntableBear.PlayRuping());
        if (isChuping)
        {
            interfaceBear.PlayChuping();
        }
    }

    //从选关或聚宝盆回到主城
    public void CameraMoveToZhuCheng()
    {
        // Any type other than XuanGuan, including ZhuCheng itself, plays the turntable bear's
        // exit.
        if (type == StateType.TYPE_XuanGuan)
        {
            XuanGuanXiangJi_Script.SetActive(false);
            chooseLevelBear.Exit();
        }
        else
        {
            turntableBear.PlayChuping();
        }
        type = StateType.TYPE_ZhuCheng;
        theAnimator.SetTrigger("ToZhuCheng");
        // GoToXuanGuan deactivates interfaceBear, so in that case it is reactivated and placed
        // with SetPosition instead of playing Entry.
        if (interfaceBear.gameObject.activeSelf)
        {
            interfaceBear.Entry();
        }
        else
        {
            interfaceBear.gameObject.SetActive(true);
            interfaceBear.SetPosition();
        }
        HUDControl.Instance.setStage(0);
    }

    public void SwitchSkin(int bearId)
    {
        interfaceBear.SwitchSkin(bearId);
    }
}

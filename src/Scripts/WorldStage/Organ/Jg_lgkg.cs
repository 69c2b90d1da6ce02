/*
 * Turns a gear when the player's attack hits the lever, toggling between kaiqiqian (gear at 0) and
 * kaiqihou (gear at 180); setState(kaiqi) instead makes a full turn. After each turn,
 * setLookAtOrgan either hands the camera to the target organ or, on later calls, waits for that
 * camera move to finish and activates every organ in jg. The state only changes in each rotation's
 * completion callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
//function:连杆开关，与机关产生动态变化

public class Jg_lgkg : OrganBase
{
    public void setState(ActionType aType)
    {
        // Setting the current state again is ignored, so kaiqi cannot restart a turn that is
        // already running.
        if (type == aType)
        {
            return;
        }
        type = aType;
        switch (type)
        {
            case ActionType.kaiqi:
                gear.transform.DOLocalRotate(new Vector3(0, 0, 360), 2).SetEase(Ease.Linear).OnComplete(() =>
                 {
                     setLookAtOrgan();
                     setState(ActionType.kaiqihou);
                 });
                break;
            case ActionType.kaiqiqian:
                break;
            case ActionType.kaiqihou:
                break;
        }
    }
    public enum ActionType
    {
        kaiqi,
        kaiqiqian,
        kaiqihou,
    }
    public OrganBase obj_LookAt;
    private Vector3 initVecter3;
    public GameObject gear;

    private BattlePlayer battlePlayer;

    private ActionType type = ActionType.kaiqiqian;

    public GameObject[] jg;

    public override void InitBase()
    {
        base.InitBase();
    }
    public override void Init()
    {
        base.Init();
        ID = 10;
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each child must have a Renderer, and all of them get the same texture.
            transform.GetChild(i).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        }
    }
    public void Start()
    {
        Init();
        battlePlayer = StageManager.Instance.GetPlayer();
        InitBase();
    }

    public void Update()
    {

        act();

    }


    /// <summary>
    /// Stays 0 until the first setLookAtOrgan call that finds a LookOrganControl; it is never
    /// reset.
    /// </summary>
    int first;

    /// <summary>
    /// Does nothing in any state; Update calls it every frame.
    /// </summary>
    public virtual void act()
    {
        switch (type)
        {
            case ActionType.kaiqi:
                break;
            case ActionType.kaiqiqian:
                break;
            case ActionType.kaiqihou:
                break;
        }
    }

    public virtual void Drop()
    {
        base.Drop();
    }

    public void setLookAtOrgan()
    {

        if (obj_LookAt == null)
        {
            Debug.LogError(this.name + "=>setLookAtOrgan()=>没有观看的陷阱目标");
            return;
        }
        if (obj_LookAt.GetComponent<LookOrganControl>() != null)
        {
            Debug.Log("观看机关");
            // Only the first call moves the camera; later calls skip the camera and trigger the jg
            // organs instead.
            if (first == 0)
            {
                first = 1;
                CameraControl.Instance.setCameraType(CameraLookType.Type_LookAtOrgan, obj_LookAt.transform, obj_LookAt.gameObject);
            }
            else
            {
                StartCoroutine(doActionAll());
            }
        }
    }

    private IEnumerator doActionAll()
    {
        LookOrganControl loc = obj_LookAt.GetComponent<LookOrganControl>();
        // Waits out the target's camera timing before the organs play; for example, 1 + 2 gives a
        // 3 second wait.
        float time = loc.waitPlayerTimeMax + loc.moveToOrganTimeMax;
        yield return new WaitForSeconds(time);

        if (obj_LookAt.GetComponent<OrganBase>() != null)
        {
            for (int i = 0; i < jg.Length; i++)
            {
                // Each jg entry must carry an OrganBase.
                jg[i].GetComponent<OrganBase>().OrganActivationPlay();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerAttack.ToString())
        {
            // Opens only when the player's CheckHorizontal for this lever returns -1; closing
            // needs a return of 1.
            if (type == ActionType.kaiqiqian && battlePlayer.CheckHorizontal(transform) == -1)
            {
                gear.transform.DOLocalRotate(new Vector3(0, 0, 180), 2).SetEase(Ease.Linear).OnComplete(() =>
                 {
                     setLookAtOrgan();
                     setState(ActionType.kaiqihou);
                 });
            }
            else if (type == ActionType.kaiqihou && battlePlayer.CheckHorizontal(transform) == 1)
            {
                gear.transform.DOLocalRotate(new Vector3(0, 0, 0), 2).SetEase(Ease.Linear).OnComplete(() =>
                 {
                     setLookAtOrgan();
                     setState(ActionType.kaiqiqian);
                 });
            }
        }
    }
}

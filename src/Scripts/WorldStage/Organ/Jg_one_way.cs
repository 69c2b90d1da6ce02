/*
 * A conveyor belt that carries itself back and forth along the trans waypoints with DOTween. Start
 * builds the forward path and begins a loop where each leg's completion starts the opposite leg.
 * Each frame, the belt's animation plays only while the player is level with it on z, and its
 * direction and facing follow type. Activation flips type. While the player stays in the trigger,
 * the belt marks the player as on a conveyor and asks it to go idle.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
//function:单向传送带

public class Jg_one_way : OrganBase
{
    private BattlePlayer battlePlayer;

    [HideInInspector]
    public bool isforce;

    public Animation animation_c;

    [Header("路径点")]
    public Transform[] trans;

    private Vector3[] path_shang;
    private Vector3[] path_xia;

    private Vector3 a_position;

    private BoxCollider box;
    public enum Type_chuansongdai
    {
        zheng,          //正
        fan,         //反
    }
    public Type_chuansongdai type;

    private int index_xia;   
    [Header("熊在传送带上的速度")]
    public float speed = 6;
    [Header("传送带的最大速度，此属性跟传送带的转速有关")]
    public float speed_max = 9;
    public override void Init()
    {
        base.Init();
        ID = 1;
        // The loop stops one short of childCount, so the last child is never retextured. Only
        // children that have a Renderer get the level texture.
        for (int i = 0; i < animation_c.transform.childCount - 1; i++)
        {
            if (animation_c.transform.GetChild(i).GetComponent<Renderer>() != null)
            {
                animation_c.transform.GetChild(i).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
            }
        }
    }


    void Start()
    {
        battlePlayer = StageManager.Instance.GetPlayer();
        Init();
        // Takes the second BoxCollider, so the object needs at least two.
        box = GetComponents<BoxCollider>()[1];

        // With no waypoints, the path arrays stay null and no movement starts.
        if (trans.Length != 0)
        {

            path_shang = new Vector3[trans.Length];
            path_xia = new Vector3[trans.Length];
            a_position = transform.position;
            for (int i = 0; i < trans.Length; i++)
            {
                path_shang[i] = trans[i].position;
            }
            Move_Shang();
        }
    }
    public void Move_Shang()
    {
        // Each leg waits 1 s, then runs 3 s at linear speed. OnComplete starts the return leg, so
        // the belt moves back and forth forever.
        transform.DOPath(path_shang, 3f).SetDelay(1).SetEase(Ease.Linear).OnComplete(Move_xia);
    }

    public void Move_xia()
    {
        // Fills path_xia with the waypoints in reverse using index_xia, so A,B,C becomes C,B,A.
        // index_xia is reset afterwards so the next return leg fills from slot 0 again.
        for (int i = trans.Length - 1; i >= 0; i--)
        {
            path_xia[index_xia] = trans[i].position;
            index_xia++;
        }
        transform.DOPath(path_xia, 3f).SetDelay(1).SetEase(Ease.Linear).OnComplete(Move_Shang);
        index_xia = 0;
    }
    void Update()
    {

        // If the player is more than 1 unit away along z, the animation stops and the type-based
        // speed and facing below are skipped for that frame.
        if (Mathf.Abs(battlePlayer.transform.position.z - transform.position.z) > 1)
        {
            animation_c.Stop();
            return;
        }
        else
        {
            animation_c.Play();
        }

        switch (type)
        {
            case Type_chuansongdai.zheng:
                // Playback speed is the ratio of belt speed to maximum. With the defaults, 2*6/9
                // gives about 1.33. fan negates this to run the clip backwards and turns the belt
                // 180° about y.
                animation_c["run"].speed = 2 * speed / speed_max;
                transform.eulerAngles = new Vector3(0, 0, 0);
                break;

            case Type_chuansongdai.fan:
                animation_c["run"].speed = -2 * speed / speed_max;
                transform.eulerAngles = new Vector3(0, 180, 0);
                break;
        }
    }
    //交互处于默认值时执行默认方式
    public override void activation()
    {
        if (type == Type_chuansongdai.zheng)
        {
            type = Type_chuansongdai.fan;
        }
        else if (type == Type_chuansongdai.fan)
        {
            type = Type_chuansongdai.zheng;
        }
    }

    public override void OrganActivationPlay()
    {
        base.OrganActivationPlay();
        activation();
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            // Runs every physics step while the player is inside. OnTriggerExit clears these flags
            // and InputManager.chuansongdai.
            isforce = true;
            battlePlayer.triggerData.is_chuansongdai = true;
            battlePlayer.OnStateIdle(this);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            isforce = false;
            battlePlayer.triggerData.is_chuansongdai = false;
            InputManager.chuansongdai = false;
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0);
    }



}

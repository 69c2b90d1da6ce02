/*
 * Moves a platform back and forth along the trans waypoints with DOTween and carries the player by
 * parenting it while it stands in the trigger. Start copies the waypoint positions into v.
 * Move_Shang runs the path forward and Move_xia runs it reversed, and each schedules the other on
 * completion after a time_stop pause, so the loop goes on until iscanmove is false. For the speed
 * type, activation first plays the lock's opening clip and then starts the loop; the stationary
 * type only hides the lock.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Tiaobancontrol : OrganBase
{
	public enum lifttype
	{
		stationary,
		speed
	}

    private Vector3 a_position;

    [Header("路径点")]
    public Transform[] trans;

	private Vector3[] v;

    private Vector3[] p;

    private BoxCollider boxcollider1;

    private BoxCollider boxcollider2;

    [HideInInspector]
    public BattlePlayer bear;

	[Header("是否自动移动")]
	public bool ismove;

    [Header("运动的时间")]
    public float time_end=4;
    public float time_stop=1;

    /// <summary>
    /// Write index into p while Move_xia fills it; it is reset to 0 after each fill.
    /// </summary>
    private int a = 0;

    public ParticleSystem eff;

    private bool iscanmove;

    
    /// <summary>
    /// Makes the particle effect play only the first time the lock opens.
    /// </summary>
    private int i;

	public Animation lock_animation;

    public lifttype type;

    public override void Init()
    {
        base.Init();

        ID = 22;

        transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        if (lock_animation != null)
        {
            for (int i = 0; i < lock_animation.transform.childCount; i++)
            {
                // Only children that have a renderer get the lock texture (variant 1).
                if (lock_animation.transform.GetChild(i).GetComponent<Renderer>() != null)
                    lock_animation.transform.GetChild(i).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 1);
            }
        }
    }

    public void Start()
	{
        Init();
        iscanmove = true;
        bear = StageManager.Instance.GetPlayer();
        boxcollider2 = GetComponents<BoxCollider>()[1];
        // p is sized like v so that Move_xia can fill it in reverse.
        v = new Vector3[trans.Length];
        p = new Vector3[trans.Length];
        a_position = transform.position;
        for (int i=0;i< trans.Length;i++)
        {
           v[i]= trans[i].position;
        }
        
        iscanmove = true;
        if (ismove)
        {
            switch (type)
            {
                case lifttype.stationary:

                   lock_animation.gameObject.SetActive(false);
                    break;

                case lifttype.speed:
                    if(!iscanmove)
                        return;
                    lock_animation.gameObject.SetActive(false);
                    Move_Shang();
                    break;
            }

        }
    }

    private IEnumerator AnimationOver()
    {
        lock_animation.CrossFade("dakai");
		if (i == 0)
		{
			i = 1;
            eff.Play();
		}
        while (true)
        {
            // Polls each frame until the opening clip stops, then hides the lock and starts
            // moving.
            if (!lock_animation.isPlaying)
            {
                break;
            }
            yield return null;
        }
		lock_animation.gameObject.SetActive(false);
		Move_Shang();
	}

    public override void OrganActivationPlay()
    {
        iscanmove = true;
        activation();
    }
    public override void OrganActivationStop()
    {
        // Move_xia does not check this flag, so a running loop finishes its current leg and stops
        // the next time Move_Shang is called.
        iscanmove = false;
    }
    public override void activation()
    {

        switch (type)
        {
            case lifttype.stationary:

                lock_animation.gameObject.SetActive(false);
                break;

            case lifttype.speed:

                StartCoroutine(AnimationOver());//播放其关联的动画，播放完再移动某方向

                break;
        }
    }

    public void Move_Shang()//向上运动
    {
        if (!iscanmove)
            return;
        // DOPath starts from the current position and goes through each waypoint in straight lines
        // over time_end seconds, after a time_stop delay; PathMode.Ignore leaves the rotation
        // alone.
        transform.DOPath(v,time_end,PathType.Linear,PathMode.Ignore).SetEase(Ease.Linear).OnComplete(Move_xia).SetDelay(time_stop);
        
    }

    public void Move_xia()//向下运动
    {
        for (int i = trans.Length - 1; i >= 0; i--)
        {
            // Example: waypoints A, B, C give p = C, B, A, so the return trip ends at the first
            // waypoint.
            p[a] = trans[i].position;//将数据反向存储进去
            a++;
        }
        transform.DOPath(p, time_end, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear).OnComplete(Move_Shang).SetDelay(time_stop);
        a = 0;
    }

    void OnTriggerStay(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            // Parenting makes the player move with the platform; OnTriggerExit clears it.
            StageManager.Instance.GetPlayer().transform.parent = transform;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            StageManager.Instance.GetPlayer().transform.parent = null;
        }
    }
}

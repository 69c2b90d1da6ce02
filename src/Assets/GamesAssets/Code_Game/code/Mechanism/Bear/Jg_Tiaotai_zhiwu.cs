/*
 * A jump pad that launches a BattlePlayer when it enters the pad's trigger. It first plays the
 * pad's clip for its type: dakai for air pads, which Update then moves to xunhuan once the clip
 * stops, or dimiantiaotai for ground pads. It then forces the player's skin FSM into JUMP and sets
 * moveDirection. That launch either aims at the position targettransform had at Start, or falls
 * back to the fixed jumpforce. Setstate crossfades to the clip named exactly like the State value,
 * so the child Animation needs clips with those names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 食人花的跳台
/// </summary>
public class Jg_Tiaotai_zhiwu : MonoBehaviour {
    [Header("地面是ground，空中是air")]
    public State_position type;
    public enum State_position
    {
        ground,
        air
    }
    private Animation animation;

    [Header("跳跃力")]
    public Vector2 jumpforce=new Vector2(0,7);
    public Transform targettransform;
    /// <summary>
    /// Captured once in Start, so moving targettransform later does not change the aim.
    /// </summary>
    private Vector3 targetPos;

    /// <summary>
    /// Flight time in seconds and the divisor of every launch speed, so it must not be zero.
    /// </summary>
    public float time=2;
    [HideInInspector]
    public Vector2 targetforce;

    BattlePlayer bear;

    public enum State
    {
        dakai,
        jingzhi,
        xunhuan,
        dimiantiaotai
    }
    /// <summary>
    /// Starts as dakai, the enum's first value. Air pads switch to jingzhi in Start so that a later
    /// Setstate(dakai) is not dropped as a repeat.
    /// </summary>
    private State state;

	// Use this for initialization
	void Awake () {
        // Fetched in Awake so that it already exists when Start calls Setstate.
        animation = GetComponentInChildren<Animation>();
	}
    void Start()
    {

        bear = StageManager.Instance.GetPlayer();
        if (type == State_position.air)
        {
            Setstate(State.jingzhi);
        }
        if (targettransform!=null)
        {
            targetPos = targettransform.position;
        }
    }
	// Update is called once per frame
	void Update () {
        if (type == State_position.air)
        {
            switch (state)
            {
                case State.dakai:
                    // The opening clip has finished, so the pad settles into its xunhuan state.
                    if (animation.isPlaying == false)
                    {
                        Setstate(State.xunhuan);
                    }
                    break;
                case State.jingzhi:
                    break;
                case State.xunhuan:
                    break;
            }

        }
    }

    private void Sudu()
    {

        // Average speed from the pad itself to targetPos, without the gravity term used in the
        // launch.
        targetforce.x = (targetPos.x - transform.position.x) / time;
        targetforce.y = (targetPos.y - transform.position.y) / time;

    }

    void OnTriggerEnter(Collider collider)
    {
        
        // Colliders without a BattlePlayer component are ignored.
        BattlePlayer battle = collider.GetComponent<BattlePlayer>();
        if (!battle)
        {
            return;
        }

        if (type==State_position.air)
        {
            Setstate(State.dakai);
        }
        else if (type==State_position.ground)
        {
            Setstate(State.dimiantiaotai);
        }
         battle.GetCurrentSkin().FSM.ChangeState(U_STATE.JUMP);
         if (targettransform != null)
            {

                targetforce.x = (targetPos.x - battle.transform.position.x) / time;
                // Solves dy = v*time - gravity*time²/2 for v. For example, with dx = 4, dy = 2,
                // time = 2 and gravity = 20, the launch is x = 2 and y = 1 + 20 = 21.
                targetforce.y = (targetPos.y - battle.transform.position.y) / time - time * (-battle.gravity / 2);
                battle.moveDirection.x = targetforce.x;
                battle.moveDirection.y = targetforce.y;
                battle.Locking(this);
            }
            else
            {
                Debug.Log("没有目标");
                battle.moveDirection.x = jumpforce.x;
                battle.moveDirection.y = jumpforce.y;
            }
    }

    /// <summary>
    /// Performs the same launch as OnTriggerEnter on the cached bear, but only after the pad's clip
    /// reaches a point. Air pads wait until the dakai AnimationState evaluates false. Ground pads
    /// wait until normalizedTime*41, truncated, exceeds 20, which happens once normalizedTime
    /// reaches 21/41 ≈ 0.51.
    /// </summary>
    IEnumerator WaitAnimation()
    {
        if (type == State_position.air)
        {
            Setstate(State.dakai);
        }
        else if (type == State_position.ground)
        {
            Setstate(State.dimiantiaotai);
        }
        while (true)
        {
                if (type == State_position.air)
                {
                    if (!animation[State.dakai.ToString()])
                    {
                        break;
                    }
                }
                else if (type == State_position.ground)
                {
                    if ((int)(animation[State.dimiantiaotai.ToString()].normalizedTime * 41) > 20)
                    {
                        break;
                    }
                }

            yield return null;
            // Re-forces JUMP on every waiting frame.
            bear.GetCurrentSkin().FSM.ChangeState(U_STATE.JUMP);
        }
        if (targettransform != null)
        {
            
            targetforce.x = (targetPos.x - bear.transform.position.x)/time;
            // The same gravity-compensated speed as in OnTriggerEnter, measured from the bear's
            // current position.
            targetforce.y = (targetPos.y - bear.transform.position.y) / time-time*(-bear.gravity/2);
            bear.moveDirection.x = targetforce.x;
            bear.moveDirection.y = targetforce.y;
            bear.Locking(this);
        }
        else
        {
            Debug.Log("没有目标");
            bear.moveDirection.x = jumpforce.x;
            bear.moveDirection.y = jumpforce.y;
        }
    }

    void Setstate(State state)
    {
        // The repeat guard keeps repeated calls from restarting the crossfade.
        if (this.state == state)
            return;
        this.state = state;
        if(animation){
            animation.CrossFade(state.ToString(),0.1f);
        }
    }
}

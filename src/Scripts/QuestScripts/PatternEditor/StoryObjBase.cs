/*
 * Base class for story actors, driven by calls such as setMove, setMoveL, setMoveY, setJump and
 * setAction whose effects Update applies. Horizontal moves are limited by time (moveTime) or by
 * distance (moveD toward moveLx). Vertical moves are timed, and jumps use gravity on velocity.
 * Each motion is checked on its own, so several can add together in one frame. State names double
 * as clip names, so setState cross-fades to the clip named after the enum member. Subclasses hook
 * into setStateEff and may override the virtual setters.
 */
using UnityEngine;

/// <summary>
/// 剧情角色基类 由StoryObjManager创建 StoryRunScript驱动
/// </summary>
public class StoryObjBase : MonoBehaviour
{
    public enum ObjState
    {
        idle, run, dead, jump, jump2, jump3, jumpdown, attack, hit, other0, other1, other2, other3, otherall
    }

    public int id;
    public ObjState state;
    public bool hasController;
    public bool hasAnimation;
    public float moveTime;
    public float speed;
    public float moveD;
    public float moveLx;
    public Vector3 tempMove;
    public Vector3 velocity;
    public float gravity = 20;
    public Animation animation;

    private bool playEndToIdle;
    private float moveYTime;
    private float speedY;

    public virtual void Awake()
    {
        // hasAnimation guards every animation call, so actors without a child Animation still
        // move.
        animation = GetComponentInChildren<Animation>();
        hasAnimation = animation != null;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (moveTime > 0)
        {
            moveTime -= Time.deltaTime;
            // This step and the moveD step below both use speed, so if both are active in one
            // frame the step is added twice.
            transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
            // The actor returns to idle only if it is still in run, so an action started in the
            // meantime is kept.
            if (moveTime <= 0 && state == ObjState.run)
            {
                setState(ObjState.idle);
            }
        }
        if (moveD != 0)
        {
            transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
            // Overshoot is snapped back to moveLx. For example, x = 0 and L = 3 give moveLx = 3
            // and moveD = 1, and the move stops on the first frame with x at 3 or more.
            if ((moveD > 0 && transform.position.x >= moveLx) || (moveD < 0 && transform.position.x <= moveLx))
            {
                transform.position = new Vector3(moveLx, transform.position.y, transform.position.z);
                moveD = 0;
                if (state == ObjState.run)
                {
                    setState(ObjState.idle);
                }
            }
        }
        if (moveYTime > 0)
        {
            moveYTime -= Time.deltaTime;
            transform.position += new Vector3(0, speedY * Time.deltaTime, 0);
        }
        act_jump();
        // After setPlayEndToIdle(true), the first frame with no clip playing returns the actor to
        // idle once.
        if (playEndToIdle && hasAnimation && !animation.isPlaying)
        {
            playEndToIdle = false;
            setState(ObjState.idle);
        }
    }

    public virtual void act_jump()
    {
        // Gravity applies only in jump or jumpdown. Those states are left only through another
        // setState or setAction call.
        if (state != ObjState.jump && state != ObjState.jumpdown)
        {
            return;
        }
        velocity.y -= gravity * Time.deltaTime;
        transform.position += new Vector3(0, velocity.y * Time.deltaTime, 0);
        if (velocity.y <= 0)
        {
            // state is assigned directly here, so no cross-fade to a jumpdown clip happens.
            state = ObjState.jumpdown;
        }
    }

    public virtual void setMove(float speed, float time)
    {
        this.speed = speed;
        moveTime = time;
        // A speed of 0 faces right.
        setDir(speed < 0 ? -1 : 1);
        setState(ObjState.run);
    }

    public virtual void setMoveL(float speed, float L)
    {
        moveLx = transform.position.x + L;
        // Mathf.Sign(0) is 1, so L = 0 gives moveD 1 with the target at the current x, and the
        // move ends on the next frame.
        moveD = Mathf.Sign(L);
        this.speed = Mathf.Abs(speed) * moveD;
        setDir(moveD);
        setState(ObjState.run);
    }

    /// <summary>
    /// Same distance move as setMoveL, but without turning or switching to run.
    /// </summary>
    public virtual void setMoveH(float speed, float L)
    {
        moveLx = transform.position.x + L;
        moveD = Mathf.Sign(L);
        this.speed = Mathf.Abs(speed) * moveD;
    }

    public void setMoveY(float speed, float time)
    {
        speedY = speed;
        moveYTime = time;
    }

    public virtual void setJump()
    {
        // A launch speed of 8 against the default gravity of 20 rises for 0.4 s and about 1.6
        // units (8² / 40).
        velocity.y = 8;
        setState(ObjState.jump);
    }

    public virtual void setAction(string actionName)
    {
        if (hasAnimation)
        {
            animation.Play(actionName);
        }
        // otherall makes the move-end checks skip the switch to idle and stops jump gravity.
        state = ObjState.otherall;
    }

    public void setPlayEndToIdle(bool b)
    {
        playEndToIdle = b;
    }

    public virtual void setDir(float dir)
    {
        // dir below 0 turns the actor 180 degrees around Y, and any other value faces 0.
        transform.localEulerAngles = new Vector3(0, dir < 0 ? 180 : 0, 0);
    }

    public virtual void setSize(float size)
    {
        transform.localScale = new Vector3(size, size, size);
    }

    public virtual void setHide()
    {
        gameObject.SetActive(false);
    }

    public virtual void setState(ObjState state)
    {
        this.state = state;
        setStateEff(state);
        if (hasAnimation)
        {
            animation.CrossFade(state.ToString());
        }
    }

    public virtual void setStateEff(ObjState state)
    {
    }

    public virtual void remove()
    {
        Destroy(gameObject);
    }
}

/*
 * Lets story scripts drive a BattlePlayer character, the bear. Script commands (setAction,
 * setMove, setMoveL, setMoveH, setJump) store targets in fields inherited from StoryObjBase:
 * speed, moveTime, moveLx, moveD, velocity and state. Each frame, Update advances them in three
 * steps: it checks whether an action has finished, moves the bear horizontally, then applies
 * vertical jump motion. setState maps each state to a BattlePlayer animation and does nothing if
 * the state is unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class StoryObjBear : StoryObjBase
{

    /// <summary>
    /// Selects how act_move advances the position: none leaves it alone, move_time moves for a
    /// duration, and move_L moves until an x target is reached.
    /// </summary>
    private enum MoveType
    {
        none = 0,
        move_time = 1,
        move_L = 2
    }


    private BattlePlayer battlePlayer;

    private MoveType mType;
    private static Dictionary<string, int> pc;

    public override void Awake()
    {

    }
    // Use this for initialization
    public override void Start()
    {
        // If any step here throws, the catch sets hasController and hasAnimation instead of
        // letting the exception propagate.
        try
        {
            battlePlayer = GetComponent<BattlePlayer>();
            id = 0;
            StoryObjManager.instance.addBattleBear(this);
        }
        catch (Exception)
        {
            hasController = true;
            hasAnimation = true;
        }
    }

    // Update is called once per frame
    public override void Update()
    {
        // The order matters. act_move can drop run to idle before act_jump runs, and a landing
        // that sets run in act_jump is only seen by act_move on the next frame.
        act_anction();
        act_move();
        act_jump();

    }

    private void act_anction()
    {
        switch (state)
        {
            // otherall is set by setAction's default branch for arbitrary animation names. Once
            // the skin's Animation stops playing, the bear returns to idle.
            case ObjState.otherall:

                if (!battlePlayer.GetCurrentSkin().animation.isPlaying)
                {
                    setState(ObjState.idle);
                }
                break;
            case ObjState.dead:

                break;
            // Attack is finished when its animation stops. setState(attack) hid the back bat when
            // the attack began, and the hand bat is hidden here at the end.
            case StoryObjBase.ObjState.attack:

                if (!battlePlayer.GetCurrentSkin().animation.isPlaying)
                {
                    setState(ObjState.idle);
                    StickBearWeapon weapon = battlePlayer.GetCurrentSkin().gameObject.GetComponent<StickBearWeapon>();
                    weapon.HideHandBat();
                }

                break;
        }
    }

    private void act_move()
    {
        switch (mType)
        {
            case MoveType.none:

                break;
            case MoveType.move_time:
                // moveTime counts down by deltaTime while x advances by speed per second. For
                // example, speed 2 and time 1.5 moves about 3 units right. When the timer crosses
                // zero, the bear drops to idle only if it is still running, so a jump in progress
                // keeps its state.
                if (moveTime > 0)
                {
                    moveTime -= Time.deltaTime;
                    transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
                    if (moveTime <= 0)
                    {
                        speed = 0;
                        if (state == StoryObjBase.ObjState.run)
                        {
                            setState(StoryObjBase.ObjState.idle);
                        }
                        mType = MoveType.none;
                    }
                }
                break;
            case MoveType.move_L:
                // The bear moves first, then checks whether x has passed moveLx in direction
                // moveD, clamping any overshoot back to the target. For example, from x=5,
                // setMoveL(3, -2) gives moveLx 3, speed -3 and moveD -1. The move stops as soon as
                // x < 3, and x is snapped to 3.
                transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
                if (moveD > 0)
                {
                    if (transform.position.x > moveLx)
                    {
                        transform.position = new Vector3(moveLx, transform.position.y, transform.position.z);
                        moveD = 0;
                        speed = 0;
                        if (state == StoryObjBase.ObjState.run)
                        {
                            setState(StoryObjBase.ObjState.idle); ;
                        }
                        mType = MoveType.none;
                    }
                }
                else if (moveD < 0)
                {
                    if (transform.position.x < moveLx)
                    {
                        transform.position = new Vector3(moveLx, transform.position.y, transform.position.z);
                        moveD = 0;
                        speed = 0;
                        if (state == StoryObjBase.ObjState.run)
                        {
                            setState(StoryObjBase.ObjState.idle); ;
                        }
                        mType = MoveType.none;
                    }
                }
                break;
        }
    }


    public override void act_jump()
    {
        // Vertical motion runs only in jump and jumpdown. It goes through the CharacterController,
        // and velocity.y drops by battlePlayer.gravity per second until the bear is grounded.
        if (state == StoryObjBase.ObjState.jump || state == StoryObjBase.ObjState.jumpdown)
        {
            tempMove.Set(0, velocity.y, 0);
            battlePlayer.characterController.Move(tempMove * Time.deltaTime);
            velocity.y = velocity.y - (battlePlayer.gravity * Time.deltaTime);
            if (battlePlayer.characterController.isGrounded)
            {
                velocity.y = 0;
            }
        }

        switch (state)
        {
            case StoryObjBase.ObjState.jump:
                // At the apex, when velocity is no longer positive, the jump turns into a fall.
                if (velocity.y <= 0)
                {
                    setState(StoryObjBase.ObjState.jumpdown);
                }
                break;
            case StoryObjBase.ObjState.jumpdown:
                // On landing, the bear resumes running if a timed move (moveTime > 0) or a
                // distance move (moveD != 0) is still pending; otherwise it goes idle.
                if (battlePlayer.characterController.isGrounded)
                {
                    velocity.y = 0;
                    if (moveTime > 0)
                    {
                        setState(StoryObjBase.ObjState.run);
                    }
                    else if (moveD != 0)
                    {
                        setState(StoryObjBase.ObjState.run);
                    }
                    else
                    {
                        setState(StoryObjBase.ObjState.idle);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The facing follows the sign of speed, and speed 0 faces right. The run state is set only
    /// when time &gt; 0, but mType becomes move_time in every case.
    /// </summary>
    public override void setMove(float speed, float time)
    {
        this.speed = speed;
        moveTime = time;
        if (time > 0)
        {
            if (speed < 0)
            {
                setDir(-1);
            }
            else
            {
                setDir(1);
            }
            setState(StoryObjBase.ObjState.run);
        }
        mType = MoveType.move_time;
    }

    /// <summary>
    /// The target is relative to the current x. The sign of L replaces the sign of speed, so speed
    /// acts as a magnitude. For example, from x=1, setMoveL(-4, 6) gives moveLx 7 and speed +4, and
    /// the bear faces right and runs. With L == 0, the facing and state are left unchanged.
    /// </summary>
    public override void setMoveL(float speed, float L)
    {
        this.speed = speed;
        moveLx = transform.position.x + L;
        if (L > 0)
        {
            moveD = 1;
            this.speed = Mathf.Abs(speed);
            setDir(1);
            setState(StoryObjBase.ObjState.run);
        }
        else if (L < 0)
        {
            moveD = -1;
            this.speed = -Mathf.Abs(speed);
            setDir(-1);
            setState(StoryObjBase.ObjState.run);
        }
        mType = MoveType.move_L;
    }

    /// <summary>
    /// Uses the same target and speed rules as setMoveL but changes neither facing nor state, so
    /// the bear slides without starting the run animation.
    /// </summary>
    public override void setMoveH(float speed, float L)
    {
        this.speed = speed;
        moveLx = transform.position.x + L;
        if (L > 0)
        {
            moveD = 1;
            this.speed = Mathf.Abs(speed);
        }
        else if (L < 0)
        {
            moveD = -1;
            this.speed = -Mathf.Abs(speed);
        }
        mType = MoveType.move_L;
    }

    public override void setJump()
    {
        // Only sets the upward velocity. The state must also be jump for act_jump to apply it, as
        // setAction("jump") arranges.
        velocity.y = 8;
    }
    public void joinStory()
    {
        // Puts the skin's state machine into STORY; exitStory switches it back to IDLE.
        battlePlayer.GetCurrentSkin().FSM.ChangeState(U_STATE.STORY);
    }

    public void exitStory()
    {
        battlePlayer.GetCurrentSkin().FSM.ChangeState(U_STATE.IDLE);
    }


    /// <summary>
    /// Maps script action names to states. Unknown names bypass setState, so there is no
    /// unchanged-state check and no setStateEff call: the state is assigned directly and the named
    /// animation plays until act_anction sees it end.
    /// </summary>
    public  override void setAction(string actionName)
    {

        switch (actionName)
        {
            case "idle":
                setState(StoryObjBase.ObjState.idle);
                break;
            case "run":
                setState(StoryObjBase.ObjState.run);
                break;
            case "dead":
                setState(StoryObjBase.ObjState.dead);
                break;
            case "jump":
                setState(StoryObjBase.ObjState.jump);
                setJump();
                break;
            case "attack":
                setState(StoryObjBase.ObjState.attack);
                break;
            case "hit":
                setState(StoryObjBase.ObjState.hit);

                break;
            case "other0":
                setState(StoryObjBase.ObjState.other0);
                break;
            case "other1":
                setState(StoryObjBase.ObjState.other1);
                break;
            case "other2":
                setState(StoryObjBase.ObjState.other2);
                break;
            case "other3":
                setState(StoryObjBase.ObjState.other3);
                break;
            default:
                state = StoryObjBase.ObjState.otherall;
                battlePlayer.SetPlayerAnimation(actionName);
                break;

        }
    }

    public override void setDir(float dir)
    {
        // Rounds to the nearest integer, so -0.6 becomes -1 and 0.4 becomes 0.
        int direction = Mathf.RoundToInt(dir);
        battlePlayer.SetDirection(direction);
    }

    public override void setSize(float size)
    {
        transform.localScale = new Vector3(size, size, size);
    }

    public override void setHide()
    {
        gameObject.SetActive(false);
    }

    public override void setState(StoryObjBase.ObjState state)
    {
        // Because of this early return, setting the current state again does not restart its
        // animation. For example, setAction("attack") while already attacking has no effect.
        if (this.state == state)
        {
            return;
        }

        this.state = state;
        setStateEff(this.state);

        switch (this.state)
        {
            case StoryObjBase.ObjState.run:
                battlePlayer.SetPlayerAnimation(ActionState.run01);
                break;
            case StoryObjBase.ObjState.jump:
                break;
            case StoryObjBase.ObjState.jump2:
                break;
            case StoryObjBase.ObjState.jump3:
                break;
            case StoryObjBase.ObjState.jumpdown:
                break;
            case StoryObjBase.ObjState.attack:
                // Attack start hides the back bat, plays the sound and plays the attack animation;
                // act_anction later hides the hand bat when the animation ends.
                StickBearWeapon weapon = battlePlayer.GetCurrentSkin().gameObject.GetComponent<StickBearWeapon>();
                weapon.HideBackBat();
                Music.Instance().playSound("sg_wq1");
                battlePlayer.SetPlayerAnimation(ActionState.attack01);
                break;
            case StoryObjBase.ObjState.dead:
                battlePlayer.SetPlayerAnimation(ActionState.guankashibai01);
                break;
            case StoryObjBase.ObjState.hit:

                break;
            case StoryObjBase.ObjState.idle:
                battlePlayer.SetPlayerAnimation(ActionState.idle01);
                break;
            case StoryObjBase.ObjState.other0:
                battlePlayer.SetPlayerAnimation(ActionState.xiuxiandaiji01);
                break;
            case StoryObjBase.ObjState.other1:
                break;
            case StoryObjBase.ObjState.other2:
                break;
            case StoryObjBase.ObjState.other3:
                break;
        }
    }

    public  override void setStateEff(StoryObjBase.ObjState state)
    {
    }

    public  override void remove()
    {
        // Logs an error ("the protagonist cannot be deleted") and leaves the object in place
        // instead of removing it.
        Debug.LogError("主角不能被删除");
    }

}

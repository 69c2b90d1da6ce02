/*
 * Idle state for the player's state machine. On entry it takes over any landing inertia. Each
 * frame it slows horizontal speed toward zero, applies gravity, moves the character controller,
 * then picks the next state from ground checks and input in a fixed priority order.
 */
using UnityEngine;

public class StateIdle : StateJiguan {
    private float inertia;
    private float idleTime;

    public StateIdle (UnitFSM fsm)
        : base (fsm) {
    }
    /// <summary>
    /// 落地时带着的水平速度 待机时慢慢停下
    /// </summary>
    public void SetInertia (float vx) {
        // The value is kept only until the next EnterState, which copies it into moveDirection.x
        // and resets it to 0. StateJump calls this just before it switches to IDLE.
        inertia = vx;
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.idle01);
        battlePlayer.moveDirection.x = inertia;
        inertia = 0;
        idleTime = 0;
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        // A factor of 0.1 per frame removes a tenth of the remaining speed each frame, for example
        // 5 → 4.5 → 4.05, so how fast it stops depends on frame rate.
        battlePlayer.moveDirection.x = Mathf.Lerp (battlePlayer.moveDirection.x, 0, 0.1f);
        // On the ground, vertical speed is pinned at 0. In the air, gravity accumulates.
        battlePlayer.moveDirection.y = battlePlayer.IsOnGround () ? 0 : battlePlayer.moveDirection.y - battlePlayer.gravity * Time.deltaTime;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
        idleTime += Time.deltaTime;
        // The first branch that matches wins, so leaving the ground overrides a jump press, a jump
        // press overrides attack, and so on down the chain.
        if (!battlePlayer.IsNearGround ()) {
            unitFSM.ChangeState (U_STATE.JUMP);
        } else if (InputManager.IsJumpButtonDown ()) {
            battlePlayer.moveDirection.y = battlePlayer.jumpSpeed;
            unitFSM.ChangeState (U_STATE.JUMP);
        } else if (InputManager.IsAttackButtonDown ()) {
            unitFSM.ChangeState (U_STATE.ATTACK);
        } else if (battlePlayer.triggerData.triggerLadder && InputManager.IsShang ()) {
            unitFSM.ChangeState (U_STATE.TIZI);
        } else if (battlePlayer.triggerData.xiatizi && InputManager.IsXia ()) {
            unitFSM.ChangeState (U_STATE.XIATZ);
        } else if (InputManager.duogongnengDown && battlePlayer.Huamian () != 0) {
            unitFSM.ChangeState (U_STATE.CENGJI);
        } else if (InputManager.IsXia ()) {
            unitFSM.ChangeState (U_STATE.XIADUN);
        } else if (InputManager.IsLeft () || InputManager.IsRight ()) {
            unitFSM.ChangeState (U_STATE.RUN);
        } else if (idleTime > 5) {
            unitFSM.ChangeState (U_STATE.XXDJ);
        }
    }
}

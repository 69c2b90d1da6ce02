/*
 * Running state. Each frame it sets horizontal speed from the axis, faces the movement, applies
 * gravity unless grounded and moves. It then picks the next state in priority order, ending in
 * idle once no direction is left.
 */
using UnityEngine;

public class StateRun : StateJiguan {
    public StateRun (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.run01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        // Speed is the axis value times speed, so partial axis input gives proportionally slower
        // running.
        battlePlayer.moveDirection.x = InputManager.GetAxis ("Horizontal") * battlePlayer.speed;
        int dir = battlePlayer.GetMoveDirectionX (battlePlayer.moveDirection.x);
        if (dir != 0) {
            battlePlayer.SetDirection (dir);
        }
        battlePlayer.moveDirection.y = battlePlayer.IsOnGround () ? 0 : battlePlayer.moveDirection.y - battlePlayer.gravity * Time.deltaTime;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
        // Walking off an edge keeps y unchanged, so StateJump starts in its falling clip.
        if (!battlePlayer.IsNearGround ()) {
            unitFSM.ChangeState (U_STATE.JUMP);
        } else if (InputManager.IsJumpButtonDown ()) {
            battlePlayer.moveDirection.y = battlePlayer.jumpSpeed;
            unitFSM.ChangeState (U_STATE.JUMP);
        } else if (InputManager.IsAttackButtonDown ()) {
            unitFSM.ChangeState (U_STATE.ATTACK);
        } else if (battlePlayer.triggerData.triggerSlide) {
            unitFSM.ChangeState (U_STATE.HUATI);
        } else if (InputManager.IsXia ()) {
            // moveDirection is shared with the next state, so x is zeroed before the switch.
            battlePlayer.moveDirection.x = 0;
            unitFSM.ChangeState (U_STATE.XIADUNCHONGCHU);
        } else if (dir == 0) {
            unitFSM.ChangeState (U_STATE.IDLE);
        }
    }
}

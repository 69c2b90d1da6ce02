/*
 * Ladder state. Gravity is set to 0 on entry and restored from FrameworkInit.gravity on exit. Each
 * frame the vertical axis moves the player at half speed with the matching climb clip. A jump
 * press leaves with jumpSpeed, climbing down onto ground returns to idle, and leaving the ladder
 * trigger drops into jump.
 */
using UnityEngine;

/// <summary>
/// 爬梯子 上下爬 跳离
/// </summary>
public class StateTizi : StateJiguan {
    public StateTizi (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.gravity = 0;
        battlePlayer.SetPlayerAnimation (ActionState.patizidaiji01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        float v = InputManager.GetAxis ("Vertical");
        // The vector is rebuilt every frame, so x is always 0 and no earlier speed carries over.
        battlePlayer.moveDirection = new Vector3 (0, v * battlePlayer.speed * 0.5f, 0);
        battlePlayer.SetPlayerAnimation (v > 0 ? ActionState.patizishang01 : v < 0 ? ActionState.patizixia01 : ActionState.patizidaiji01);
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
        if (InputManager.IsJumpButtonDown ()) {
            battlePlayer.moveDirection.y = battlePlayer.jumpSpeed;
            unitFSM.ChangeState (U_STATE.JUMP);
        } else if (v < 0 && battlePlayer.IsOnGround ()) {
            unitFSM.ChangeState (U_STATE.IDLE);
        } else if (!battlePlayer.triggerData.triggerLadder) {
            // The climb velocity is still in moveDirection, so StateJump starts rising or falling
            // by its sign.
            unitFSM.ChangeState (U_STATE.JUMP);
        }
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
        battlePlayer.gravity = FrameworkInit.gravity;
    }
}

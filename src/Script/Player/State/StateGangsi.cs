/*
 * Hanging on a wire. The state leaves for JUMP when triggerWire clears or jump is pressed.
 * Otherwise it moves sideways at half speed from the horizontal axis, faces the movement direction
 * and picks the climbing or idle hanging animation.
 */
using UnityEngine;

/// <summary>
/// 挂在钢丝上 左右爬 跳键松手 爬出钢丝掉下
/// </summary>
public class StateGangsi : StateJiguan {
    public StateGangsi (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.SetPlayerAnimation (ActionState.pawang_idle);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        if (!battlePlayer.triggerData.triggerWire || InputManager.IsJumpButtonDown ()) {
            unitFSM.ChangeState (U_STATE.JUMP);
            return;
        }
        float x = InputManager.GetAxis ("Horizontal") * battlePlayer.speed * 0.5f;
        int dir = battlePlayer.GetMoveDirectionX (x);
        if (dir != 0) {
            battlePlayer.SetDirection (dir);
        }
        battlePlayer.SetPlayerAnimation (dir != 0 ? ActionState.pawang0 : ActionState.pawang_idle);
        Transform t = battlePlayer.transform;
        // The y part is a direct position correction and is not scaled by deltaTime. Example: wire
        // at 3, offsetvalue -1 and player y 1.8 move the player up 0.2 in a single Move.
        battlePlayer.characterController.Move (new Vector3 (x * Time.deltaTime, battlePlayer.gangsi.transform.position.y + battlePlayer.gangsi.offsetvalue - t.position.y, 0));
    }
}

/*
 * The slide state: while triggerSlide stays set, it pushes x at full speed and applies gravity
 * whenever airborne; once the flag clears it switches to JUMP.
 */
using UnityEngine;

/// <summary>
/// 滑梯 向右滑下 滑出滑梯后下落
/// </summary>
public class StateHuati : StateJiguan {
    public StateHuati (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.huaxue01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        if (!battlePlayer.triggerData.triggerSlide) {
            unitFSM.ChangeState (U_STATE.JUMP);
            return;
        }
        // x is always positive, so the slide moves right whichever way the player faces.
        battlePlayer.moveDirection.x = battlePlayer.speed;
        battlePlayer.moveDirection.y = battlePlayer.IsOnGround () ? 0 : battlePlayer.moveDirection.y - battlePlayer.gravity * Time.deltaTime;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
    }
}

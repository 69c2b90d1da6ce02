/*
 * Air swing with the stick. Entry shows the bat in hand, and the state keeps normal air control
 * with gravity. It ends on landing, going to idle, or when the clip stops playing, going back to
 * jump. Exit always puts the bat back on the back.
 */
using UnityEngine;

/// <summary>
/// 木棍熊空中挥棒
/// </summary>
public class StateJumpAttack : StateJiguan {
    public StateJumpAttack (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        stickBearWeapon.HideBackBat ();
        battlePlayer.SetPlayerAnimation (ActionState.jump_attack);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        battlePlayer.moveDirection.x = InputManager.GetAxis ("Horizontal") * battlePlayer.speed;
        battlePlayer.moveDirection.y -= battlePlayer.gravity * Time.deltaTime;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
        // Landing is checked first, so a swing still playing when the player lands goes to idle.
        if (battlePlayer.moveDirection.y <= 0 && battlePlayer.IsOnGround ()) {
            unitFSM.ChangeState (U_STATE.IDLE);
        } else if (!battlePlayer.GetCurrentSkin ().animation.isPlaying) {
            unitFSM.ChangeState (U_STATE.JUMP);
        }
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
        stickBearWeapon.HideHandBat ();
    }
}

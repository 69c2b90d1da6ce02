/*
 * Launched flight for cannons and jump beds. Each frame it adds gravity to moveDirection and
 * moves, then returns to IDLE once grounded and no longer rising. Exit clears the cannon flag,
 * restores global gravity and zeroes z speed.
 */
using UnityEngine;

/// <summary>
/// 被大炮打出去 落地前不受控制
/// </summary>
public class StateDaPao : StateJiguan {
    public StateDaPao (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.jump01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        battlePlayer.moveDirection.y -= battlePlayer.gravity * Time.deltaTime;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
        // The y ≤ 0 check stops a launch from ending on its first frames while the player still
        // touches the ground.
        if (battlePlayer.moveDirection.y <= 0 && battlePlayer.IsOnGround ()) {
            unitFSM.ChangeState (U_STATE.IDLE);
        }
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
        battlePlayer.triggerData.triggerDaPao = false;
        battlePlayer.gravity = FrameworkInit.gravity;
        battlePlayer.moveDirection.z = 0;
    }
}

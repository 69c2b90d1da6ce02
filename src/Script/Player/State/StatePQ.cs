/*
 * Wall-climb state that plays the climb clip. A jump press flips facing and launches away from the
 * wall at run speed and jumpSpeed. Otherwise it drops into jump when the clip ends.
 */
using UnityEngine;

/// <summary>
/// 爬墙 跳起时反向蹬墙
/// </summary>
public class StatePQ : StateJiguan {
    public StatePQ (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.paqiang01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        if (InputManager.IsJumpButtonDown ()) {
            // The direction is flipped first so the next line's x speed uses the new facing. For
            // example, facing 1 gives an x speed of -speed.
            battlePlayer.SetDirection (-battlePlayer.GetDirection ());
            battlePlayer.moveDirection = new Vector3 (battlePlayer.GetDirection () * battlePlayer.speed, battlePlayer.jumpSpeed, 0);
            unitFSM.ChangeState (U_STATE.JUMP);
            battlePlayer.Locking (null);
        } else if (!battlePlayer.GetCurrentSkin ().animation.isPlaying) {
            unitFSM.ChangeState (U_STATE.JUMP);
        }
    }
}

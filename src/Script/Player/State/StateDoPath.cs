/*
 * The path ride state. If isInThePath is set on entry, DOTween moves the transform linearly along
 * bearPath and clears riding when it completes. Each frame a playing BearPathDoTween sets the
 * position instead. Once neither ride is active and isInThePathDoTween is false, the state
 * switches to JUMP so the player falls.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 沿路径移动 路径走完后下落
/// </summary>
public class StateDoPath : StateJiguan {
    private bool riding;

    public StateDoPath (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.SetPlayerAnimation (ActionState.jump01);
        if (battlePlayer.GetIsInThePath ()) {
            riding = true;
            battlePlayer.transform.DOPath (battlePlayer.bearPath.getPaht (), battlePlayer.bearPath.time, battlePlayer.bearPath.type).SetEase (Ease.Linear).OnComplete (() => riding = false);
        }
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        BearPathDoTween p = battlePlayer.bearPathDoTween;
        if (p != null && p.getPathPlay ()) {
            battlePlayer.transform.position = p.getDPath ().transform.position;
            return;
        }
        if (riding) {
            return;
        }
        if (!battlePlayer.GetIsInThePathDoTween ()) {
            unitFSM.ChangeState (U_STATE.JUMP);
        }
    }
}

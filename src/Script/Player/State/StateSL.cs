/*
 * Victory state. On entry only, it stops all movement, plays the Win clip and calls OnBossEnd,
 * with no per-frame logic of its own.
 */
using UnityEngine;

/// <summary>
/// 胜利 站住摆胜利动作 然后过关
/// </summary>
public class StateSL : StateJiguan {
    public StateSL (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.SetPlayerAnimation (ActionState.Win);
        battlePlayer.OnBossEnd ();
    }
}

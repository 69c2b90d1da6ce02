/*
 * Zeroes the player's movement on entry and adds no per-frame logic of its own.
 */
using UnityEngine;

/// <summary>
/// 剧情中 由剧情控制
/// </summary>
public class StateStory : StateJiguan {
    public StateStory (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
    }
}

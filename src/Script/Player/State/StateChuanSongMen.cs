/*
 * The teleporter state stops movement on entry and hands the player's transform to the stored
 * Jg_ChuanSongMen through Init, which must be set beforehand.
 */
using UnityEngine;

/// <summary>
/// 进传送门 由传送门带着走 走完回到待机
/// </summary>
public class StateChuanSongMen : StateJiguan {
    public StateChuanSongMen (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.chuanSongMen.Init (battlePlayer.transform);
    }
}

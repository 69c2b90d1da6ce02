/*
 * Ring swing state. On entry it clears triggerRings and passes the ring the player's angle and
 * side relative to it. Each frame it pins the player 1.5 units below the ring's traR. A new jump
 * press throws the player forward at speed and jumpSpeed into JUMP with turning locked.
 */
using UnityEngine;

/// <summary>
/// 爪子勾住吊环 跟着吊环摆动 跳键松手飞出
/// </summary>
public class StateDiaoHuan : StateJiguan {
    public StateDiaoHuan (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.triggerData.triggerRings = false;
        // The offset is taken from the ring to the player, so d.x > 0 means the player is to the
        // ring's right.
        Vector3 d = battlePlayer.transform.position - battlePlayer.diaoHuan.transform.position;
        battlePlayer.diaoHuan.setDiaoHuanRestForBearPosition (UtilityManager.getAngle (0, 0, d.x, d.y), d.x > 0);
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.SetPlayerAnimation (ActionState.diaohuan01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        battlePlayer.transform.position = battlePlayer.diaoHuan.traR.position + Vector3.down * 1.5f;
        if (InputManager.IsJumpButtonDown ()) {
            battlePlayer.moveDirection = new Vector3 (battlePlayer.GetDirection () * battlePlayer.speed, battlePlayer.jumpSpeed, 0);
            unitFSM.ChangeState (U_STATE.JUMP);
            battlePlayer.Locking (null);
        }
    }
}

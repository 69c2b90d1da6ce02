/*
 * While carrying a box, the player walks at half speed and the box is kept 1.5 units above them
 * each frame. A fresh attack press throws the box in the facing direction and returns to idle. The
 * held flag means attack must be released and pressed again, so a press that is still down on
 * entry does not throw at once.
 */
using UnityEngine;

/// <summary>
/// 举着箱子走 再按攻击键扔出去
/// </summary>
public class StateJuXiangzi : StateJiguan {
    private bool held;

    public StateJuXiangzi (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        held = true;
        battlePlayer.xiangzi.setUseControl (false);
        battlePlayer.SetPlayerAnimation (ActionState.juxiangzidaiji01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        TuiXiangziControl box = battlePlayer.xiangzi;
        // If the box object has been destroyed or cleared, Unity's bool check fails and the state
        // falls back to idle.
        if (!box) {
            unitFSM.ChangeState (U_STATE.IDLE);
            return;
        }
        if (!InputManager.IsAttackButtonDown ()) {
            // Once attack is seen released, the next frame it reads down counts as a new press.
            held = false;
        } else if (!held) {
            battlePlayer.SetPlayerAnimation (ActionState.rengxiangzi01);
            box.setThrow (battlePlayer.GetDirection ());
            // xiangzi is cleared before the switch so that later states no longer see a box in
            // hand.
            battlePlayer.xiangzi = null;
            unitFSM.ChangeState (U_STATE.IDLE);
            return;
        }
        battlePlayer.moveDirection.x = InputManager.GetAxis ("Horizontal") * battlePlayer.speed * 0.5f;
        int dir = battlePlayer.GetMoveDirectionX (battlePlayer.moveDirection.x);
        if (dir != 0) {
            battlePlayer.SetDirection (dir);
        }
        battlePlayer.SetPlayerAnimation (dir != 0 ? ActionState.juxiangzizoulu01 : ActionState.juxiangzidaiji01);
        battlePlayer.moveDirection.y = battlePlayer.IsOnGround () ? 0 : battlePlayer.moveDirection.y - battlePlayer.gravity * Time.deltaTime;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
        // The box is placed after the player's move, so it sits exactly 1.5 above the new
        // position.
        box.transform.position = battlePlayer.transform.position + Vector3.up * 1.5f;
    }
}

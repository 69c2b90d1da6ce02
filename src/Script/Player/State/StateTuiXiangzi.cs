/*
 * Pushing state. On entry it fixes a direction toward pushBody, then each frame moves the pushed
 * body and the player by the same half-speed step. It returns to idle when the case trigger ends,
 * the body is gone, or the input stops pointing into it. Attack with a box available switches to
 * the carry state.
 */
using UnityEngine;

/// <summary>
/// 推箱子(滚球) 朝它推着走 攻击键举起箱子
/// </summary>
public class StateTuiXiangzi : StateJiguan {
    private int dir;

    public StateTuiXiangzi (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        dir = battlePlayer.CheckHorizontal (battlePlayer.pushBody.transform);
        battlePlayer.SetDirection (dir);
        battlePlayer.SetPlayerAnimation (ActionState.tuixiangzi01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        // Multiplying input by dir catches both no input and input away from the body. For
        // example, dir 1 and axis -0.5 give -0.5, which is 0 or less, so the state goes to idle.
        if (!battlePlayer.triggerData.triggerCase || !battlePlayer.pushBody || InputManager.GetAxis ("Horizontal") * dir <= 0) {
            unitFSM.ChangeState (U_STATE.IDLE);
            return;
        }
        if (InputManager.IsAttackButtonDown () && battlePlayer.xiangzi != null) {
            unitFSM.ChangeState (U_STATE.JXZ);
            return;
        }
        Vector3 push = new Vector3 (dir * battlePlayer.speed * 0.5f * Time.deltaTime, 0, 0);
        battlePlayer.pushBody.Move (push);
        battlePlayer.moveDirection.y = battlePlayer.IsOnGround () ? 0 : battlePlayer.moveDirection.y - battlePlayer.gravity * Time.deltaTime;
        // The player moves by the same horizontal step as the body, plus its own vertical gravity
        // movement.
        battlePlayer.characterController.Move (push + Vector3.up * battlePlayer.moveDirection.y * Time.deltaTime);
    }
}

/*
 * Airborne state that handles rising, falling and air attacks. Each frame it applies gravity,
 * takes horizontal input unless turning is locked, then checks in order for the DaPao trigger,
 * rings, air attack, landing, path tween and ladder before moving the character controller. The
 * starting clip depends on the sign of vertical speed on entry. ExitState clears LockTurnning, so
 * a caller must set it again for each locked jump.
 */
using UnityEngine;

/// <summary>
/// 跳跃 下落 空中攻击 落地 玛丽熊用StateUmbrellaJump
/// </summary>
public class StateJump : StateJiguan {
    /// <summary>
    /// Becomes true once the falling clip has been set, so that clip is set only once per jump.
    /// </summary>
    private bool isDown;

    public StateJump (UnitFSM fsm)
        : base (fsm) {
    }
    /// <summary>
    /// 锁定跳跃状态不允许转向
    /// </summary>
    public bool LockTurnning { get; set; }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        // Callers set moveDirection.y before switching here: jumpSpeed for a jump, or the current
        // value when walking off an edge.
        isDown = battlePlayer.moveDirection.y <= 0;
        battlePlayer.SetPlayerAnimation (isDown ? ActionState.jumpdown01 : ActionState.jump01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        if (battlePlayer.triggerData.triggerDaPao) {
            unitFSM.ChangeState (U_STATE.DAPAO);
            return;
        }
        battlePlayer.moveDirection.y -= battlePlayer.gravity * Time.deltaTime;
        // When locked, x keeps whatever value it had on entry.
        if (!LockTurnning) {
            battlePlayer.moveDirection.x = InputManager.GetAxis ("Horizontal") * battlePlayer.speed;
        }
        int dir = battlePlayer.GetMoveDirectionX (battlePlayer.moveDirection.x);
        if (dir != 0) {
            battlePlayer.SetDirection (dir);
        }
        if (battlePlayer.triggerData.triggerRings) {
            // The frame ends after setInDiaoHuan without a move and without a state change here.
            battlePlayer.setInDiaoHuan ();
            return;
        }
        // Weapon 1 has no air attack. Weapon 0 goes to JUMP_ATTACK and any other weapon goes to
        // ATTACK.
        if (InputManager.IsAttackButtonDown () && battlePlayer.GetWeapon () != 1) {
            unitFSM.ChangeState (battlePlayer.GetWeapon () == 0 ? U_STATE.JUMP_ATTACK : U_STATE.ATTACK);
            return;
        }
        if (battlePlayer.moveDirection.y <= 0 && battlePlayer.IsOnGround ()) {
            // A locked jump hands its remaining horizontal speed to idle, which decays it instead
            // of stopping dead.
            if (LockTurnning) {
                ((StateIdle)unitFSM.GetState (U_STATE.IDLE)).SetInertia (battlePlayer.moveDirection.x);
            }
            // For example, an unlocked landing while a direction is held gives RUN, and a locked
            // landing always gives IDLE.
            unitFSM.ChangeState (!LockTurnning && dir != 0 ? U_STATE.RUN : U_STATE.IDLE);
            return;
        }
        if (battlePlayer.GetIsInThePathDoTween ()) {
            unitFSM.ChangeState (U_STATE.DO_PATH);
            return;
        }
        // The ladder is grabbed only in mid-air, inside a ladder trigger that is not also xiatizi,
        // with up held.
        if (!battlePlayer.IsOnGround () && battlePlayer.triggerData.triggerLadder && !battlePlayer.triggerData.xiatizi && InputManager.IsShang ()) {
            unitFSM.ChangeState (U_STATE.TIZI);
            return;
        }
        if (!isDown && battlePlayer.moveDirection.y < 0) {
            isDown = true;
            battlePlayer.SetPlayerAnimation (ActionState.jumpdown01);
        }
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
        LockTurnning = false;
    }
    //爪子熊空中按攻击 勾住够得着的吊环
    protected override void FalculaBearUpdate() {
        if (InputManager.IsAttackButtonDown ()) {
            // Searches every Organ_DiaoHuan in the scene on each frame attack is down. Every one
            // whose traR is within 3 units gets locked, so more than one can be.
            foreach (Organ_DiaoHuan d in Object.FindObjectsOfType<Organ_DiaoHuan> ()) {
                if (Vector3.Distance (d.traR.position, battlePlayer.transform.position) < 3) {
                    d.setLockOnDiaoHuan ();
                }
            }
        }
    }
}

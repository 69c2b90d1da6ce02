/*
 * The ground attack state stops horizontal motion on entry. Each frame it applies gravity while
 * airborne (zero on the ground) and moves the controller. Stick and claw return to IDLE once the
 * animation stops, the cleaner stays while the attack button is held, and the umbrella hands off
 * straight to YUSAN.
 */
using UnityEngine;

/// <summary>
/// 地面攻击 木棍挥棒 爪子出爪 雨伞扔伞 吸尘器按住一直吸
/// </summary>
public class StateAttack : StateJiguan {
    public StateAttack (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection.x = 0;
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        battlePlayer.moveDirection.y = battlePlayer.IsOnGround () ? 0 : battlePlayer.moveDirection.y - battlePlayer.gravity * Time.deltaTime;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
    }
    protected override void StickBearEnter() {
        stickBearWeapon.HideBackBat ();
        battlePlayer.SetPlayerAnimation (ActionState.attack01);
        Music.Instance ().playSound ("sg_wq1");
    }
    protected override void StickBearUpdate() {
        if (!battlePlayer.GetCurrentSkin ().animation.isPlaying) {
            unitFSM.ChangeState (U_STATE.IDLE);
        }
    }
    protected override void StickBearExit() {
        stickBearWeapon.HideHandBat ();
    }
    protected override void FalculaBearEnter() {
        battlePlayer.SetPlayerAnimation (ActionState.gouzhuaattack01);
        // The hitbox is switched off again in FalculaBearExit, so any way of leaving the state
        // disables it.
        battlePlayer.GetCurrentSkin ().attackBox.SetActive (true);
    }
    protected override void FalculaBearUpdate() {
        if (!battlePlayer.GetCurrentSkin ().animation.isPlaying) {
            unitFSM.ChangeState (U_STATE.IDLE);
        }
    }
    protected override void FalculaBearExit() {
        battlePlayer.GetCurrentSkin ().attackBox.SetActive (false);
    }
    protected override void UmbrellaBearUpdate() {
        unitFSM.ChangeState (U_STATE.YUSAN);
    }
    protected override void CleanerBearEnter() {
        battlePlayer.SetPlayerAnimation (ActionState.xichenqiidle01);
        battlePlayer.GetCurrentSkin ().attackBox.SetActive (true);
    }
    protected override void CleanerBearUpdate() {
        // The cleaner ignores the animation and ends only when the attack button is released.
        if (!InputManager.IsAttackButtonDown ()) {
            unitFSM.ChangeState (U_STATE.IDLE);
        }
    }
    protected override void CleanerBearExit() {
        battlePlayer.GetCurrentSkin ().attackBox.SetActive (false);
    }
}

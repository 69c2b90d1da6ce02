/*
 * Drives a crouching slide. Entry sets a forward speed of 6, and each update lowers it by 0.1 and
 * moves the player along its facing. Once the speed reaches 0 it plays one of two follow-up clips
 * and switches to XIADUN near that clip's end. The controller capsule is shrunk on every update,
 * and ExitState puts back the standing size.
 */
using UnityEngine;

public class StateXiachan : IState {
    public StateXiachan (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.xiadunchongchu);
        //设置移动速度
        battlePlayer.moveDirection.x = 6;
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
        battlePlayer.characterController.center = new Vector3 (0, 0.7f, 0);
        battlePlayer.characterController.height = 1.35f;
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        // Once the entry clip has finished, the xiadunchongchudaiji clip takes over.
        if (!battlePlayer.GetCurrentSkin ().animation.isPlaying) {
            battlePlayer.SetPlayerAnimation (ActionState.xiadunchongchudaiji);
        }
        // While the speed is positive it drops by 0.1 each update. The move below multiplies it by
        // GetDirection and deltaTime, so at the start the player slides 6 units per second along
        // its facing, with y and z left at 0.
        if (battlePlayer.moveDirection.x > 0) {
            battlePlayer.moveDirection.x -= 0.1f;
        } else {
            battlePlayer.moveDirection.x = 0;
            // Holding down and pressing jump picks xiadunpazhuanzhan; otherwise xiadunpazhuandun
            // plays.
            if (InputManager.IsXia () && InputManager.IsJumpButtonDown ()) {
                battlePlayer.SetPlayerAnimation (ActionState.xiadunpazhuanzhan);
            } else {
                battlePlayer.SetPlayerAnimation (ActionState.xiadunpazhuandun);
            }
            // Because the product is truncated, this fires once normalizedTime of the
            // xiadunpazhuandun clip reaches 13/15, about 0.87.
            if ((int)(battlePlayer.GetCurrentSkin().animation[ActionState.xiadunpazhuandun.ToString()].normalizedTime * 15) > 12) {
                unitFSM.ChangeState (U_STATE.XIADUN);
            }
            // The threshold here is 9/10 of the xiadunpazhuanzhan clip. Each check reads its own
            // clip, so either one can end the state.
            if ((int)(battlePlayer.GetCurrentSkin().animation[ActionState.xiadunpazhuanzhan.ToString()].normalizedTime * 10) > 8) {
                unitFSM.ChangeState (U_STATE.XIADUN);
            }
        }
        //Move
        battlePlayer.characterController.Move (new Vector3 (battlePlayer.moveDirection.x * battlePlayer.GetDirection () * Time.deltaTime,0,0));
        // The small capsule is set after the move, so it first applies to the next frame's move.
        // ExitState resets center to 0.7 and height to 1.35.
        battlePlayer.characterController.center = new Vector3 (0, 0.32f, 0);
        battlePlayer.characterController.height = 0.3f;
    }
    protected override void CleanerBearEnter() {

    }
    protected override void CleanerBearExit() {

    }
    protected override void CleanerBearUpdate() {

    }
    protected override void FalculaBearEnter() {

    }
    protected override void FalculaBearExit() {

    }
    protected override void FalculaBearUpdate() {

    }
    protected override void StickBearEnter() {

    }
    protected override void StickBearExit() {

    }
    protected override void StickBearUpdate() {

    }
    protected override void UmbrellaBearEnter() {
        
    }
    protected override void UmbrellaBearExit () {

    }
    protected override void UmbrellaBearUpdate () {
        
    }
}

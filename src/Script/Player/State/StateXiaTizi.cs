/*
 * Starts the ladder descent. On entry it plays the patizixia01 clip, faces direction 1, moves the
 * player onto the ladder held in tizi and turns off gravity. On its first update it hands control
 * to the TIZI state.
 */
using UnityEngine;

public class StateXiaTizi : IState {
     
    /// <summary>
    /// Must be set before the FSM enters this state, because EnterState reads its position and
    /// offsetY without a null check.
    /// </summary>
    public Tizicontrol tizi;
    public StateXiaTizi (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.patizixia01);
        battlePlayer.SetDirection(1);
            // On x and z the displacement is the gap from the player to the ladder, with z
            // stopping 0.5 units short of it; on y it is offsetY. CharacterController.Move can
            // stop short if it collides.
            battlePlayer.characterController.Move (new Vector3 (tizi.transform.position.x - battlePlayer.transform.position.x, tizi.offsetY, tizi.transform.position.z - battlePlayer.transform.position.z - 0.5f));
        // ExitState does not restore this, so gravity stays 0 after leaving the state unless
        // another state resets it.
        battlePlayer.gravity = 0;
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        // The switch happens on the first update, so this state lasts one frame.
        unitFSM.ChangeState (U_STATE.TIZI);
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
    protected override void UmbrellaBearUpdate() {

    }
}

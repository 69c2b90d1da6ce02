/*
 * Holds the crouch. While down is held on the ground it plays the xiadundaiji clip, and releasing
 * down or leaving the ground's vicinity returns the FSM to IDLE. Each update that does not leave
 * early also applies gravity to moveDirection and moves the controller. ExitState restores the
 * standing capsule size.
 */
using UnityEngine;

public class StateXiadun : IState {

    /// <summary>
    /// Optional; when it is null the drill branch is skipped.
    /// </summary>
    public Jg_XiaChanDong Drill;

    public StateXiadun (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.xiadun);
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
        // This is the same standing size that StateXiachan's ExitState restores.
        battlePlayer.characterController.center = new Vector3 (0, 0.7f, 0);
        battlePlayer.characterController.height = 1.35f;
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        // Leaving the ground's vicinity exits at once and returns before any gravity or movement
        // is applied this frame.
        if (!battlePlayer.IsNearGround()) {
            unitFSM.ChangeState (U_STATE.IDLE);
            return;
        }
        // If down is held while IsNearGround is true but IsOnGround is false, neither branch runs
        // and the player keeps falling under gravity.
        if (InputManager.IsXia () && battlePlayer.IsOnGround()) {
            battlePlayer.SetPlayerAnimation (ActionState.xiadundaiji);
        } else if(!InputManager.IsXia ()){
            // While Drill reports isDrill, releasing down still plays xiadundaiji and lets left or
            // right turn the player before going to IDLE.
            if (Drill!=null && Drill.isDrill) {
                battlePlayer.SetPlayerAnimation (ActionState.xiadundaiji);
                if(InputManager.IsLeft()){
                    battlePlayer.SetDirection(-1);
                }
                else if (InputManager.IsRight())
                {
                    battlePlayer.SetDirection(1);
                }
            }

            // No return follows, so the gravity and movement below still run after IDLE has been
            // entered.
            unitFSM.ChangeState (U_STATE.IDLE);
        }
        battlePlayer.moveDirection.y -= Time.deltaTime * battlePlayer.gravity;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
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

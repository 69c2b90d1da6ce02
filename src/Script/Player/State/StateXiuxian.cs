/*
 * Plays an idle fidget. On entry it picks one of two clips at random, and each update returns the
 * FSM to IDLE once the current skin's animation stops playing.
 */
using UnityEngine;

public class StateXiuxian : IState
{

    public StateXiuxian(UnitFSM fsm) : base(fsm)
    {
    }

    public override void EnterState(GameObject go)
    {
        base.EnterState(go);
        // The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1 and
        // each clip has an even chance.
        if (Random.Range(0, 2) == 0)
        {
            battlePlayer.SetPlayerAnimation(ActionState.tiaoxi01);
        }
        else
        {
            battlePlayer.SetPlayerAnimation(ActionState.tiaoxi02);
        }
    }

    public override void ExitState(GameObject go)
    {
        base.ExitState(go);
    }

    public override void UpdateState(GameObject go)
    {
        base.UpdateState(go);
        // The state ends only when the animation stops, so it depends on the chosen clip ending on
        // its own.
        if (!battlePlayer.GetCurrentSkin().animation.isPlaying)
        {
            unitFSM.ChangeState(U_STATE.IDLE);
        }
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

using UnityEngine;

/// <summary>
/// 剧情中 由剧情控制
/// </summary>
public class StateStory : IState {
    public StateStory (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
    }
    protected override void StickBearEnter() { }
    protected override void StickBearUpdate() { }
    protected override void StickBearExit() { }
    protected override void FalculaBearEnter() { }
    protected override void FalculaBearUpdate() { }
    protected override void FalculaBearExit() { }
    protected override void UmbrellaBearEnter() { }
    protected override void UmbrellaBearUpdate() { }
    protected override void UmbrellaBearExit() { }
    protected override void CleanerBearEnter() { }
    protected override void CleanerBearUpdate() { }
    protected override void CleanerBearExit() { }
}

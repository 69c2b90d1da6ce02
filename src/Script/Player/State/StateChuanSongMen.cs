using UnityEngine;

/// <summary>
/// 进传送门 由传送门带着走 走完回到待机
/// </summary>
public class StateChuanSongMen : IState {
    public StateChuanSongMen (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.chuanSongMen.Init (battlePlayer.transform);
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

using UnityEngine;

/// <summary>
/// 爬墙 跳起时反向蹬墙
/// </summary>
public class StatePQ : IState {
    public StatePQ (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        battlePlayer.SetPlayerAnimation (ActionState.paqiang01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        if (InputManager.IsJumpButtonDown ()) {
            battlePlayer.SetDirection (-battlePlayer.GetDirection ());
            battlePlayer.moveDirection = new Vector3 (battlePlayer.GetDirection () * battlePlayer.speed, battlePlayer.jumpSpeed, 0);
            unitFSM.ChangeState (U_STATE.JUMP);
            battlePlayer.Locking (null);
        } else if (!battlePlayer.GetCurrentSkin ().animation.isPlaying) {
            unitFSM.ChangeState (U_STATE.JUMP);
        }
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

/// <summary>
/// 机关带着熊做的状态 各熊做法一样
/// </summary>
public abstract class StateJiguan : IState {
    public StateJiguan (UnitFSM fsm)
        : base (fsm) {
    }
    /// <summary>
    /// Every bear-specific enter, update and exit hook from IState is overridden as empty.
    /// Subclasses therefore behave the same for all bears unless they override a hook themselves,
    /// as StateJump does with FalculaBearUpdate.
    /// </summary>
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

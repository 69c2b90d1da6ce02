/*
 * An abstract base for player states, built with its UnitFSM. Enter, update and exit each dispatch
 * to one of four per-weapon hooks chosen by BattlePlayer.GetWeapon(): 0 stick, 1 claw, 2 umbrella,
 * 3 cleaner. EnterState must run first because it caches battlePlayer and stickBearWeapon from the
 * GameObject it receives. A weapon index outside 0 to 3 runs no hook at all.
 */
using UnityEngine;

/// <summary>
/// 状态基类 每个熊的皮肤在各状态中有自己的处理
/// </summary>
public abstract class IState
{
    protected UnitFSM unitFSM;
    protected BattlePlayer battlePlayer;
    protected StickBearWeapon stickBearWeapon;

    public IState(UnitFSM fsm)
    {
        unitFSM = fsm;
    }

    public virtual void EnterState(GameObject go)
    {
        battlePlayer = go.GetComponentInParent<BattlePlayer>();
        // This is null on skins without StickBearWeapon; of the states shown, only StateAttack's
        // stick hooks use it.
        stickBearWeapon = battlePlayer.GetCurrentSkin().GetComponent<StickBearWeapon>();
        switch (battlePlayer.GetWeapon())
        {
            case 0: StickBearEnter(); break;
            case 1: FalculaBearEnter(); break;
            case 2: UmbrellaBearEnter(); break;
            case 3: CleanerBearEnter(); break;
        }
    }

    public virtual void UpdateState(GameObject go)
    {
        switch (battlePlayer.GetWeapon())
        {
            case 0: StickBearUpdate(); break;
            case 1: FalculaBearUpdate(); break;
            case 2: UmbrellaBearUpdate(); break;
            case 3: CleanerBearUpdate(); break;
        }
    }

    public virtual void ExitState(GameObject go)
    {
        switch (battlePlayer.GetWeapon())
        {
            case 0: StickBearExit(); break;
            case 1: FalculaBearExit(); break;
            case 2: UmbrellaBearExit(); break;
            case 3: CleanerBearExit(); break;
        }
    }

    protected abstract void StickBearEnter();
    protected abstract void StickBearUpdate();
    protected abstract void StickBearExit();
    protected abstract void FalculaBearEnter();
    protected abstract void FalculaBearUpdate();
    protected abstract void FalculaBearExit();
    protected abstract void UmbrellaBearEnter();
    protected abstract void UmbrellaBearUpdate();
    protected abstract void UmbrellaBearExit();
    protected abstract void CleanerBearEnter();
    protected abstract void CleanerBearUpdate();
    protected abstract void CleanerBearExit();
}

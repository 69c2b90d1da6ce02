/*
 * A lazily created singleton holds the battle state, which starts as None. AlterBattleData(true)
 * sets None and false sets Battle. BearSkin.Update ticks its state machine only while the state is
 * Battle.
 */
using UnityEngine;

/// <summary>
/// 战斗状态
/// </summary>
public class BattleManage
{
    private static BattleManage instant;
    public BattleData battleData = new BattleData();

    public static BattleManage Instant
    {
        get
        {
            if (instant == null)
            {
                instant = new BattleManage();
            }
            return instant;
        }
    }

    //暂停或继续战斗
    public void AlterBattleData(bool paused)
    {
        battleData.battleState = paused ? BattleState.None : BattleState.Battle;
    }
}

public class BattleData
{
    public BattleState battleState = BattleState.None;
}

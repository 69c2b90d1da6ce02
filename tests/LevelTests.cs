using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    public override void Dispose()
    {
        GameRunSetting.reset();
        Input.SetAxis("Horizontal", 0);
        base.Dispose();
    }

    // A level without a boss: the bear walks into the victory gate, strikes the win pose, and the win panel ends the level, once.
    [Fact]
    public void TheVictoryGateEndsTheLevelWithOneWinPanel()
    {
        EnterLevel();
        BattlePlayer bear = StageManager.Instance.GetPlayer();
        int gold = GameBean.gold;
        Scenes.Gate(bear.transform.position + new Vector3(3, 0, 0));
        Input.SetAxis("Horizontal", 1);
        Assert.True(Till(() => bear.GetCurrentSkin().FSM.CurrentStateName == U_STATE.SL, 5));
        Input.SetAxis("Horizontal", 0);
        Host.RunSeconds(5);
        WinScript win = Assert.Single(Object.FindObjectsOfType<WinScript>());
        Assert.Equal(gold + int.Parse(win.goldNum.text), GameBean.gold);
    }
}

using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests : SceneTest
{
    public override void Dispose()
    {
        // Run settings, the held axis and the frame time all carry over between tests. They are
        // reset here, so a test that fails midway cannot leave the bear walking or the game at 20
        // fps for the next test.
        GameRunSetting.reset();
        Input.SetAxis("Horizontal", 0);
        Host.FrameTime = 0.02f;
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
        // Right is held until the skin enters SL, the win pose, for at most 5 s. It is then
        // released so the bear stops.
        Assert.True(Till(() => bear.GetCurrentSkin().FSM.CurrentStateName == U_STATE.SL, 5));
        Input.SetAxis("Horizontal", 0);
        Host.RunSeconds(5);
        WinScript win = Assert.Single(Object.FindObjectsOfType<WinScript>());
        // The gold shown on the win panel is exactly what was added to the profile.
        Assert.Equal(gold + int.Parse(win.goldNum.text), GameBean.gold);
    }

    // With effects on, a level that runs at 20 frames a second offers low quality after 5 s: Cancel closes the prompt and the
    // watch starts again; Confirm turns effects and quality off, and then the prompt stays shut.
    [Fact]
    public void ASlowLevelWithEffectsOnOffersLowQualityUntilItIsConfirmed()
    {
        EnterLevel();
        GameBean.xiaoguo = 1;
        GameLowerSetting low = Object.FindObjectOfType<GameLowerSetting>();
        GameObject prompt = low.transform.GetChild(0).gameObject;
        // At the default 0.02 s frames the level is fast enough, so the prompt stays shut.
        Host.RunSeconds(6);
        Assert.False(prompt.activeSelf);
        // 0.05 s frames make 20 frames a second. The prompt opens within about 5 s of that.
        Host.FrameTime = 0.05f;
        Assert.True(Till(() => prompt.activeSelf, 5.5f));
        Host.RunSeconds(2.4f);
        // After 2.4 s of a 10 s countdown, the text reads "8秒".
        Assert.Equal("8秒", low.timeUI.text);
        Tap.Click(prompt.transform.Find("quxiao").gameObject);
        Host.RunSeconds(0.4f);
        Assert.False(prompt.activeSelf);
        // Cancel resets the countdown text to "10秒".
        Assert.Equal("10秒", low.timeUI.text);
        // After Cancel the watch starts again from zero. The prompt stays shut for 4.5 s and
        // reopens within the next second.
        Assert.False(Till(() => prompt.activeSelf, 4.5f));
        Assert.True(Till(() => prompt.activeSelf, 1));
        Host.RunSeconds(0.4f);
        Tap.Click(prompt.transform.Find("queding").gameObject);
        Host.RunSeconds(0.6f);
        // Confirm sets effects off, quality level 0 and the frame rate to 30.
        Assert.Equal((0, 0, 30), (GameBean.xiaoguo, QualitySettings.GetQualityLevel(), Application.targetFrameRate));
        Assert.False(Till(() => prompt.activeSelf, 10));
    }
}

using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : SceneTest
{
    GameHUDControl hud;
    BattlePlayer bear;

    // Boots, then enters a level through the loading scene as the lobby does.
    void Enter(int guan)
    {
        Scenes.Hook(LoadLevel.SceneName.Ui_HUD);
        Scenes.Resident(LoadLevel.SceneName.Ui_HUD);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        if (GameBean.baoxiangBean.Count < 1)
            for (int i = 0; i < 7; i++) GameBean.addBaowuku_baoxiang();
        GameBean.wuqi = new[] { 1, 1, 1, 1 };
        GameBean.guanID = guan;
        GameBean.levelType = 0;
        GameBean.ui_yindao = 300;
        GameRunSetting.setBearID(0, false);
        LoadLevel.LoadScene("Level0_" + guan);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_" + guan, 500));
        Host.Run(5);
        hud = Object.FindObjectOfType<GameHUDControl>();
        bear = StageManager.Instance.GetPlayer();
    }

    static readonly FieldInfo[] bean = typeof(GameBean).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.FieldType.IsGenericType).ToArray();
    readonly object[] saved = bean.Select(f => f.GetValue(null) is System.Array a ? a.Clone() : f.GetValue(null)).ToArray();

    public override void Dispose()
    {
        for (int i = 0; i < bean.Length; i++) bean[i].SetValue(null, saved[i]);
        GameRunSetting.reset();
        InputManager.isUIAttackButtonDown = false;
        InputManager.joystickPlay();
        base.Dispose();
    }

    U_STATE State => bear.GetCurrentSkin().FSM.CurrentStateName;

    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    // A finger taps the screen once.
    static void Touch()
    {
        Input.SetMouseButton(0, true);
        Host.Run(1);
        Input.SetMouseButton(0, false);
        Host.Run(1);
    }

    // EnemyExample starts it when the tutorial mushroom dies; the bubble waits for the player's taps, the lesson for the attack button.
    [Fact]
    public void TheMushroomsDeathPlaysTheTutorialStoryToTheAttackLesson()
    {
        Enter(0);
        GameBean.game_yindao = 100;
        Input.SetAxis("Horizontal", 1);
        StoryManager.instance.startStory("s_0_1", true);
        Host.Run(3);
        Assert.True(StoryManager.isPlayStory);
        Assert.Equal(U_STATE.STORY, State);
        Host.RunSeconds(1);
        Assert.Equal(ScritType.talk4obj, StoryManager.instance.currentStory.sType);
        ChineseCharacterConsole box = Find<ChineseCharacterConsole>();
        Assert.Equal(new Vector3(0, 3, 0), box.transform.root.position);
        Text t = box.GetComponent<Text>();
        Assert.Equal("蘑菇被打倒了！", t.text);
        Touch();
        Assert.Equal("前", t.text);
        Touch();
        Assert.Equal("前面还有更多的敌人……", t.text);
        Touch();
        Assert.True(StoryManager.isPlayStory);
        Host.RunSeconds(0.5f);
        Assert.False(box);
        Assert.False(StoryManager.isPlayStory);
        Assert.Equal(101, GameBean.game_yindao);
        Assert.Equal(1, bear.curWeapon);
        Assert.Same(hud.gaoliangBg.transform, hud.att.transform.parent);
        Assert.Equal(U_STATE.IDLE, State);
        Assert.Equal(0, bear.transform.position.x, 1);
        Assert.Equal(0, InputManager.GetAxis("Horizontal"));
        Tap.Down(hud.att.gameObject);
        Tap.Up(hud.att.gameObject);
        Assert.Equal(200, GameBean.game_yindao);
        Assert.Equal(1, InputManager.GetAxis("Horizontal"));
    }
}

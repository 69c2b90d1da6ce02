using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    GameHUDControl hud;
    BattlePlayer bear;

    // Boots, then enters level 3 through the loading scene as the lobby does.
    void Enter(int bearID = 0, int levelType = 0)
    {
        Scenes.Hook(LoadLevel.SceneName.Ui_HUD);
        Scenes.Resident(LoadLevel.SceneName.Ui_HUD);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        for (int i = 0; i < 7; i++) GameBean.addBaowuku_baoxiang();
        GameBean.setbaoxiangType(0);
        GameBean.wuqi = new[] { 1, 1, 1, 1 };
        GameBean.guanID = 3;
        GameBean.levelType = levelType;
        GameBean.ui_yindao = 500;
        GameRunSetting.setBearID(bearID, false);
        LoadLevel.LoadScene("Level0_3");
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_3", 500));
        Host.Run(5);
        hud = Object.FindObjectOfType<GameHUDControl>();
        bear = StageManager.Instance.GetPlayer();
    }

    U_STATE State => bear.GetCurrentSkin().FSM.CurrentStateName;

    public override void Dispose()
    {
        GameBean.wuqi = new int[4];
        GameBean.guanID = GameBean.levelType = GameBean.ui_yindao = 0;
        GameRunSetting.reset();
        InputManager.isUIJumpButtonDown = InputManager.lastTimeJumpButtonDown = InputManager.isUIAttackButtonDown = false;
        base.Dispose();
    }

    string Clip => new[] { "" }.Concat(System.Enum.GetNames(typeof(ActionState))).First(n => n != "" && bear.GetCurrentSkin().animation.IsPlaying(n));

    [Fact]
    public void JoystickRunsAndTheJumpButtonJumpsAndLands()
    {
        Enter();
        Input.SetAxis("Horizontal", 1);
        Host.Run(10);
        Assert.Equal(U_STATE.RUN, State);
        Assert.Equal("run01", Clip);
        Assert.Equal(1, bear.GetDirection());
        Assert.True(hud.fangxiang[3].activeSelf);
        float x = bear.transform.position.x;
        Host.RunSeconds(1);
        Assert.Equal(x + bear.speed, bear.transform.position.x, 0);
        Input.SetAxis("Horizontal", -1);
        Host.Run(2);
        Assert.Equal(-1, bear.GetDirection());
        Input.SetAxis("Horizontal", 0);
        Host.Run(2);
        Assert.Equal(U_STATE.IDLE, State);

        Tap.Down(hud.jump.gameObject);
        Host.Run(10);
        Assert.Equal(U_STATE.JUMP, State);
        Assert.True(bear.transform.position.y > 1);
        Tap.Up(hud.jump.gameObject);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 100));
        Assert.True(bear.IsOnGround());
    }

    void Jump()
    {
        Tap.Up(hud.jump.gameObject);
        Tap.Down(hud.jump.gameObject);
        Host.Run(1);
    }

    [Fact]
    public void MaryDoubleJumpsAndGlidesOnTheUmbrella()
    {
        Enter(5);
        Jump();
        Tap.Up(hud.jump.gameObject);
        Host.RunUntil(() => bear.moveDirection.y < 0);
        Jump();
        Assert.Equal(bear.jumpSpeed, bear.moveDirection.y, 0);
        Host.RunUntil(() => bear.moveDirection.y < 0);
        Host.Run(10);
        Assert.Equal("yusanbachu", Clip);
        Assert.True(bear.moveDirection.y > -bear.gravity * 0.2f * 0.25f);
        Tap.Up(hud.jump.gameObject);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 500));
        Assert.True(bear.IsOnGround());
    }

    [Fact]
    public void OtherBearsHaveNoSecondJumpNorGlide()
    {
        Enter();
        Jump();
        Host.RunUntil(() => bear.moveDirection.y < 0);
        Jump();
        Assert.True(bear.moveDirection.y < 0);
        Host.Run(10);
        Assert.Equal("jumpdown01", Clip);
        Assert.True(bear.moveDirection.y < -bear.gravity * 0.2f);
    }
}

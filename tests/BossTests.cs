using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BossTests : SceneTest
{
    GameHUDControl hud;
    int max;
    int Hp => hud.getHeroHp();
    // Enters level 3 as the lobby does; the bear stands at x 0 facing right.
    void Enter(int levelType = 0, int hpLv = 0)
    {
        EnterLevel(3, levelType, 0, hpLv);
        hud = GameHUDControl.Instance;
        max = Hp;
    }

    public override void Dispose()
    {
        GameRunSetting.reset();
        Input.SetAxis("Horizontal", 0);
        InputManager.isUIJumpButtonDown = InputManager.lastTimeJumpButtonDown = InputManager.isUIAttackButtonDown = false;
        base.Dispose();
    }

    // The level's story, as downloaded beside the game, that wakes its boss.
    static void BossUp()
    {
        System.IO.File.WriteAllText(FrameworkInit.downPath + "s_bossup.txt", "start:\notheraction:bossup\nend:");
        StoryManager.instance.startStory("s_bossup", true);
        Host.Run(3);
    }

    Animator anim;
    bool In(string s) { return anim.GetCurrentAnimatorStateInfo(0).IsName(s); }

    // A tap of the attack button once the bear is out of its idle fidget (which ignores taps).
    void Swing()
    {
        Till(() => StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.XXDJ, 2);
        Tap.Down(hud.att.gameObject);
        Host.Run(2);
        Tap.Up(hud.att.gameObject);
        Host.RunSeconds(1);
    }

    [Fact]
    public void Boss1WakesOnTheFirstHitAttacksTakesDamageAndItsDeathWinsTheLevel()
    {
        Enter();
        Random.InitState(3);
        Boss01 b = Scenes.Boss01(new Vector3(2, 0, 0));
        anim = b.GetComponent<Animator>();
        Host.RunSeconds(2);
        Assert.True(In("Pose"));
        Assert.Same(b, StageManager.Instance.boss);
        Swing();
        Assert.True(hud.bossHpBg.gameObject.activeSelf);
        Assert.True(Till(() => In("Idle")));
        Assert.True(b.Fighting());
        Assert.True(Till(() => !In("Idle")));
        Assert.True(Till(() => Hp < max, 20));
        GameBean.heroAttLv[0] = 3;
        Swing();
        Assert.InRange(hud.bossHpTiao.fillAmount, 0.89f, 0.91f);
        GameBean.heroAttLv[0] = 100;
        Swing();
        Assert.True(In("Death"));
        Assert.Equal(0, hud.bossHpTiao.fillAmount);
        Assert.True(Till(() => GameObject.Find("gem01(Clone)") != null, 3));
        Assert.NotNull(Object.FindObjectOfType<WinScript>());
    }

    [Fact]
    public void SnowmanWakesThrowsItsHeadThatTheBearHitsAndItsDeathWinsTheLevel()
    {
        Enter(1);
        Random.InitState(5);
        BattlePlayer bear = StageManager.Instance.GetPlayer();
        Boss02 b = Scenes.Boss02(new Vector3(6, 44.3f, 0));
        bear.transform.position = new Vector3(0, 44.4f, 0);
        Host.RunSeconds(1);
        Assert.False(b.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        BossUp();
        Assert.True(b.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        Host.RunSeconds(5.1f);
        Assert.True(hud.bossHpBg.gameObject.activeSelf);
        Assert.True(Till(() => b.GetComponentInChildren<Boss02Head>() != null, 60));
        Assert.True(Till(() => Hp < max, 20));
        GameBean.heroAttLv[0] = 3;
        Swing();
        Assert.InRange(hud.bossHpTiao.fillAmount, 0.95f, 0.96f);
        GameBean.heroAttLv[0] = 100;
        Assert.True(Till(() => b.GetComponentInChildren<Boss02Head>() != null, 60));
        Swing();
        Assert.Equal(Boss02.StateType.Die, b.CurrentState);
        Assert.True(Till(() => b == null, 5));
        Assert.True(Till(() => Object.FindObjectOfType<WinScript>() != null, 3));
    }

    [Fact]
    public void UfoComesDownItsAliensBombTheBearAndAStruckAlienBombKillsIt()
    {
        Enter();
        Random.InitState(2);
        Boss03 b = Scenes.Boss03(new Vector3(3, 6, 0), new Vector3(1.2f, 1.6f, 0));
        Host.RunSeconds(1);
        Assert.Equal(13, b.transform.position.y, 1);
        BossUp();
        Host.RunSeconds(5);
        Assert.Equal(6, b.transform.position.y, 1);
        Assert.True(hud.bossHpBg.gameObject.activeSelf);
        Assert.True(Till(() => Object.FindObjectOfType<SaucerMan>() != null, 60));
        Assert.True(Till(() => Hp < max, 10));
        GameBean.heroAttLv[0] = 100;
        Swing();
        Assert.Null(Object.FindObjectOfType<SaucerMan>());
        Assert.True(Till(() => b.CurrentState == Boss03.StateType.Die, 5));
        Assert.Equal(0, hud.bossHpTiao.fillAmount);
        Assert.True(Till(() => b == null, 5));
        Assert.True(Till(() => Object.FindObjectOfType<WinScript>() != null, 3));
    }

    // The old boss BH 2.5 ahead of a bear of 200 HP.
    Enemy_Boss_1 EnterBH(out Animation a)
    {
        Enter(0, 4);
        Random.InitState(1);
        Enemy_Boss_1 e = Scenes.BossBH(new Vector3(2.5f, 0, 0));
        a = e.GetComponentInChildren<Animation>();
        return e;
    }

    [Fact]
    public void OldBossBHFiresHomingBulletsTakesTheSticksBlowsAndDies()
    {
        Enemy_Boss_1 e = EnterBH(out Animation a);
        Host.RunSeconds(8.5f);
        Assert.Equal(max, Hp);
        Assert.True(Till(() => Hp < max, 6));
        Assert.Equal(max - 10, Hp);
        Assert.True(Till(() => a.IsPlaying("idle"), 15));
        Assert.Equal(max - 30, Hp);
        GameBean.heroAttLv[0] = 22;
        Swing();
        Assert.Equal(80, e.hp);
        // Below 30 % only the skills: two spiked rollers (15 each), then skill 2's six homing bullets.
        Assert.True(Till(() => Object.FindObjectOfType<DaiciGunlunControl>() != null, 15));
        Assert.True(Till(() => Hp == max - 60, 6));
        Assert.True(Till(() => a.IsPlaying("attack01"), 15));
        Assert.True(Till(() => Hp == max - 120, 10));
        GameBean.heroAttLv[0] = 100;
        Swing();
        Assert.True(a.IsPlaying("die"));
        Assert.True(Till(() => e == null, 3));
    }

    [Fact]
    public void OldBossBHKilledMidAttackStopsAttackingAndIsDestroyed()
    {
        Enemy_Boss_1 e = EnterBH(out Animation a);
        GameBean.heroAttLv[0] = 22;
        Host.Run(2);
        Swing();
        Assert.True(Till(() => a.IsPlaying("attack01"), 30)); // skill 2, its first shot
        GameBean.heroAttLv[0] = 100;
        Swing();
        Assert.True(Till(() => e == null, 3));
    }
}

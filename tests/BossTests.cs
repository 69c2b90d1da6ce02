/*
 * Plays whole boss fights in a running scene. Each test enters a level through Enter, spawns or
 * finds the boss, moves time on with Host, presses HUD buttons through Tap, and then checks the
 * boss's clip or state, the boss HP bar, the bear's HP and the win payout. Enter fills hud and
 * max, which Hp and every damage check read. GameBean.heroAttLv[0] is set to 3 or 22 for a hit of
 * a known size and to 100 for a killing blow, and Random.InitState fixes each boss's choices so
 * its moves come in the same order on every run. Dispose clears the static input and run settings
 * so the next test starts from rest.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BossTests : SceneTest
{
    GameHUDControl hud;
    /// <summary>
    /// The bear's HP read right after entry, before anything can hit it; damage is checked as a
    /// difference from it.
    /// </summary>
    int max;
    int Hp => hud.getHeroHp();
    // Enters level guan as the lobby does; the bear stands at x 0 facing right.
    void Enter(int levelType = 0, int hpLv = 0, int guan = 3)
    {
        // The third argument is the bear ID, left at 0 here, so every boss test plays the first
        // bear.
        EnterLevel(guan, levelType, 0, hpLv);
        hud = GameHUDControl.Instance;
        max = Hp;
    }

    public override void Dispose()
    {
        // These are static, so they outlive the test: a held axis, or a jump or attack flag left
        // true, would move or swing the bear in the next test.
        GameRunSetting.reset();
        Input.SetAxis("Horizontal", 0);
        InputManager.isUIJumpButtonDown = InputManager.lastTimeJumpButtonDown = InputManager.isUIAttackButtonDown = false;
        base.Dispose();
    }

    Animator anim;
    /// <summary>
    /// Reads layer 0 of anim, so anim must be set to the boss's Animator before this is called, as
    /// the first test does.
    /// </summary>
    bool In(string s) { return anim.GetCurrentAnimatorStateInfo(0).IsName(s); }

    // A tap of the attack button once the bear is out of its idle fidget (which ignores taps).
    void Swing()
    {
        Till(() => StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.XXDJ, 2);
        Tap.Down(hud.att.gameObject);
        // The button is held across Host.Run(2) before it is let go, and the extra second lets the
        // swing land before the caller checks its result.
        Host.Run(2);
        Tap.Up(hud.att.gameObject);
        Host.RunSeconds(1);
    }

    [Fact]
    public void Boss1WakesOnTheFirstHitAttacksTakesDamageAndItsDeathWinsTheLevel()
    {
        Enter();
        // A fixed seed makes the boss's random picks repeat, so the waits below find the same
        // moves each run.
        Random.InitState(3);
        Boss01 b = Scenes.Boss01(new Vector3(2, 0, 0));
        anim = b.GetComponent<Animator>();
        Host.RunSeconds(2);
        // After two seconds the boss still waits in its Pose clip and is already the stage's
        // registered boss.
        Assert.True(In("Pose"));
        Assert.Same(b, StageManager.Instance.boss);
        Swing();
        // The first swing wakes it, and the boss HP bar appears at once.
        Assert.True(hud.bossHpBg.gameObject.activeSelf);
        Assert.True(Till(() => In("Idle")));
        Assert.True(b.Fighting());
        Assert.True(Till(() => !In("Idle")));
        // The boss may need up to 20 seconds before one of its attacks lands on the bear.
        Assert.True(Till(() => Hp < max, 20));
        GameBean.heroAttLv[0] = 3;
        Swing();
        // With attack level 3 a single swing leaves the bar near 0.9, so that one hit took about a
        // tenth of the boss's HP.
        Assert.InRange(hud.bossHpTiao.fillAmount, 0.89f, 0.91f);
        GameBean.heroAttLv[0] = 100;
        Swing();
        Assert.True(In("Death"));
        // Attack level 100 empties the bar in one swing, and the Death clip is playing as soon as
        // the swing ends.
        Assert.Equal(0, hud.bossHpTiao.fillAmount);
        // Gold is read before the payout, so OneWin can check that exactly one reward was added.
        int gold = GameBean.gold;
        Swing();
        Swing();
        // The two further swings only let time pass after the death; a gem01 clone must then exist
        // within 3 more seconds.
        Assert.True(Till(() => GameObject.Find("gem01(Clone)") != null, 3));
        OneWin(gold);
    }

    // The level ends with one win panel, and pays its reward once.
    static void OneWin(int gold)
    {
        Host.RunSeconds(4);
        // Assert.Single fails if two win panels were opened. The gold check then catches a double
        // payout: with 100 gold before and 50 shown on the panel, only 150 passes, and a second
        // payment would give 200.
        WinScript win = Assert.Single(Object.FindObjectsOfType<WinScript>());
        Assert.Equal(gold + int.Parse(win.goldNum.text), GameBean.gold);
    }

    // Level 23's own story wakes the snowman; its death plays s_23_1, whose win is the level's one.
    [Fact]
    public void SnowmanWakesThrowsItsHeadThatTheBearHitsAndItsDeathWinsTheLevel()
    {
        // Level 23 brings its own snowman, so the boss is found in the scene instead of being
        // spawned.
        Enter(0, 0, 23);
        Random.InitState(5);
        Boss02 b = Object.FindObjectOfType<Boss02>();
        int gold = GameBean.gold;
        Assert.True(b.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        // By 5.1 seconds the level's opening has shown the boss HP bar.
        Host.RunSeconds(5.1f);
        Assert.True(hud.bossHpBg.gameObject.activeSelf);
        Assert.True(Till(() => b.GetComponentInChildren<Boss02Head>() != null, 60));
        Assert.True(Till(() => Hp < max, 20));
        GameBean.heroAttLv[0] = 3;
        Swing();
        // Attack level 3 takes the snowman's bar to about 0.93–0.94 in one swing.
        Assert.InRange(hud.bossHpTiao.fillAmount, 0.93f, 0.94f);
        GameBean.heroAttLv[0] = 100;
        // The killing swing comes only after a new head is out again.
        Assert.True(Till(() => b.GetComponentInChildren<Boss02Head>() != null, 60));
        Swing();
        Assert.Equal(Boss02.StateType.Die, b.CurrentState);
        // The boss object is destroyed within 5 seconds; b == null is Unity's check for a
        // destroyed object.
        Assert.True(Till(() => b == null, 5));
        Assert.Equal("s_23_1", StoryManager.instance.getRunStoryName());
        // Taps through the story at most 20 times, half a second apart, so for up to 10 seconds,
        // and stops as soon as no story is playing.
        for (int i = 0; i < 20 && StoryManager.isPlayStory; i++) { Touch(); Host.RunSeconds(0.5f); }
        OneWin(gold);
    }

    // The thrown head rises 5 off the floor; icicles fall while any is left; a death with no head out still fetches level 24.
    [Fact]
    public void SnowmansHeadRisesOffTheFloorItsIciclesRunOutAndItsDeathFetchesTheNextLevel()
    {
        using GameServer.Server server = Serve();
        try
        {
            Enter(0, 0, 23);
            Random.InitState(5);
            Boss02 b = Object.FindObjectOfType<Boss02>();
            Assert.True(Till(() => b.GetComponentInChildren<Boss02Head>() != null, 60));
            Boss02Head head = b.GetComponentInChildren<Boss02Head>();
            Host.RunSeconds(4.3f);
            Assert.InRange(head.transform.position.y, 46, 49.31f);
            // Five calls drop the icicles, and after them every Boss02Spike in the scene must be
            // falling.
            for (int i = 0; i < 5; i++) b.spikeRoot.FallSpikes();
            Assert.All(Object.FindObjectsOfType<Boss02Spike>(), s => Assert.True(s.falling));
            // The head must be gone within 5 seconds before the kill, so the death below happens
            // with no head out.
            Assert.True(Till(() => b.GetComponentInChildren<Boss02Head>() == null, 5));
            // 100000 damage kills the snowman outright.
            b.AttackBoss(100000);
            // Polls for up to 1000 steps and sleeps 2 ms on each, so the server has time to record
            // the request. It passes once a request beginning "DownLoad" carries "id":25.
            Assert.True(Host.RunUntil(() => { System.Threading.Thread.Sleep(2); return server.Received.Any(r => r.StartsWith("DownLoad") && r.Contains("\"id\":25")); }, 1000));
        }
        finally
        {
            // The variable is process-wide, so it is cleared whether the test passes or fails; the
            // using statement disposes the server itself.
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        }
    }

    [Fact]
    public void UfoComesDownItsAliensBombTheBearAndAStruckAlienBombKillsIt()
    {
        Enter(0, 0, 35);
        Random.InitState(2);
        Boss03 b = Object.FindObjectOfType<Boss03>();
        int gold = GameBean.gold;
        // The UFO starts at height 13 and is down at 6 five seconds later, each compared to one
        // decimal place.
        Assert.Equal(13, b.transform.position.y, 1);
        Host.RunSeconds(5);
        Assert.Equal(6, b.transform.position.y, 1);
        Assert.True(hud.bossHpBg.gameObject.activeSelf);
        // Its aliens may take up to 60 seconds to appear, and their bombs must then hurt the bear
        // within 10.
        Assert.True(Till(() => Object.FindObjectOfType<SaucerMan>() != null, 60));
        Assert.True(Till(() => Hp < max, 10));
        GameBean.heroAttLv[0] = 100;
        Swing();
        // The level-100 swing removes the alien, and after that the UFO must enter Die within 5
        // seconds.
        Assert.Null(Object.FindObjectOfType<SaucerMan>());
        Assert.True(Till(() => b.CurrentState == Boss03.StateType.Die, 5));
        Assert.Equal(0, hud.bossHpTiao.fillAmount);
        Assert.True(Till(() => b == null, 5));
        OneWin(gold);
    }

    // The old boss BH 2.5 ahead of a bear of 200 HP.
    Enemy_Boss_1 EnterBH(out Animation a)
    {
        // HP level 4 gives the bear 200 HP, so the damage sums below stay well below zero.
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
        // For 8.5 seconds the boss deals no damage.
        Assert.Equal(max, Hp);
        Assert.True(Till(() => Hp < max, 6));
        // Its first hit takes 10, and by the time the idle clip plays it has taken 30 in all.
        Assert.Equal(max - 10, Hp);
        Assert.True(Till(() => a.IsPlaying("idle"), 15));
        Assert.Equal(max - 30, Hp);
        GameBean.heroAttLv[0] = 22;
        Swing();
        // Attack level 22 takes the boss to exactly 80 HP in one swing.
        Assert.Equal(80, e.hp);
        // Below 30 % only the skills: two spiked rollers (15 each), then skill 2's six homing bullets.
        Assert.True(Till(() => Object.FindObjectOfType<DaiciGunlunControl>() != null, 15));
        Assert.True(Till(() => Hp == max - 60, 6));
        Assert.True(Till(() => a.IsPlaying("attack01"), 15));
        // 60 plus 60: the six homing bullets of skill 2 take 10 each, the same as the first hit,
        // giving 120 in all.
        Assert.True(Till(() => Hp == max - 120, 10));
        GameBean.heroAttLv[0] = 100;
        Swing();
        Assert.True(a.IsPlaying("die"));
        // The die clip plays at once, and the boss object is destroyed within 3 seconds.
        Assert.True(Till(() => e == null, 3));
    }

    [Fact]
    public void OldBossBHKilledMidAttackStopsAttackingAndIsDestroyed()
    {
        Enemy_Boss_1 e = EnterBH(out Animation a);
        GameBean.heroAttLv[0] = 22;
        // Two steps pass before the level-22 swing, which puts the boss into its skill phase.
        Host.Run(2);
        Swing();
        Assert.True(Till(() => a.IsPlaying("attack01"), 30)); // skill 2, its first shot
        GameBean.heroAttLv[0] = 100;
        Swing();
        // Killed while attack01 plays, the boss must still be destroyed within 3 seconds and not
        // be held by its pending shots.
        Assert.True(Till(() => e == null, 3));
    }
}

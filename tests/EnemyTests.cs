/*
 * Checks single enemies against the bear in a running level. Each test enters through Enter,
 * spawns one or more enemies with Scenes at a set distance from the bear, which stands at x 0
 * facing right, and moves time on with Host and Till. It drives the bear through the Horizontal
 * axis and HUD taps (WalkTo and JumpOnto wrap these) and then checks the enemy's ActionStateEnemy
 * state, its clips and effect objects, the HP the bear lost and how kills are counted. Enter fills
 * hud, bear and max, which every check reads. Dispose clears the static input flags so a held axis
 * or button does not carry over into the next test.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
    GameHUDControl hud;
    BattlePlayer bear;

    /// <summary>
    /// The parameters are in a different order from EnterLevel's: guan comes first, then the bear
    /// ID, then the level type. The defaults give guan 3, bear 0 and a normal level.
    /// </summary>
    void Enter(int guan = 3, int bearID = 0, int levelType = 0)
    {
        EnterLevel(guan, levelType, bearID);
        hud = GameHUDControl.Instance;
        bear = StageManager.Instance.GetPlayer();
        // Read right after entry, before any enemy can hit; damage is checked as a difference from
        // it.
        max = Hp;
    }

    public override void Dispose()
    {
        GameRunSetting.reset();
        Input.SetAxis("Horizontal", 0);
        // Some tests leave the attack button held or the axis set, so these static flags must be
        // cleared here or they would move or swing the bear in the next test.
        InputManager.isUIJumpButtonDown = InputManager.lastTimeJumpButtonDown = InputManager.isUIAttackButtonDown = false;
        base.Dispose();
    }

    int max;
    int Hp => hud.getHeroHp();


    [Fact]
    public void DaiMengPatrolsNoticesTheBearRunsAtItAndStrikes()
    {
        Enter();
        // The seed picks the patrol in which this DaiMeng walks away first and then turns back
        // toward the bear.
        Random.InitState(2);
        Enemy_DaiMeng d = Scenes.DaiMeng(new Vector3(7, 0, 0));
        Assert.True(Till(() => d.GetEnemyDir() == -1));
        // It turns round between x 11.8 and 12.3, about five units to the right of where it was
        // spawned at x 7.
        Assert.InRange(d.transform.position.x, 11.8f, 12.3f);
        // A yaw of 180 degrees means it now faces the negative x side, toward the bear.
        Assert.Equal(180, d.transform.eulerAngles.y, 1);
        Assert.True(Till(() => d.state == ActionStateEnemy.faxian01));
        Assert.True(d.bq_eff.obj_AllBQ[1].activeSelf);
        Assert.True(Till(() => Hp < max));
        Assert.Equal(ActionStateEnemy.attack01, d.state);
        // The strike comes during attack01 and takes 10 HP from the bear.
        Assert.Equal(max - 10, Hp);
        Assert.True(d.obj_effAll.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void BurrowedDaiMengIgnoresHitsAndComesOutWhenTheBearLeaves()
    {
        Enter();
        Random.InitState(1);
        Enemy_DaiMeng d = Scenes.DaiMeng(new Vector3(7, 0, 0));
        // With seed 1 it burrows instead, within 15 seconds.
        Assert.True(Till(() => d.state == ActionStateEnemy.taozouidle01, 15));
        // While it is burrowed its health UI and caitaBox are hidden, and effect child 1 is shown
        // instead.
        Assert.False(d.DaiMengHealthUI.activeSelf || d.caitaBox.gameObject.activeSelf);
        Assert.True(d.obj_effAll.transform.GetChild(1).gameObject.activeSelf);
        Host.Run(1);
        d.UnAttack(30);
        // A hit of 30 on the burrowed DaiMeng leaves its HP at full.
        Assert.Equal(d.hpMax, d.hp);
        Input.SetAxis("Horizontal", -1);
        // Walking the bear away to the left brings it out; the axis is let go again before it
        // starts to run.
        Assert.True(Till(() => d.state == ActionStateEnemy.zuanchulai01));
        Input.SetAxis("Horizontal", 0);
        Assert.True(Till(() => d.state == ActionStateEnemy.run01));
        Host.Run(1);
        // One step after run01 begins, its health UI and caitaBox are back, and the bear was never
        // hurt.
        Assert.True(d.caitaBox.gameObject.activeSelf && d.DaiMengHealthUI.activeSelf);
        Assert.Equal(max, Hp);
    }

    /// <summary>
    /// Gives null when no bubble is playing, and throws if two play at once, so every call also
    /// checks that only one bubble is live.
    /// </summary>
    Bullet_enemy_duqidan Bubble() => Object.FindObjectsOfType<Bullet_enemy_duqidan>().SingleOrDefault(b => b.isPlay);

    [Fact]
    public void MoguPatrolsSeesTheBearAndItsPoisonBubbleBurstsOnIt()
    {
        Enter();
        Enemy_Mogu m = Scenes.Mogu(new Vector3(8, 0, 0));
        Assert.True(Till(() => m.state == ActionStateEnemy.faxian01));
        // It notices the bear between x 4.2 and 4.9, after walking about 3 to 4 units toward it
        // from x 8.
        Assert.InRange(m.transform.position.x, 4.2f, 4.9f);
        Assert.True(Till(() => Bubble() != null));
        Assert.Equal(ActionStateEnemy.attack01, m.state);
        Bullet_enemy_duqidan b = Bubble();
        Assert.Equal(-1, b.dir);
        Assert.True(Till(() => b.bullet_animation.isPlaying));
        // The bubble starts its burst clip between x 0 and 1, which is where the bear stands.
        Assert.InRange(b.transform.position.x, 0, 1);
        Assert.True(Till(() => Hp < max));
        // The bubble takes 8 HP, and the bear still faces right (1) after the hit.
        Assert.Equal(max - 8, Hp);
        Assert.Equal(1, bear.GetDirection());
        Assert.True(Till(() => !b.gameObject.activeSelf));
        // The bubble is deactivated, and the mushroom later leaves both its attack01 and faxian01
        // clips.
        Assert.True(Till(() => !m.animation.IsPlaying("attack01") && !m.animation.IsPlaying("faxian01")));
    }

    [Fact]
    public void CiWeiNoticesTheBearChargesIntoItAndChargesAgainWhileItStays()
    {
        Enter();
        Enemy_CiWei c = Scenes.CiWei(new Vector3(9, 0, 0));
        Assert.True(Till(() => c.state == ActionStateEnemy.attack01));
        // It starts its charge between x 5 and 5.6, coming from x 9.
        Assert.InRange(c.transform.position.x, 5, 5.6f);
        Host.Run(1);
        Assert.True(c.EffObj[0].isPlaying);
        c.UnAttack(10);
        // One step into the charge its effect plays, and a hit of 10 leaves its HP at full.
        Assert.Equal(c.hpMax, c.hp);
        Assert.True(Till(() => Hp < max));
        Assert.Equal(max - 12, Hp);
        Assert.Equal(1, bear.GetDirection());
        Assert.True(Till(() => c.state == ActionStateEnemy.faxian01));
        // It goes back to faxian01 and hits again while the bear stays, taking the bear below max
        // − 12.
        Assert.True(Till(() => Hp < max - 12));
    }

    [Fact]
    public void RabbitNoticesTheBearRunsAtItAndStrikes()
    {
        Enter();
        // Spawned behind the bear, on its left.
        Enemy_Rabbit r = Scenes.Rabbit(new Vector3(-7.5f, 0, 0));
        Assert.True(Till(() => r.bq_eff.obj_AllBQ[2].activeSelf));
        // The icons show in turn: 2 while it idles, 1 when it notices the bear, and 0 while it
        // runs.
        Assert.True(Till(() => r.state == ActionStateEnemy.idle));
        Assert.True(Till(() => r.state == ActionStateEnemy.faxian));
        Assert.True(r.bq_eff.obj_AllBQ[1].activeSelf);
        Assert.True(Till(() => r.state == ActionStateEnemy.run));
        Assert.True(r.bq_eff.obj_AllBQ[0].activeSelf);
        Assert.True(Till(() => Hp < max, 15));
        Assert.Equal(ActionStateEnemy.attack, r.state);
        Assert.True(r.attEff.isPlaying);
        Assert.Equal(max - 10, Hp);
        // The strike takes 10 HP, and the bear ends facing left, toward the rabbit's side.
        Assert.Equal(-1, bear.GetDirection());
    }

    [Fact]
    public void PigIdlesRunsSeesTheBearAndCharges()
    {
        Enter();
        Enemy_Pig p = Scenes.Pig(new Vector3(9, 0, 0));
        Host.RunSeconds(1.5f);
        Assert.True(p.bq_eff.obj_AllBQ[2].activeSelf);
        // After 1.5 seconds it is still at x 9 to two decimals, with icon 2 showing.
        Assert.Equal(9, p.transform.position.x, 2);
        Assert.True(Till(() => p.state == ActionStateEnemy.run));
        Assert.True(Till(() => p.state == ActionStateEnemy.faxian));
        Assert.True(p.bq_eff.obj_AllBQ[1].activeSelf && p.pigEff[1].isPlaying);
        Assert.True(Till(() => p.state == ActionStateEnemy.attack));
        Host.Run(1);
        // One step into the attack, pigEff[2] plays and attBox is off. One step after the hit of
        // 12, the pig is back in idle with attBox on again.
        Assert.True(p.pigEff[2].isPlaying && !p.attBox.gameObject.activeSelf);
        Assert.True(Till(() => Hp < max));
        Assert.Equal(max - 12, Hp);
        Assert.Equal(1, bear.GetDirection());
        Host.Run(1);
        Assert.Equal(ActionStateEnemy.idle, p.state);
        Assert.True(p.attBox.gameObject.activeSelf);
    }

    [Fact]
    public void IceDragonHoversSeesTheBearAndItsAttackClipThrowsAnIceBomb()
    {
        Enter();
        Enemy_IceDragon d = Scenes.IceDragon(new Vector3(9, 0, 0));
        Host.RunSeconds(1.5f);
        // After 1.5 seconds it hovers at height 1, to one decimal place.
        Assert.Equal(1, d.transform.position.y, 1);
        Assert.True(Till(() => d.state == ActionStateEnemy.faxian));
        Assert.True(Till(() => d.state == ActionStateEnemy.attack));
        Assert.True(Till(() => d.AttackEff.isPlaying));
        Assert.True(Till(() => Object.FindObjectOfType<Bullet_enemy_iceBomb>() != null));
        Bullet_enemy_iceBomb b = Object.FindObjectOfType<Bullet_enemy_iceBomb>();
        Assert.Equal(-1, b.dir);
        Host.Run(1);
        // The dragon is idle one step after throwing, and the bomb, which was thrown toward −x,
        // takes 15 HP and stops playing after it hits.
        Assert.Equal(ActionStateEnemy.idle, d.state);
        Assert.True(Till(() => Hp < max));
        Assert.Equal(max - 15, Hp);
        Assert.False(b.isPlay);
    }

    void WalkTo(float x)
    {
        // Mathf.Sign gives ±1, so the bear walks at full speed toward x. The axis is let go once
        // the bear is within 0.2, so it may end a little past x.
        Input.SetAxis("Horizontal", Mathf.Sign(x - bear.transform.position.x));
        Assert.True(Till(() => Mathf.Abs(bear.transform.position.x - x) < 0.2f));
        Input.SetAxis("Horizontal", 0);
    }

    [Fact]
    public void XianRenZhangTurnsRoundWhenTheBearComesNearAndStrikesWhileItStays()
    {
        Enter();
        Enemy_XianRenZhang x = Scenes.XianRenZhang(new Vector3(5, 0, 0));
        Host.Run(2);
        // Two steps after spawning it plays its fuhuo clip.
        Assert.True(x.animation.IsPlaying("fuhuo"));
        WalkTo(4.2f);
        Assert.True(Till(() => x.state == ActionStateEnemy.attack));
        // Walking to 4.2, within 0.8 of it, sets off its attack. By then its model has turned past
        // 175 degrees of yaw, to face the bear.
        Assert.True(x.xianRenZhang_modle.transform.eulerAngles.y > 175);
        Assert.True(Till(() => Hp < max));
        Assert.Equal(max - 12, Hp);
        Assert.True(Till(() => x.state == ActionStateEnemy.idle));
        Assert.False(x.attbox.activeSelf);
        Host.RunSeconds(2.5f);
        Assert.Equal(max - 12, Hp);
        // Back in idle with attbox off, it does nothing for 2.5 seconds and then hits again within
        // the next 2, so its next strike comes between 2.5 and 4.5 seconds after idle.
        Assert.True(Till(() => Hp < max - 12, 2));
    }

    [Fact]
    public void TutorialMushroomPatrolsSeesTheBearAndShootsAndStaysOnlyInTheTutorial()
    {
        // guan 0 is the level where this mushroom stays. There its bubble takes 10 HP, against 8
        // for the ordinary mushroom.
        Enter(0);
        EnemyExample m = Scenes.MoguExample(new Vector3(8, 0, 0));
        Assert.True(Till(() => m.state == ActionStateEnemy.faxian01));
        Assert.True(Till(() => Bubble() != null));
        Assert.True(Till(() => Hp < max));
        Assert.Equal(max - 10, Hp);
        FreshProcess();
        Enter(3);
        m = Scenes.MoguExample(new Vector3(8, 0, 0));
        Host.Run(1);
        // After a fresh process and guan 3, the spawned object is destroyed within one step;
        // Assert.False(m) uses Unity's false for a destroyed object.
        Assert.False(m);
    }

    [Fact]
    public void EtFliesInAboveTheBearCirclesAndThenKeepsAboveIt()
    {
        Enter();
        Enemy_ET et = Scenes.ET();
        Host.Run(1);
        // One step after spawning it is still above height 9, coming down.
        Assert.True(et.transform.position.y > 9);
        Host.RunSeconds(1);
        // A second later it sits exactly 6 above the bear at x 0.
        Assert.Equal(new Vector3(0, 6, 0), et.transform.position);
        Transform ufo = et.transform.GetChild(0);
        Host.RunSeconds(0.5f);
        // Half a second later its first child, the ufo, is away from its centre, circling.
        Assert.NotEqual(Vector3.zero, ufo.localPosition);
        Host.RunSeconds(2.6f);
        WalkTo(4);
        Host.Run(1);
        // After the bear walks to x 4, it again sits exactly 6 above the bear.
        Assert.Equal(bear.transform.position + new Vector3(0, 6, 0), et.transform.position);
    }

    // Holds right and jumps; lets go of right over x, so the bear comes down there.
    void JumpOnto(float x)
    {
        Input.SetAxis("Horizontal", 1);
        Tap.Down(hud.jump.gameObject);
        // The bear must start left of x; the jump button is held until then and let go together
        // with the axis.
        Assert.True(Till(() => bear.transform.position.x >= x));
        Input.SetAxis("Horizontal", 0);
        Tap.Up(hud.jump.gameObject);
    }

    [Fact]
    public void StompingAnEnemysHeadHurtsItAndTheBearBouncesOff()
    {
        Enter();
        Enemy_Rabbit r = Scenes.Rabbit(new Vector3(2.5f, 0, 0));
        Host.RunSeconds(2);
        // Aimed 0.1 short of the rabbit's x so the bear lands on its head.
        JumpOnto(r.transform.position.x - 0.1f);
        Assert.True(Till(() => r.hp < r.hpMax));
        Assert.Equal(r.hpMax - 10, r.hp);
        Assert.Equal(r.hp, r.RabbitHealth.GetComponent<Slider>().value);
        // The stomp takes 10, and both the slider and the "-10" label show it.
        Assert.Equal("-10", r.canvas.GetComponentInChildren<Text>().text);
        // The bear bounces upward faster than 10 and plays jump01, and the rabbit switches to run.
        Assert.True(bear.moveDirection.y > 10);
        Assert.True(bear.GetCurrentSkin().animation.IsPlaying("jump01"));
        Assert.Equal(ActionStateEnemy.run, r.state);
        Host.Run(1);
        Assert.False(r.GetComponentInChildren<FaXianBox>());
        Host.RunSeconds(2);
        // Its FaXianBox is gone one step after the stomp and back 2 seconds later, and the bear
        // was never hurt.
        Assert.True(r.GetComponentInChildren<FaXianBox>());
        Assert.Equal(max, Hp);
    }

    [Fact]
    public void AKilledEnemyCountsOnTheHudAndTheTaskAndGoes()
    {
        Enter();
        // Attack level 10 makes one stomp take all of the mushroom's HP, which the wait on hp <= 0
        // needs.
        GameBean.heroAttLv[0] = 10;
        // Takes the first task of type 4 and its progress before the kill, so the check can expect
        // exactly one more.
        int task = GameData.renwu.FindIndex(t => t.type == 4), done = GameBean.renwuBean[task].jindu;
        Enemy_Mogu m = Scenes.Mogu(new Vector3(2.5f, 0, 0));
        Host.Run(2);
        JumpOnto(2.4f);
        Assert.True(Till(() => m.hp <= 0));
        Assert.Equal(ActionStateEnemy.die01, m.state);
        Assert.Equal(1, hud.getKillEnemy());
        // The kill shows as 1 in the HUD count text, in the story panel's enemy text and in the
        // HUD's own count; the story panel's enemy count stays at 10.
        Assert.Contains(">1<", hud.shaguai.text);
        Assert.Equal("1", juqingScript.Instance.enemyText.text);
        Assert.Equal(10, juqingScript.Instance.getEnemyCount());
        Assert.Equal(done + 1, GameBean.renwuBean[task].jindu);
        Assert.True(Till(() => m.dieEffObj.isPlaying));
        Assert.True(m);
        Host.RunSeconds(0.55f);
        // The object is still there while its death effect plays and is gone 0.55 seconds later.
        Assert.False(m);
    }

    [Fact]
    public void AKillInChallengeModeCountsOnTheChallengeHud()
    {
        // levelType 1 is challenge mode, where the kill count text is the count inside a colour
        // tag, followed by /16.
        Enter(3, 0, 1);
        GameBean.heroAttLv[0] = 10;
        Enemy_Mogu m = Scenes.Mogu(new Vector3(2.5f, 0, 0));
        Host.Run(2);
        JumpOnto(2.4f);
        Assert.True(Till(() => m.hp <= 0));
        Assert.Equal(ActionStateEnemy.die01, m.state);
        Assert.Equal("<color=#f01515ff>1</color>/16", hud.shaguai.text);
    }

    [Fact]
    public void ABatBlowInReachHurtsEachEnemyWithThePlayersAttack()
    {
        Enter();
        // The two enemies stand at the same x, 0.3 either side in z, so the same blow reaches
        // both.
        Enemy_Rabbit r = Scenes.Rabbit(new Vector3(1.2f, 0, 0.3f));
        Enemy_Pig p = Scenes.Pig(new Vector3(1.2f, 0, -0.3f));
        Host.Run(2);
        Tap.Down(hud.att.gameObject);
        Host.Run(2);
        Tap.Up(hud.att.gameObject);
        Assert.True(Till(() => bear.GetCurrentSkin().FSM.CurrentStateName == U_STATE.IDLE, 2));
        Assert.Equal(r.hpMax - bear.getAtk(), r.hp);
        // When the bear is back in IDLE, each has lost exactly getAtk(), so the blow hit each of
        // them once.
        Assert.Equal(p.hpMax - bear.getAtk(), p.hp);
    }

    [Fact]
    public void TheCleanerBearSucksEnemiesUpAndTheyCountAsKills()
    {
        // Bear 6 with weapon slot 3, the cleaner; attack is held from here to the end of the test.
        Enter(3, 6);
        Tap.Click(hud.setWuqiPanel.GetChild(3).gameObject);
        Tap.Down(hud.att.gameObject);
        Host.Run(2);
        Enemy_Rabbit r = Scenes.Rabbit(new Vector3(1.5f, 0, 0.3f));
        Enemy_Pig p = Scenes.Pig(new Vector3(1.5f, 0, -0.3f));
        Enemy_IceDragon d = Scenes.IceDragon(new Vector3(1.5f, 0.2f, 0));
        Host.Run(2);
        // While they are being sucked up, their shadows, the pig's eye and the rabbit's caitaBox
        // are off.
        Assert.False(r.ShadowCaster.activeSelf || p.ShadowCaster.activeSelf || d.ShadowCaster.activeSelf || p.pigEye.gameObject.activeSelf);
        Assert.False(r.caitaBox.gameObject.activeSelf);
        // A pause while they are being sucked up: after it they still go.
        Tap.Click(hud.topPanel.transform.Find("pause").gameObject);
        Host.RunSeconds(0.5f);
        Tap.Click(Object.FindObjectOfType<PauseScript>().jixu);
        Host.RunSeconds(0.2f);
        // 0.2 seconds after resuming, all three are shrinking.
        Assert.True(r.transform.localScale.x < 1 && p.transform.localScale.x < 1 && d.transform.localScale.x < 1);
        Assert.True(Till(() => !r && !p && !d, 2));
        Assert.Equal("3", juqingScript.Instance.enemyText.text);
        // All three are gone within 2 seconds; the story panel shows 3 kills, and its enemy count
        // is 25.
        Assert.Equal(25, juqingScript.Instance.getEnemyCount());
    }

    // A second hit lands once the notice clip has given way to the run: the notice clip is not left frozen by the first.
    [Fact]
    public void ADaiMengHitTwiceAsItsClipChangesPlaysBothClipsAgain()
    {
        Enter();
        Random.InitState(2);
        Enemy_DaiMeng d = Scenes.DaiMeng(new Vector3(7, 0, 0));
        Assert.True(Till(() => d.state == ActionStateEnemy.faxian01));
        Host.RunSeconds(0.2f);
        // The first hit comes 0.2 seconds into faxian01, and the second comes once run01 has
        // begun, within 0.4 seconds.
        d.UnAttack(1);
        Assert.True(Till(() => d.state == ActionStateEnemy.run01, 0.4f));
        d.UnAttack(1);
        Host.RunSeconds(0.6f);
        Assert.Equal(1, d.animation["faxian01"].speed);
        // Speed 1 on both clips means the pause each hit put on its clip was lifted, not only the
        // last one.
        Assert.Equal(1, d.animation["run01"].speed);
    }

    [Fact]
    public void TheCleanerInAnotherBearsHandsSucksNothingUp()
    {
        // Default bear 0 with weapon slot 3, so here the cleaner is in another bear's hands.
        Enter();
        Tap.Click(hud.setWuqiPanel.GetChild(3).gameObject);
        Tap.Down(hud.att.gameObject);
        Host.Run(2);
        Enemy_Rabbit r = Scenes.Rabbit(new Vector3(1.5f, 0, 0.3f));
        Enemy_Pig p = Scenes.Pig(new Vector3(1.5f, 0, -0.3f));
        Host.RunSeconds(1);
        Assert.True(r.ShadowCaster.activeSelf && p.ShadowCaster.activeSelf);
        // After a second of holding attack, shadows are still on and the scale is unchanged at
        // one.
        Assert.Equal(Vector3.one, r.transform.localScale);
        Assert.Equal(Vector3.one, p.transform.localScale);
    }

    [Fact]
    public void ARollingRockThrowsEnemiesOffTheMapAndCountsTheKills()
    {
        Enter();
        Enemy_DaiMeng d = Scenes.DaiMeng(new Vector3(4, 0, 0));
        Enemy_Pig p = Scenes.Pig(new Vector3(7, 0, 0));
        Host.Run(2);
        // A trigger sphere with Jg_GQ_attack stands in for the rolling rock; DOMove carries it
        // from x −2 to 12 in one second at height 0.5, through both enemies.
        GameObject rock = new GameObject("gunqiu", typeof(SphereCollider), typeof(Jg_GQ_attack));
        rock.GetComponent<SphereCollider>().isTrigger = true;
        rock.transform.position = new Vector3(-2, 0.5f, 0);
        rock.transform.DOMove(new Vector3(12, 0.5f, 0), 1);
        // Both kills are counted within 2 seconds.
        Assert.True(Till(() => hud.getKillEnemy() == 2, 2));
        Host.RunSeconds(0.5f);
        Assert.True(d.transform.position.x > 4 && d.transform.position.z < 0);
        // Half a second later both have been thrown forward in x and toward negative z, off the
        // map, and both objects are gone 2.5 seconds after that.
        Assert.True(p.transform.position.x > 7 && p.transform.position.z < 0);
        Host.RunSeconds(2.5f);
        Assert.False(d || p);
    }
}

/*
 * Drives a loaded level frame by frame and checks the player bear, its HUD and the panels that
 * play opens. Each test calls Enter first, then sets input axes or taps HUD buttons. It advances
 * the host by frames or seconds and asserts on the bear's FSM state, its playing clip and its
 * position, and on saved GameBean values. Attack, Wuqi, Jump and Open wrap the taps that many
 * tests repeat. Dispose puts back the static input and game flags the tests change, since static
 * values outlive each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Set by Enter from the loaded scene; a test that reloads the level must look it up again, as
    /// the replay test does.
    /// </summary>
    GameHUDControl hud;
    BattlePlayer bear;

    /// <summary>
    /// EnterLevel gets 3 as its first argument, matching the levelBean[3] entries and the Level0_3
    /// scene the tests check. hud and bear stay null until this runs, so every test calls it before
    /// any helper.
    /// </summary>
    void Enter(int bearID = 0, int levelType = 0)
    {
        EnterLevel(3, levelType, bearID);
        hud = Object.FindObjectOfType<GameHUDControl>();
        bear = StageManager.Instance.GetPlayer();
    }

    /// <summary>
    /// Reads the FSM of the current skin rather than a cached one, so it still follows the bear
    /// after a weapon switch replaces the skin.
    /// </summary>
    U_STATE State => bear.GetCurrentSkin().FSM.CurrentStateName;

    /// <summary>
    /// Clears the lose flag, the chongshiScript type and the held UI button flags before the base
    /// disposal. Without this, a death or a held button in one test would carry into the next.
    /// </summary>
    public override void Dispose()
    {
        GameRunSetting.reset();
        LoadingHUDControl.shibai = false;
        chongshiScript.type = -1;
        InputManager.isUIJumpButtonDown = InputManager.lastTimeJumpButtonDown = InputManager.isUIAttackButtonDown = false;
        InputManager.joystickPlay();
        base.Dispose();
    }

    /// <summary>
    /// Yields the first ActionState name whose animation is playing, or null when none is. A
    /// playing clip not named in ActionState also reads as null.
    /// </summary>
    string Clip => System.Enum.GetNames(typeof(ActionState)).FirstOrDefault(n => bear.GetCurrentSkin().animation.IsPlaying(n));

    [Fact]
    public void JoystickRunsAndTheJumpButtonJumpsAndLands()
    {
        Enter();
        // With the axis at 1 for ten frames, the bear must run facing right, and the HUD shows
        // fangxiang entry 3.
        Input.SetAxis("Horizontal", 1);
        Host.Run(10);
        Assert.Equal(U_STATE.RUN, State);
        Assert.Equal("run01", Clip);
        Assert.Equal(1, bear.GetDirection());
        Assert.True(hud.fangxiang[3].activeSelf);
        float x = bear.transform.position.x;
        Host.RunSeconds(1);
        // One second of running moves x by speed, checked to zero decimal places, so speed is read
        // as units per second.
        Assert.Equal(x + bear.speed, bear.transform.position.x, 0);
        Input.SetAxis("Horizontal", -1);
        Host.Run(2);
        Assert.Equal(-1, bear.GetDirection());
        Input.SetAxis("Horizontal", 0);
        Host.Run(2);
        Assert.Equal(U_STATE.IDLE, State);

        // The button is held for 10 frames so the bear is already above y 1 when checked. After
        // release, it has up to 100 frames to land and return to IDLE.
        Tap.Down(hud.jump.gameObject);
        Host.Run(10);
        Assert.Equal(U_STATE.JUMP, State);
        Assert.True(bear.transform.position.y > 1);
        Tap.Up(hud.jump.gameObject);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 100));
        Assert.True(bear.IsOnGround());
    }

    /// <summary>
    /// Holds attack for the given number of frames, then releases it; callers read the state after
    /// the release.
    /// </summary>
    void Attack(int frames)
    {
        Tap.Down(hud.att.gameObject);
        Host.Run(frames);
        Tap.Up(hud.att.gameObject);
    }

    /// <summary>
    /// Clicks child id of setWuqiPanel and runs one frame, so the switch has taken effect before
    /// the caller asserts.
    /// </summary>
    void Wuqi(int id)
    {
        Tap.Click(hud.setWuqiPanel.GetChild(id).gameObject);
        Host.Run(1);
    }

    /// <summary>
    /// Releasing before pressing makes each call a fresh press, even when the previous Jump left
    /// the button held.
    /// </summary>
    void Jump()
    {
        Tap.Up(hud.jump.gameObject);
        Tap.Down(hud.jump.gameObject);
        Host.Run(1);
    }

    [Fact]
    public void MaryDoubleJumpsAndGlidesOnTheUmbrella()
    {
        // Bear id 5 is tested here. The first press is released, and the test waits for the fall
        // before the second press. That second press must set vertical speed back to jumpSpeed.
        Enter(5);
        Jump();
        Tap.Up(hud.jump.gameObject);
        Host.RunUntil(() => bear.moveDirection.y < 0);
        Jump();
        Assert.Equal(bear.jumpSpeed, bear.moveDirection.y, 0);
        Host.RunUntil(() => bear.moveDirection.y < 0);
        Host.Run(10);
        Assert.Equal("yusanbachu", Clip);
        // While gliding, the fall speed must stay above -gravity * 0.05. For example, with gravity
        // 20 the floor is -1.
        Assert.True(bear.moveDirection.y > -bear.gravity * 0.2f * 0.25f);
        Tap.Up(hud.jump.gameObject);
        // Gliding lands slowly, so 500 frames are allowed instead of 100.
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 500));
        Assert.True(bear.IsOnGround());
    }

    [Fact]
    public void OtherBearsHaveNoSecondJumpNorGlide()
    {
        // Same two presses as the Mary test, but with the default bear. The second press leaves it
        // falling. Ten frames later it must fall faster than -gravity * 0.2, e.g. below -4 with
        // gravity 20.
        Enter();
        Jump();
        Host.RunUntil(() => bear.moveDirection.y < 0);
        Jump();
        Assert.True(bear.moveDirection.y < 0);
        Host.Run(10);
        Assert.Equal("jumpdown01", Clip);
        Assert.True(bear.moveDirection.y < -bear.gravity * 0.2f);
    }

    [Fact]
    public void DownCrouchesAndDownWhileRunningSlides()
    {
        Enter();
        // Down alone gives the plain crouch, and releasing it goes back to IDLE.
        Input.SetAxis("Vertical", -1);
        Host.Run(2);
        Assert.Equal(U_STATE.XIADUN, State);
        Input.SetAxis("Vertical", 0);
        Host.Run(2);
        Assert.Equal(U_STATE.IDLE, State);

        Input.SetAxis("Horizontal", 1);
        Host.Run(5);
        // Horizontal is released in the same step that down is pressed. The five running frames
        // before it are what turn the crouch into a slide.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", -1);
        Host.Run(2);
        Assert.Equal(U_STATE.XIADUNCHONGCHU, State);
        // The slide shrinks the controller to 0.3. It must cover more than 2 units before settling
        // into XIADUN while down is held, and height returns to 1.35 once down is released.
        Assert.Equal(0.3f, bear.characterController.height);
        float x = bear.transform.position.x;
        Assert.True(Host.RunUntil(() => State == U_STATE.XIADUN, 200));
        Assert.True(bear.transform.position.x > x + 2);
        Input.SetAxis("Vertical", 0);
        Host.Run(2);
        Assert.Equal(U_STATE.IDLE, State);
        Assert.Equal(1.35f, bear.characterController.height);
    }

    [Fact]
    public void LongIdleFidgetsThenIdlesAgain()
    {
        Enter();
        // Still IDLE after 4 s but XXDJ at 5.5 s, so the fidget starts between those times. It
        // ends within the next 1.1 s.
        Host.RunSeconds(4);
        Assert.Equal(U_STATE.IDLE, State);
        Host.RunSeconds(1.5f);
        Assert.Equal(U_STATE.XXDJ, State);
        Assert.StartsWith("tiaoxi0", Clip);
        Host.RunSeconds(1.1f);
        Assert.Equal(U_STATE.IDLE, State);
    }

    [Fact]
    public void UmbrellaAttackThrowsTheUmbrellaForward()
    {
        Enter();
        // Slot 2 is the umbrella weapon; its component is read after the switch frame.
        Tap.Click(hud.setWuqiPanel.GetChild(2).gameObject);
        Host.Run(1);
        UmbrellaBearWeapon uw = bear.GetCurrentSkin().GetComponent<UmbrellaBearWeapon>();
        Tap.Down(hud.att.gameObject);
        Host.Run(2);
        Tap.Up(hud.att.gameObject);
        Assert.Equal(U_STATE.YUSAN, State);
        Assert.Equal("rengyusan01", Clip);
        Assert.False(uw.backUmbrella.activeSelf);
        GameObject thrown = uw.handUmbrella;
        Vector3 from = thrown.transform.position;
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 100));
        Host.RunSeconds(0.5f);
        // After the throw, the hand umbrella is unparented but stays active. Half a second after
        // IDLE, it sits within 0.1 of its start plus (5, 1, 0).
        Assert.Null(thrown.transform.parent);
        Assert.True(thrown.activeSelf);
        Assert.True(Vector3.Distance(from + new Vector3(5, 1, 0), thrown.transform.position) < 0.1f);
    }

    [Fact]
    public void EachWeaponAttacksWithItsBoxAndTheSlotsSwitchSkins()
    {
        Enter();
        // The default skin carries StickBearWeapon. This reference is reused for the jump attack
        // after Wuqi(0) switches back.
        StickBearWeapon stick = bear.GetCurrentSkin().GetComponent<StickBearWeapon>();
        Attack(2);
        Assert.Equal(U_STATE.ATTACK, State);
        Assert.Equal("attack01", Clip);
        // While attacking, the hand bat is shown with the PlayerAttack tag and the back bat is
        // hidden; the hand bat is hidden again at IDLE.
        Assert.True(stick.handBat.activeSelf && stick.handBat.CompareTag("PlayerAttack"));
        Assert.False(stick.backBat.activeSelf);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 100));
        Assert.False(stick.handBat.activeSelf);

        Wuqi(1);
        // Slot 1 replaces the skin with FalculaBear, hides weapons[0] and swaps the attack sprite.
        // It also moves the wuqiYishiyong mark from 0 to 1.
        Assert.IsType<FalculaBear>(bear.GetCurrentSkin());
        Assert.False(bear.weapons[0].gameObject.activeSelf);
        Assert.Same(hud.att_Sprite[1], hud.att.sprite);
        Assert.True(hud.wuqiYishiyong[1].activeSelf && !hud.wuqiYishiyong[0].activeSelf);
        Attack(2);
        Assert.Equal("gouzhuaattack01", Clip);
        Assert.True(bear.GetCurrentSkin().attackBox.activeSelf);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 100));
        Assert.False(bear.GetCurrentSkin().attackBox.activeSelf);

        Wuqi(3);
        // With slot 3, attack is held for two seconds. The attack box stays active with the
        // weaponXiChenQi tag and clears two frames after release.
        Tap.Down(hud.att.gameObject);
        Host.RunSeconds(2);
        Assert.Equal(U_STATE.ATTACK, State);
        Assert.Equal("xichenqiidle01", Clip);
        Assert.True(bear.GetCurrentSkin().attackBox.CompareTag("weaponXiChenQi") && bear.GetCurrentSkin().attackBox.activeSelf);
        Tap.Up(hud.att.gameObject);
        Host.Run(2);
        Assert.Equal(U_STATE.IDLE, State);
        Assert.False(bear.GetCurrentSkin().attackBox.activeSelf);

        Wuqi(0);
        // Five frames after the jump the bear is airborne, so a one-frame attack gives JUMP_ATTACK
        // instead of ATTACK.
        Jump();
        Host.Run(5);
        Attack(1);
        Host.Run(1);
        Assert.Equal(U_STATE.JUMP_ATTACK, State);
        Assert.Equal("jump_attack", Clip);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 200));
        Assert.False(stick.handBat.activeSelf);
    }

    [Fact]
    public void WeaponSwitchNeedsTheWeaponAndAFreeState()
    {
        Enter();
        // With wuqi[2] at 0, clicking slot 2 leaves weapon 0. Slot 1 is also refused while
        // crouching. It succeeds at idle, and the choice is stored in wuqiCurrentIndex.
        GameBean.wuqi[2] = 0;
        Wuqi(2);
        Assert.Equal(0, bear.GetWeapon());
        Input.SetAxis("Vertical", -1);
        Host.Run(2);
        Wuqi(1);
        Assert.Equal(0, bear.GetWeapon());
        Input.SetAxis("Vertical", 0);
        Host.Run(2);
        Wuqi(1);
        Assert.Equal(1, bear.GetWeapon());
        Assert.Equal(1, GameBean.wuqiCurrentIndex);
    }

    [Fact]
    public void HitsLowerTheBarAndDeathOpensTheRevivePanel()
    {
        Enter();
        // Max hp is heroHpLv[0] * 50; for example, level 4 gives 200.
        int max = GameBean.heroHpLv[0] * 50;
        Assert.Equal(max, hud.getHeroHp());
        // Two hits of 10 are sent, with setUnAttackCount between them. After 0.3 s the HUD must
        // show only 10 lost, and the bear faces -1.
        bear.UnAttack(10, -1);
        bear.setUnAttackCount();
        bear.UnAttack(10, BattlePlayer.HitType.none);
        Host.RunSeconds(0.3f);
        Assert.Equal(max - 10, hud.getHeroHp());
        // The bar fill is hp over 500; for example, max 200 gives 190 / 500 = 0.38.
        Assert.Equal((max - 10) / 500f, hud.hp[1].fillAmount, 3);
        Assert.True(hud.shoushangObj.gameObject.activeSelf);
        Assert.Equal(-1, bear.GetDirection());
        Host.RunSeconds(1);
        // A hit of max hp kills the bear. From then on, input no longer makes it run.
        bear.UnAttack(max, BattlePlayer.HitType.none);
        Assert.True(bear.isDead());
        Assert.Equal("guankashibai01", Clip);
        Input.SetAxis("Horizontal", 1);
        Host.RunSeconds(1);
        Assert.NotEqual(U_STATE.RUN, State);
        // The revive panel is absent 1 s after death and present at 1.6 s, with the HUD paused and
        // a price of 20.
        Assert.Null(Object.FindObjectOfType<fuhuoScript>());
        Host.RunSeconds(0.6f);
        fuhuoScript fuhuo = Object.FindObjectOfType<fuhuoScript>();
        Assert.Equal(1, hud.pause);
        Assert.Equal("20", fuhuo.fuhuoPrice.text);

        // 25 diamonds pay the 20, leaving 5. Hp returns to max and the pause clears. The bear runs
        // at once because the axis is still at 1.
        GameBean.diamond = 25;
        Tap.Click(fuhuo.transform.Find("bg/fuhuo").gameObject);
        Host.RunSeconds(0.5f);
        Assert.False(bear.isDead());
        Assert.Equal(max, hud.getHeroHp());
        Assert.Equal(5, GameBean.diamond);
        Assert.Equal(0, hud.pause);
        // Unity's bool conversion reads a destroyed object as false, so this checks that the panel
        // was removed.
        Assert.False(fuhuo);
        Assert.Equal(U_STATE.RUN, State);
    }

    [Fact]
    public void GivingUpOnReviveOpensTheLosePanel()
    {
        Enter();
        // A hit of 10000 kills the bear. At 1.6 s the panel's close button is there to click, and
        // closing it opens LoseScript and sets shibai.
        bear.UnAttack(10000, BattlePlayer.HitType.none);
        Host.RunSeconds(1.6f);
        Tap.Click(Object.FindObjectOfType<fuhuoScript>().transform.Find("bg/close").gameObject);
        Host.RunSeconds(0.5f);
        Assert.NotNull(Object.FindObjectOfType<LoseScript>());
        Assert.True(LoadingHUDControl.shibai);
    }

    [Fact]
    public void ChallengeCountersAndTimerFollowThePlay()
    {
        // Level type 1 is tested here. The counters show kills over 16 and collected items over
        // 33, and setCount writes 20 to countText.
        Enter(0, 1);
        Assert.Equal("<color=#f01515ff>0</color>/16", hud.shaguai.text);
        Assert.Equal("00:00", hud.guanqiaTime.text);
        hud.setKillEnemy(1);
        hud.setCount(0, 20);
        Assert.Equal("<color=#f01515ff>1</color>/16", hud.shaguai.text);
        Assert.Equal("<color=#f01515ff>1</color>/33", hud.shouji.text);
        Assert.Equal("20", hud.countText.text);
        // The timer shows mm:ss. After 2.05 s it reads 00:02 and is stored in tiaozhanTime[1],
        // with the kill in kill[1].
        Host.RunSeconds(2.05f);
        Assert.Equal("00:02", hud.guanqiaTime.text);
        Assert.Equal(2, GameBean.levelBean[3].tiaozhanTime[1]);
        Assert.Equal(1, GameBean.levelBean[3].kill[1]);
        // With pause at 1, two more seconds leave the timer at 00:02.
        hud.pause = 1;
        Host.RunSeconds(2);
        Assert.Equal("00:02", hud.guanqiaTime.text);
    }

    [Fact]
    public void PigeonFliesTheCameraAndDetectorPointsAtGems()
    {
        Enter();
        Assert.Equal("2", hud.itemText[0].text);
        Transform bird = Object.FindObjectOfType<Organ_CameraBrowseMap>().item_niao;
        // The first pigeon click spends one item, saves the GameBean JSON to PlayerPrefs, shows
        // the bird, pauses and switches the camera to the path view. A second click during the
        // flight spends nothing. The flight ends within 3.5 s.
        Tap.Click(hud.item0);
        Assert.Equal("1", hud.itemText[0].text);
        Assert.Contains("\"itemNum\":[5,5,1,2]", PlayerPrefs.GetString("GameBean"));
        Assert.True(bird.gameObject.activeSelf);
        Assert.Equal(1, hud.pause);
        Assert.Equal(CameraLookType.Type_DoTweenPath, CameraControl.Instance.cameraType);
        Tap.Click(hud.item0);
        Assert.Equal(1, GameBean.itemNum[2]);
        Host.RunSeconds(3.5f);
        Assert.False(bird.gameObject.activeSelf);
        Assert.Equal(0, hud.pause);

        // The detector spends itemNum[3] from 2 to 1 and starts the gem effect. After 3 s, the
        // cooldown fill is between 0.75 and 0.85. A click during cooldown spends nothing, and the
        // cooldown is hidden 8.5 s later.
        Tap.Click(hud.item1);
        Assert.Equal(1, GameBean.itemNum[3]);
        Assert.True(Organ_GemAuxiliary.Instance.isPlaying() && hud.tanceyiTexiao.activeSelf);
        Host.RunSeconds(3);
        Assert.InRange(hud.itemCD.fillAmount, 0.75f, 0.85f);
        Tap.Click(hud.item1);
        Assert.Equal(1, GameBean.itemNum[3]);
        Host.RunSeconds(8.5f);
        Assert.False(hud.itemCD.gameObject.activeSelf);
    }

    [Fact]
    public void NoItemLeftOpensTheItemPackAndNotIdleSpendsNothing()
    {
        Enter();
        // While running, the pigeon click spends nothing. With itemNum[3] at 0, the detector click
        // opens LibaoScript showing pack 2 and not pack 0.
        Input.SetAxis("Horizontal", 1);
        Host.Run(2);
        Tap.Click(hud.item0);
        Assert.Equal(2, GameBean.itemNum[2]);
        GameBean.itemNum[3] = 0;
        Tap.Click(hud.item1);
        LibaoScript libao = Object.FindObjectOfType<LibaoScript>();
        Assert.True(libao.libao[2].activeSelf && !libao.libao[0].activeSelf);
    }

    [Fact]
    public void ChestGoesToAFreeSlotAndAFullBarOpensTheChestPanel()
    {
        Enter();
        Transform slots = hud.baoxiang;
        // Slot 0 starts with its first child shown, slot 1 without.
        Assert.True(slots.GetChild(0).GetChild(0).gameObject.activeSelf);
        Assert.False(slots.GetChild(1).GetChild(0).gameObject.activeSelf);
        // initBaoxiang is a coroutine, so it must be started on the HUD and given a frame. It
        // stores type 1 and id 2 in baoxiangBean[0] and shows the matching sprite in slot 0.
        hud.StartCoroutine(hud.initBaoxiang(1, 2));
        Host.Run(1);
        Assert.Equal(1, GameBean.baoxiangBean[0].type);
        Assert.Equal(2, GameBean.baoxiangBean[0].baoxiangID);
        Assert.Same(GameData.Instance.baoxiang[2], slots.GetChild(0).GetChild(1).GetComponent<Image>().sprite);
        Assert.True(slots.GetChild(0).GetChild(1).gameObject.activeSelf);
        Host.RunSeconds(3.1f);
        // 3.1 s later, the slot bar has moved to y 58.
        Assert.Equal(58, slots.rectTransform().anchoredPosition.y);
        // The next chest sets huodebaoxiangScript.baoxiangID to 1 and pauses the HUD.
        hud.StartCoroutine(hud.initBaoxiang(1, 1));
        Host.Run(1);
        Assert.Equal(1, huodebaoxiangScript.baoxiangID);
        Assert.Equal(1, hud.pause);
    }

    /// <summary>
    /// Clicks the button, runs one frame so the panel can appear, then returns the first component
    /// of type T, or null if none exists.
    /// </summary>
    T Open<T>(GameObject button) where T : Component
    {
        Tap.Click(button);
        Host.Run(1);
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void PausePanelStopsTheBattleAndTheBearTogglesSoundAndResumes()
    {
        Enter();
        PauseScript ps = Open<PauseScript>(hud.topPanel.transform.Find("pause").gameObject);
        Assert.Equal(1, hud.pause);
        // Pausing sets the battle state to None. One second of right input then leaves x at 0 to
        // two decimals.
        Assert.Equal(BattleState.None, BattleManage.Instant.battleData.battleState);
        Input.SetAxis("Horizontal", 1);
        Host.RunSeconds(1);
        Assert.Equal(0, bear.transform.position.x, 2);
        Assert.Equal("6", ps.powerNum.text);
        // Clicking yinxiao[0] sets GameBean.yinxiao to 0 and shows yinxiao[1].
        Tap.Click(ps.yinxiao[0]);
        Assert.Equal(0, GameBean.yinxiao);
        Assert.True(ps.yinxiao[1].activeSelf);
        // jixu closes the panel within 0.4 s and restores the Battle state; the still-held axis
        // then carries x past 2.
        Tap.Click(ps.jixu);
        Host.RunSeconds(0.4f);
        Assert.False(ps);
        Assert.Equal(0, hud.pause);
        Assert.Equal(BattleState.Battle, BattleManage.Instant.battleData.battleState);
        Assert.True(bear.transform.position.x > 2);
    }

    [Fact]
    public void ReplaySpendsPowerOrOpensTheShopAndExitGoesToTheLobby()
    {
        Enter();
        GameBean.power = 5;
        PauseScript ps = Open<PauseScript>(hud.topPanel.transform.Find("pause").gameObject);
        // With power 5, replay spends nothing and opens the Shop on tab 2. With 10, it spends 6
        // and goes through Loading back to Level0_3.
        Tap.Click(ps.replay);
        Host.Run(1);
        Assert.Equal(5, GameBean.power);
        Assert.True(Object.FindObjectOfType<Shop>().biaoqian[2].activeSelf);
        GameBean.power = 10;
        Tap.Click(ps.replay);
        Assert.Equal(4, GameBean.power);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 50));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_3", 500));
        Host.Run(2);
        // The reload makes a new HUD, so the field is looked up again.
        hud = Object.FindObjectOfType<GameHUDControl>();
        // exit sets gameBack and leads to the Ui_HUD scene.
        Tap.Click(Open<PauseScript>(hud.topPanel.transform.Find("pause").gameObject).exit);
        Assert.True(HUDControl.gameBack);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
    }

    [Fact]
    public void LosePanelsWeaponButtonLeavesTheLevelAndTheTownOpensTheForge()
    {
        Enter();
        // With levelBean[0].star at 1, the lose panel's upWuqi button leaves for Ui_HUD. One
        // second later the forge panel is open and the upWuqi flag is cleared.
        GameBean.levelBean[0].star = 1;
        hud.openLose();
        Host.Run(1);
        Tap.Click(Object.FindObjectOfType<LoseScript>().transform.Find("upWuqi").gameObject);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        Host.RunSeconds(1);
        Assert.NotNull(Object.FindObjectOfType<duanzao_panel_Script>());
        Assert.False(HUDControl.upWuqi);
    }

    [Fact]
    public void LosePanelReplaysForPowerAndTheMaxLevelOfferStaysUnpaid()
    {
        Enter();
        hud.openLose();
        Host.Run(1);
        LoseScript lose = Object.FindObjectOfType<LoseScript>();
        // The panel shows a power cost of 6. The yijianmanji offer leaves heroHpLv[0] unchanged
        // and shows the payment failure text.
        Assert.Equal("6", lose.powerNum.text);
        Assert.True(lose.yijianmanji.activeSelf);
        int hp = GameBean.heroHpLv[0];
        Tap.Click(lose.yijianmanji);
        Host.Run(1);
        Assert.Equal(hp, GameBean.heroHpLv[0]);
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "支付失败");
        // With power 0, replay opens the Shop and stays in the level. With 6, it spends all 6 and
        // reloads the level without the lose panel.
        GameBean.power = 0;
        Tap.Click(lose.transform.Find("chongxinkaishi").gameObject);
        Host.Run(1);
        Assert.NotNull(Object.FindObjectOfType<Shop>());
        Assert.Equal("Level0_3", SceneManager.GetActiveScene().name);
        GameBean.power = 6;
        Tap.Click(lose.transform.Find("chongxinkaishi").gameObject);
        Assert.Equal(0, GameBean.power);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_3" && Object.FindObjectOfType<LoseScript>() == null, 500));
    }

    [Fact]
    public void StoryWinPaysGoldUnlocksTheNextLevelAndShowsTheInfo()
    {
        Enter();
        int gold = GameBean.gold;
        // Level 3 starts at 0 stars and level 4 at -1. The story win pays 50 gold, gives level 3
        // three stars, opens level 4 at 0 and sets ui_yindao to 400.
        GameBean.levelBean[3].star = 0;
        GameBean.levelBean[4].star = -1;
        bear.OnBossEnd();
        Host.RunSeconds(2.5f);
        WinScript win = Object.FindObjectOfType<WinScript>();
        Assert.True(win.juqing.activeSelf && !win.tiaozhan.activeSelf);
        Assert.Equal("50", win.goldNum.text);
        Assert.Equal(gold + 50, GameBean.gold);
        Assert.Equal(3, GameBean.levelBean[3].star);
        Assert.Equal(0, GameBean.levelBean[4].star);
        Assert.Equal(400, GameBean.ui_yindao);
        // Five seconds later, juqing2 shows with its first child at x -186. The tuichu button goes
        // to Ui_HUD.
        Host.RunSeconds(5);
        Assert.True(win.juqing2.activeSelf);
        Assert.Equal(-186, win.juqing2.transform.GetChild(0).rectTransform().anchoredPosition.x, 1);
        Tap.Click(win.transform.Find("tuichu").gameObject);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
    }

    [Fact]
    public void ChallengeWinUploadsTheScoreAndShowsTheRank()
    {
        using GameServer.Server server = Serve();
        // The finally clears GAME_SERVER_URL even when an assertion throws.
        try
        {
            Enter(0, 1);
            hud.setKillEnemy(2);
            hud.openWin();
            // The ?. yields null until the panel exists, so the comparison stays false until then.
            // The test waits up to 1000 frames for a non-empty rank.
            Assert.True(Host.RunUntil(() => Object.FindObjectOfType<WinScript>()?.paiming.text.Length > 0, 1000));
            WinScript win = Object.FindObjectOfType<WinScript>();
            Assert.Equal("1", win.paiming.text);
            Assert.False(win.weilianwangText.activeSelf);
            // The server must have received an upload carrying the kill count of 2.
            Assert.Contains(server.Received, r => r.Contains("Uploading") && r.Contains("\"kill\":2"));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        }
    }

    [Fact]
    public void OfflineChallengeWinPaysTheLevelRewardOnce()
    {
        Enter(0, 1);
        GameBean.levelBean[3].starTiaozhan = 0;
        // Reachability is set to NotReachable before openWin and restored after 2 s. With
        // starTiaozhan at 0, the win shows the offline score text, pays 260 gold and 2 diamonds,
        // and sets starTiaozhan to 3.
        Application.internetReachability = NetworkReachability.NotReachable;
        int gold = GameBean.gold, diamond = GameBean.diamond;
        hud.openWin();
        Host.RunSeconds(2);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        WinScript win = Object.FindObjectOfType<WinScript>();
        Assert.Equal("未联网", win.bencidefen.text);
        Assert.Equal(gold + 260, GameBean.gold);
        Assert.Equal(diamond + 2, GameBean.diamond);
        Assert.Equal(3, GameBean.levelBean[3].starTiaozhan);
    }

    // Stands in for an enemy of the enemies area: it counts the damage it takes.
    class Target : EnemyBase
    {
        /// <summary>
        /// Sums each attack value passed to UnAttack, starting from 0.
        /// </summary>
        public int hurt;

        public override void UnAttack(int attack) { hurt += attack; }
    }

    Target Enemy(float x)
    {
        // Builds a BoxCollider object at x, y 0.7, tagged Enemy, with an empty child named model,
        // then adds Target.
        GameObject go = new GameObject("enemy", typeof(BoxCollider));
        go.tag = "Enemy";
        go.transform.position = new Vector3(x, 0.7f, 0);
        new GameObject("model").transform.SetParent(go.transform, false);
        return go.AddComponent<Target>();
    }

    [Fact]
    public void PooledBulletsHitEnemiesAndGoBackToThePool()
    {
        Enter();
        Target a = Enemy(5), b = Enemy(8);
        GameObject dan = BulletPoolMananger.instance.addEnemyBullet(new Vector3(0, 0.7f, 0), BulletType.Bullet_bear_Attackdan_Pre);
        // The bear bullet hits a for 5 within 0.6 s, leaving a with no children. It reaches b 1.5
        // s later and then is inactive again.
        dan.GetComponent<Bullet_bear_Attackdan>().init(5, 10, 0, 2);
        Host.RunSeconds(0.6f);
        Assert.Equal(5, a.hurt);
        Assert.Equal(0, a.transform.childCount);
        Host.RunSeconds(1.5f);
        Assert.Equal(5, b.hurt);
        Assert.False(dan.activeSelf);

        GameObject xi = BulletPoolMananger.instance.addPlayerBullet(new Vector3(0, 0.7f, 0), BulletType_Player.Bullet_Player_XiChenQi_Pre);
        // Passing true lets the bullet hit both enemies for 7 and stay active: 5 + 7 = 12 each.
        xi.GetComponent<BulletBasePlayer>().init(0, 7, true);
        Host.RunSeconds(0.9f);
        Assert.Equal(12, a.hurt);
        Assert.Equal(12, b.hurt);
        Assert.True(xi.activeSelf);
        xi = BulletPoolMananger.instance.addPlayerBullet(new Vector3(0, 0.7f, 0), BulletType_Player.Bullet_Player_XiChenQi_Pre);
        // Without the flag, the bullet hits a (12 + 7 = 19) and goes inactive, so b stays at 12.
        xi.GetComponent<BulletBasePlayer>().init(0, 7);
        Host.RunSeconds(0.6f);
        Assert.Equal(19, a.hurt);
        Assert.False(xi.activeSelf);
        Host.RunSeconds(0.5f);
        Assert.Equal(12, b.hurt);
    }

    [Fact]
    public void EffectsPlayForTheirTimeAndFollowUntilTheTargetHides()
    {
        Enter();
        // The 0.5 s effect is inactive by 0.6 s. The follow effect sits on the moving bear and
        // hides within two frames after the bear is deactivated.
        GameObject eff = EffectConsole.instance.addEff(new Vector3(3, 1, 0), EffType.EFF_enemy_shouji_Pre, 0.5f);
        Assert.True(eff.activeSelf);
        Assert.Equal(new Vector3(3, 1, 0), eff.transform.position);
        FollowObjectEffect follow = EffectConsole.instance.addFollowEff(bear.gameObject, FollowEffect.Follow_None, 5);
        Input.SetAxis("Horizontal", 1);
        Host.RunSeconds(0.6f);
        Assert.False(eff.activeSelf);
        Assert.Equal(bear.transform.position, follow.transform.position);
        bear.gameObject.SetActive(false);
        Host.Run(2);
        Assert.False(follow.gameObject.activeSelf);
    }

    [Fact]
    public void WinCameraButtonSwitchesTheLevelCameraToTheWinViewAndBack()
    {
        Enter();
        // Builds a button under the HUD and wires it to Destoryscene.ChangeCamera. Each click
        // toggles the camera between the win view and normal, and normal targets the bear again.
        GameObject b = Scenes.Ui("winCamera", hud.transform);
        Scenes.Wired(b, b.AddComponent<Destoryscene>(), "ChangeCamera");
        Tap.Click(b);
        Assert.Equal(CameraLookType.Type_Win, CameraControl.Instance.cameraType);
        Tap.Click(b);
        Assert.Equal(CameraLookType.Type_Normal, CameraControl.Instance.cameraType);
        Assert.Same(bear.transform, CameraControl.Instance.target);
    }
}

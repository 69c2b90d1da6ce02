/*
 * Plays stories and tutorial dialogs in real level and lobby scenes and checks the player, the
 * camera, story actors, bubbles and the GameBean tutorial counters as each command runs. Enter
 * boots into a level through EnterLevel and caches the in-level HUD and the player. Story files
 * written under FrameworkInit.downPath in the loaded callback are in place before the level's
 * first frame, so they play as it starts. Touch taps the screen for story text, Tap clicks UI
 * objects, and Host advances frames. Dispose clears the story and input statics and turns the
 * joystick back on before the base teardown.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : SceneTest
{
    /// <summary>
    /// Both are null until Enter runs, and are replaced on each Enter.
    /// </summary>
    GameHUDControl hud;
    BattlePlayer bear;

    void Enter(int guan, System.Action loaded = null)
    {
        // Always normal level type, bear 0 and no HP level; loaded runs once the scene is active,
        // before its first frame.
        EnterLevel(guan, 0, 0, 0, loaded);
        hud = Object.FindObjectOfType<GameHUDControl>();
        bear = StageManager.Instance.GetPlayer();
    }

    public override void Dispose()
    {
        // Story and input flags can be left set when a test ends mid-story; these are cleared
        // before the base teardown.
        GameRunSetting.reset();
        InputManager.isUIAttackButtonDown = InputManager.isUIJumpButtonDown = InputManager.lastTimeJumpButtonDown = false;
        InputManager.joystickPlay();
        StoryManager.isPlayStory = StoryManager.isLockOnCamera = false;
        base.Dispose();
    }

    /// <summary>
    /// Read anew on each access, from the skin the bear wears at that moment.
    /// </summary>
    U_STATE State => bear.GetCurrentSkin().FSM.CurrentStateName;

    /// <summary>
    /// Null when no active object of the type exists.
    /// </summary>
    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    // The tutorial mushroom of level 0, stomped dead, starts it; the bubble waits for the player's taps, the lesson for the attack button.
    [Fact]
    public void TheMushroomsDeathPlaysTheTutorialStoryToTheAttackLesson()
    {
        Enter(0);
        GameBean.game_yindao = 100;
        GameBean.heroAttLv[0] = 10;
        // Placed at x 2.5, in the path of the bear, which starts at x 0 facing right.
        Scenes.MoguExample(new Vector3(2.5f, 0, 0));
        Host.Run(2);
        Input.SetAxis("Horizontal", 1);
        Tap.Down(hud.jump.gameObject);
        // Holding right with jump pressed, for up to 100 frames, carries the bear to x 2.4 and
        // onto the mushroom.
        Assert.True(Host.RunUntil(() => bear.transform.position.x >= 2.4f, 100));
        Input.SetAxis("Horizontal", 0);
        Tap.Up(hud.jump.gameObject);
        Assert.True(Host.RunUntil(() => StoryManager.isPlayStory, 200));
        // Right is held through the story to check that it is ignored: the bear's x must not
        // change.
        Input.SetAxis("Horizontal", 1);
        Host.Run(3);
        Assert.Equal(U_STATE.STORY, State);
        float x = bear.transform.position.x;
        Host.RunSeconds(1);
        Assert.Equal(ScritType.talk4obj, StoryManager.instance.currentStory.sType);
        ChineseCharacterConsole box = Find<ChineseCharacterConsole>();
        // The bubble's root sits 3 units above the bear.
        Assert.Equal(bear.transform.position + new Vector3(0, 3, 0), box.transform.root.position);
        Text t = box.GetComponent<Text>();
        Assert.Equal("蘑菇被打倒了！", t.text);
        // Each tap either completes a typing line or starts the next, which types from its first
        // character, so taps alternate between a single character and a whole line.
        Touch();
        Assert.Equal("前", t.text);
        Touch();
        Assert.Equal("前面还有更多的敌人……", t.text);
        Touch();
        // The last tap leaves the story playing until the bubble closes, within the next 0.5 s.
        Assert.True(StoryManager.isPlayStory);
        Host.RunSeconds(0.5f);
        Assert.False(box);
        Assert.False(StoryManager.isPlayStory);
        // The lesson sets the counter from 100 to 101, switches to weapon 1 and moves the attack
        // button under gaoliangBg.
        Assert.Equal(101, GameBean.game_yindao);
        Assert.Equal(1, bear.curWeapon);
        Assert.Same(hud.gaoliangBg.transform, hud.att.transform.parent);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 100));
        Assert.Equal(x, bear.transform.position.x, 3);
        // While the lesson waits, the horizontal axis reads 0 though right is still held.
        Assert.Equal(0, InputManager.GetAxis("Horizontal"));
        Tap.Down(hud.att.gameObject);
        Tap.Up(hud.att.gameObject);
        // The attack tap ends the lesson: the counter jumps to 200 and the held right input passes
        // through again.
        Assert.Equal(200, GameBean.game_yindao);
        Assert.Equal(1, InputManager.GetAxis("Horizontal"));
    }

    // Boss02 starts it once the boss of level 23 is down: a bubble over the bear, the black-screen caption, then the win panel;
    // the story ends there and the next level plays.
    [Fact]
    public void BubbleAndCaptionTypeOutSkipOnATapAndAdvanceOnTheNext()
    {
        Enter(23);
        StoryManager.instance.startStory("s_23_1", true);
        Assert.True(Host.RunUntil(() => Find<ChineseCharacterConsole>() != null, 10));
        Text t = Find<ChineseCharacterConsole>().GetComponent<Text>();
        Assert.True(Host.RunUntil(() => t.text != "", 20));
        Assert.Equal("终", t.text);
        Touch();
        Assert.Equal("终于打败了外星人首领！", t.text);
        // Full scale while shown; after the last tap the bubble shrinks within five frames and is
        // destroyed within 0.4 s.
        Assert.Equal(Vector3.one, t.transform.root.localScale);
        Touch();
        Host.Run(5);
        Assert.True(t.transform.root.localScale.x < 1);
        Host.RunSeconds(0.4f);
        Assert.False(t);
        BlackBGCtr cap = Find<BlackBGCtr>();
        // The caption is parented under BlackBgDialogCtr, and its first child holds the speaker
        // label.
        Assert.Same(BlackBgDialogCtr.Instance.transform, cap.transform.parent);
        Assert.Equal("旁白", cap.transform.GetChild(0).GetComponent<Text>().text);
        t = cap.GetComponentInChildren<BGCharacterCtr>().GetComponent<Text>();
        Assert.True(Host.RunUntil(() => t.text != "", 20));
        Touch();
        Assert.Equal("外星人的飞船飞走了……", t.text);
        // One tap starts the next line and the other shows it whole, as with the bubble.
        Touch();
        Touch();
        Assert.Equal("小镇又恢复了平静。", t.text);
        // The win panel opens only once the caption has closed.
        Assert.Null(Find<WinScript>());
        Touch();
        Host.RunSeconds(0.6f);
        Assert.False(cap);
        Assert.NotNull(Find<WinScript>());
        Assert.False(StoryManager.isPlayStory);
        // Leaves for the lobby, then loads the next level as the lobby does.
        Tap.Click(Find<WinScript>().transform.Find("tuichu").gameObject);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        GameBean.guanID = 24;
        LoadLevel.LoadScene("Level0_24");
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_24", 500));
        Host.Run(5);
        Input.SetAxis("Horizontal", 1);
        Host.RunSeconds(0.5f);
        Input.SetAxis("Horizontal", 0);
        // Half a second of right input moves the bear past x 1, so the finished story no longer
        // holds the player.
        Assert.True(StageManager.Instance.GetPlayer().transform.position.x > 1);
    }

    // A level's own story (s_<guan>_0), downloaded beside the game, plays as the level loads.
    [Fact]
    public void ALevelsOwnStoryPlaysAsTheLevelLoads()
    {
        // Written in the loaded callback, before the level's first frame, so the level's start
        // finds s_3_0 under downPath.
        Enter(3, () => File.WriteAllText(FrameworkInit.downPath + "s_3_0.txt", "start:\ntips:蘑菇谷\nend:"));
        Assert.Equal("s_3_0", StoryManager.instance.getRunStoryName());
        Assert.Contains(Object.FindObjectsOfType<Text>(), x => x.text == "蘑菇谷");
    }

    // The help picture a story's uiimage line opens keeps the joystick stopped until its close; the win's statistics and share panels close with theirs.
    [Fact]
    public void TheHelpPictureStatisticsAndSharePanelsCloseWithTheirButtons()
    {
        Enter(3, () => File.WriteAllText(FrameworkInit.downPath + "s_3_0.txt", "start:\nuiimage:1\nend:"));
        Input.SetAxis("Horizontal", 1);
        yindaotu_panel_Script help = Find<yindaotu_panel_Script>();
        // The axis reads 0 while the help picture is open, even though right is held.
        Assert.Equal(0f, InputManager.GetAxis("Horizontal"));
        Tap.Click(help.transform.Find("back/close").gameObject);
        // Closing the picture restores the held input at once, without waiting for a frame.
        Assert.Equal(1f, InputManager.GetAxis("Horizontal"));
        Input.SetAxis("Horizontal", 0);
        Host.RunSeconds(2);
        Assert.False(help);
        hud.openWin();
        Host.RunSeconds(3);
        foreach (string button in new[] { "data", "fenxiang" })
        {
            Tap.Click(Find<WinScript>().transform.Find(button).gameObject);
            Host.Run(2);
            // Each button opens its own panel type, found fresh after two frames.
            MonoBehaviour panel = button == "data" ? Find<date_panel_Script>() : Find<fenxiangScript>();
            Tap.Click(panel.transform.Find("bg/close").gameObject);
            Host.RunSeconds(0.5f);
            Assert.False(panel);
        }
    }

    // The story camera turns to its actor, and the play framing comes back when the story ends.
    [Fact]
    public void TheStoryCameraGivesBackThePlayFraming()
    {
        // The command names BattleBear; the camera is expected at the bear plus (2, 1, -6), the
        // offset its arguments carry.
        Enter(3, () => File.WriteAllText(FrameworkInit.downPath + "s_3_0.txt", "start:\ncameratoobj:BattleBear,0,2,1,-6,10,30,0,0.5\nend:"));
        Transform cam = CameraControl.Instance.transform;
        Host.RunSeconds(0.3f);
        Assert.Equal(bear.transform.position + new Vector3(2, 1, -6), cam.position);
        Assert.True(Host.RunUntil(() => !StoryManager.isPlayStory, 100));
        Host.Run(1);
        // The play framing is the bear plus (0, 3, -15) with no rotation, restored one frame after
        // the story ends.
        Assert.Equal(bear.transform.position + new Vector3(0, 3, -15), cam.position);
        Assert.Equal(Vector3.zero, cam.eulerAngles);
    }

    // A story's wait reads its decimal seconds alike on a device whose locale writes a decimal comma.
    [Fact]
    public void AStoryWaitsItsDecimalSecondsUnderACommaLocale()
    {
        // Restored in finally, so a failed assert cannot leave the de-DE culture to later tests.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Under de-DE the decimal separator is a comma; the wait of 0.5 must still let the
            // story end within 50 frames.
            Enter(3, () => File.WriteAllText(FrameworkInit.downPath + "s_3_0.txt", "start:\nwait:0.5\nend:"));
            Assert.True(StoryManager.isPlayStory);
            Assert.True(Host.RunUntil(() => !StoryManager.isPlayStory, 50));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    // The F4 debug story: an alien is made, talks, is hit, moves and is removed while the hero runs, attacks and jumps.
    [Fact]
    public void StoryActorsMoveJumpAndActAsTheCommandsSay()
    {
        Enter(3);
        StoryManager.instance.startStory("s_test4", true);
        Assert.True(Host.RunUntil(() => Find<ChineseCharacterConsole>() != null, 10));
        StoryObjBase alien = StoryObjManager.instance.getObj("story_alien", 1);
        // The alien is created at x 6, turned 180 degrees, facing the bear.
        Assert.Equal(new Vector3(6, 0, 0), alien.transform.position);
        Assert.Equal(180, alien.transform.eulerAngles.y);
        Transform bubble = Find<DialogCanvas>().transform;
        // Its bubble sits 3 units above it, turned to match and using the qipao2 sprite.
        Assert.Equal(new Vector3(6, 3, 0), bubble.position);
        Assert.Equal(180, bubble.GetChild(0).eulerAngles.y);
        Assert.Equal("qipao2", bubble.GetChild(0).GetComponent<Image>().sprite.name);
        Host.RunSeconds(1);
        Touch();
        StoryObjBear hero = bear.GetComponent<StoryObjBear>();
        StickBearWeapon bat = bear.GetComponentInChildren<StickBearWeapon>();
        // The hero runs first, then attacks when the alien enters its otherall state, with the bat
        // moved from its back to its hand.
        Assert.True(Host.RunUntil(() => hero.state == StoryObjBase.ObjState.run, 30));
        Assert.True(Host.RunUntil(() => alien.state == StoryObjBase.ObjState.otherall, 10));
        Assert.Equal(StoryObjBase.ObjState.attack, hero.state);
        Assert.True(bat.handBat.activeSelf);
        Assert.False(bat.backBat.activeSelf);
        Assert.True(alien.GetComponent<Animation>().IsPlaying("hit"));
        Host.RunSeconds(1);
        Assert.Equal(StoryObjBase.ObjState.idle, hero.state);
        Assert.False(bat.handBat.activeSelf);
        Assert.Equal(StoryObjBase.ObjState.idle, alien.state);
        // After the attack both return to idle, the bat back off its hand, and the bear stands at
        // x 2.
        Assert.Equal(2, bear.transform.position.x, 3);
        float maxY = 0;
        // maxY keeps the jump's peak across frames until the story reaches its size command; the
        // peak must pass 0.5 and the bear lands near y 0.
        Assert.True(Host.RunUntil(() => (maxY = Mathf.Max(maxY, bear.transform.position.y)) > 0 && StoryManager.instance.currentStory.sType == ScritType.size, 200));
        Assert.True(maxY > 0.5f);
        Assert.Equal(0, bear.transform.position.y, 1);
        Assert.Equal(StoryObjBase.ObjState.idle, hero.state);
        Vector3 at = alien.transform.position;
        // The alien has moved to about (9, 1) and turned to face right.
        Assert.Equal(9, at.x, 0);
        Assert.Equal(1, at.y, 0);
        Assert.Equal(0, alien.transform.eulerAngles.y);
        Assert.True(Host.RunUntil(() => StoryManager.instance.currentStory.sType == ScritType.remove, 20));
        // Halved in scale before the remove command destroys it and drops it from StoryObjManager.
        Assert.Equal(Vector3.one * 0.5f, alien.transform.localScale);
        Assert.True(Host.RunUntil(() => !StoryManager.isPlayStory, 20));
        Assert.False(alien);
        Assert.Null(StoryObjManager.instance.getObj("story_alien", 1));
        StoryObjBase box = StoryObjManager.instance.getObj("story_box", 1);
        // The box appears one unit above the alien's last position, inactive.
        Assert.Equal(at + Vector3.up, box.transform.position);
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(U_STATE.IDLE, State);
    }

    // A story downloaded over the packaged one: a blank line is skipped, a second ':' cuts the line there, the new-weapon panel
    // waits for its close and the weapon lesson for the attack button, and an unknown command never finishes.
    [Fact]
    public void ADownloadedStoryWaitsForTheAttackButtonAndStallsOnAnUnknownCommand()
    {
        Enter(3);
        // The file goes under downPath; the blank line is skipped, the text after the second ':'
        // is dropped, and fly:away is an unknown command.
        File.WriteAllText(FrameworkInit.downPath + "s_0_1.txt", "start:\n\ntips:小心:前面有敌人\nuiweapon:2\notheraction:uistudyattack\nwaitactionend:\nfly:away\nend:\n");
        GameBean.game_yindao = 300;
        StoryManager.instance.startStory("s_0_1", true);
        Host.RunSeconds(1);
        Assert.Contains(Object.FindObjectsOfType<Text>(), x => x.text == "小心");
        Assert.Equal(ScritType.uiweapon, StoryManager.instance.currentStory.sType);
        Tap.Click(Find<xinwuqiScript>().transform.GetChild(0).Find("close").gameObject);
        Host.RunSeconds(0.3f);
        StoryRunScript wait = StoryManager.instance.currentStory;
        Assert.Equal(ScritType.waitactionend, wait.sType);
        // Closing the weapon panel sets the counter from 300 to 301, switches to weapon 2 and
        // moves the attack button under gaoliangBg.
        Assert.Equal(301, GameBean.game_yindao);
        Assert.Equal(2, bear.curWeapon);
        Assert.Same(hud.gaoliangBg.transform, hud.att.transform.parent);
        Tap.Down(hud.att.gameObject);
        Tap.Up(hud.att.gameObject);
        Host.Run(2);
        // The attack tap sets the counter to 320 and destroys the waitactionend step.
        Assert.Equal(320, GameBean.game_yindao);
        Assert.False(wait);
        Assert.Equal(ScritType.empty, StoryManager.instance.currentStory.sType);
        Host.RunSeconds(1);
        Assert.Equal(ScritType.empty, StoryManager.instance.currentStory.sType);
        // The unknown command becomes an empty step that never ends, so the story is still playing
        // a second later.
        Assert.True(StoryManager.isPlayStory);
    }

    static void Lobby(int yindao)
    {
        // Known lobby flags before Boot; the tutorial counter is set first so the lobby starts at
        // that step.
        HUDControl.gameBack = HUDControl.isOpenDiaoyu = false;
        GameBean.ui_yindao = yindao;
        Boot();
        // Set after Boot, once the lobby's levels are loaded.
        GameBean.levelBean[3].star = 1;
    }

    /// <summary>
    /// Null when no dialog exists; Unity's bool check also treats a destroyed one as absent.
    /// </summary>
    static GameObject Bubble => Find<DialogCanvas>() ? Find<DialogCanvas>().gameObject : null;

    // The bait panel of the fishing scene opens tutorial step 404 with its two-line dialog; each line types out, a tap on the
    // bubble shows it whole, the next tap goes on; the last closes the bubble and leads to step 405, the bait button.
    [Fact]
    public void TutorialDialogTypesSkipsAdvancesAndLeadsToTheNextStep()
    {
        Lobby(403);
        GameBean.ui_yindaoDiaoyu = 1;
        LoadLevel.loadLevel("DiaoyuHUD");
        Assert.True(Host.RunUntil(() => Bubble != null, 500));
        Text t = Bubble.GetComponentInChildren<Text>();
        Assert.True(Host.RunUntil(() => t.text != "", 20));
        Assert.Equal("欢", t.text);
        Tap.Click(Bubble);
        Assert.Equal("欢迎来到钓鱼潭！", t.text);
        Tap.Click(Bubble);
        Host.Run(1);
        Assert.Equal("先", t.text);
        Tap.Click(Bubble);
        Assert.Equal("先投放鱼饵，等鱼儿上钩吧！", t.text);
        // The counter stays 404 through both lines; only the tap after the last line moves it to
        // 405 and puts the finger on the bait button.
        Assert.Equal(404, GameBean.ui_yindao);
        Tap.Click(Bubble);
        Host.Run(1);
        Assert.Null(Bubble);
        Assert.Equal(405, GameBean.ui_yindao);
        Assert.Same(Find<toufangyuer_panel_Script>().toufangButton, DiaoyuHUDControl.Instance.yd_shouzhi.parent);
    }

    // A dialog said after its step moved on (400 sets 401), or while the finger points at the step's target (402), leaves the
    // step to the target's tap.
    [Fact]
    public void TutorialDialogLeavesAStepThatWaitsForItsTarget()
    {
        Lobby(400);
        diaoyutanScript pond = diaoyutanScript.Instance;
        Host.RunSeconds(1);
        // Started at 400, the step has already moved to 401 within a second, so closing this
        // bubble leaves the counter at 401.
        Assert.Equal(401, GameBean.ui_yindao);
        Tap.Click(Bubble);
        Host.Run(1);
        Assert.Null(Bubble);
        Assert.Equal(401, GameBean.ui_yindao);
        Tap.Click(pond.gameObject);
        // Four seconds after the pond tap the step is 402 and the bubble sits 140 units right of
        // qudiaoyu's anchored x.
        Host.RunSeconds(4);
        Assert.Equal(402, GameBean.ui_yindao);
        Transform qudiaoyu = Find<diaoyutan_panel_Script>().qudiaoyu;
        Assert.Equal(qudiaoyu.rectTransform().anchoredPosition.x + 140, Bubble.transform.position.x);
        Tap.Click(Bubble);
        Host.Run(1);
        Assert.Null(Bubble);
        Assert.Equal(402, GameBean.ui_yindao);
        // The finger is parented under qudiaoyu, and only the tap on it moves the step to 403.
        Assert.Same(qudiaoyu, HUDControl.Instance.yd_shouzhi.parent);
        Tap.Click(qudiaoyu.gameObject);
        Assert.Equal(403, GameBean.ui_yindao);
    }
}

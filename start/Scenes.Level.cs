// The host's part: a level scene "Level0_N" (ground, the player with its four bear skins, stage, camera, pools, the gem
// and guide-bird organs, the in-level HUD) and the panel prefabs the level loads.
using System;
using System.Linq;
using DG.Tweening;
using PathologicalGames_FH;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Skin clips named here loop; every other ActionState clip plays once.
    /// </summary>
    static readonly string[] LoopClips = { "idle01", "run01", "xiadundaiji", "xichenqiidle01", "patizidaiji01", "patizishang01", "patizixia01" };

    /// <summary>The level scene; returns its HUD.</summary>
    public static GameHUDControl Level()
    {
        // Panel prefabs are registered before any scene object is built.
        LevelPanels();
        // The box is 400 wide and 20 deep with height 1 and centre y = -0.5, so its top face lies
        // at y = 0. Tag Map and layer 11 match MyData.Tag.Map and MyData.Layer.Map.
        GameObject ground = new GameObject("ground", typeof(BoxCollider));
        ground.tag = "Map";
        ground.layer = 11;
        ground.GetComponent<BoxCollider>().size = new Vector3(400, 1, 20);
        ground.transform.position = new Vector3(0, -0.5f, 0);

        // The bear stays inactive while its skins, weapons, stage and camera are wired, so none of
        // its scripts wake before those references exist.
        GameObject bear = Inactive("BattleBear", null, typeof(CharacterController));
        bear.tag = "Player";
        CharacterController cc = bear.GetComponent<CharacterController>();
        // The capsule spans y 0.025 to 1.375 (centre 0.7, half height 0.675) above the bear's
        // origin.
        cc.center = new Vector3(0, 0.7f, 0);
        cc.height = 1.35f;
        cc.radius = 0.3f;
        // A yaw of 90 degrees turns the bear's forward axis to +x, along the ground's 400-unit
        // length.
        bear.transform.eulerAngles = new Vector3(0, 90, 0);
        BattlePlayer bp = bear.AddComponent<BattlePlayer>();
        bear.AddComponent<StoryObjBear>();
        // The array order fixes the weapon ids: 0 StickBear, 1 FalculaBear, 2 UmbrellaBear, 3
        // CleanerBear. These are the indexes SwitchBearEvent compares against.
        bp.weapons = new BearSkin[] { Skin<StickBear>(bear), Skin<FalculaBear>(bear), Skin<UmbrellaBear>(bear), Skin<CleanerBear>(bear) };
        // Only skin 0 starts active; the other skins wait for SwitchBearEvent to turn them on.
        bp.weapons[0].gameObject.SetActive(true);
        StickBearWeapon stick = bp.weapons[0].gameObject.AddComponent<StickBearWeapon>();
        stick.backBat = Inactive("backBat", stick.transform);
        stick.backBat.SetActive(true);
        // The weapon hit boxes carry tags from MyData.Tag: PlayerAttack for the stick,
        // weaponGouZhua for skin 1 and weaponXiChenQi for skin 3.
        stick.handBat = Hit("handBat", stick.transform, "PlayerAttack");
        bp.weapons[1].attackBox = Hit("gouzhua", bp.weapons[1].transform, "weaponGouZhua");
        bp.weapons[3].attackBox = Hit("xichenqi", bp.weapons[3].transform, "weaponXiChenQi");
        (((CleanerBear)bp.weapons[3]).boxFirePoint = Sub("boxFirePoint", bp.weapons[3].transform).transform).localPosition = new Vector3(0, 0.7f, 0.5f);
        // Skin 2 always gets an umbrella. When the chosen bear is the umbrella type, all four
        // skins do.
        for (int i = 0; i < 4; i++)
            if (i == 2 || GameRunSetting.getBearID() == (int)BearType.umbrella) Umbrella(bp.weapons[i]);
        // AddComponent on an active object runs Awake at once, so StageManager.Instance is set
        // here. Layer_Z gives three depths, z 0, 4 and 8.
        StageManager sm = new GameObject("StageManager").AddComponent<StageManager>();
        sm.battleBear = bear;
        sm.Layer_Z = new float[] { 0, 4, 8 };
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        // The camera follows the bear's transform.
        cam.AddComponent<CameraControl>().target = bear.transform;
        Story();
        // The bear is activated last, so its scripts wake with StageManager.Instance, the camera
        // and the story objects already present.
        bear.SetActive(true);

        GameObject bullet = Asset("Bullet_bear_Attackdan_Pre", typeof(SphereCollider), typeof(Bullet_bear_Attackdan));
        GameObject xichen = Asset("Bullet_Player_XiChenQi_Pre", typeof(SphereCollider), typeof(BulletBasePlayer));
        xichen.GetComponent<BulletBasePlayer>().speed = 10;
        // Pool prefab order: Prepend(xichen) on [du, ice] gives [xichen, du, ice], and
        // Prepend(bullet) then gives [bullet, xichen, du, ice].
        Pool("bullet_pool", EnemyBullets().Prepend(xichen).Prepend(bullet).ToArray()).gameObject.AddComponent<BulletPoolMananger>();
        // One effect prefab per EffType name, so every enum value has an asset; Follow_None is
        // appended last.
        GameObject[] effs = Enum.GetNames(typeof(EffType)).Select(n => Asset(n)).ToArray();
        Pool("eff_pool", effs.Append(Asset("Follow_None", typeof(FollowObjectEffect))).ToArray()).gameObject.AddComponent<EffectConsole>();

        Organ_GemAuxiliary gems = new GameObject("GemAuxiliary").AddComponent<Organ_GemAuxiliary>();
        // Child sets world positions, so Gem_1 at z = 4 lies on the second Layer_Z depth and the
        // other gems on the first.
        gems.Gem_0 = Child("Gem_0", gems.transform, new Vector3(20, 1, 0));
        gems.Gem_1 = Child("Gem_1", gems.transform, new Vector3(40, 1, 4));
        gems.Gem_2 = Child("Gem_2", gems.transform, new Vector3(-20, 1, 0));
        GameObject map = Inactive("CameraBrowseMap");
        Organ_CameraBrowseMap browse = map.AddComponent<Organ_CameraBrowseMap>();
        // The single waypoint is where the path tween ends; autoPlay off means the tween does not
        // start on its own.
        DOTweenPath path = Inactive("path", map.transform).AddComponent<DOTweenPath>();
        path.autoPlay = false;
        path.duration = 2;
        path.wps.Add(new Vector3(40, 3, -10));
        // Finishing the path calls browse.pathFinish.
        path.onComplete = browse.pathFinish;
        path.gameObject.SetActive(true);
        browse.item_niao = Inactive("niao", map.transform).transform;
        // The map is activated after the path and bird are set, so Organ_CameraBrowseMap wakes
        // with item_niao assigned.
        map.SetActive(true);
        return LevelHUD();
    }

    static T Skin<T>(GameObject bear) where T : BearSkin
    {
        // The skin object is inactive, so its component wakes only when it is activated: skin 0 at
        // bear start-up, the others through SwitchBearEvent.
        GameObject s = Inactive(typeof(T).Name, bear.transform);
        Animation a = s.AddComponent<Animation>();
        foreach (string n in Enum.GetNames(typeof(ActionState)))
            a.AddClip(new AnimationClip { name = n, wrapMode = LoopClips.Contains(n) ? WrapMode.Loop : WrapMode.Once }, n);
        T skin = s.AddComponent<T>();
        skin.animation = a;
        return skin;
    }

    // The umbrella on the umbrella skin, and on each of Mary's skins (she carries hers everywhere).
    static void Umbrella(BearSkin skin)
    {
        // The umbrella weapon gets a back umbrella, a hand transform and a parentless held
        // umbrella with UmbrellaControl. That held umbrella is registered under Level/umbrella.
        UmbrellaBearWeapon uw = skin.gameObject.AddComponent<UmbrellaBearWeapon>();
        uw.backUmbrella = Inactive("backUmbrella", uw.transform);
        uw.backUmbrella.SetActive(true);
        uw.hand = Inactive("hand", uw.transform).transform;
        uw.hand.gameObject.SetActive(true);
        uw.umbrella = Hit("umbrella", null, "PlayerAttack");
        uw.umbrella.AddComponent<UmbrellaControl>();
        Resources.Register("Level/umbrella", uw.umbrella);
    }

    // A weapon's trigger box in front of the bear.
    static GameObject Hit(string name, Transform parent, string tag)
    {
        // The box is made a trigger and placed 0.7 up and 0.8 forward in its parent's local space.
        // With a null parent, those values are world coordinates.
        GameObject h = Inactive(name, parent, typeof(BoxCollider));
        h.GetComponent<BoxCollider>().isTrigger = true;
        h.tag = tag;
        h.transform.localPosition = new Vector3(0, 0.7f, 0.8f);
        return h;
    }

    static Transform Child(string name, Transform parent, Vector3 pos)
    {
        // position is set after parenting and is world space, so pos is an absolute level
        // coordinate wherever the parent is.
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        t.position = pos;
        return t;
    }

    // A pool prefab: a trigger body with the given scripts.
    static GameObject Asset(string name, params Type[] types)
    {
        // Only a SphereCollider is made a trigger. Effect assets built from a name alone have no
        // collider. Each asset is registered under "Level/" plus its name.
        GameObject go = Inactive(name, null, types);
        if (go.GetComponent<SphereCollider>() != null) go.GetComponent<SphereCollider>().isTrigger = true;
        Resources.Register("Level/" + name, go);
        return go;
    }

    static SpawnPool Pool(string name, params GameObject[] prefabs)
    {
        SpawnPool p = new GameObject(name).AddComponent<SpawnPool>();
        // The pool name equals the object name, for example "bullet_pool".
        p.poolName = name;
        p.prefabs = prefabs.Select(g => g.transform).ToList();
        return p;
    }

    static GameObject UI(string name, Transform parent, params Type[] types)
    {
        // RectTransform comes first and Distinct drops a repeat, so UI<RectTransform> adds only
        // one.
        GameObject go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(types).Distinct().ToArray());
        // A null parent leaves a root object; SetParent with false keeps the new object's local
        // values.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static T UI<T>(string name, Transform parent) where T : Component
    {
        return UI(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Every Btn has an Image and a Button, with click added as a listener.
    /// </summary>
    static GameObject Btn(string name, Transform parent, UnityAction click)
    {
        GameObject go = UI(name, parent, typeof(Image), typeof(Button));
        go.GetComponent<Button>().onClick.AddListener(click);
        return go;
    }

    static void Press(GameObject go, Action down, Action up)
    {
        EventTrigger et = go.AddComponent<EventTrigger>();
        // The PointerDown entry calls down and the PointerUp entry calls up. Each foreach
        // iteration gets its own a, so the two lambdas call different actions.
        foreach (var (id, a) in new[] { (EventTriggerType.PointerDown, down), (EventTriggerType.PointerUp, up) })
        {
            EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
            e.callback.AddListener(d => a());
            et.triggers.Add(e);
        }
    }

    static Sprite[] Sprites(string name, int n)
    {
        // Suffixes start at 0, so Sprites("att", 4) gives att0 to att3; Many and Objs name
        // children the same way.
        return Enumerable.Range(0, n).Select(i => Blank<Sprite>(name + i)).ToArray();
    }

    static T[] Many<T>(string name, Transform parent, int n) where T : Component
    {
        return Enumerable.Range(0, n).Select(i => UI<T>(name + i, parent)).ToArray();
    }

    static GameObject[] Objs(string name, Transform parent, int n)
    {
        return Enumerable.Range(0, n).Select(i => UI(name + i, parent)).ToArray();
    }

    /// <summary>The in-level HUD canvas with GameHUDControl and the fields its jobs use.</summary>
    static GameHUDControl LevelHUD()
    {
        // The HUD canvas stays inactive until every field below is set, then wakes at the end.
        GameObject canvas = Inactive("GameHUD", null, typeof(RectTransform), typeof(Canvas));
        Transform c = canvas.transform;
        GameHUDControl hud = canvas.AddComponent<GameHUDControl>();
        hud.parent = c;
        hud.topPanel = UI("topPanel", c);
        hud.bottomPanel = UI("bottomPanel", c);
        // Four direction objects, fangxiang0 to fangxiang3, under the direction pad.
        hud.fangxiang = Objs("fangxiang", UI("fangxiangpan", hud.bottomPanel.transform).transform, 4);
        Transform attGroup = UI("attack", hud.bottomPanel.transform).transform;
        hud.att = UI<Image>("att", attGroup);
        hud.jump = UI<Image>("jump", attGroup);
        hud.att_Sprite = Sprites("att", 4);
        // Holding and releasing the attack image call AttackButtonDown and AttackButtonUp. The
        // jump image does the same with JumpEnter and JumpExit.
        Press(hud.att.gameObject, hud.AttackButtonDown, hud.AttackButtonUp);
        Press(hud.jump.gameObject, hud.JumpEnter, hud.JumpExit);
        hud.rightPanel = UI("rightPanel", c);
        hud.setWuqiPanel = (RectTransform)UI("setWuqiPanel", hud.rightPanel.transform).transform;
        hud.wuqiWeiyongyou = new GameObject[4];
        hud.wuqiYiyongyou = new GameObject[4];
        hud.wuqiYishiyong = new GameObject[4];
        // There are four weapon slots, each with three state objects. id copies i so each slot's
        // lambda keeps its own index; capturing i itself would make every slot call setWuqi(4).
        for (int i = 0; i < 4; i++)
        {
            int id = i;
            Transform slot = Btn("wuqi" + i, hud.setWuqiPanel, () => hud.setWuqi(id)).transform;
            hud.wuqiWeiyongyou[i] = UI("weiyongyou", slot);
            hud.wuqiYiyongyou[i] = UI("yiyongyou", slot);
            hud.wuqiYishiyong[i] = UI("yishiyong", slot);
        }
        hud.xinwuqi = Objs("xinwuqi", c, 4);
        hud.jiesuotexiao = Objs("jiesuotexiao", c, 4);
        hud.duogongnengPanel = (RectTransform)UI("duogongnengPanel", c).transform;
        hud.duogongnengButton = UI<Image>("duogongneng", hud.duogongnengPanel);
        hud.duogongnengSprite = Sprites("duogongneng", 6);
        Press(hud.duogongnengButton.gameObject, hud.DuogongnengDown, hud.DuogongnengUp);
        hud.touxiang = UI<Image>("touxiang", hud.topPanel.transform);
        hud.touxiangSprite = Sprites("touxiang", 7);
        // Two hp images, hp0 and hp1.
        hud.hp = Many<Image>("hp", hud.topPanel.transform, 2);
        hud.lv = UI<Text>("lv", hud.topPanel.transform);
        hud.countText = UI<Text>("count", hud.topPanel.transform);
        hud.baoshiObj = UI("baoshi", hud.topPanel.transform);
        hud.baoshi = Objs("baoshi", hud.baoshiObj.transform, 3);
        hud.itemText = new Text[2];
        // item0 and item1 are assigned inside the array initializer, so the fields and items hold
        // the same two buttons. Each count text sits under a bg child.
        GameObject[] items = { hud.item0 = Btn("item0", c, () => hud.useItem(0)), hud.item1 = Btn("item1", c, () => hud.useItem(1)) };
        for (int i = 0; i < 2; i++) hud.itemText[i] = UI<Text>("num", UI("bg", items[i].transform).transform);
        // The cooldown image and tanceyiTexiao sit only under item1.
        hud.itemCD = UI<Image>("itemCD", hud.item1.transform);
        hud.tanceyiTexiao = UI("tanceyiTexiao", hud.item1.transform);
        hud.juqingrenwu = UI("juqingrenwu", hud.topPanel.transform);
        juqingScript jq = hud.juqingrenwu.AddComponent<juqingScript>();
        jq.enemyText = UI<Text>("enemy", hud.juqingrenwu.transform);
        jq.goldText = UI<Text>("gold", hud.juqingrenwu.transform);
        Transform tiaozhan = UI("tiaozhanrenwu", hud.topPanel.transform).transform;
        // The level time text is nested under a time child of tiaozhanrenwu.
        hud.guanqiaTime = UI<Text>("text", UI("time", tiaozhan).transform);
        hud.shaguai = UI<Text>("diren", tiaozhan);
        hud.shouji = UI<Text>("shouji", tiaozhan);
        hud.baoxiang = UI("baoxiang", c).transform;
        // Seven chest slots, each with a kuang and a xiang image; none are kept in fields.
        for (int i = 0; i < 7; i++)
        {
            Transform slot = UI("slot" + i, hud.baoxiang).transform;
            UI<Image>("kuang", slot);
            UI<Image>("xiang", slot);
        }
        hud.bossHpBg = UI<Image>("bossHpBg", c);
        hud.bossHpTiao = UI<Image>("bossHpTiao", hud.bossHpBg.transform);
        hud.heitiao = UI("heitiao", c);
        Objs("tiao", hud.heitiao.transform, 2);
        hud.heiping = UI("heiping", c, typeof(Image));
        hud.gaoliangBg = UI("gaoliangBg", c);
        Transform arrows = UI("jiantou", UI("jiantouAll", c).transform).transform;
        // Nine arrows, each with a baoshi image child. Select keeps order, so baoshiImage[i]
        // belongs to jiantou[i].
        hud.jiantou = Many<RectTransform>("jiantou", arrows, 9);
        hud.baoshiImage = hud.jiantou.Select(j => UI<Image>("baoshi", j)).ToArray();
        hud.baoshiSprite = Sprites("baoshi", 3);
        hud.shoushangObj = UI<Image>("shoushang", c);
        Btn("pause", hud.topPanel.transform, hud.openPause);
        // The win panel is registered as a prefab and also kept by the HUD.
        hud.winPanel = WinPanel();
        // The lower-setting prompt's time text and its confirm and cancel buttons sit under the
        // pannel child.
        GameLowerSetting low = UI<GameLowerSetting>("GameLowerSetting", c);
        Transform prompt = UI("pannel", low.transform).transform;
        UI("setPannel", low.transform);
        low.timeUI = UI<Text>("time", prompt);
        Btn("queding", prompt, low.Confirm);
        Btn("quxiao", prompt, low.Cancel);
        netWaitingScript wait = UI<netWaitingScript>("netWaiting", c);
        wait.obj = UI("obj", wait.transform);
        wait.dengdai = UI("dengdai", wait.obj.transform);
        UI("quan", wait.dengdai.transform);
        // The waiting indicator starts hidden.
        wait.obj.SetActive(false);
        // Activating the canvas wakes GameHUDControl and every UI script under it.
        canvas.SetActive(true);
        return hud;
    }

    /// <summary>The panel prefabs the level loads by path: pause, lose, revive, tips, the shops and the in-level panels.</summary>
    static void LevelPanels()
    {
        // Each panel is made inactive before registering, so it does not wake on its own.
        GameObject pause = UI("pausePanel", null, typeof(PauseScript));
        pause.SetActive(false);
        PauseScript ps = pause.GetComponent<PauseScript>();
        Transform bg = UI("bg", pause.transform, typeof(openZijiemian)).transform;
        // Both music buttons call setYinyue, and both sound buttons call setYinxiao.
        ps.yinyue = new[] { Btn("yinyue0", bg, ps.setYinyue), Btn("yinyue1", bg, ps.setYinyue) };
        ps.yinxiao = new[] { Btn("yinxiao0", bg, ps.setYinxiao), Btn("yinxiao1", bg, ps.setYinxiao) };
        ps.powerNum = UI<Text>("powerNum", bg);
        ps.jixu = Btn("jixu", bg, ps.closePause);
        ps.replay = Btn("replay", bg, ps.chongxinkaishi);
        ps.exit = Btn("exit", bg, ps.tuichu);
        Resources.Register("Prefabs/UI/GameHUD/pausePanel", pause);

        GameObject lose = UI("losePanel", null, typeof(LoseScript));
        lose.SetActive(false);
        LoseScript ls = lose.GetComponent<LoseScript>();
        ls.powerNum = UI<Text>("powerNum", lose.transform);
        ls.yijianmanji = Btn("yijianmanji", lose.transform, ls.buy);
        ls.xiongSprite = Sprites("xiong", 7);
        Btn("chongxinkaishi", lose.transform, ls.chongxinkaishi);
        Btn("tuichu", lose.transform, ls.tuichu);
        Btn("up", lose.transform, ls.up);
        Btn("upWuqi", lose.transform, ls.upWuqi);
        Resources.Register("Prefabs/UI/GameHUD/losePanel", lose);

        GameObject fuhuo = UI("fuhuoPanel", null, typeof(fuhuoScript));
        fuhuo.SetActive(false);
        fuhuoScript fs = fuhuo.GetComponent<fuhuoScript>();
        // bg is reused for the revive panel's own background.
        bg = UI("bg", fuhuo.transform, typeof(openZijiemian)).transform;
        fs.fuhuoPrice = UI<Text>("price", bg);
        fs.yifuhuo = UI<Text>("yifuhuo", bg);
        fs.zuanshiNum = UI<Text>("zuanshi", bg);
        Btn("fuhuo", bg, fs.fuhuo);
        Btn("close", bg, fs.close);
        Resources.Register("Prefabs/UI/GameHUD/fuhuoPanel", fuhuo);

        // tips1 and tips2 are identical, each registered under Prefabs/UI/GameHUD/ plus its name.
        foreach (string t in new[] { "tips1", "tips2" })
        {
            GameObject tips = UI(t, null);
            tips.SetActive(false);
            UI<Image>("bg", tips.transform);
            UI<Text>("text", tips.transform);
            Resources.Register("Prefabs/UI/GameHUD/" + t, tips);
        }

        // Shops is shared with the fishing scene; the in-level panels come last.
        Shops();
        InLevelPanels();
    }

    /// <summary>The HUD's win panel prefab: story (juqing) and challenge (tiaozhan) halves.</summary>
    static GameObject WinPanel()
    {
        // The win panel is built inactive and registered under Level/winPanel.
        GameObject win = UI("winPanel", null, typeof(WinScript));
        win.SetActive(false);
        Transform w = win.transform;
        WinScript ws = win.GetComponent<WinScript>();
        ws.juqing = UI("juqing", w);
        ws.juqing1 = UI("juqing1", ws.juqing.transform);
        ws.juqing2 = UI("juqing2", ws.juqing.transform);
        // Seven children, c0 to c6, go under juqing2 and nine under tiaozhan2; neither set is kept
        // in a field.
        Objs("c", ws.juqing2.transform, 7);
        Transform j1 = ws.juqing1.transform;
        ws.shoujidefen = UI<Text>("shoujidefen", j1);
        ws.jiachengdefen1 = UI<Text>("jiachengdefen1", j1);
        ws.jiachengdefen1baifenbi = UI<Text>("jiachengdefen1baifenbi", j1);
        ws.shaguaidefen = UI<Text>("shaguaidefen", j1);
        ws.jiachengdefen2 = UI<Text>("jiachengdefen2", j1);
        ws.jiachengdefen2baifenbi = UI<Text>("jiachengdefen2baifenbi", j1);
        ws.zongdefen1 = UI<Text>("zongdefen1", j1);
        ws.goldNum = UI<Text>("goldNum", j1);
        ws.powerNum = UI<Text>("powerNum", j1);
        ws.tiaozhan = UI("tiaozhan", w);
        ws.tiaozhan1 = UI("tiaozhan1", ws.tiaozhan.transform);
        ws.tiaozhan2 = UI("tiaozhan2", ws.tiaozhan.transform);
        Objs("c", ws.tiaozhan2.transform, 9);
        Transform t1 = ws.tiaozhan1.transform;
        ws.jiangli = Objs("jiangli", t1, 3);
        // Each of the three reward slots gets an Image on itself and a num text child.
        foreach (GameObject j in ws.jiangli) { j.AddComponent<Image>(); UI<Text>("num", j.transform); }
        ws.paiming = UI<Text>("paiming", t1);
        ws.weilianwangText = UI("weilianwangText", t1);
        ws.bencidefen = UI<Text>("bencidefen", t1);
        ws.zuigaodefen = UI<Text>("zuigaodefen", t1);
        ws.jiachengdefen3 = UI<Text>("jiachengdefen3", t1);
        ws.zongdefen2 = UI<Text>("zongdefen2", t1);
        ws.xinjilu = UI("xinjilu", t1);
        // The overtaken-rank text is nested chaoyueBg, then chaoyue, then chaoyuepaiming, under
        // tiaozhan1.
        ws.chaoyuepaiming = UI<Text>("chaoyuepaiming", UI("chaoyue", UI("chaoyueBg", t1).transform).transform);
        ws.nicheng = UI<Text>("nicheng", t1);
        ws.jifen = UI<Text>("jifen", t1);
        ws.weilianwang = Objs("weilianwang", t1, 2);
        ws.goldObj = UI<RectTransform>("goldObj", w);
        ws.diamondObj = UI<RectTransform>("diamondObj", w);
        // The win panel's buttons call restart, exit, share and openData on WinScript.
        Btn("chongxinkaishi", w, ws.chongxinkaishi);
        Btn("tuichu", w, ws.tuichu);
        Btn("fenxiang", w, ws.fenxiang);
        Btn("data", w, ws.openData);
        Resources.Register("Level/winPanel", win);
        return win;
    }
}

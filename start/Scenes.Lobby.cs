// The lobby scene (Ui_HUD): the HUD canvas with HUDControl, the lobby camera with CameraMotion, the buildings and bears, the level
// map, the CG, and the panel prefabs the lobby opens, registered under the paths the code loads.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RedBlueGames.Tools.TextTyper;

public static partial class Scenes
{
    /// <summary>Builds the lobby as its scene holds it: CG first, then the camera, the town, the level map and the HUD, each woken in that order.</summary>
    public static HUDControl Lobby()
    {
        // Builds and registers every panel prefab before any scene object exists; it also sets
        // GameData.Instance.updtePanel, so that is in place before the roots below are activated.
        LobbyPrefabs();
        GameObject canvas = Inactive("Canvas", null, typeof(RectTransform));
        Transform c = canvas.transform;
        HUDControl hud = canvas.AddComponent<HUDControl>();
        // LobbyUI always creates its object with a RectTransform, so these casts hold.
        hud.topPanel = (RectTransform)LobbyUI("topPanel", c).transform;
        hud.bottomPanel = (RectTransform)LobbyUI("bottomPanel", c).transform;
        hud.parent = LobbyUI("parent", c).transform;
        hud.parent1 = LobbyUI("parent1", c).transform;
        // top is a shorter name for hud.topPanel; moshi sits under bottomPanel and holds the four
        // mode buttons.
        Transform top = hud.topPanel, moshi = LobbyUI("moshi", hud.bottomPanel).transform;
        hud.putong = new[] { LobbyUI("putong0", moshi), LobbyUI("putong1", moshi) };
        // Only the two tiaozhan entries carry an Image; the putong pair are bare RectTransforms.
        hud.tiaozhan = new[] { LobbyUI("tiaozhan0", moshi, typeof(Image)), LobbyUI("tiaozhan1", moshi, typeof(Image)) };
        // All four mode buttons share the one guanqiaqiehuan listener; LobbyButton adds a Button
        // only when the object lacks one.
        foreach (GameObject g in new[] { hud.putong[0], hud.putong[1], hud.tiaozhan[0], hud.tiaozhan[1] }) LobbyButton(g, hud.guanqiaqiehuan);
        // This overload attaches a LobbyCall that looks up the handler by the runtime type of the
        // argument. So true resolves openZongnengli(bool), and the 0 on the next button resolves
        // an int overload; a mismatch shows up only when the button is pressed.
        hud.zongnengli = LobbyButton(LobbyUI("zongnengli", top), hud, "openZongnengli", true);
        LobbyUI("Text", hud.zongnengli.transform, typeof(Text));
        hud.juesejiesuo = LobbyButton(LobbyBadge("juesejiesuo", top), hud, "openJuesejiesuo", 0);
        hud.wuqijiesuo = LobbyButton(LobbyBadge("wuqijiesuo", top), hud, "openWuqijiesuo", true);
        // The choujiangjuan button is built and wired, its Text child is added, and that Text
        // becomes choujiangjuanNum.
        hud.choujiangjuanNum = LobbyUI("Text", LobbyButton(LobbyUI("choujiangjuan", top), hud, "openBuyChoujiangjuan", true).transform, typeof(Text)).GetComponent<Text>();
        hud.xianshi = LobbyButton(LobbyUI("xianshi", top), hud, "openXianshi", true);
        hud.xianshiTime = LobbyUI("time", hud.xianshi.transform, typeof(Text)).GetComponent<Text>();
        hud.shouchong = LobbyButton(LobbyUI("shouchong", top), hud, "openShouchong", true);
        hud.shouchongHongdian = LobbyUI("hongdian", hud.shouchong.transform);
        // jubaopen collects more listeners later in this method; on click they run in the order
        // added: setStage(2), CameraMoveToJuBaoPen(true), openPaomadeng, then showing the lottery
        // panel.
        hud.jubaopen = LobbyButton(LobbyUI("jubaopen", top, typeof(Image)), hud, "setStage", 2);
        foreach (string p in new[] { "renwu", "chengjiu", "huodong", "fankui", "gonggao" })
        {
            // The handler name comes from capitalising the first letter, e.g. "renwu" gives
            // "openRenwu" and "gonggao" gives "openGonggao"; each must exist on HUDControl with a
            // bool parameter.
            GameObject b = LobbyButton(LobbyUI(p, top), hud, "open" + char.ToUpper(p[0]) + p.Substring(1), true);
            // Stores the button in the HUDControl public field of the same name; when no such
            // field exists GetField returns null and the ?. skips the assignment.
            typeof(HUDControl).GetField(p)?.SetValue(hud, b);
        }
        LobbyButton(LobbyUI("lobby", top), hud.openLobby);
        // Seven placeholder sprites named juese0 to juese6.
        hud.juesejiesuoSprite = LobbySprites("juese", 7);
        // maoxian gets its camera listeners once the camera exists, so a click runs
        // ClickMaoXianButton, then CameraMoveToXuanGuan, then setStage(1).
        GameObject maoxian = LobbyButton(LobbyUI("maoxian", hud.bottomPanel), hud.ClickMaoXianButton);

        GameObject cam = Inactive("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        cam.AddComponent<PhysicsRaycaster>();
        CameraMotion cm = cam.AddComponent<CameraMotion>();
        cm.obj_grayImage = Inactive("grayImage", cam.transform);
        // PhysicsRaycaster works through the Camera on its own object, so this child camera gets
        // its own raycaster beside the main camera's.
        cm.XuanGuanXiangJi_Script = LobbyChild("XuanGuanCamera", cam.transform, typeof(Camera), typeof(CameraInertiaMove), typeof(XuanGuanCamera), typeof(PhysicsRaycaster));
        // The HUD and CameraMotion reference the same Camera component.
        hud.xuanGuanCamera = cm.XuanGuanXiangJi_Script.GetComponent<Camera>();
        maoxian.GetComponent<Button>().onClick.AddListener(cm.CameraMoveToXuanGuan);
        LobbyButton(maoxian, hud, "setStage", 1);
        LobbyButton(hud.jubaopen, cm, "CameraMoveToJuBaoPen", true).GetComponent<Button>().onClick.AddListener(hud.openPaomadeng);
        // A fanhui click first moves the camera back, then runs the listener added further down
        // that hides the lottery panel.
        hud.fanhui = LobbyButton(LobbyUI("fanhui", top), cm.CameraMoveToZhuCheng);

        GameObject town = Inactive("ZhuCheng");
        HighLightControl hl = town.AddComponent<HighLightControl>();
        hl.obj_0_maoxian = maoxian;
        // LobbyBuilding sets hud.shengjishiUp and, if HUDControl declares it, hud.shengjishiLv;
        // each building below follows the same pattern with its own field prefix.
        GameObject xunlian = LobbyBuilding("xunlianchang", town.transform, new Vector3(-6, 0, 10), hud, "shengjishi");
        hl.obj_2_xunLianChang = xunlian;
        // The click goes through an EventTrigger, which fires when the camera's PhysicsRaycaster
        // hits the building's BoxCollider.
        LobbyClick(xunlian, xunlian.AddComponent<shengjiScript>().click);
        // Child 0 is the moxing model LobbyBuilding creates first; its MeshRenderer gets two
        // material slots.
        xunlian.transform.GetChild(0).GetComponent<MeshRenderer>().materials = new[] { new Material("jianzhu"), new Material("biankuang") };
        // bearLevelup reads its Animation through the field set next, which points at the
        // component on the same object.
        bearLevelup saw = LobbyChild("bearLevelup", xunlian.transform, typeof(Animation)).AddComponent<bearLevelup>();
        saw.animation = saw.GetComponent<Animation>();
        saw.bear = LobbyChild("bear", saw.transform).transform;
        foreach (string s in new[] { "body", "juzi", "langtou" }) LobbyChild(s, saw.bear);
        GameObject duanzao = LobbyBuilding("duanzaoshi", town.transform, new Vector3(6, 0, 10), hud, "duanzao");
        hl.obj_3_duanZaoShi = duanzao;
        LobbyClick(duanzao, duanzao.AddComponent<duanzaoScript>().click);
        // Lock types differ per building: diaoyutan 1, baowuku 2, rongyaoshi 3, duanzaoshi 4;
        // xunlianchang gets no lock.
        LobbyLock(duanzao, 4);
        GameObject stone = LobbyBuilding("rongyaoshi", town.transform, new Vector3(0, 0, 14), hud, "leyuan");
        LobbyClick(stone, stone.AddComponent<leyuanScript>().click);
        LobbyLock(stone, 3);
        HonorStoneRank rank = stone.AddComponent<HonorStoneRank>();
        rank.ParentNum = LobbyChild("ParentNum", stone.transform).transform;
        // Five slots for six children. i = 0 makes paiming, which is not stored; i = 1..5 makes
        // num1..num5, stored at indexes 0..4, so num3 lands in ScoreNumbers[2].
        rank.ScoreNumbers = new SpriteRenderer[5];
        for (int i = 0; i < 6; i++)
        {
            SpriteRenderer sr = LobbyChild(i == 0 ? "paiming" : "num" + i, rank.ParentNum, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            sr.size = new Vector2(0.2f, 0.3f);
            if (i > 0) rank.ScoreNumbers[i - 1] = sr;
        }
        rank.weiShangBang = LobbyChild("weiShangBang", stone.transform, typeof(SpriteRenderer));
        // Ten sprites shuzi0..shuzi9; this same array is later shared with every level number and
        // chapter number on the map.
        rank.NumSprites = LobbySprites("shuzi", 10);
        // LobbyFill fills only fields that are still null or empty, so ParentNum, ScoreNumbers,
        // weiShangBang and NumSprites set above are kept.
        LobbyFill(rank);
        GameObject yutan = LobbyBuilding("diaoyutan", town.transform, new Vector3(-10, 0, 4), hud, "diaoyutan");
        LobbyClick(yutan, yutan.AddComponent<diaoyutanScript>().click);
        LobbyLock(yutan, 1);
        hl.obj_4_baoWuKu = LobbyBuilding("baowuku", town.transform, new Vector3(10, 0, 4), hud, "baoxiang");
        LobbyClick(hl.obj_4_baoWuKu, hl.obj_4_baoWuKu.AddComponent<baoxiangScript>().click);
        LobbyLock(hl.obj_4_baoWuKu, 2);
        // jubaopen has no BoxCollider, so it is left out of the building name count made during
        // the CG setup.
        GameObject pen = LobbyChild("jubaopen", town.transform);
        PriceNum price = LobbyChild("PriceNum", pen.transform).AddComponent<PriceNum>();
        // Same six-child layout as the rank board, but none of the renderers are stored on
        // PriceNum here.
        for (int i = 0; i < 6; i++) LobbyChild(i == 0 ? "jiangchi" : "num" + i, price.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().size = new Vector2(0.2f, 0.3f);
        // A separate array of ten, not the rank's shared one.
        price.NumSpritesObject = LobbySprites("shuzi", 10);
        // LobbyFill returns its argument, so the filled InterfaceBear goes straight into
        // cm.interfaceBear.
        cm.interfaceBear = LobbyFill(LobbyBear<InterfaceBear>("InterfaceBear", town.transform));
        foreach (string part in new[] { "Head", "Tripe", "LeftLeg", "RightLeg" })
            LobbyClick(LobbyChild(part, cm.interfaceBear.transform, typeof(BoxCollider)), (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), cm.interfaceBear, "ClickBear" + part));
        cm.turntableBear = LobbyFill(LobbyBear<TurntableBear>("TurntableBear", pen.transform));

        GameObject map = Inactive("XuanGuan");
        // The map is placed 40 units along z, apart from the town.
        map.transform.position = new Vector3(0, 0, 40);
        ButtonContol bc = map.AddComponent<ButtonContol>();
        bc.JuQingButton = LobbyChild("JuQingButton", map.transform);
        bc.TiaoZhanButton = LobbyChild("TiaoZhanButton", map.transform);
        // Places the challenge row 3 units below the story row.
        bc.TiaoZhanButton.transform.localPosition = new Vector3(0, -3, 0);
        foreach (GameObject row in new[] { bc.JuQingButton, bc.TiaoZhanButton })
            for (int i = 0; i < 36; i++)
            {
                // Two rows of 36 give 72 level objects, level01..level36 in each row. The "00"
                // format pads single digits, and x = i * 2 puts level36 at x = 70.
                GameObject b = LobbyChild("level" + (i + 1).ToString("00"), row.transform, typeof(BoxCollider), typeof(AddEvents));
                b.transform.localPosition = new Vector3(i * 2, 0, 0);
                foreach (string s in new[] { "suo", "dangqian", "wancheng" }) LobbyChild(s, b.transform, typeof(MeshRenderer));
                GameObject num = LobbyChild("num", b.transform, typeof(SpriteRenderer));
                LobbyChild("units", num.transform, typeof(SpriteRenderer));
                // SpriteNum references rank.NumSprites itself, not a copy.
                num.AddComponent<AssignNumForButton>().SpriteNum = rank.NumSprites;
            }
        for (int i = 1; i < 4; i++)
            LobbyChild("num", LobbyChild("zhang" + i, map.transform).transform, typeof(SpriteRenderer)).AddComponent<ChooseLevelModleNumInitial>().SpriteNum = rank.NumSprites;
        bc.JianTou = LobbyChild("JianTou", map.transform, typeof(ChooseLevelArrowInstance));
        LobbyChild("jiantou", bc.JianTou.transform);
        // The same object is both ButtonContol.XuanGuanHuoDong and hud.activity, and clicking it
        // calls hud.ClickParty.
        bc.XuanGuanHuoDong = hud.activity = LobbyChild("XuanGuanHuoDong", map.transform);
        LobbyClick(hud.activity, hud.ClickParty);
        bc.OpenNewLevelEffect = Inactive("TX_OpenNewLevel");
        Resources.Register("Prefabs/Effect/TX_OpenNewLevel", bc.OpenNewLevelEffect);
        MapBosses(map.transform);
        cm.chooseLevelBear = LobbyBear<ChooseLevelBear>("ChooseLevelBear", map.transform);
        // target is set before LobbyFill runs, so the fill keeps it; its local x of -2 is one
        // level spacing left of level01 at x = 0.
        cm.chooseLevelBear.target = LobbyChild("target", map.transform).transform;
        cm.chooseLevelBear.target.localPosition = new Vector3(-2, 0, 0);
        LobbyFill(cm.chooseLevelBear);
        // Each row's children are only its level objects, created in order, so GetChild(0), (1)
        // and (2) are level01, level02 and level03.
        hl.obj_1_map0 = bc.JuQingButton.transform.GetChild(0).gameObject;
        hl.obj_5_map1 = bc.JuQingButton.transform.GetChild(1).gameObject;
        hl.obj_6_map2 = bc.JuQingButton.transform.GetChild(2).gameObject;
        hl.obj_7_TiaoZhanMap0 = bc.TiaoZhanButton.transform.GetChild(0).gameObject;

        DialogManager2D dm = LobbyUI("DialogManager2D", c).AddComponent<DialogManager2D>();
        // The dialog prefab has no parent, so it stays out of the canvas and is registered below.
        dm.dialogPrefab = Inactive("DialogCanvas", null, typeof(RectTransform));
        dm.dialogPrefab.AddComponent<DialogCanvas>().qiPao = LobbySprites("qipao", 3);
        GameObject words = LobbyUI("Text", LobbyUI("qipao", dm.dialogPrefab.transform, typeof(Image)).transform, typeof(Text), typeof(TextTyper), typeof(ChineseCharacterConsole2D));
        // A click anywhere on the dialog root calls HandlePrintNextClicked on the console
        // component of its text.
        LobbyButton(dm.dialogPrefab, words.GetComponent<ChineseCharacterConsole2D>().HandlePrintNextClicked);
        Resources.Register("Prefabs/UI/Lobby/DialogCanvas", dm.dialogPrefab);
        NoticePlat notice = LobbyUI("NoticePlat", top).AddComponent<NoticePlat>();
        notice.item = Inactive("NoticeItem", null, typeof(RectTransform));
        LobbyFill(notice.item.AddComponent<NoticeItem>());
        // objMove sits on the notice plate itself, starting at x = -300.
        objMove slide = notice.gameObject.AddComponent<objMove>();
        slide.startX = -300;
        Resources.Register("Prefabs/UI/Lobby/NoticeItem", notice.item);
        jubaopen_panel_Script lottery = LobbyUI("jubaopen_panel", hud.parent).AddComponent<jubaopen_panel_Script>();
        // chouJiangEff is not public, so it is set by reflection with NonPublic | Instance; the
        // ParticleSystem lives on the choujiangEff child.
        typeof(jubaopen_panel_Script).GetField("chouJiangEff", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lottery, LobbyUI("choujiangEff", lottery.transform).AddComponent<ParticleSystem>());
        LobbyButton(LobbyUI("choujiang", lottery.transform), lottery, "choujiang1", true);
        // The lottery panel starts hidden; jubaopen's click shows it and fanhui's click hides it.
        LobbyFill(lottery).gameObject.SetActive(false);
        // LobbyCall resolves GameObject.SetActive(bool) by reflection on the panel's GameObject.
        LobbyButton(hud.jubaopen, lottery.gameObject, "SetActive", true);
        LobbyButton(hud.fanhui, lottery.gameObject, "SetActive", false);
        NetWaiting(c);
        // Opens the settings panel that LobbyShezhi registered under this path, parented to
        // hud.parent.
        hud.shezhi = LobbyButton(LobbyUI("shezhi", top), () => GameData.openHUD("Prefabs/UI/Lobby/shezhi/shezhi_panel", hud.parent));

        GameObject cgRoot = Inactive("CG", null, typeof(RectTransform));
        CGControl cg = cgRoot.AddComponent<CGControl>();
        cg.CG = new GameObject[4];
        // CG1..CG4 go to indexes 0..3, so CG[3] is CG4, which carries Cg4_animator.
        for (int i = 0; i < 4; i++) cg.CG[i] = LobbyUI("CG" + (i + 1), cgRoot.transform);
        cg.Cg4_animator = cg.CG[3].AddComponent<Animator>();
        cg.image = LobbyUI("logo", cgRoot.transform, typeof(Image), typeof(LogoComeIn));
        // banhao hangs under the HUD canvas, not under the CG root, and both CGControl and
        // HUDControl reference it.
        cg.banhao = hud.banhao = LobbyUI("banhao", c, typeof(Image));
        cg.kaishiyouxi = LobbyButton(LobbyUI("kaishiyouxi", cgRoot.transform), cg.PlayNextCg4);
        cg.jixu = LobbyButton(LobbyUI("jixu", cgRoot.transform), cg.openNext);
        LobbyUI("dianji", cg.jixu.transform, typeof(Text));
        cg.NextButton = LobbyButton(LobbyUI("tiaoguo", cgRoot.transform), cg.SkipToCG4);
        cg.otherScene = new[] { town, map };
        cg.ZhuChengCamera = LobbyChild("ZhuChengCamera", cam.transform, typeof(Camera));
        cg.ZhuCheng_mingcheng = new[] { LobbyChild("mingcheng", town.transform) };
        // Only direct children of the town that have a BoxCollider count. These are the five
        // buildings, so mingcheng gets five name sprites; jubaopen, InterfaceBear and mingcheng
        // itself have no collider.
        foreach (Transform b in town.transform) if (b.GetComponent<BoxCollider>()) LobbyChild("name", cg.ZhuCheng_mingcheng[0].transform, typeof(SpriteRenderer));
        cg.top = top.gameObject;
        hud.next = LobbyUI("next", c);
        // duihao is the child of the tongyi button, which calls hud.setXieyi.
        hud.duihao = LobbyUI("duihao", LobbyButton(LobbyUI("tongyi", hud.next.transform), hud.setXieyi).transform);
        LobbyButton(LobbyUI("xieyi", hud.next.transform), hud.openXieyi);
        // HUDControl arrays that are still empty get five entries each.
        LobbyFill(hud, 5);
        // Read only after LobbyFill, which gives a null engine-typed field a child of the same
        // name; both start hidden.
        hud.yd_shouzhi.gameObject.SetActive(false);
        hud.gaoloangBg.SetActive(false);

        // Roots are activated CG first and HUD canvas last; Unity runs Awake and OnEnable as each
        // object becomes active, so the CG's components run theirs before the camera, town, map
        // and HUD.
        foreach (GameObject root in new[] { cgRoot, cam, town, map, canvas }) root.SetActive(true);
        return hud;
    }

    /// <summary>A level's guide arrow (organ 24): the board, the post with its plate, and the pointer it turns to the angle.</summary>
    public static GuideArrow GuideArrow(Transform parent, int angle)
    {
        GameObject go = Inactive("GuideArrow", parent);
        // Two children share the name ban: one sits directly on the root and one under the gan
        // post.
        LobbyChild("ban", go.transform, typeof(MeshRenderer));
        LobbyChild("ban", LobbyChild("gan", go.transform).transform, typeof(MeshRenderer));
        GuideArrow arrow = go.AddComponent<GuideArrow>();
        // The angle is stored before activation, so it is in place when the component wakes.
        arrow.angle = angle;
        arrow.obj = LobbyChild("jiantou", go.transform);
        go.SetActive(true);
        return arrow;
    }

    /// <summary>The settings panel prefab the settings button opens: mail, code, sound, help and about tabs.</summary>
    static void LobbyShezhi()
    {
        // LobbyPanel registers the root under this path, the same one the HUD's settings button
        // opens.
        shezhi_panel_Script s = LobbyPanel<shezhi_panel_Script>("Prefabs/UI/Lobby/shezhi/shezhi_panel");
        Transform t = s.transform;
        s.top = new GameObject[5];
        // s.top[i] holds the xuanzhong child, not the tab button; each tab calls setTop(i) with
        // its index 0..4.
        for (int i = 0; i < 5; i++) s.top[i] = LobbyUI("xuanzhong", LobbyButton(LobbyUI("top" + i, t), s, "setTop", i).transform);
        s.youjianObj = LobbyUI("youjianObj", t);
        s.listParent = LobbyUI("listParent", s.youjianObj.transform).transform;
        s.zanwuyoujian = LobbyUI("zanwuyoujian", s.youjianObj.transform);
        LobbyButton(LobbyUI("yijianshanchu", s.youjianObj.transform), s.yijianshanchu);
        LobbyButton(LobbyUI("yijianlingqu", s.youjianObj.transform), s.yijianlingqu);
        // duihuan, shezhi and guanyu sit under the shared you container, while youjian and bangzhu
        // sit on the panel root.
        Transform you = LobbyUI("you", t).transform;
        s.duihuanObj = LobbyUI("duihuanObj", you);
        s.duihuanma = LobbyUI("duihuanma", s.duihuanObj.transform, typeof(InputField)).GetComponent<InputField>();
        LobbyButton(LobbyUI("duihuan", s.duihuanObj.transform), s.duihuan);
        s.shezhiObj = LobbyUI("shezhiObj", you);
        // Both buttons of each pair call the same handler, which takes no argument.
        s.yinyue = new[] { LobbyButton(LobbyUI("yinyue0", s.shezhiObj.transform), s.setYinyue), LobbyButton(LobbyUI("yinyue1", s.shezhiObj.transform), s.setYinyue) };
        s.yinxiao = new[] { LobbyButton(LobbyUI("yinxiao0", s.shezhiObj.transform), s.setYinxiao), LobbyButton(LobbyUI("yinxiao1", s.shezhiObj.transform), s.setYinxiao) };
        s.xiaoguo = new[] { LobbyButton(LobbyUI("xiaoguo0", s.shezhiObj.transform), s.setXiaoguo), LobbyButton(LobbyUI("xiaoguo1", s.shezhiObj.transform), s.setXiaoguo) };
        s.guanyuObj = LobbyUI("guanyuObj", you);
        s.bangzhuObj = LobbyUI("bangzhuObj", t);
        s.biaoqianName = new Text[3];
        s.biaoqianXuanzhong = new GameObject[3];
        s.bangzhuInfo = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The tab calls setBangzhuBiaoqian(i) and the matching info page calls
            // openBangzhuInfo(i), with i from 0 to 2.
            GameObject b = LobbyButton(LobbyUI("biaoqian" + i, s.bangzhuObj.transform), s, "setBangzhuBiaoqian", i);
            s.biaoqianName[i] = LobbyUI("Text", b.transform, typeof(Text)).GetComponent<Text>();
            s.biaoqianXuanzhong[i] = LobbyUI("xuanzhong", b.transform);
            s.bangzhuInfo[i] = LobbyButton(LobbyUI("bangzhuInfo" + i, s.bangzhuObj.transform), s, "openBangzhuInfo", i);
        }
        LobbyButton(LobbyUI("close", t), s, "close", true);
        s.mailIcon = LobbySprites("mail", 2);
        // Public engine fields that are still unset get ten entries per array.
        LobbyFill(s);
    }

    /// <summary>The panel prefabs the lobby opens, each as the project's assets hold it.</summary>
    static void LobbyPrefabs()
    {
        Prefab<downLoadScript>("Prefabs/UI/Public/downLoadPanel", null);
        LobbyShezhi();
        levelInfo_Script li = LobbyPanel<levelInfo_Script>("Prefabs/UI/Map/levelInfo_panel");
        li.putong = LobbyUI("putong", li.transform);
        li.tiaozhan = LobbyUI("tiaozhan", li.transform).transform;
        li.paihang = LobbyUI("paihang", li.transform).transform;
        li.listParent = LobbyUI("listParent", li.paihang).transform;
        li.myWeitongguan = new GameObject[4];
        // Four Text children, weitongguan0..weitongguan3, stored as GameObjects.
        for (int i = 0; i < 4; i++) li.myWeitongguan[i] = LobbyUI("weitongguan" + i, li.paihang, typeof(Text));
        // Index 0 is the Image under shaguai, index 1 the Image under shouji.
        li.jindutiao = new[] { LobbyUI("Image", LobbyUI("shaguai", li.tiaozhan).transform, typeof(Image)).GetComponent<Image>(), LobbyUI("Image", LobbyUI("shouji", li.tiaozhan).transform, typeof(Image)).GetComponent<Image>() };
        li.heroSprite = LobbySprites("touxiang", 7);
        // Only the kaishi under putong is kept as yd_next; the one under tiaozhan calls the same
        // li.next but is not stored.
        li.yd_next = LobbyButton(LobbyUI("kaishi", li.putong.transform), li.next).transform;
        LobbyButton(LobbyUI("kaishi", li.tiaozhan), li.next);
        LobbyButton(LobbyUI("paihangbang", li.tiaozhan), li.openRank);
        LobbyButton(LobbyUI("fanhui", li.paihang), li.closeRank);
        LobbyButton(LobbyUI("guanbi", li.transform), li, "close", true);
        LobbyFill(li, 4);
        LobbyFill(LobbyPanel<levelRank_obj_Script>("Prefabs/UI/Map/levelRank_obj"));

        shengji_panel_Script sj = LobbyPanel<shengji_panel_Script>("Prefabs/UI/Lobby/shengji_panel");
        // GameData holds the registered prefab root itself.
        GameData.Instance.updtePanel = sj.gameObject;
        Transform sjp = LobbyUI("shengji", sj.transform).transform;
        sj.shengjiPanel = LobbyUI("shengjiPanel", sjp).transform;
        LobbyUI("lan", sjp);
        LobbyUI("hong", sjp);
        sj.upButton = LobbyButton(LobbyUI("upButton", sj.shengjiPanel), sj.up);
        sj.upShuxingButton = new GameObject[3];
        foreach (string s in new[] { "hp", "att", "defen" })
        {
            GameObject[] di = new GameObject[10], pip = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                // Each stat gets ten base objects named s+"Di"+i and ten pips named s+i, each pip
                // with a texiao child; for "att" that is attDi0..attDi9 and att0..att9.
                di[i] = LobbyUI(s + "Di" + i, sj.shengjiPanel);
                LobbyUI("texiao", (pip[i] = LobbyUI(s + i, sj.shengjiPanel)).transform);
            }
            // Field names come from the stat name, e.g. hpDi and hp; each must be a public field
            // of shengji_panel_Script.
            typeof(shengji_panel_Script).GetField(s + "Di").SetValue(sj, di);
            typeof(shengji_panel_Script).GetField(s).SetValue(sj, pip);
            // Maps the stat to its slot: hp 0, att 1, defen 2. That number is both the
            // upShuxingButton index and the argument shuxingUp receives.
            int n = Array.IndexOf(new[] { "hp", "att", "defen" }, s);
            sj.upShuxingButton[n] = LobbyButton(LobbyUI(s + "Up", sj.shengjiPanel), sj, "shuxingUp", n);
        }
        Transform jiesuo = LobbyUI("jiesuo", sj.transform).transform;
        sj.shiyongText = LobbyUI("Text", LobbyButton(LobbyUI("shiyong", jiesuo), sj.shiyong).transform, typeof(Text)).GetComponent<Text>();
        sj.dengjijiesuo = LobbyUI("Text", LobbyUI("dengjijiesuo", jiesuo).transform, typeof(Text)).GetComponent<Text>();
        sj.rmbjiesuo = LobbyButton(LobbyUI("rmbjiesuo", jiesuo, typeof(Image)), sj.buy);
        sj.chuzhanButton = LobbyButton(LobbyUI("chuzhanButton", jiesuo), sj.chuzhan);
        sj.yijianmanjiButton = LobbyButton(LobbyUI("yijianmanjiButton", jiesuo), sj.yijianmanji);
        // zuo calls setHero with 0; you calls it with 1.
        LobbyButton(LobbyUI("zuo", sj.transform), sj, "setHero", 0);
        LobbyButton(LobbyUI("you", sj.transform), sj, "setHero", 1);
        sj.back = LobbyButton(LobbyUI("back", sj.transform), sj, "close", true).transform;
        // Each of the four sprite fields gets seven sprites named after the field, e.g.
        // typeSprite0..typeSprite6.
        foreach (string s in new[] { "heroNameSprite", "zhuangshi1Sprite", "zhuangshi2Sprite", "typeSprite" }) typeof(shengji_panel_Script).GetField(s).SetValue(sj, LobbySprites(s, 7));
        LobbyFill(sj, 3);
        // A null parent makes the bear its own root, so it can be registered as a prefab below.
        UpdateBear ub = LobbyBear<UpdateBear>("UpdateBear", null);
        // Fills effect0..effect6 through reflection with children of the same names.
        for (int i = 0; i < 7; i++) typeof(UpdateBear).GetField("effect" + i).SetValue(ub, LobbyChild("effect" + i, ub.transform));
        LobbyFill(ub);
        Resources.Register("Prefabs/UI/Lobby/UpdateBear", ub.gameObject);
        heroShengji_panel_Script hs = LobbyPanel<heroShengji_panel_Script>("Prefabs/UI/Lobby/heroShengji_panel");
        LobbyButton(LobbyUI("guanbi", hs.transform), hs.close);

        leyuan_panel_Script ly = LobbyPanel<leyuan_panel_Script>("Prefabs/UI/Lobby/rank/leyuan_panel");
        // bg is an Image on the panel root itself.
        ly.bg = ly.gameObject.AddComponent<Image>();
        ly.rank = LobbySprites("paiming", 3);
        ly.touxiang = LobbySprites("touxiang", 7);
        LobbyButton(LobbyUI("gaiming", ly.transform), ly.setName);
        LobbyButton(LobbyUI("shengji", ly.transform), ly.up);
        LobbyButton(LobbyUI("guanbi", ly.transform), ly, "close", true);
        LobbyButton(LobbyUI("guize", ly.transform), ly.openGuize);
        LobbyFill(ly);
        rankObj_Script ro = LobbyPanel<rankObj_Script>("Prefabs/UI/Lobby/rank/rank_obj");
        ro.touxiang = new Image[3];
        for (int i = 0; i < 3; i++) ro.touxiang[i] = LobbyUI("touxiang" + i, ro.transform, typeof(Image)).GetComponent<Image>();
        LobbyFill(ro);
        setName_Script sn = LobbyPanel<setName_Script>("Prefabs/UI/Lobby/rank/setName_panel");
        LobbyButton(LobbyUI("queding", sn.transform), sn.queding);
        LobbyButton(LobbyUI("suiji", sn.transform), sn.suiji);
        LobbyFill(sn);

        zongnengli_panel_Script zn = LobbyPanel<zongnengli_panel_Script>("Prefabs/UI/Lobby/zongnengli_panel");
        zn.xiongSprite = LobbySprites("xiong", 7);
        // LobbyFill must run first: it creates zn.shengji, which the next line wires to up(0);
        // duanzao calls up(1).
        LobbyFill(zn);
        LobbyButton(zn.shengji, zn, "up", 0);
        LobbyButton(LobbyUI("duanzao", zn.transform), zn, "up", 1);
        wuqijiesuo_panel_Script wq = LobbyPanel<wuqijiesuo_panel_Script>("Prefabs/UI/Lobby/wuqijiesuo_panel");
        wq.chakanxiangqing = (RectTransform)LobbyButton(LobbyUI("chakanxiangqing", wq.transform), wq.xiangqing).transform;
        LobbyFill(wq, 4);
        yindaotu_panel_Script yd = LobbyFill(LobbyPanel<yindaotu_panel_Script>("Prefabs/UI/Lobby/yindaotu_panel"), 3);
        // GetChild(0) is the back child that LobbyPanel creates first, ahead of anything LobbyFill
        // adds.
        LobbyButton(LobbyUI("close", yd.transform.GetChild(0)), yd, "close", true);
        xieyi_panel_Script xy = LobbyPanel<xieyi_panel_Script>("Prefabs/UI/Lobby/xieyi_panel");
        LobbyButton(LobbyUI("guanbi", xy.transform), xy, "close", true);
        LobbyHUD_panel_Script lh = LobbyPanel<LobbyHUD_panel_Script>("Prefabs/UI/Lobby/LobbyHUD_panel");
        LobbyButton(LobbyUI("shangcheng", lh.transform), lh.openShop);
        LobbyButton(LobbyUI("fanhui", lh.transform), lh.exit);
        LobbyPanels();
        DiaoyutanPanels();
        LobbyShells();
    }

    /// <summary>The prefabs of the other panels the lobby opens that LobbyPanels leaves out: the level tips and the frames of the forge's and the rank activity's rules, each with its close.</summary>
    static void LobbyShells()
    {
        // LobbyPanel<RectTransform> returns the RectTransform the root already has, so tips is the
        // panel root.
        Transform tips = LobbyPanel<RectTransform>("Prefabs/UI/GameHUD/tips3");
        LobbyUI("Text", tips, typeof(Text));
        foreach (string guize in new[] { "guize_panel", "guize2_panel" })
        {
            // GetChild(0) is the back object carrying openZijiemian, which holds the frame's
            // contents.
            Transform back = LobbyPanel<RectTransform>("Prefabs/UI/Lobby/" + guize).GetChild(0);
            foreach (string s in new[] { "bg", "title" }) LobbyUI(s, back);
            LobbyUI("time", back, typeof(Text));
            // close calls closeObj on that same openZijiemian.
            LobbyButton(LobbyUI("close", back), back.GetComponent<openZijiemian>().closeObj);
        }
    }

    /// <summary>A panel prefab: the root with T, and child 0 that pops it in and out (openZijiemian). Registered under path.</summary>
    static T LobbyPanel<T>(string path) where T : Component
    {
        // The object is named after the last path segment, e.g. "Prefabs/UI/Lobby/xieyi_panel"
        // gives xieyi_panel; with a null path it takes T's type name and is not registered.
        GameObject root = Inactive(path == null ? typeof(T).Name : path.Substring(path.LastIndexOf('/') + 1), null, typeof(RectTransform));
        // back is always child 0, which callers reach with GetChild(0).
        LobbyUI("back", root.transform, typeof(openZijiemian));
        if (path != null) Resources.Register(path, root);
        // Returns a T the root already has, such as its RectTransform, instead of adding a second
        // one.
        return root.GetComponent<T>() ?? root.AddComponent<T>();
    }

    /// <summary>Gives each unset inspector field of c what the scene would hold there: a child named after it with the field's engine component, or a blank sprite; arrays get n.</summary>
    static T LobbyFill<T>(T c, int n = 10) where T : Component
    {
        // Only public instance fields are considered; private and static ones are left alone.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // For an array field the element type decides what gets made.
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            object v = f.GetValue(c);
            // Skips a field that already holds a value or a non-empty array, one marked
            // HideInInspector, or one whose type lies outside the UnityEngine namespaces, such as
            // int, string or a script with no namespace. UnityEngine.UI types pass the prefix
            // test.
            if ((v != null && !(v is Array a && a.Length == 0)) || f.IsDefined(typeof(HideInInspector)) || t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")) continue;
            Func<string, object> make = name =>
            {
                // Sprites are not children: each gets a Sprite named after the field.
                if (t == typeof(Sprite)) return new Sprite { name = name };
                // Engine types that are neither GameObject nor Component, such as Material, are
                // left null.
                if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return null;
                // The child takes a RectTransform when the component's own object has one, so UI
                // panels get UI children.
                GameObject g = LobbyChild(name, c.transform, c.transform is RectTransform ? typeof(RectTransform) : typeof(Transform));
                // A GameObject field gets the child itself, a Transform-typed field its transform,
                // and any other component type a new component of that type on the child.
                return t == typeof(GameObject) ? g : typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t);
            };
            if (!f.FieldType.IsArray) { f.SetValue(c, make(f.Name)); continue; }
            Array arr = Array.CreateInstance(t, n);
            // Array entries are named field name plus index, e.g. an Image[] icons with n = 3 gets
            // children icons0, icons1 and icons2, each with an Image.
            for (int i = 0; i < n; i++) arr.SetValue(make(f.Name + i), i);
            f.SetValue(c, arr);
        }
        return c;
    }

    /// <summary>A lobby building: its model (child 0), the scaffold shown while it upgrades and the five level markers, set on the HUD under name+"Up"/"Lv".</summary>
    static GameObject LobbyBuilding(string name, Transform town, Vector3 pos, HUDControl hud, string field)
    {
        // The BoxCollider is what the lobby camera's PhysicsRaycaster hits, so the EventTrigger
        // that LobbyClick adds can fire.
        GameObject b = LobbyChild(name, town, typeof(BoxCollider));
        b.transform.localPosition = pos;
        // moxing is created first, so it is child 0 of the building.
        LobbyChild("moxing", b.transform, typeof(MeshRenderer));
        // HUDControl must have a public field named field+"Up"; for "duanzao" that is duanzaoUp,
        // which holds the scaffold child of the same name.
        typeof(HUDControl).GetField(field + "Up").SetValue(hud, Inactive(field + "Up", b.transform));
        FieldInfo lv = typeof(HUDControl).GetField(field + "Lv");
        // The Lv field is optional: without it the building gets no level markers.
        if (lv == null) return b;
        GameObject[] lvs = new GameObject[5];
        // Markers are named lv1..lv5 and stored at indexes 0..4.
        for (int i = 0; i < 5; i++) lvs[i] = LobbyChild("lv" + (i + 1), b.transform);
        lv.SetValue(hud, lvs);
        return b;
    }

    static void LobbyLock(GameObject building, int type)
    {
        // The lock is a suo child carrying LockSprite_mc with the given type; jiesuo is a sibling
        // under the building, not under suo.
        LockSprite_mc l = LobbyChild("suo", building.transform).AddComponent<LockSprite_mc>();
        l.type = type;
        l.lockedSprites = LobbyChild("jiesuo", building.transform);
    }

    /// <summary>A menu bear: its Animation, skinned body and the accessories each skin shows.</summary>
    static T LobbyBear<T>(string name, Transform parent) where T : MenuBearBase
    {
        // With a null parent the bear becomes its own root, as UpdateBear needs; otherwise it is a
        // child of parent.
        GameObject go = parent == null ? Inactive(name) : LobbyChild(name, parent);
        go.AddComponent<Animation>();
        T bear = go.AddComponent<T>();
        // Only bear types that declare a public field named animation get it set; the others still
        // carry the component.
        FieldInfo anim = typeof(T).GetField("animation");
        if (anim != null) anim.SetValue(bear, go.GetComponent<Animation>());
        // Every bear gets a body child whose SkinnedMeshRenderer becomes render.
        bear.render = LobbyChild("body", go.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
        return bear;
    }

    static GameObject LobbyBadge(string name, Transform parent)
    {
        GameObject b = LobbyUI(name, parent);
        // A badge is a UI object with a Text child and then an Image child.
        LobbyUI("Text", b.transform, typeof(Text));
        LobbyUI("Image", b.transform, typeof(Image));
        return b;
    }

    static Sprite[] LobbySprites(string name, int n)
    {
        Sprite[] s = new Sprite[n];
        // Names run from name+0 to name+(n-1), e.g. LobbySprites("mail", 2) gives mail0 and mail1.
        for (int i = 0; i < n; i++) s[i] = new Sprite { name = name + i };
        return s;
    }

    static GameObject LobbyUI(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // With false, the object keeps its local position, rotation and scale instead of its world
        // placement; a null parent leaves it at the scene root.
        go.transform.SetParent(parent, false);
        // Components are added after parenting, in the order given.
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    static GameObject LobbyChild(string name, Transform parent, params Type[] types)
    {
        // Unlike LobbyUI, the components go to the constructor and are added before parenting, and
        // the object gets a plain Transform unless RectTransform is among the types.
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A button with its inspector OnClick (the listener may be null for buttons wired by the panel's own code).</summary>
    static GameObject LobbyButton(GameObject go, UnityAction call)
    {
        // Reuses an existing Button, so calling this again on one object adds listeners in call
        // order.
        Button b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        // A null call yields a button with no listener.
        if (call != null) b.onClick.AddListener(call);
        return go;
    }

    /// <summary>A 3D object the lobby camera's PhysicsRaycaster hits: an EventTrigger with a PointerClick entry.</summary>
    static void LobbyClick(GameObject go, UnityAction call)
    {
        // The entry's eventID stays at its default; the listener ignores the event data and just
        // runs call.
        EventTrigger.Entry e = new EventTrigger.Entry();
        e.callback.AddListener(d => call());
        // Each call adds a new EventTrigger component.
        go.AddComponent<EventTrigger>().triggers.Add(e);
    }

    /// <summary>A button whose inspector OnClick passes an argument; a LobbyCall holds it, so a prefab's clone calls its own copy.</summary>
    static GameObject LobbyButton(GameObject go, UnityEngine.Object target, string method, object arg)
    {
        // Each call adds its own LobbyCall, so one object can hold several, and each click runs
        // them in the order they were added.
        LobbyCall call = go.AddComponent<LobbyCall>();
        call.target = target;
        call.method = method;
        call.arg = arg;
        // The button's listener is bound to this LobbyCall instance's Call.
        return LobbyButton(go, call.Call);
    }
}

/// <summary>An inspector OnClick entry with an argument, as Unity keeps it: the target object, the method's name and the value passed.</summary>
public class LobbyCall : MonoBehaviour
{
    /// <summary>
    /// Any UnityEngine.Object can be the target, including a GameObject, as with SetActive.
    /// </summary>
    public UnityEngine.Object target;
    public string method;
    /// <summary>
    /// The runtime type of arg picks the overload: a boxed 0 selects an int parameter, true a bool
    /// one.
    /// </summary>
    public object arg;

    public void Call()
    {
        // Looks up a public method by name and exact parameter type on the target's runtime type,
        // then invokes it; a null arg or an unmatched method throws at click time. A
        // TargetInvocationException is unwrapped and its inner exception rethrown with its
        // original stack trace, so callers see the handler's own exception.
        try { target.GetType().GetMethod(method, new[] { arg.GetType() }).Invoke(target, new[] { arg }); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }
}

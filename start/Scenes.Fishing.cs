// The host's part for fishing: the fishing scene, the pond's panels and the lobby objects the pond reaches.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The fishing scene: the HUD canvas (DiaoyuHUDControl, its bar, HP pips and the dialogs), the rod with its effects, the fish, and the camera with the lens-water overlay.</summary>
    public static DiaoyuHUDControl DiaoyuHUD()
    {
        // Builds the bait, win, lose and shop panels before the scene objects. Those objects are
        // all created inactive and switched on together at the end.
        DiaoyuPanels();
        GameObject cam = Inactive("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<BleedBehavior>().enabled = false;
        cam.transform.localEulerAngles = new Vector3(20, 0, 0);
        GameObject fish = Inactive("Fish");
        fish.AddComponent<FishCtr>();
        // The five fish are activated right away but stay hidden until their Fish parent is
        // activated at the end.
        for (int i = 0; i < 5; i++) Inactive("yu" + i, fish.transform).SetActive(true);
        GameObject rod = Inactive("DiaoYuGan");
        DiaoYuGan gan = rod.AddComponent<DiaoYuGan>();
        Inactive("diaoyugan", rod.transform, typeof(Animation)).SetActive(true);
        // The effect object is turned on below while rod is still inactive, so DiaoYuEff wakes
        // only when rod is activated.
        DiaoYuEff eff = Inactive("DiaoYuEff", rod.transform).AddComponent<DiaoYuEff>();
        eff.EffObj_FaXian = Inactive("faxian", eff.transform).AddComponent<ParticleSystem>();
        eff.EffObj_DiaoQi = Inactive("diaoqi", eff.transform).AddComponent<Animator>();
        eff.gameObject.SetActive(true);

        GameObject canvas = Inactive("Canvas", null, typeof(RectTransform));
        Transform c = canvas.transform;
        // Every HUD field is filled while the canvas is inactive, so DiaoyuHUDControl wakes with
        // all of them already set.
        DiaoyuHUDControl hud = canvas.AddComponent<DiaoyuHUDControl>();
        hud.topPanel = UI<RectTransform>("topPanel", c);
        hud.bottomPanel = UI<RectTransform>("bottomPanel", c);
        hud.xulitiaoXian = UI<Image>("xulitiaoXian", hud.bottomPanel).transform;
        hud.xulitiaoDian = UI<Image>("xulitiaoDian", hud.bottomPanel).transform;
        // Btn adds clickDiaoyu as this button's click listener.
        hud.diaoyuButton = Btn("diaoyuButton", hud.bottomPanel, hud.clickDiaoyu).transform;
        // Six objects each for the HP background, the HP pips and xinsui, named with suffixes 0 to
        // 5.
        hud.yuHpBgObj = Objs("yuHpBg", hud.topPanel, 6);
        hud.yuHpObj = Objs("yuHp", hud.topPanel, 6);
        hud.xinsui = Objs("xinsui", hud.topPanel, 6);
        hud.biao = UI<RectTransform>("biao", hud.topPanel);
        hud.zhen = UI<RectTransform>("zhen", hud.biao);
        // The rod's private fields are set by reflection through Field, so a renamed field fails
        // only when this line runs.
        Field(gan, "uiTime", UI<Text>("uiTime", hud.biao));
        Field(gan, "Camera", cam.transform);
        Wired(UI("exit", hud.topPanel), hud, "exit", true);
        hud.shiwu = UI<RectTransform>("shiwu", c);
        hud.texiao = UI<Image>("texiao", c).transform;
        // Five blank fish sprites, yu0 to yu4, match the five fish built above.
        hud.yuSprite = Sprites("yu", 5);
        hud.parent = UI<RectTransform>("parent", c);
        hud.gaoloangBg = UI("gaoloangBg", c);
        hud.yd_shouzhi = UI<RectTransform>("yd_shouzhi", c);
        // The finger hint starts hidden, even after the canvas wakes.
        hud.yd_shouzhi.gameObject.SetActive(false);
        Dialog2D(c);
        // Activation follows array order, so the camera, fish and rod scripts wake before the
        // HUD's.
        foreach (GameObject go in new[] { cam, fish, rod, canvas }) go.SetActive(true);
        return hud;
    }

    /// <summary>The panels the fishing scene opens: the bait panel, the win and lose panels, and the shops.</summary>
    public static void DiaoyuPanels()
    {
        // LevelPanels calls Shops as well, so the fishing scene and level scenes get the same shop
        // prefabs.
        Shops();
        // The callback receives the panel script and its body and fills the script's fields from
        // new children of that body.
        Panel<toufangyuer_panel_Script>("Prefabs/UI/Lobby/diaoyutan/toufangyuer_panel", (t, body) =>
        {
            t.yuerNum = UI<Text>("yuerNum", body);
            // There are five bait buttons. Each is wired with its own index i, passed as a value,
            // so they send 0 to 4.
            t.button = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                t.button[i] = Wired(UI("yuer" + i, body), t, "toufang", i).transform;
                UI("lock", t.button[i]);
                UI("lockText", t.button[i]);
            }
            // The main bait button is the same transform as the first slot.
            t.toufangButton = t.button[0];
            Wired(UI("close", body), t, "close", true);
        });
        Panel<diaoyutanWin_Script>("Prefabs/UI/Lobby/diaoyutan/diaoyutanWin_panel", (w, body) =>
        {
            w.yuIcon = UI<Image>("yuIcon", body);
            w.yuName = UI<Image>("yuName", body);
            // The cast holds because Btn builds through UI, which always adds a RectTransform
            // first.
            w.jixuButton = (RectTransform)Btn("jixu", body, w.jixu).transform;
            w.upButton = Btn("up", body, w.up);
            w.upType = UI<Image>("upType", w.upButton.transform);
            w.upPrice = UI<Text>("upPrice", w.upButton.transform);
            w.closeButton = Wired(UI("close", body), w, "close", true).transform;
        });
        Panel<diaoyutanLose_Script>("Prefabs/UI/Lobby/diaoyutan/diaoyutanLose_panel", (l, body) =>
        {
            Btn("jixu", body, l.jixu);
            // The direct-get button parents its price type icon and its price text.
            Transform get = Btn("zhijiehuode", body, l.zhijiehuode).transform;
            l.huodeType = UI<Image>("huodeType", get);
            l.huodePrice = UI<Text>("huodePrice", get);
            Btn("up", body, l.up);
            Wired(UI("close", body), l, "close", true);
        });
    }

    /// <summary>The pond's lobby panels: the pond panel, the fish-exchange shop and its need icon.</summary>
    public static void DiaoyutanPanels()
    {
        // The pond panel is built inactive and only registered as a prefab under its path; nothing
        // here activates it.
        GameObject root = Inactive("diaoyutan_panel", null, typeof(RectTransform));
        Transform r = root.transform;
        diaoyutan_panel_Script p = root.AddComponent<diaoyutan_panel_Script>();
        p.bg = UI<Image>("bg", r);
        p.top = UI<RectTransform>("top", r);
        p.left = UI<RectTransform>("left", r);
        p.bottom = UI<RectTransform>("bottom", r);
        Transform mid = UI<RectTransform>("mid", r);
        p.shengjiPanel = UI<RectTransform>("shengjiPanel", mid);
        // The level and info panels sit 200 units left and right of the middle panel's centre.
        RectTransform lvPanel = UI<RectTransform>("lvPanel", mid), infoPanel = UI<RectTransform>("infoPanel", mid);
        lvPanel.anchoredPosition = new Vector2(-200, 0);
        infoPanel.anchoredPosition = new Vector2(200, 0);
        p.upButton = Btn("upButton", p.shengjiPanel, p.up);
        p.upType = UI<Image>("upType", p.upButton.transform);
        p.upPriceText = UI<Text>("upPriceText", p.upButton.transform);
        p.upHongdian = UI("upHongdian", p.upButton.transform);
        p.manjiButton = UI("manjiButton", p.shengjiPanel);
        p.lv = UI<Text>("lv", lvPanel);
        p.lvxx = Objs("lvxx", lvPanel, 5);
        p.info = new Text[3];
        for (int i = 0; i < 3; i++) p.info[i] = UI<Text>("info" + i, infoPanel);
        p.yuObj = new GameObject[5];
        // Each of the five fish slots gets an icon with a nested yu image, a background, a count
        // text and lock objects; only the slot roots are stored in yuObj.
        for (int i = 0; i < 5; i++)
        {
            p.yuObj[i] = UI("yu" + i, p.left);
            UI("yu", UI("icon", p.yuObj[i].transform).transform);
            UI("bg", p.yuObj[i].transform);
            UI<Text>("num", p.yuObj[i].transform);
            UI("lock", p.yuObj[i].transform);
            UI("lockText", p.yuObj[i].transform);
        }
        p.yuerNum = UI<Text>("yuerNum", p.bottom);
        Btn("goumai", p.bottom, p.openBuyYuer);
        p.qudiaoyu = Btn("qudiaoyu", p.bottom, p.next).transform;
        p.diaoyuHongdian = UI("diaoyuHongdian", p.qudiaoyu);
        p.shop = Btn("shop", p.bottom, p.openDiaoyutanShop).transform;
        p.duihuanHongdian = UI("duihuanHongdian", p.shop);
        Wired(UI("close", p.top), p, "close", true);
        // After registering, the same instance stays in the scene, inactive.
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/diaoyutan_panel", root);

        GameObject shop = Inactive("diaoyutanShop_panel", null, typeof(RectTransform));
        diaoyutanShop_panel_Script s = shop.AddComponent<diaoyutanShop_panel_Script>();
        s.duihuanxuyaoIcon = Sprites("yu", 5);
        s.yuNum = new Text[5];
        for (int i = 0; i < 5; i++) s.yuNum[i] = UI<Text>("yuNum" + i, shop.transform);
        Transform list = UI<RectTransform>("list", shop.transform);
        // Six exchange items under list, named by their index 0 to 5; each item's buttons call
        // that item's own methods.
        for (int i = 0; i < 6; i++)
        {
            diaoyutanShopItemScript it = UI(i.ToString(), list).AddComponent<diaoyutanShopItemScript>();
            it.jiangliNum = UI<Text>("jiangliNum", it.transform);
            it.listParent = UI<RectTransform>("xuyao", it.transform);
            it.duihuanButton = Btn("duihuan", it.transform, it.duihuan);
            it.qudiaoyuButton = Btn("qudiaoyu", it.transform, it.qudiaoyu);
        }
        Wired(UI("close", shop.transform), s, "close", true);
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/diaoyutanShop_panel", shop);

        // The need icon gets an Image and a count text drawn with an Outline.
        GameObject need = Inactive("duihuanxuyao", null, typeof(RectTransform));
        need.AddComponent<Image>();
        UI<Text>("num", need.transform).gameObject.AddComponent<Outline>();
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/duihuanxuyao", need);
    }

    /// <summary>
    /// Field sets private or public instance fields by name. An unknown name makes GetField return
    /// null, so SetValue then throws.
    /// </summary>
    static void Field(object o, string name, object value)
    {
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
    }
}

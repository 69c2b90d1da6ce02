// The host's part for fishing: the fishing scene, the pond's panels and the lobby objects the pond reaches.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The fishing scene: the HUD canvas (DiaoyuHUDControl, its bar, HP pips and the dialogs), the rod with its effects, the fish, and the camera with the lens-water overlay.</summary>
    public static DiaoyuHUDControl DiaoyuHUD()
    {
        DiaoyuPanels();
        GameObject cam = Inactive("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<BleedBehavior>().enabled = false;
        cam.transform.localEulerAngles = new Vector3(20, 0, 0);
        GameObject fish = Inactive("Fish");
        fish.AddComponent<FishCtr>();
        for (int i = 0; i < 5; i++) Inactive("yu" + i, fish.transform).SetActive(true);
        GameObject rod = Inactive("DiaoYuGan");
        DiaoYuGan gan = rod.AddComponent<DiaoYuGan>();
        Inactive("diaoyugan", rod.transform, typeof(Animation)).SetActive(true);
        DiaoYuEff eff = Inactive("DiaoYuEff", rod.transform).AddComponent<DiaoYuEff>();
        eff.EffObj_FaXian = Inactive("faxian", eff.transform).AddComponent<ParticleSystem>();
        eff.EffObj_DiaoQi = Inactive("diaoqi", eff.transform).AddComponent<Animator>();
        eff.gameObject.SetActive(true);

        GameObject canvas = Inactive("Canvas", null, typeof(RectTransform));
        Transform c = canvas.transform;
        DiaoyuHUDControl hud = canvas.AddComponent<DiaoyuHUDControl>();
        hud.topPanel = UI<RectTransform>("topPanel", c);
        hud.bottomPanel = UI<RectTransform>("bottomPanel", c);
        hud.xulitiaoXian = UI<Image>("xulitiaoXian", hud.bottomPanel).transform;
        hud.xulitiaoDian = UI<Image>("xulitiaoDian", hud.bottomPanel).transform;
        hud.diaoyuButton = Btn("diaoyuButton", hud.bottomPanel, hud.clickDiaoyu).transform;
        hud.yuHpBgObj = Objs("yuHpBg", hud.topPanel, 6);
        hud.yuHpObj = Objs("yuHp", hud.topPanel, 6);
        hud.xinsui = Objs("xinsui", hud.topPanel, 6);
        hud.biao = UI<RectTransform>("biao", hud.topPanel);
        hud.zhen = UI<RectTransform>("zhen", hud.biao);
        Field(gan, "uiTime", UI<Text>("uiTime", hud.biao));
        Field(gan, "Camera", cam.transform);
        Btn("exit", hud.topPanel, hud, "exit", true);
        hud.shiwu = UI<RectTransform>("shiwu", c);
        hud.texiao = UI<Image>("texiao", c).transform;
        hud.yuSprite = Sprites("yu", 5);
        hud.parent = UI<RectTransform>("parent", c);
        hud.gaoloangBg = Obj("gaoloangBg", c);
        hud.yd_shouzhi = UI<RectTransform>("yd_shouzhi", c);
        hud.yd_shouzhi.gameObject.SetActive(false);
        Dialogs(c);
        foreach (GameObject go in new[] { cam, fish, rod, canvas }) go.SetActive(true);
        return hud;
    }

    /// <summary>The panels the fishing scene opens: the bait panel, and the win and lose panels.</summary>
    public static void DiaoyuPanels()
    {
        Transform body;
        GameObject tf = Panel("toufangyuer_panel", out body);
        toufangyuer_panel_Script t = tf.AddComponent<toufangyuer_panel_Script>();
        t.yuerNum = UI<Text>("yuerNum", body);
        t.button = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            t.button[i] = Btn("yuer" + i, body, t, "toufang", i).transform;
            Obj("lock", t.button[i]);
            Obj("lockText", t.button[i]);
        }
        t.toufangButton = t.button[0];
        Btn("close", body, t, "close", true);
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/toufangyuer_panel", tf);

        GameObject win = Panel("diaoyutanWin_panel", out body);
        diaoyutanWin_Script w = win.AddComponent<diaoyutanWin_Script>();
        w.nameSprite = Sprites("name", 5);
        w.yuIcon = UI<Image>("yuIcon", body);
        w.yuName = UI<Image>("yuName", body);
        w.jixuButton = (RectTransform)Btn("jixu", body, w.jixu).transform;
        w.upButton = Btn("up", body, w.up).gameObject;
        w.upType = UI<Image>("upType", w.upButton.transform);
        w.upPrice = UI<Text>("upPrice", w.upButton.transform);
        w.texiao = Obj("texiao", body);
        w.closeButton = Btn("close", body, w, "close", true).transform;
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/diaoyutanWin_panel", win);

        GameObject lose = Panel("diaoyutanLose_panel", out body);
        diaoyutanLose_Script l = lose.AddComponent<diaoyutanLose_Script>();
        l.nameSprite = Sprites("name", 5);
        l.yuIcon = UI<Image>("yuIcon", body);
        l.yuName = UI<Image>("yuName", body);
        Btn("jixu", body, l.jixu);
        Transform get = Btn("zhijiehuode", body, l.zhijiehuode).transform;
        l.huodeType = UI<Image>("huodeType", get);
        l.huodePrice = UI<Text>("huodePrice", get);
        Btn("up", body, l.up);
        Btn("close", body, l, "close", true);
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/diaoyutanLose_panel", lose);
    }

    /// <summary>The pond's lobby panels: the pond panel, the fish-exchange shop and its need icon.</summary>
    public static void DiaoyutanPanels()
    {
        GameObject root = Inactive("diaoyutan_panel", null, typeof(RectTransform));
        Transform r = root.transform;
        diaoyutan_panel_Script p = root.AddComponent<diaoyutan_panel_Script>();
        p.bg = UI<Image>("bg", r);
        p.top = UI<RectTransform>("top", r);
        p.left = UI<RectTransform>("left", r);
        p.bottom = UI<RectTransform>("bottom", r);
        Transform mid = UI<RectTransform>("mid", r);
        p.shengjiPanel = UI<RectTransform>("shengjiPanel", mid);
        RectTransform lvPanel = UI<RectTransform>("lvPanel", mid), infoPanel = UI<RectTransform>("infoPanel", mid);
        lvPanel.anchoredPosition = new Vector2(-200, 0);
        infoPanel.anchoredPosition = new Vector2(200, 0);
        p.upButton = Btn("upButton", p.shengjiPanel, p.up).gameObject;
        p.upType = UI<Image>("upType", p.upButton.transform);
        p.upPriceText = UI<Text>("upPriceText", p.upButton.transform);
        p.upHongdian = Obj("upHongdian", p.upButton.transform);
        p.manjiButton = Obj("manjiButton", p.shengjiPanel);
        p.lv = UI<Text>("lv", lvPanel);
        p.lvxx = Objs("lvxx", lvPanel, 5);
        p.info = new Text[3];
        for (int i = 0; i < 3; i++) p.info[i] = UI<Text>("info" + i, infoPanel);
        p.yuObj = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            p.yuObj[i] = Obj("yu" + i, p.left);
            Obj("yu", Obj("icon", p.yuObj[i].transform).transform);
            Obj("bg", p.yuObj[i].transform);
            UI<Text>("num", p.yuObj[i].transform);
            Obj("lock", p.yuObj[i].transform);
            Obj("lockText", p.yuObj[i].transform);
        }
        p.yuerNum = UI<Text>("yuerNum", p.bottom);
        p.qudiaoyu = Btn("qudiaoyu", p.bottom, p.next).transform;
        p.diaoyuHongdian = Obj("diaoyuHongdian", p.qudiaoyu);
        p.shop = Btn("shop", p.bottom, p.openDiaoyutanShop).transform;
        p.duihuanHongdian = Obj("duihuanHongdian", p.shop);
        Btn("close", p.top, p, "close", true);
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/diaoyutan_panel", root);

        GameObject shop = Inactive("diaoyutanShop_panel", null, typeof(RectTransform));
        diaoyutanShop_panel_Script s = shop.AddComponent<diaoyutanShop_panel_Script>();
        s.duihuanxuyaoIcon = Sprites("yu", 5);
        s.yuNum = new Text[5];
        for (int i = 0; i < 5; i++) s.yuNum[i] = UI<Text>("yuNum" + i, shop.transform);
        Transform list = UI<RectTransform>("list", shop.transform);
        for (int i = 0; i < 6; i++)
        {
            diaoyutanShopItemScript it = Obj(i.ToString(), list).AddComponent<diaoyutanShopItemScript>();
            it.jiangliNum = UI<Text>("jiangliNum", it.transform);
            it.listParent = UI<RectTransform>("xuyao", it.transform);
            it.duihuanButton = Btn("duihuan", it.transform, it.duihuan).gameObject;
            it.qudiaoyuButton = Btn("qudiaoyu", it.transform, it.qudiaoyu).gameObject;
        }
        Btn("close", shop.transform, s, "close", true);
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/diaoyutanShop_panel", shop);

        GameObject need = Inactive("duihuanxuyao", null, typeof(RectTransform));
        need.AddComponent<Image>();
        UI<Text>("num", need.transform).gameObject.AddComponent<Outline>();
        Resources.Register("Prefabs/UI/Lobby/diaoyutan/duihuanxuyao", need);
    }

    /// <summary>The lobby objects the pond reaches: the pond building, the lobby camera (CameraMotion), the menu bear, the HUD's panel parents,
    /// tutorial pointer, red dots and pond level marks, the dialogs and the shop. HUDControl stays disabled: the lobby HUD's own start-up is the lobby scene's.</summary>
    public static diaoyutanScript DiaoyuLobby()
    {
        DiaoyutanPanels();
        GameObject canvas = Inactive("Canvas", null, typeof(RectTransform));
        Transform c = canvas.transform;
        HUDControl hud = canvas.AddComponent<HUDControl>();
        hud.enabled = false;
        foreach (FieldInfo f in typeof(HUDControl).GetFields())
            if (f.Name.EndsWith("Hongdian") && f.FieldType == typeof(GameObject)) f.SetValue(hud, Obj(f.Name, c));
        hud.jianzhuHongdian = Objs("jianzhuHongdian", c, 5);
        hud.diaoyutanLv = Objs("diaoyutanLv", c, 5);
        hud.diaoyutanUp = Obj("diaoyutanUp", c);
        hud.closeButton = Obj("closeButton", c);
        hud.parent = UI<RectTransform>("parent", c);
        hud.parent1 = UI<RectTransform>("parent1", c);
        hud.gaoloangBg = Obj("gaoloangBg", c);
        hud.yd_shouzhi = UI<RectTransform>("yd_shouzhi", c);
        Dialogs(c);

        GameObject shop = Inactive("Shop", null, typeof(RectTransform));
        Shop sh = shop.AddComponent<Shop>();
        Obj("body", shop.transform).AddComponent<openZijiemian>();
        sh.biaoqian = Objs("biaoqian", shop.transform, 5);
        sh.item = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            sh.item[i] = Obj("item" + i, shop.transform).transform;
            for (int j = 0; j < 3; j++) UI<Text>("t" + j, sh.item[i]);
        }
        sh.goldNum = UI<Text>("goldNum", shop.transform);
        sh.diamondNum = UI<Text>("diamondNum", shop.transform);
        sh.goumaiNum = UI<Text>("goumaiNum", shop.transform);
        Resources.Register("Prefabs/UI/Shop/Shop", shop);

        GameObject cam = Inactive("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        cam.AddComponent<PhysicsRaycaster>();
        cam.AddComponent<CameraMotion>();
        cam.transform.localPosition = new Vector3(0, 5, -20);
        GameObject bear = Inactive("InterfaceBear");
        InterfaceBear ib = bear.AddComponent<InterfaceBear>();
        ib.animation = bear.AddComponent<Animation>();
        ib.render = Inactive("body", bear.transform).AddComponent<SkinnedMeshRenderer>();
        ib.render.material = new Material("bear");
        foreach (FieldInfo f in typeof(MenuBearBase).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(ib, Inactive(f.Name, bear.transform));
        ib.tx_haqi_position = bear.transform;
        GameObject building = Inactive("diaoyutan");
        building.AddComponent<BoxCollider>();
        building.transform.localPosition = new Vector3(10, 0, 5);
        diaoyutanScript d = building.AddComponent<diaoyutanScript>();
        EventTrigger.Entry e = new EventTrigger.Entry();
        e.callback.AddListener(x => d.click());
        building.AddComponent<EventTrigger>().triggers.Add(e);
        foreach (GameObject go in new[] { canvas, cam, bear, building }) go.SetActive(true);
        return d;
    }

    // DialogManager2D with its speech-bubble prefab; a tap on the bubble says the next line.
    static DialogManager2D Dialogs(Transform parent)
    {
        DialogManager2D dm = UI<DialogManager2D>("DialogManager2D", parent);
        GameObject bubble = Inactive("DialogCanvas", null, typeof(RectTransform));
        bubble.AddComponent<DialogCanvas>().qiPao = Sprites("qipao", 3);
        UI<Text>("Text", UI<Image>("qipao", bubble.transform).transform);
        bubble.AddComponent<Button>().onClick.AddListener(dm.next);
        Resources.Register("DialogCanvas", bubble);
        dm.dialogPrefab = bubble;
        return dm;
    }

    // A panel prefab whose body (child 0) scales in and out with openZijiemian.
    static GameObject Panel(string name, out Transform body)
    {
        GameObject root = Inactive(name, null, typeof(RectTransform));
        body = Obj("body", root.transform).transform;
        body.gameObject.AddComponent<openZijiemian>();
        return root;
    }

    static GameObject Obj(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject[] Objs(string name, Transform parent, int n)
    {
        GameObject[] a = new GameObject[n];
        for (int i = 0; i < n; i++) a[i] = Obj(name + i, parent);
        return a;
    }

    static T UI<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Obj(name, parent);
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    static Sprite[] Sprites(string name, int n)
    {
        Sprite[] a = new Sprite[n];
        for (int i = 0; i < n; i++) a[i] = Blank<Sprite>(name + i);
        return a;
    }

    static Button Btn(string name, Transform parent, UnityAction call)
    {
        Button b = UI<Button>(name, parent);
        b.onClick.AddListener(call);
        return b;
    }

    // A button wired in the inspector to a method that takes an argument.
    static Button Btn(string name, Transform parent, MonoBehaviour target, string method, object arg)
    {
        return Btn(name, parent, new Call { target = target, method = method, arg = arg }.Run);
    }

    [Serializable]
    class Call
    {
        public MonoBehaviour target;
        public string method;
        public object arg;

        public void Run() { target.GetType().GetMethod(method).Invoke(target, new[] { arg }); }
    }

    static void Field(object o, string name, object value)
    {
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
    }
}

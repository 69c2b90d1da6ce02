// The host's part for the lobby and level panels: each panel prefab as the project's assets hold it, and the least of the lobby, level and fishing scenes they open under.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The level scene as far as its panels need it: the HUD canvas with GameHUDControl and its parent, StageManager with the bear, and the panels the HUD opens.</summary>
    public static GameHUDControl PanelLevel()
    {
        GameObject canvas = Inactive("GameHUD", null, typeof(RectTransform));
        GameHUDControl h = canvas.AddComponent<GameHUDControl>();
        h.parent = Ui("parent", canvas.transform).transform;
        h.wuqiWeiyongyou = Kids<GameObject>(canvas.transform, "wuqiWeiyongyou", 4);
        h.wuqiYiyongyou = Kids<GameObject>(canvas.transform, "wuqiYiyongyou", 4);
        h.wuqiYishiyong = Kids<GameObject>(canvas.transform, "wuqiYishiyong", 4);
        h.baoxiang = Ui("baoxiang", canvas.transform).transform;
        for (int i = 0; i < 7; i++)
        {
            GameObject slot = Ui("slot" + i, h.baoxiang);
            Ui("bg", slot.transform);
            Ui("box", slot.transform, typeof(Image));
        }
        h.juqingrenwu = Ui("juqingrenwu", canvas.transform);
        Fill(h.juqingrenwu.AddComponent<juqingScript>(), h.juqingrenwu.transform);
        h.winPanel = Prefab<WinScript>("Prefabs/UI/GameHUD/winPanel", null).gameObject;
        Fill(h, canvas.transform, 9);
        Kids<GameObject>(h.bottomPanel.transform, "b", 2);
        NetWaiting(canvas.transform);
        GameObject stage = Inactive("StageManager");
        stage.AddComponent<StageManager>().battleBear = Inactive("bear", stage.transform);
        stage.GetComponent<StageManager>().battleBear.AddComponent<BattlePlayer>();
        stage.transform.GetChild(0).gameObject.SetActive(true);
        LevelPanels();
        stage.SetActive(true);
        canvas.SetActive(true);
        return h;
    }

    /// <summary>The lobby scene as far as its panels need it: the HUD canvas with HUDControl and its parents, the camera with the wheel bear and the interface bear, and the panels the lobby opens.</summary>
    public static HUDControl PanelLobby()
    {
        GameObject canvas = Inactive("Canvas", null, typeof(RectTransform));
        HUDControl h = canvas.AddComponent<HUDControl>();
        h.parent = Ui("parent", canvas.transform).transform;
        h.parent1 = Ui("parent1", canvas.transform).transform;
        foreach (string s in new[] { "juesejiesuo", "wuqijiesuo", "zongnengli" })
        {
            GameObject o = Ui(s, canvas.transform);
            Ui("Text", o.transform, typeof(Text));
            Ui("Image", o.transform, typeof(Image));
            typeof(HUDControl).GetField(s).SetValue(h, o);
        }
        h.jubaopen = Ui("jubaopen", canvas.transform, typeof(Image));
        h.tiaozhan = Kids<GameObject>(canvas.transform, "tiaozhan", 2);
        h.tiaozhan[1].AddComponent<Image>();
        h.putong = Kids<GameObject>(canvas.transform, "putong", 2);
        Fill(h, canvas.transform);
        NetWaiting(canvas.transform);
        GameObject cam = Inactive("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        CameraMotion cm = cam.AddComponent<CameraMotion>();
        cm.turntableBear = Bear<TurntableBear>("TurntableBear", cam.transform);
        cm.interfaceBear = Bear<InterfaceBear>("InterfaceBear", cam.transform);
        cm.chooseLevelBear = Bear<ChooseLevelBear>("ChooseLevelBear", cam.transform);
        cm.XuanGuanXiangJi_Script = Inactive("XuanGuanXiangJi", cam.transform);
        foreach (string s in new[] { "baoxiangScript", "duanzaoScript" }) Inactive(s, cam.transform).AddComponent(Type.GetType(s + ",Game")).gameObject.SetActive(true);
        LobbyPanels();
        cam.SetActive(true);
        canvas.SetActive(true);
        return h;
    }

    static T Bear<T>(string name, Transform parent) where T : MenuBearBase
    {
        GameObject go = Ui(name, parent, typeof(Animation));
        T b = go.AddComponent<T>();
        FieldInfo anim = typeof(T).GetField("animation", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        anim?.SetValue(b, go.GetComponent<Animation>());
        return Fill(b, go.transform);
    }

    /// <summary>The net-waiting overlay the requests show: obj covers the screen, dengdai spins.</summary>
    static netWaitingScript NetWaiting(Transform parent)
    {
        GameObject go = Ui("netWaiting", parent);
        netWaitingScript w = go.AddComponent<netWaitingScript>();
        w.obj = Ui("obj", go.transform);
        w.dengdai = Ui("dengdai", go.transform);
        Ui("quan", w.dengdai.transform);
        w.obj.SetActive(false);
        return w;
    }

    static void LevelPanels()
    {
        Shops();
        Panel<fuhuoScript>("Prefabs/UI/GameHUD/fuhuoPanel", (p, bg) => { Wired(Ui("fuhuo", bg), p, "fuhuo"); Wired(Ui("close", bg), p, "close"); });
        Prefab<qiangjinbiScript>("Prefabs/UI/GameHUD/qiangjinbiPanel", (p, bg) =>
        {
            Wired(Ui("qiangjinbi", bg), p, "qiangjinbi");
            p.goldQueding = Ui("goldQueding", bg);
            Wired(p.goldQueding, p, "buyGold");
            p.baojinbi = Ui("baojinbi", bg).AddComponent<ParticleSystem>();
        });
        Prefab<LoseScript>("Prefabs/UI/GameHUD/losePanel", (p, bg) => p.yijianmanji = Ui("yijianmanji", bg, typeof(Image)));
        Panel<huodebaoxiangScript>("Prefabs/UI/GameHUD/huodebaoxiangPanel", (p, bg) =>
        {
            p.baoxiang = Boxes(bg, 3);
            Wired(Ui("open", bg), p, "open");
            Wired(Ui("close", bg), p, "close", true);
        });
        ChestOpening();
        Panel<xinwuqiScript>("Prefabs/UI/GameHUD/xinwuqiPanel", (p, bg) => Wired(Ui("close", bg), p, "close"));
        Panel<choujiangScript>("Prefabs/UI/GameHUD/choujiangPanel", (p, bg) =>
        {
            for (int i = 0; i < 6; i++) Wired(Ui("card" + i, bg), p, "openItem", i);
            Wired(Ui("buyAll", bg), p, "buyAll");
        });
        Panel<date_panel_Script>("Prefabs/UI/GameHUD/date_panel", (p, bg) =>
        {
            p.time = Kids<Text>(bg, "time", 3);
            p.defen = Kids<Text>(bg, "defen", 3);
            p.jindutiao = Kids<Image>(bg, "jindutiao", 2);
            p.jindu = Kids<Text>(bg, "jindu", 2);
        });
        Prefab<fenxiangScript>("Prefabs/UI/Public/fenxiangPanel", (p, bg) =>
        {
            p.fenxiangButton = Kids<RectTransform>(bg, "fenxiangButton", 2);
            Wired(p.fenxiangButton[0].gameObject, p, "fenxiang1");
            Wired(p.fenxiangButton[1].gameObject, p, "fenxiang2");
        });
        Panel<juesetuijian_panel_Script>("Prefabs/UI/Lobby/juesetuijian_panel", (p, bg) =>
        {
            p.rmb15 = Ui("rmb15", bg, typeof(Image));
            p.rmb29 = Ui("rmb29", bg, typeof(Image));
            Wired(p.rmb15, p, "buy");
            Wired(p.rmb29, p, "buy");
            Wired(Ui("close", bg), p, "close", true);
        });
    }

    static void LobbyPanels()
    {
        Shops();
    }

    /// <summary>The shop and the gift pack the not-enough cases open.</summary>
    static void Shops()
    {
        Chongshi();
        Panel<Shop>("Prefabs/UI/Shop/Shop", (p, bg) =>
        {
            p.item = Kids<Transform>(bg, "item", 5);
            foreach (Transform t in p.item) Kids<Text>(t, "t", 3);
        });
        Panel<LibaoScript>("Prefabs/UI/Shop/Libao", (p, bg) =>
        {
            p.libao = Kids<GameObject>(bg, "libao", 4);
            p.jiangli = Kids<Image>(bg, "jiangli", 4);
            foreach (Image i in p.jiangli) Ui("num", i.transform, typeof(Text));
        });
    }

    /// <summary>The retry dialog the net-waiting overlay opens when a request got no answer.</summary>
    static void Chongshi()
    {
        Panel<chongshiScript>("Prefabs/UI/Public/chongshiPanel", (p, bg) => { Wired(Ui("queding", bg), p, "queding"); Wired(Ui("close", bg), p, "close", true); });
    }

    static void ChestOpening()
    {
        Panel<baoxiangOpen_panel_Script>("Prefabs/UI/Lobby/baowuku/baoxiangOpen_panel", (p, bg) =>
        {
            p.baoxiang = Boxes(bg, 3);
            p.queding = Ui("queding", bg);
            Wired(p.queding, p, "close");
        });
        Prefab<baoxiangItemScript>("Prefabs/UI/Lobby/baowuku/item", null);
    }

    /// <summary>Chests as the panels hold them: each with UI_TreasureBox and its Animator below.</summary>
    static GameObject[] Boxes(Transform under, int n)
    {
        GameObject[] boxes = Kids<GameObject>(under, "baoxiang", n);
        foreach (GameObject b in boxes)
        {
            Ui("anim", b.transform, typeof(Animator));
            b.AddComponent<UI_TreasureBox>();
        }
        return boxes;
    }

    /// <summary>A panel prefab: the root holds the script, child 0 is the window openZijiemian scales; the script's fields sit in the window. Registered under path.</summary>
    public static T Panel<T>(string path, Action<T, Transform> build, int n = 5) where T : MonoBehaviour
    {
        return Prefab(path, build, n, typeof(openZijiemian));
    }

    public static T Prefab<T>(string path, Action<T, Transform> build, int n = 5, params Type[] window) where T : MonoBehaviour
    {
        GameObject root = Inactive(System.IO.Path.GetFileName(path), null, typeof(RectTransform));
        T t = root.AddComponent<T>();
        Transform bg = Ui("bg", root.transform, window).transform;
        build?.Invoke(t, bg);
        Fill(t, bg, n);
        Resources.Register(path, root);
        return t;
    }

    /// <summary>Sets the inspector fields a script's prefab fills and the builder left empty: each GameObject, Transform or engine
    /// component is an object of its own two holders named after the field beneath 'under' (n of them for an array); each Sprite is a blank one.</summary>
    public static T Fill<T>(T c, Transform under, int n = 5) where T : Component
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))) continue;
                Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (e != typeof(Sprite) && e != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(e) && e.Assembly == typeof(Component).Assembly)) continue;
                object v = f.GetValue(c);
                if (v is Array a ? a.Length > 0 : v as UnityEngine.Object != null) continue;
                if (f.FieldType.IsArray) f.SetValue(c, Kids(e, under, f.Name, e == typeof(Sprite) ? 21 : n));
                else f.SetValue(c, Make(e, f.Name, e == typeof(Sprite) ? null : Holder(f.Name, under)));
            }
        return c;
    }

    public static T[] Kids<T>(Transform under, string name, int n) { return (T[])Kids(typeof(T), under, name, n); }

    static Array Kids(Type e, Transform under, string name, int n)
    {
        Transform holder = e == typeof(Sprite) ? null : Holder(name, under);
        Array arr = Array.CreateInstance(e, n);
        for (int i = 0; i < n; i++) arr.SetValue(Make(e, name + i, holder), i);
        return arr;
    }

    // Two levels between a field's object and 'under', so that what the code does to its parent's parent stays with the field.
    static Transform Holder(string name, Transform under) { return Ui(name, Ui(name, under).transform).transform; }

    static object Make(Type e, string name, Transform parent)
    {
        if (e == typeof(Sprite)) return Blank<Sprite>(name);
        GameObject go = Ui(name, parent);
        if (e == typeof(GameObject)) return go;
        return e.IsAssignableFrom(typeof(RectTransform)) ? go.transform : go.GetComponent(e) ?? go.AddComponent(e);
    }

    /// <summary>A UI object (RectTransform) under parent, with the given components.</summary>
    public static GameObject Ui(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>A button on go whose OnClick entry calls method on target with the argument typed in the inspector.</summary>
    public static Button Wired(GameObject go, MonoBehaviour target, string method, object arg = null)
    {
        Button b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        OnClickEntry e = go.AddComponent<OnClickEntry>();
        e.target = target;
        e.method = method;
        e.arg = arg == null ? null : Convert.ToString(arg);
        b.onClick.AddListener(e.Call);
        return b;
    }
}

/// <summary>A Button's OnClick entry as the inspector keeps it: the target, the method's name and its argument.</summary>
public class OnClickEntry : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    public string arg;

    public void Call()
    {
        MethodInfo m = target.GetType().GetMethod(method);
        ParameterInfo[] ps = m.GetParameters();
        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType) }, null);
    }
}

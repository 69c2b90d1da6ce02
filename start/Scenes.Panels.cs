// The host's part for the lobby and level panels: each panel prefab as the project's assets hold it, and the least of the lobby, level and fishing scenes they open under.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The net-waiting overlay the requests show: obj covers the screen, dengdai spins.</summary>
    static netWaitingScript NetWaiting(Transform parent)
    {
        GameObject go = Ui("netWaiting", parent);
        netWaitingScript w = go.AddComponent<netWaitingScript>();
        w.obj = Ui("obj", go.transform);
        w.dengdai = Ui("dengdai", go.transform);
        Ui("quan", w.dengdai.transform);
        // obj starts inactive, so the overlay as built covers nothing; dengdai and its quan child
        // stay active.
        w.obj.SetActive(false);
        return w;
    }

    /// <summary>The panel prefabs a level opens besides its pause, lose and revive panels: grab gold, the chest found, new weapon,
    /// flip-card, statistics and share.</summary>
    static void InLevelPanels()
    {
        // Built with Prefab rather than Panel, so bg gets no openZijiemian and the window is not
        // scaled the way Panel-built windows are.
        Prefab<qiangjinbiScript>("Prefabs/UI/GameHUD/qiangjinbiPanel", (p, bg) =>
        {
            Wired(Ui("qiangjinbi", bg), p, "qiangjinbi");
            p.goldQueding = Ui("goldQueding", bg);
            Wired(p.goldQueding, p, "buyGold");
            p.goldClose = Ui("goldClose", bg);
            // The true argument is stored as the string "True" and converted back to the close
            // method's parameter type when clicked.
            Wired(p.goldClose, p, "close", true);
            // The ParticleSystem sits on a RectTransform object under bg like every other field
            // here.
            p.baojinbi = Ui("baojinbi", bg).AddComponent<ParticleSystem>();
        });
        Panel<huodebaoxiangScript>("Prefabs/UI/GameHUD/huodebaoxiangPanel", (p, bg) =>
        {
            p.baoxiang = Boxes(bg, 3);
            Wired(Ui("open", bg), p, "open");
            Wired(Ui("close", bg), p, "close", true);
        });
        // LobbyPanels calls ChestOpening too, so both routes register the same two paths.
        ChestOpening();
        Panel<xinwuqiScript>("Prefabs/UI/GameHUD/xinwuqiPanel", (p, bg) => Wired(Ui("close", bg), p, "close"));
        Panel<choujiangScript>("Prefabs/UI/GameHUD/choujiangPanel", (p, bg) =>
        {
            // Wired turns each index into a string at once ("0" to "5"), so the loop variable is
            // not captured.
            for (int i = 0; i < 6; i++) Wired(Ui("card" + i, bg), p, "openItem", i);
            Wired(Ui("buyAll", bg), p, "buyAll");
        });
        Panel<date_panel_Script>("Prefabs/UI/GameHUD/data_panel", (p, bg) =>
        {
            // Kids puts a holder pair bg/time/time under bg and time0, time1 and time2 beneath it,
            // one Text each.
            p.time = Kids<Text>(bg, "time", 3);
            p.defen = Kids<Text>(bg, "defen", 3);
            p.jindutiao = Kids<Image>(bg, "jindutiao", 2);
            p.jindu = Kids<Text>(bg, "jindu", 2);
            Wired(Ui("close", bg), p, "close", true);
        });
        Prefab<fenxiangScript>("Prefabs/UI/Public/fenxiangPanel", (p, bg) =>
        {
            // Make hands back each object's RectTransform itself, because RectTransform is
            // assignable to the element type; the two are then wired by index.
            p.fenxiangButton = Kids<RectTransform>(bg, "fenxiangButton", 2);
            Wired(p.fenxiangButton[0].gameObject, p, "fenxiang1");
            Wired(p.fenxiangButton[1].gameObject, p, "fenxiang2");
            Wired(Ui("close", bg), p, "close", true);
        });
    }

    /// <summary>The panel prefabs the lobby opens.</summary>
    public static void LobbyPanels()
    {
        // Shops runs first and registers the retry dialog through Chongshi as well.
        Shops();
        ChestOpening();
        // Days returns the object it was given, so huodongObj holds the days container itself.
        Panel<denglujiangli_panel_Script>("Prefabs/UI/Lobby/denglujiangli_panel", (p, bg) => p.huodongObj = Days(Ui("days", bg), p));
        // All three paths get the same huodong1_panel_Script type; the builder does not use i, and
        // Panel runs it before the next pass.
        for (int i = 1; i <= 3; i++)
            Panel<huodong1_panel_Script>("Prefabs/UI/Lobby/huodong" + i + "_panel", (p, bg) =>
            {
                Wired(Ui("canyu", bg), p, "canyu", 0);
                Wired(Ui("close", bg), p, "close", true);
                // The time Text is made but kept in no field.
                Ui("time", bg, typeof(Text));
            });
        Panel<huodong_panel_Script>("Prefabs/UI/Lobby/huodong_panel", (p, bg) =>
        {
            p.biaoqianObj = Kids<GameObject>(bg, "biaoqian", 5);
            p.huodongObj = Kids<GameObject>(bg, "huodong", 5);
            for (int i = 0; i < 5; i++)
            {
                // Each tab gets c0 plain, c1 Text, c2 Image and c3 plain, and the tab itself
                // becomes the button passing its index.
                Children(p.biaoqianObj[i], null, typeof(Text), typeof(Image), null);
                Wired(p.biaoqianObj[i], p, "clickBiaoqian", i);
            }
            // Content 0 holds the sign-in days; contents 1, 2 and 4 get the row arrays below, and
            // content 3 the invitation code parts.
            Days(p.huodongObj[0], p);
            p.chongzhifanliObj = Kids<GameObject>(p.huodongObj[1].transform, "chongzhi", 2);
            p.fenxiangfanliObj = Kids<GameObject>(p.huodongObj[2].transform, "fenxiang", 2);
            p.wangzheduanweiObj = Kids<GameObject>(p.huodongObj[4].transform, "wangzhe", 2);
            for (int i = 0; i < 2; i++)
            {
                // Six children c0-c5 (Text, Text, plain, plain, plain, Text); c2 then gets its own
                // Text and plain child.
                Children(Children(p.chongzhifanliObj[i], typeof(Text), typeof(Text), null, null, null, typeof(Text))[2], typeof(Text), null);
                // GetChild(3) is c3 from the line above, because the row had no children before,
                // so Children's order matches child indexes.
                Wired(p.chongzhifanliObj[i].transform.GetChild(3).gameObject, p, "chongzhifanliLingqu", i);
                // f holds Image, Image, plain, Image, Text and plain; f[3] becomes the claim
                // button.
                GameObject[] f = Children(p.fenxiangfanliObj[i], typeof(Image), typeof(Image), null, typeof(Image), typeof(Text), null);
                Wired(f[3], p, "fenxiangfanliLingqu", i);
                GameObject[] w = Children(p.wangzheduanweiObj[i], typeof(Image), typeof(Image), typeof(Text), typeof(Text), null, null, null);
                Wired(w[4], p, "wangzheduanweiLingqu", i);
                // The first two children of both the fenxiang and wangzhe rows each get one Text
                // child.
                foreach (GameObject o in new[] { f[0], f[1], w[0], w[1] }) Children(o, typeof(Text));
            }
            Transform yaoqing = Ui("yaoqing", p.huodongObj[3].transform).transform;
            p.yaoqingma = Ui("yaoqingma", yaoqing, typeof(InputField)).GetComponent<InputField>();
            Ui("hint", yaoqing);
            // fuzhi and tijiao sit directly under content 3, beside yaoqing rather than inside it.
            Wired(Ui("fuzhi", p.huodongObj[3].transform), p, "fuzhi");
            p.tijiaoButton = Ui("tijiao", p.huodongObj[3].transform);
            Wired(p.tijiaoButton, p, "tijiao");
            Wired(Ui("close", bg), p, "close", true);
        });
        Panel<fankui_panel_Script>("Prefabs/UI/Lobby/fankui_panel", (p, bg) =>
        {
            Wired(Ui("tijiao", bg), p, "tijiao");
            Wired(Ui("close", bg), p, "close", true);
        });
        // Text ends up three times: on bg as the window type, on the id child of the root, and on
        // the root, added after Prefab has filled and registered it.
        Prefab<fankuiItem_Script>("Prefabs/UI/Lobby/fankuiItem", (p, bg) => Ui("id", p.transform, typeof(Text)), 5, typeof(Text)).gameObject.AddComponent<Text>();
        Panel<gonggao_panel_Script>("Prefabs/UI/Lobby/gonggao_panel", (p, bg) => Wired(Ui("close", bg), p, "close", true));
        Panel<huoqutujing_panel_Script>("Prefabs/UI/Lobby/huoqutujing_panel", (p, bg) => Wired(Ui("close", bg), p, "close", true));
        // The item root itself is the button calling qianwang; go is a plain child.
        Prefab<huoqutujingItemScript>("Prefabs/UI/Lobby/huoqutujingItem", (p, bg) => { Ui("go", p.transform); Wired(p.gameObject, p, "qianwang"); });
        // With a null builder Prefab skips build and only Fill sets the script's fields.
        Prefab<paomadengScript>("Prefabs/UI/Lobby/jubaopen/paomadeng", null);
        // n is 12, so Fill makes twelve objects for each array field the builder leaves empty.
        Panel<chengjiu_panel_Script>("Prefabs/UI/Lobby/chengjiu/chengjiu_panel", (p, bg) =>
        {
            p.chengjiuListParent = Ui("list", bg, typeof(VerticalLayoutGroup)).transform;
            Wired(Ui("close", bg), p, "close", true);
        }, 12);
        Prefab<chengjiu_obj_Script>("Prefabs/UI/Lobby/chengjiu/chengjiu_obj", (p, bg) =>
        {
            p.gameObject.AddComponent<Image>();
            p.itemContent = Ui("itemContent", bg, typeof(Image)).GetComponent<Image>();
            // Builds the chain itemContent/scroll/view/list, each a plain UI object.
            Ui("list", Ui("view", Ui("scroll", p.itemContent.transform).transform).transform);
            p.qianwangButton = Ui("qianwang", bg);
            p.lingquButton = Ui("lingqu", bg);
            Wired(p.qianwangButton, p, "qianwang");
            Wired(p.lingquButton, p, "lingqu");
            p.jiangliType = Kids<Image>(bg, "jiangliType", 2);
            p.jiangliNum = Kids<Text>(bg, "jiangliNum", 2);
        }, 2);
        // A plain row with no script, built by hand and registered directly below.
        GameObject row = Inactive("chengjiu_obj1", null, typeof(RectTransform));
        // c holds Text, Text and four plain children; c[2] gets an Image and a Text, c[3] two
        // Images with one Text each.
        GameObject[] c = Children(row, typeof(Text), typeof(Text), null, null, null, null);
        Children(c[2], typeof(Image), typeof(Text));
        foreach (GameObject o in Children(c[3], typeof(Image), typeof(Image))) Children(o, typeof(Text));
        Resources.Register("Prefabs/UI/Lobby/chengjiu/chengjiu_obj1", row);
        Panel<renwu_panel_Script>("Prefabs/UI/Lobby/chengjiu/renwu_panel", (p, bg) =>
        {
            // Sprites need no holder, so null is passed as the parent; the two are blank sprites
            // named libao0 and libao1.
            p.libaoSprite = Kids<Sprite>(null, "libao", 2);
            p.libao = Kids<Image>(bg, "libao", 5);
            for (int i = 0; i < 5; i++)
            {
                // Each of the five libao Images gets a Text child and a plain child and passes its
                // index to huoyuelingqu.
                Children(p.libao[i].gameObject, typeof(Text), null);
                Wired(p.libao[i].gameObject, p, "huoyuelingqu", i);
            }
            p.texiao = Ui("texiao", bg);
            Wired(Ui("close", bg), p, "close", true);
        });
        Prefab<renwu_obj_Script>("Prefabs/UI/Lobby/chengjiu/renwu_obj", (p, bg) =>
        {
            p.qianwangButton = Ui("qianwang", bg);
            p.lingquButton = Ui("lingqu", bg);
            Wired(p.qianwangButton, p, "qianwang");
            Wired(p.lingquButton, p, "lingqu");
        });
        Prefab<mail_obj_Script>("Prefabs/UI/Lobby/shezhi/mail_obj", (p, bg) => Wired(p.gameObject, p, "open"));
        Panel<mailInfo_Script>("Prefabs/UI/Lobby/shezhi/mailInfo_panel", (p, bg) =>
        {
            p.fujianObj = Kids<Image>(bg, "fujian", 2);
            // Each attachment Image gets three plain children c0-c2.
            foreach (Image i in p.fujianObj) Children(i.gameObject, null, null, null);
            p.shanchuButton = Ui("shanchu", bg);
            Wired(p.shanchuButton, p, "shanchu");
            Wired(Ui("close", bg), p, "close", true);
        });
        // Only queding is wired on this panel; it has no close button.
        Panel<shanchuMail_panel_Script>("Prefabs/UI/Lobby/shezhi/shanchuMail_panel", (p, bg) => Wired(Ui("queding", bg), p, "queding"));
        // Another Prefab-built panel, so its bg carries no openZijiemian.
        Prefab<baoxiang_panel_Script>("Prefabs/UI/Lobby/baowuku/baoxiang_panel", (p, bg) =>
        {
            p.baoxiang = Boxes(bg, 3);
            // Three plain children are made under shengjiParent and only the first is kept.
            p.shengjiPanel = Children(Ui("shengjiParent", bg), null, null, null)[0].transform;
            p.info = Kids<Text>(bg, "info", 3);
            p.upButton = Ui("up", bg);
            Wired(p.upButton, p, "up");
            p.baoxiangInfoOpen = Ui("baoxiangInfoOpen", bg);
            Wired(p.baoxiangInfoOpen, p, "openBaoxiang");
            // The object named lijiOpen1 passes 1 and lijiOpen0 passes 0, whichever field holds
            // it.
            p.baoxiangInfoLijiOpen = Ui("lijiOpen1", bg);
            Wired(p.baoxiangInfoLijiOpen, p, "lijiOpenBaoxiang", 1);
            p.baoxiangInfoLijiOpen1 = Ui("lijiOpen0", bg);
            Wired(p.baoxiangInfoLijiOpen1, p, "lijiOpenBaoxiang", 0);
            Wired(Ui("close", bg), p, "close", true);
        });
        Resources.Register("Prefabs/UI/Lobby/baowuku/baowuku_baoxiang", Inactive("baowuku_baoxiang", null, typeof(RectTransform)));
        Prefab<duanzao_panel_Script>("Prefabs/UI/Lobby/duanzao_panel", (p, bg) =>
        {
            p.infoText = Kids<Text>(bg, "infoText", 4);
            p.upButton = Ui("up", bg);
            Wired(p.upButton, p, "up");
            Wired(Ui("guize", bg), p, "openGuize");
            Wired(Ui("close", bg), p, "close", true);
        });
        // Registered under the GameHUD path, though only LobbyPanels builds it.
        Panel<baoshixiangqianScript>("Prefabs/UI/GameHUD/baoshixiangqianPanel", (p, bg) => Wired(Ui("close", bg), p, "close", true));
    }

    /// <summary>The seven days of the sign-in: days 1-6 hold the icon (with its count), the claimed mark, the day and the glow; day 7 the claimed mark and the glow.</summary>
    static GameObject Days(GameObject days, MonoBehaviour panel)
    {
        // Days are indexed 0-6 and each passes its index to qiandao.
        for (int i = 0; i < 7; i++)
        {
            GameObject d = Ui("day" + i, days.transform, typeof(Image));
            // Days 0-5 get Image, plain, Text and plain children; day 6 only two plain ones.
            GameObject[] k = i < 6 ? Children(d, typeof(Image), null, typeof(Text), null) : Children(d, null, null);
            // The count Text goes under the icon (k[0]) rather than beside it.
            if (i < 6) Children(k[0], typeof(Text));
            Wired(d, panel, "qiandao", i);
        }
        return days;
    }

    /// <summary>One child of go per type (null: a plain object), in order.</summary>
    static GameObject[] Children(GameObject go, params Type[] types)
    {
        GameObject[] res = new GameObject[types.Length];
        // Children are named c0, c1 and so on by position, so names are unique within one call
        // and, on an object with no earlier children, match GetChild indexes.
        for (int i = 0; i < types.Length; i++) res[i] = types[i] == null ? Ui("c" + i, go.transform) : Ui("c" + i, go.transform, types[i]);
        return res;
    }

    /// <summary>The shop, the gift pack and the bear recommendation that the lobby and the level open when something is short.</summary>
    static void Shops()
    {
        Chongshi();
        Panel<Shop>("Prefabs/UI/Shop/Shop", (p, bg) =>
        {
            string[] tabs = { "openGold", "openDiamond", "openPower", "openYuer", "openChoujiangjuan" };
            p.biaoqian = new GameObject[5];
            // Each tab object is wired to the method of its own name; Wired returns the Button on
            // that tab, so xuanzhong lands under the tab, e.g. i = 1 puts openDiamond/xuanzhong
            // into biaoqian[1].
            for (int i = 0; i < 5; i++) p.biaoqian[i] = Ui("xuanzhong", Wired(Ui(tabs[i], bg), p, tabs[i]).transform);
            p.item = Kids<Transform>(bg, "item", 5);
            for (int i = 0; i < 5; i++)
            {
                Children(p.item[i].gameObject, typeof(Text), typeof(Text), null);
                Wired(p.item[i].gameObject, p, "buy", i);
            }
            Wired(Ui("close", bg), p, "close", true);
        });
        Panel<LibaoScript>("Prefabs/UI/Shop/Libao", (p, bg) =>
        {
            p.libao = Kids<GameObject>(bg, "libao", 4);
            p.jiangli = Kids<Image>(bg, "jiangli", 4);
            foreach (Image i in p.jiangli) Ui("num", i.transform, typeof(Text));
            p.goumai = Ui("goumai", bg);
            p.lingqu = Ui("lingqu", bg);
            // Both goumai and lingqu call buy with no argument.
            Wired(p.goumai, p, "buy");
            Wired(p.lingqu, p, "buy");
            Wired(Ui("close", bg), p, "close", true);
        });
        Panel<juesetuijian_panel_Script>("Prefabs/UI/Lobby/juesetuijian_panel", (p, bg) =>
        {
            p.rmb15 = Ui("rmb15", bg, typeof(Image));
            p.rmb29 = Ui("rmb29", bg, typeof(Image));
            Wired(p.rmb15, p, "buy");
            Wired(p.rmb29, p, "buy");
            // The field is assigned inside the call, so it holds the same object that is wired.
            Wired(p.chakanxiangqing = Ui("chakanxiangqing", bg), p, "xiangqing", true);
            Wired(p.shiyongtuijian = Ui("shiyongtuijian", bg), p, "shiyong", true);
            Wired(Ui("close", bg), p, "close", true);
        });
    }

    /// <summary>The retry dialog the net-waiting overlay opens when a request got no answer.</summary>
    static void Chongshi()
    {
        Panel<chongshiScript>("Prefabs/UI/Public/chongshiPanel", (p, bg) => { Wired(Ui("queding", bg), p, "queding"); Wired(Ui("close", bg), p, "close", true); });
    }

    /// <summary>
    /// Registers the chest opening panel and its item prefab; called from both the lobby and the
    /// level.
    /// </summary>
    static void ChestOpening()
    {
        Panel<baoxiangOpen_panel_Script>("Prefabs/UI/Lobby/baowuku/baoxiangOpen_panel", (p, bg) =>
        {
            p.baoxiang = Boxes(bg, 3);
            p.queding = Ui("queding", bg);
            // queding is wired to close with no argument.
            Wired(p.queding, p, "close");
        });
        Prefab<baoxiangItemScript>("Prefabs/UI/Lobby/baowuku/item", null);
    }

    /// <summary>Chests as the panels hold them: each with UI_TreasureBox and its Animator below.</summary>
    static GameObject[] Boxes(Transform under, int n)
    {
        // The chests land under bg/baoxiang/baoxiang as baoxiang0 to baoxiang(n-1).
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
        // Passing openZijiemian as the window type puts that component on bg; n keeps its default
        // of 5 unless given.
        return Prefab(path, build, n, typeof(openZijiemian));
    }

    public static T Prefab<T>(string path, Action<T, Transform> build, int n = 5, params Type[] window) where T : MonoBehaviour
    {
        // The root is named after the last path segment, e.g. "Prefabs/UI/Shop/Shop" gives "Shop".
        GameObject root = Inactive(System.IO.Path.GetFileName(path), null, typeof(RectTransform));
        T t = root.AddComponent<T>();
        // bg is the root's only child made here, so it is child 0, and it carries whatever window
        // types were passed.
        Transform bg = Ui("bg", root.transform, window).transform;
        build?.Invoke(t, bg);
        // Fill runs after build, so it only fills fields the builder left null or as empty arrays.
        Fill(t, bg, n);
        Resources.Register(path, root);
        return t;
    }

    /// <summary>Sets the inspector fields a script's prefab fills and the builder left empty: each GameObject, Transform or engine
    /// component is an object of its own two holders named after the field beneath 'under' (n of them for an array); each Sprite is a blank one.</summary>
    public static T Fill<T>(T c, Transform under, int n = 5) where T : Component
    {
        // Walks from the script's own type up to, but not including, MonoBehaviour; DeclaredOnly
        // makes each level report just its own fields, so none is seen twice.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Keeps the fields Unity serializes: public or marked SerializeField, and not
                // marked HideInInspector.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))) continue;
                Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // Beyond Sprite and GameObject, only component types from the same assembly as
                // Component pass; project scripts and components from other assemblies are
                // skipped.
                if (e != typeof(Sprite) && e != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(e) && e.Assembly == typeof(Component).Assembly)) continue;
                object v = f.GetValue(c);
                // A non-empty array or a non-null object is left alone; an empty array or a null
                // reference (by UnityEngine.Object's equality) gets filled.
                if (v is Array a ? a.Length > 0 : v as UnityEngine.Object != null) continue;
                // Sprite arrays get 21 items and others n; e.g. an empty Text[] field named time
                // with n = 5 gives bg/time/time/time0 to time4, while a single field gets one
                // object under its holder, and a single Sprite needs none.
                if (f.FieldType.IsArray) f.SetValue(c, Kids(e, under, f.Name, e == typeof(Sprite) ? 21 : n));
                else f.SetValue(c, Make(e, f.Name, e == typeof(Sprite) ? null : Holder(f.Name, under)));
            }
        return c;
    }

    public static T[] Kids<T>(Transform under, string name, int n) { return (T[])Kids(typeof(T), under, name, n); }

    static Array Kids(Type e, Transform under, string name, int n)
    {
        // Sprites are assets, not scene objects, so they get no holder and under may be null.
        Transform holder = e == typeof(Sprite) ? null : Holder(name, under);
        Array arr = Array.CreateInstance(e, n);
        for (int i = 0; i < n; i++) arr.SetValue(Make(e, name + i, holder), i);
        return arr;
    }

    // Two levels between a field's object and 'under', so that what the code does to its parent's parent stays with the field.
    static Transform Holder(string name, Transform under) { return Ui(name, Ui(name, under).transform).transform; }

    static object Make(Type e, string name, Transform parent)
    {
        // Blank<Sprite> is called with the name as given; a sprite needs no GameObject.
        if (e == typeof(Sprite)) return Blank<Sprite>(name);
        GameObject go = Ui(name, parent);
        if (e == typeof(GameObject)) return go;
        // Transform or RectTransform asks (and any type those are assignable to) return the
        // object's RectTransform; otherwise an existing component is reused before one is added.
        return e.IsAssignableFrom(typeof(RectTransform)) ? go.transform : go.GetComponent(e) ?? go.AddComponent(e);
    }

    /// <summary>A UI object (RectTransform) under parent, with the given components.</summary>
    public static GameObject Ui(string name, Transform parent, params Type[] types)
    {
        // Every object starts with a RectTransform, so Transform lookups on it return
        // RectTransforms.
        GameObject go = new GameObject(name, typeof(RectTransform));
        // worldPositionStays false keeps the local values as they are; a null parent leaves the
        // object at the scene root.
        go.transform.SetParent(parent, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>A button on go whose OnClick entry calls method on target with the argument typed in the inspector.</summary>
    public static Button Wired(GameObject go, MonoBehaviour target, string method, object arg = null)
    {
        // An existing Button is reused, so wiring the same object twice adds a second listener to
        // one Button.
        Button b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        // Each call adds its own OnClickEntry, so one object can hold several entries.
        OnClickEntry e = go.AddComponent<OnClickEntry>();
        e.target = target;
        e.method = method;
        // The argument is kept as text, e.g. 1 as "1" and true as "True".
        e.arg = arg == null ? null : Convert.ToString(arg);
        // The listener is added at runtime, so it is not a persistent inspector entry.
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
        // GetMethod finds only public methods by name and throws AmbiguousMatchException if the
        // name is overloaded.
        MethodInfo m = target.GetType().GetMethod(method);
        ParameterInfo[] ps = m.GetParameters();
        // A method with no parameters gets no arguments; otherwise the string is converted to the
        // first parameter's type, e.g. "2" to int 2 or "True" to true, and DoNotWrapExceptions
        // lets the method's own exceptions surface unwrapped.
        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType) }, null);
    }
}

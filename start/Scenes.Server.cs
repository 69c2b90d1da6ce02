// The host's part for the server jobs: the lobby objects and the panel prefabs that show what the server sends, as the lobby scene and the prefabs hold them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Fills each empty inspector field of an engine type with a placeholder (arrays hold 5 objects or 9 assets), each object under a holder named after the field, as a prefab's references would; a GameObject placeholder is an Image with a Text and an Image child.</summary>
    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.DeclaringType.Assembly == typeof(Component).Assembly || !(t.Namespace ?? "").StartsWith("UnityEngine") || !typeof(UnityEngine.Object).IsAssignableFrom(t)
                || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(c) is UnityEngine.Object o && o || f.FieldType.IsArray && f.GetValue(c) != null) continue;
            Transform holder = typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) ? UI(f.Name, c.transform).transform : null;
            if (!f.FieldType.IsArray) { f.SetValue(c, Holder(t, f.Name, holder)); continue; }
            Array a = Array.CreateInstance(t, holder == null ? 9 : 5);
            for (int i = 0; i < a.Length; i++) a.SetValue(Holder(t, f.Name + i, holder), i);
            f.SetValue(c, a);
        }
        return c;
    }

    static object Holder(Type t, string name, Transform holder)
    {
        if (holder == null) return Activator.CreateInstance(t);
        GameObject go = UI(name, holder);
        if (t != typeof(GameObject)) return typeof(Transform).IsAssignableFrom(t) ? go.transform : (object)go.AddComponent(t);
        go.AddComponent<Image>();
        UI("text", go.transform, typeof(Text));
        UI("icon", go.transform, typeof(Image));
        return go;
    }

    /// <summary>A panel prefab: the root with the panel script, its first child the openZijiemian frame its close() shuts; registered under path when given.</summary>
    public static T Panel<T>(string path, Action<T> before = null) where T : Component
    {
        GameObject root = Inactive(typeof(T).Name, null, typeof(RectTransform));
        UI("bg", root.transform, typeof(openZijiemian));
        T panel = root.AddComponent<T>();
        if (before != null) before(panel);
        Fill(panel);
        if (path != null) Resources.Register(path, root);
        return panel;
    }

    static T Show<T>(T panel, Transform parent) where T : Component
    {
        panel.transform.SetParent(parent, false);
        panel.gameObject.SetActive(true);
        return panel;
    }

    /// <summary>The lobby objects the server's replies land in: the HUD with its network wait overlay, the honour stone, the lobby camera with the wheel bear, the lottery notice list and the rank building; and the panel prefabs they open.</summary>
    public static HUDControl NetLobby()
    {
        GameObject canvas = Inactive("Canvas", null, typeof(RectTransform));
        HUDControl hud = Fill(canvas.AddComponent<HUDControl>());
        hud.topPanel.gameObject.SetActive(false);
        netWaitingScript wait = UI("netWaiting", canvas.transform).AddComponent<netWaitingScript>();
        wait.obj = UI("obj", wait.transform);
        wait.dengdai = UI("dengdai", wait.obj.transform);
        UI("quan", wait.dengdai.transform);
        wait.obj.SetActive(false);

        GameObject stone = Inactive("HonorStone");
        HonorStoneRank hs = stone.AddComponent<HonorStoneRank>();
        hs.ParentNum = Inactive("Num", stone.transform).transform;
        hs.ScoreNumbers = new SpriteRenderer[6];
        for (int i = 0; i < 7; i++)
        {
            SpriteRenderer sr = Inactive("n" + i, hs.ParentNum).AddComponent<SpriteRenderer>();
            sr.gameObject.SetActive(true);
            if (i > 0) hs.ScoreNumbers[i - 1] = sr;
        }
        hs.ParentNum.gameObject.SetActive(true);
        hs.weiShangBang = Inactive("weiShangBang", stone.transform, typeof(SpriteRenderer));
        Fill(hs);

        GameObject cam = Inactive("ZhuChengCamera", null, typeof(Camera), typeof(Animator));
        CameraMotion cm = cam.AddComponent<CameraMotion>();
        cm.turntableBear = Inactive("TurntableBear", null, typeof(Animation)).AddComponent<TurntableBear>();
        cm.turntableBear.animation = cm.turntableBear.GetComponent<Animation>();
        foreach (string s in new[] { "zhuanpan", "tanshou", "fengmianidle" })
            cm.turntableBear.animation.AddClip(new AnimationClip { name = s, length = 2 }, s);
        Fill(cm.turntableBear);

        NoticePlat np = UI("NoticePlat", canvas.transform).AddComponent<NoticePlat>();
        np.item = Panel<NoticeItem>("Prefabs/UI/Lobby/jubaopen/NoticeItem").gameObject;

        leyuanScript leyuan = Inactive("leyuan").AddComponent<leyuanScript>();

        Panel<mail_obj_Script>("Prefabs/UI/Lobby/shezhi/mail_obj", m => m.gameObject.AddComponent<Button>().onClick.AddListener(m.open));
        Panel<mailInfo_Script>("Prefabs/UI/Lobby/shezhi/mailInfo_panel", p =>
        {
            p.fujianObj = new Image[2];
            for (int i = 0; i < 2; i++)
            {
                p.fujianObj[i] = UI<Image>("fujian" + i, p.transform);
                UI("num", p.fujianObj[i].transform);
                UI("yilingqu", p.fujianObj[i].transform);
                UI("duigou", p.fujianObj[i].transform);
            }
            p.shanchuButton = Btn("shanchu", p.transform, p.shanchu);
        });
        Panel<shanchuMail_panel_Script>("Prefabs/UI/Lobby/shezhi/shanchuMail_panel", p => Btn("queding", p.transform, p.queding));
        Panel<leyuan_panel_Script>("Prefabs/UI/Lobby/rank/leyuan_panel", p => Btn("setName", p.transform, p.setName));
        Panel<rankObj_Script>("Prefabs/UI/Lobby/rank/rank_obj");
        Panel<setName_Script>("Prefabs/UI/Lobby/rank/setName_panel", p => Btn("queding", p.transform, p.queding));
        Panel<fankui_panel_Script>("Prefabs/UI/Lobby/fankui_panel", p => Btn("tijiao", p.transform, p.tijiao));
        GameObject item = Inactive("fankuiItem", null, typeof(RectTransform), typeof(Text), typeof(fankuiItem_Script));
        UI("time", item.transform, typeof(Text));
        UI("id", item.transform, typeof(Text));
        Resources.Register("Prefabs/UI/Lobby/fankuiItem", item);
        Panel<paomadengScript>("Prefabs/UI/Lobby/jubaopen/paomadeng");
        Panel<levelInfo_Script>("Prefabs/UI/Map/levelInfo_panel");
        Panel<levelRank_obj_Script>("Prefabs/UI/Map/levelRank_obj");
        Panel<chongshiScript>("Prefabs/UI/Public/chongshiPanel");

        stone.SetActive(true);
        cam.SetActive(true);
        leyuan.gameObject.SetActive(true);
        canvas.SetActive(true);
        return hud;
    }

    /// <summary>The settings panel of the lobby (mail, CDK...), as the lobby's settings button shows it.</summary>
    public static shezhi_panel_Script Shezhi()
    {
        shezhi_panel_Script p = Panel<shezhi_panel_Script>(null, s =>
        {
            GameObject content = UI("content", s.transform);
            s.youjianObj = UI("youjian", UI("mail", content.transform).transform);
            s.listParent = UI("list", s.youjianObj.transform).transform;
            UI("zanwu", s.youjianObj.transform);
            Btn("yijianshanchu", s.youjianObj.transform, s.yijianshanchu);
            Btn("yijianlingqu", s.youjianObj.transform, s.yijianlingqu);
            s.duihuanObj = UI("duihuan", UI("cdk", content.transform).transform);
            s.duihuanma = UI<InputField>("duihuanma", s.duihuanObj.transform);
            Btn("queding", s.duihuanObj.transform, s.duihuan);
            s.shezhiObj = UI("shezhi", UI("set", content.transform).transform);
            s.guanyuObj = UI("guanyu", UI("about", content.transform).transform);
        });
        return Show(p, HUDControl.Instance.parent1);
    }

    /// <summary>The lottery wheel panel of the lobby.</summary>
    public static jubaopen_panel_Script Jubaopen()
    {
        jubaopen_panel_Script p = Panel<jubaopen_panel_Script>(null, j => Btn("choujiang", j.transform, () => j.choujiang1(true)));
        return Show(p, HUDControl.Instance.parent);
    }
}

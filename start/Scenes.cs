// The host's part: what each scene and prefab of the game holds, built as Unity would load it (fields set, then Awake).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Builds each scene's objects when it loads, as Unity's scene files would hold them.</summary>
    public static void Hook(LoadLevel.SceneName startScene)
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == LoadLevel.SceneName.GameStart.ToString()) Resident(startScene);
            else if (scene.name == LoadLevel.SceneName.Loading.ToString()) Loading();
            else if (scene.name == LoadLevel.SceneName.Ui_HUD.ToString()) Lobby();
            else if (scene.name.StartsWith("Level0_")) { Level(); LevelBoss(scene.name); }
            else if (scene.name == LoadLevel.SceneName.DiaoyuHUD.ToString()) DiaoyuHUD();
        };
    }

    /// <summary>The launch scene: GameStartLaunch with its splash image.</summary>
    public static GameStartLaunch Launch()
    {
        GameObject launch = Inactive("GameStartLaunch");
        GameObject splash = Inactive("splash", launch.transform);
        GameStartLaunch gsl = launch.AddComponent<GameStartLaunch>();
        gsl.obj = splash;
        launch.SetActive(true);
        return gsl;
    }

    /// <summary>The resident object of the first scene: FrameworkInit with MyHttp and the managers it serves, GameData, GameBean, Music, SoundRes and MyTips.</summary>
    public static FrameworkInit Resident(LoadLevel.SceneName startScene)
    {
        GameObject go = Inactive("FrameworkInit");
        FrameworkInit fi = go.AddComponent<FrameworkInit>();
        fi.startScene = startScene;
        go.AddComponent<MyHttp>();
        go.AddComponent<ActivityManager>();
        go.AddComponent<SdkControl>();
        go.AddComponent<FileDownLoad>();
        go.AddComponent<VerDownLoad>();
        GameData gd = go.AddComponent<GameData>();
        gd.iconGold = Blank<Sprite>("iconGold");
        gd.iconDiamond = Blank<Sprite>("iconDiamond");
        gd.baoxiang = Sprites("baoxiang", 3);
        gd.baoxiangIcon = Sprites("baoxiangIcon", 21);
        go.AddComponent<GameBean>();
        Music music = go.AddComponent<Music>();
        foreach (FieldInfo f in typeof(Music).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(music, Blank<AudioClip>(f.Name));
        music.MusicSource = go.AddComponent<AudioSource>();
        music.ss = go.AddComponent<SoundRes>();
        MyTips tips = go.AddComponent<MyTips>();
        tips.tips = Prefab("tips", typeof(Text));
        tips.chengjiuTips = Prefab("chengjiuTips", typeof(Text));
        tips.downTips = Prefab("downTips", typeof(Text));
        go.SetActive(true);
        Directory.CreateDirectory(FrameworkInit.downPath);
        return fi;
    }

    /// <summary>The loading scene: the progress bar, the bobbing letters and the tip.</summary>
    public static LoadingHUDControl Loading()
    {
        GameObject canvas = Inactive("Canvas", null, typeof(RectTransform));
        LoadingHUDControl lh = canvas.AddComponent<LoadingHUDControl>();
        lh.jindutiao = Inactive("jindutiao", canvas.transform).AddComponent<Image>();
        lh.Tips = Inactive("Tips", canvas.transform).AddComponent<Text>();
        lh.wenzi = new RectTransform[4];
        for (int i = 0; i < lh.wenzi.Length; i++)
        {
            lh.wenzi[i] = (RectTransform)Inactive("wenzi" + i, canvas.transform).AddComponent<Image>().transform;
            lh.wenzi[i].gameObject.SetActive(true);
        }
        lh.jindutiao.gameObject.SetActive(true);
        lh.Tips.gameObject.SetActive(true);
        canvas.SetActive(true);
        return lh;
    }

    /// <summary>A UI prefab: a root with one child holding the given components (a toast's Text, say).</summary>
    public static GameObject Prefab(string name, params Type[] child)
    {
        GameObject root = Inactive(name, null, typeof(RectTransform));
        GameObject c = new GameObject("Text", typeof(RectTransform));
        c.transform.SetParent(root.transform, false);
        foreach (Type t in child) c.AddComponent(t);
        Resources.Register("Prefabs/" + name, root);
        return root;
    }

    public static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    public static GameObject Inactive(string name, Transform parent = null, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }
}

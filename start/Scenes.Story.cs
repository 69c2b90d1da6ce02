// The host's part: the story objects a level scene holds (StoryManager, StoryObjManager with its actor templates, the speech
// bubble and black-screen caption dialogs with their prefabs) and the 2D tutorial dialog a HUD holds.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using RedBlueGames.Tools.TextTyper;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The level's story objects; returns the StoryManager.</summary>
    public static StoryManager Story()
    {
        StoryManager sm = new GameObject("StoryManager").AddComponent<StoryManager>();
        StoryObjManager om = new GameObject("StoryObjManager").AddComponent<StoryObjManager>();
        om.obj = new[] { "story_boss", "story_gonggong", "story_alien", "story_box" }.Select(n => Actor(n, om.transform)).ToArray();

        DialogManager dm = new GameObject("DialogManager").AddComponent<DialogManager>();
        GameObject bubble = Inactive("Dialog_Pre", null, typeof(RectTransform), typeof(Canvas));
        bubble.AddComponent<DialogCanvas>().qiPao = Sprites("qipao", 3);
        DOTweenAnimation pop = bubble.AddComponent<DOTweenAnimation>();
        pop.duration = 0.3f;
        pop.isFrom = true;
        Typer(UI<Image>("qipao", bubble.transform).transform).AddComponent<ChineseCharacterConsole>();
        Resources.Register("Prefabs/Dialog/Dialog_Pre", bubble);
        dm.Dialog_Pre = bubble;

        GameObject black = Inactive("BlackBgDialog", null, typeof(RectTransform), typeof(Canvas), typeof(Image));
        BlackBgDialogCtr bb = black.AddComponent<BlackBgDialogCtr>();
        bb.DialogList = new List<BGCharacterCtr>();
        GameObject caption = Inactive("BlackBG", null, typeof(RectTransform));
        caption.AddComponent<BlackBGCtr>();
        UI<Text>("Head", caption.transform);
        Typer(caption.transform).AddComponent<BGCharacterCtr>();
        Resources.Register("Prefabs/Dialog/BlackBG", caption);
        bb.Dialog_Pre = caption;
        black.SetActive(true);
        return sm;
    }

    // An actor template: inactive, with an animation clip for each state and action it plays.
    static GameObject Actor(string name, Transform parent)
    {
        GameObject a = Inactive(name, parent);
        Animation anim = a.AddComponent<Animation>();
        foreach (string n in System.Enum.GetNames(typeof(StoryObjBase.ObjState)))
            anim.AddClip(new AnimationClip { name = n, length = 0.5f, wrapMode = n == "idle" || n == "run" ? WrapMode.Loop : WrapMode.Once }, n);
        a.AddComponent<StoryObjBase>();
        return a;
    }

    // The text a dialog types its lines into.
    static GameObject Typer(Transform parent)
    {
        GameObject t = UI("Text", parent, typeof(Text));
        t.AddComponent<TextTyper>();
        return t;
    }

    /// <summary>The 2D tutorial dialog of a HUD canvas: DialogManager2D with its bubble prefab (DialogCanvas on the root, the bubble
    /// image below, the typing text below that); a tap on the bubble says the next line.</summary>
    public static DialogManager2D Dialog2D(Transform parent)
    {
        DialogManager2D dm = UI<DialogManager2D>("DialogManager2D", parent);
        GameObject bubble = Inactive("DialogCanvas", null, typeof(RectTransform), typeof(Image), typeof(Button));
        bubble.AddComponent<DialogCanvas>().qiPao = Sprites("qipao2D", 3);
        ChineseCharacterConsole2D console = Typer(UI<Image>("qipao", bubble.transform).transform).AddComponent<ChineseCharacterConsole2D>();
        bubble.GetComponent<Button>().onClick.AddListener(console.HandlePrintNextClicked);
        Resources.Register("Prefabs/Dialog/DialogCanvas", bubble);
        dm.dialogPrefab = bubble;
        return dm;
    }
}

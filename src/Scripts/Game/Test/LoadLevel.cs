/*
 * Scene switching goes through the Loading scene: the target name is stored in static sceneName
 * and then Loading is loaded. loadNewLevel and LoadScene simply forward to loadLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel
{
    public enum SceneName
    {
        GameStart,
        Loading,
        Ui_HUD,
        DiaoyuHUD
    }

    public static string sceneName;

    public static bool isAssetsBundleLoad = false;

    public static bool isNextGameScene = false;

    //经过Loading场景进入目标场景
    public static void loadLevel(string name)
    {
        sceneName = name;
        Debug.Log("LoadLevel => " + name);
        // The Loading scene name is the enum member's name turned into a string.
        SceneManager.LoadScene(SceneName.Loading.ToString());
    }

    public static void loadNewLevel(string name)
    {
        loadLevel(name);
    }

    public static void LoadScene(string name)
    {
        loadLevel(name);
    }
}

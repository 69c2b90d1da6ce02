/*
 * Loads a level scene from AssetBundle files in FrameworkInit.downPath. Its coroutines run on
 * FrameworkInit.Instance because this singleton is a plain class, not a MonoBehaviour.
 * LoadSceneFromFile first loads the row's shared bundle and keeps it as CommonBundle, then the
 * level's own bundle, then the scene by name, while loadProgress climbs from 0 to 1. Loaded
 * bundles stay cached by file name, so a file that is already loaded is not read again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AssetBundleManage
{
    private static AssetBundleManage _instant;

    public static AssetBundleManage Instant
    {
        get
        {
            if (_instant == null)
            {
                _instant = new AssetBundleManage();
            }
            return _instant;
        }
    }

    //当前关卡段的公共资源包
    public AssetBundle CommonBundle;
    public float loadProgress;

    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    public void LoadSceneFromFile(AssetData data)
    {
        loadProgress = 0;
        FrameworkInit.Instance.StartCoroutine(loadScene(data));
    }

    IEnumerator loadScene(AssetData data)
    {
        // Null data loads the scene named by LoadLevel.sceneName directly, without any bundle.
        string sceneName = LoadLevel.sceneName;
        if (data != null)
        {
            sceneName = data.sceneName;
            if (!data.common.Equals("-"))
            {
                AssetData common = ConfigManage.Instant.excelManage.ReadAssetData(data.common);
                yield return FrameworkInit.Instance.StartCoroutine(loadBundle(common));
                // A failed shared load stores nothing in the cache, so TryGetValue sets
                // CommonBundle to null.
                bundles.TryGetValue(common.fileName, out CommonBundle);
            }
            yield return FrameworkInit.Instance.StartCoroutine(loadBundle(data));
        }

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        while (!async.isDone)
        {
            loadProgress = async.progress;
            yield return null;
        }
        loadProgress = 1;
    }

    IEnumerator loadBundle(AssetData data)
    {
        if (bundles.ContainsKey(data.fileName))
        {
            yield break;
        }
        WWW www = new WWW(new Uri(FrameworkInit.downPath + data.fileName).AbsoluteUri);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            bundles[data.fileName] = www.assetBundle;
        }
        else
        {
            Debug.LogError(string.Format("[加载资源错误：{0}]", www.error));
        }
        www.Dispose();
    }

    public Material LoadMaterial(int levelId, string name)
    {
        // Example: level 5 always reads from Resources; level 12 or later reads from CommonBundle
        // unless it is null.
        if (levelId < 12 || CommonBundle == null)
        {
            return Resources.Load<Material>(name);
        }
        return CommonBundle.LoadAsset<Material>(name);
    }
}

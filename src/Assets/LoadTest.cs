/*
 * Clicking the GUI button picks a platform-specific base URL, downloads the manifest bundle, and
 * queues the named bundle's dependencies followed by the bundle itself. It then downloads that
 * queue one entry at a time and switches scene once the queue is empty. The path field must be set
 * by AcquirePath before either coroutine builds a URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Linq;

public class LoadTest : MonoBehaviour
{
    private string path;

    private string info = "未点击";

    private List<string> bundles = new List<string>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnGUI()
    {
        GUI.Label(new Rect(300, 120, 150, 50), info);

        if (GUI.Button(new Rect(300, 50, 150, 50), "加载场景"))
        {
            info = "被点击！";
            AcquirePath(ref path);
            // AcquirePath runs first because LoadMainfest and LoadScene both prefix every URL with
            // path.
            StartCoroutine(LoadMainfest("level2.unity3d"));
        }
    }

    void AcquirePath(ref string path)
    {
        if(Application.platform==RuntimePlatform.Android)
        {
            // On Android the streaming assets sit inside the APK, so the URL has to use the jar
            // scheme.
            path = "jar:file:///" + Application.dataPath + "!/assets/";
        }
        else if(Application.platform==RuntimePlatform.IPhonePlayer)
        {
            path = "file://" + Application.dataPath + "/Raw/";
        }
        else
        {
            path = "file:///" + Application.dataPath + "/StreamingAssets/";
        }
        Debug.Log(path);
    }

    public IEnumerator LoadMainfest(string name)
    {
        string url = path + "AssetBundles";

        Debug.Log(url);

        WWW www = new WWW(url);

        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            AssetBundle bundle = www.assetBundle;

            //参数：（资源名）
            AssetBundleManifest mainfest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");

            // Dependencies go first and the requested bundle is appended last, so it loads after
            // everything it needs.
            string[] depends = mainfest.GetAllDependencies(name);

            bundles = depends.ToList ();

            //书入主文件
            bundles.Add(name);

            Debug.Log(bundles.Count);

            //加载场景资源
            StartCoroutine(LoadScene(bundles));
        }
        else
        {
            Debug.LogError(www.error);
        }

    }


    public IEnumerator LoadScene(List<string> list)
    {
        if(list.Count >0)
        {
            string url = path + list[0];

            WWW www = new WWW(url);

            yield return www;

            if(string.IsNullOrEmpty(www.error))
            {
                AssetBundle bundle = www.assetBundle;

                // The entry is removed only after a successful download, so on an error the failed
                // name stays at the front of the list.
                list.RemoveAt(0);

                //加载下一级

                if(list.Count>0)
                {
                    // Each step starts a fresh coroutine on the same shrinking list; for example,
                    // [a, b, level2] gives three downloads and then the scene switch.
                    StartCoroutine(LoadScene(list));
                }
                else
                {
                    //加载场景

                    SceneManager.LoadScene("Level0_2");
                }
            }
            
            else
            {
                Debug.LogError(string.Format("[加载资源错误：{0}]",www.error));
            }
       
        }
        else
        {
            Debug.LogError("没有需要加载的场景");
        }
    }
}

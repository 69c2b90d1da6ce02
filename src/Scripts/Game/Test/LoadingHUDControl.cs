/*
 * Loading screen that shows a random tip, starts loading the scene named in LoadLevel.sceneName
 * and fills a progress bar while it loads. It loads either through SceneManager or through the
 * asset bundle manager, depending on LoadLevel.isAssetsBundleLoad. Only the SceneManager path
 * assigns async, so the label wave in Update runs only on that path. Both paths set
 * LoadLevel.isNextGameScene once loading reaches the full bar.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingHUDControl : MonoBehaviour
{
    private static LoadingHUDControl _instance;

    public Image jindutiao;
    public RectTransform[] wenzi;
    public Text Tips;
    private int loadNum = 0;
    private int wenziID = 0;
    /// <summary>
    /// When set before this screen starts, it forces tip group 2 once and is then cleared.
    /// </summary>
    public static bool shibai = false;
    [SerializeField]
    private GameObject[] words;
    private AsyncOperation async;
    private int progress;

    public static LoadingHUDControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LoadingHUDControl>();
            }
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }

    private IEnumerator JumpWords()
    {
        for (int i = 0; i < 6; i++)
        {
            yield return new WaitForSeconds(0.01f * i);
            words[i].transform.DOLocalJump(new Vector3(0,words[i].transform.localPosition.y + 0.3f,0),2, 1000, 500);
        }
        
    }
    void Start()
    {
        loadNum = wenziID = 0;
        jindutiao.fillAmount = 0;
        System.Random rand = new System.Random();
        int randomType = rand.Next(0, 100);
        int tipIndex = 0;
        //Tips Type   0：1/1本关卡   1：2/3随机   2：3/3全部
        if(randomType<40)
        {
            tipIndex = 0;
        }
        else if (randomType < 70)
        {
            tipIndex = 1;
        }
        else
        {
            tipIndex = 2;
        }
        if(shibai)
        {
            shibai = false;
            tipIndex = 2;
        }

        // The upper bound of Next is exclusive, so any entry of the chosen group can be drawn.
        int randomInfo = rand.Next(0,GameData.tips[tipIndex].info.Length);
        Tips.text = "温馨提示：" + GameData.tips[tipIndex].info[randomInfo];
        
        Debug.Log("Loading Scene Name: " + LoadLevel.sceneName);

        //从AssetsBundle中查找资源
        if (LoadLevel.isAssetsBundleLoad)
        {
            next_assetsBundle();
        }
        else
        {
            next();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (async == null)
        {
            return;
        }
        loadNum++;
        // Every 8 frames the raised label moves on by one and wraps to 0. With four labels, frames
        // 8, 16, 24 and 32 select 1, 2, 3 and 0.
        if (loadNum % 8 == 0)
        {
            wenziID = wenziID < wenzi.Length - 1 ? ++wenziID : 0;
        }

        for (int i = 0; i < wenzi.Length; i++)
        {
            if (i == wenziID)
            {
                // The selected label sits at y -105 and the rest at -113, so one label at a time
                // stands 8 units higher.
                wenzi[wenziID].anchoredPosition = new Vector2(wenzi[wenziID].anchoredPosition.x, -105);
            }
            else
            {
                wenzi[i].anchoredPosition = new Vector2(wenzi[i].anchoredPosition.x, -113);
            }
        }

    }

    //下一个场景
    void next()
    {
        StartCoroutine(loadScene());
    }

    void next_assetsBundle()
    {
        StartCoroutine(loadScene_assetBundle());
    }

    IEnumerator loadScene()
    {
        Debug.Log(LoadLevel.sceneName);
        async = SceneManager.LoadSceneAsync(LoadLevel.sceneName.ToString());
        //不允许异步加载完后自动切换场景，阻止场景跳转
        async.allowSceneActivation = false;

        // With allowSceneActivation off, Unity holds progress at 0.9 until activation is allowed,
        // so 0.9 marks the end of loading.
        while (async.progress < 0.9f)
        {
            jindutiao.fillAmount = async.progress * 1f;
            yield return new WaitForEndOfFrame();
        }

        jindutiao.fillAmount = 1;
        // Waits one frame so the full bar is drawn before the scene switches.
        yield return new WaitForEndOfFrame();
        async.allowSceneActivation = true;
        // Marks the next scene as a game level when its name contains "Level".
        LoadLevel.isNextGameScene = LoadLevel.sceneName.ToString().Contains("Level") ? true : false;
    }

    //AssetBundle 开始协程
    IEnumerator loadScene_assetBundle()
    {
        yield return new WaitForEndOfFrame();
        string name =  LoadLevel.sceneName;
        AssetData data = ConfigManage.Instant.excelManage.ReadAssetData(name);
        if (data == null)
        {
            Debug.LogError(string.Format("Can't find target scenebundle,scene={0}",name));
        }
        AssetBundleManage.Instant.LoadSceneFromFile(data);

        while (AssetBundleManage.Instant.loadProgress < 0.9f)
        {
            jindutiao.fillAmount = AssetBundleManage.Instant.loadProgress * 1f;
            yield return new WaitForEndOfFrame();
        }

        jindutiao.fillAmount = 1;
        LoadLevel.isNextGameScene = LoadLevel.sceneName.ToString().Contains("Level") ? true : false;
    }
}

/*
 * A persistent singleton that starts the game. Awake publishes Instance, keeps the object alive
 * across scene loads, loads the start scene and chooses the download folder in downPath. Start
 * caps the frame rate at 35. UploadPNG is a coroutine that saves a screenshot as WXGame.png in
 * downPath and then tells fenxiangScript to move. OnDestroy closes FileDownLoad.
 */
using UnityEngine; 
using System.IO;
using System.Collections;
using DG.Tweening; 

public class FrameworkInit : MonoBehaviour {

    public static float gravity = 45;

    public static string info = "Test";

	public bool isOpenAllLevel;

	public int isShowCg;

	public bool isLoad;

	public static FrameworkInit Instance;

    public LoadLevel.SceneName startScene;

    public bool isNet = true;

    public bool isNetLog = true;

    public bool isSvnSave = true;

    public bool isShowGuide = true;

    public static string downPath;

    public bool isResourcesPath = true;

    public bool isHttpDebug = true;

    private int skin;

    private int scaleWidth;//游戏设计的宽
    private int scaleHeight;//游戏设计的高

    void Awake()
    {
        // Instance is assigned before init runs, so code reached from the first scene load can
        // already use FrameworkInit.Instance.
        Instance = this;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS players all Debug logging is turned off.
            Debug.logger.logEnabled = false;
        }

        // The object outlives scene changes, so Instance and downPath stay valid for the whole
        // run.
        DontDestroyOnLoad(gameObject);
        init();
    }

    public void Start()
    {
        Application.targetFrameRate = 35;
        setDesignContentScale();
    }

    /// <summary>
    /// Builds a comma-separated list of "name:1000" pairs: three fixed entries, then level2 through
    /// level35 from the loop, 37 entries in all, e.g.
    /// "AssetBundles:1000,asset2.unity3d:1000,...,level35.unity3d:1000".
    /// </summary>
    private string getFileName()
    {
        string str = string.Empty;
        str += "AssetBundles" + ":" + 1000;
        str += "," + "asset2.unity3d" + ":" + 1000;
        str += "," + "asset3.unity3d" + ":" + 1000;
        for (int i = 2; i < 36; i++)
        {
            str += ",";
            str += "level" + i + ".unity3d" + ":" + 1000;
        }
        return str;
    }

    

    void init()
    {
        LoadLevel.loadNewLevel(startScene.ToString());

		// In the Windows editor, files go under Assets/Resources/DownLoad. Everywhere else they go
		// to the writable persistentDataPath.
		if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            downPath = Application.dataPath + "/Resources/DownLoad/";
        }
        else
        {
            downPath = Application.persistentDataPath + "/";
        }
		Debug.Log("downPath=>"+downPath);
    }

    void testStory()
    {
        if (Input.GetKeyUp(KeyCode.F4))
        {
            StoryManager.instance.startStory("s_test4", true);
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. Waiting for the end of the frame lets ReadPixels copy the
    /// fully rendered screen.
    /// </summary>
    public IEnumerator UploadPNG()
    { 
        // 等到渲染结束  
        yield return new WaitForEndOfFrame();
        Music.Instance().playSound("s_share"); 
        // 用于截图的参数  
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // 截取屏幕附近图像到我们的纹理中  
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);

        // 截取当前图像并应用所有贴花到纹理  
        tex.Apply();

        // 从纹理生成字节  
        byte[] bytes = tex.EncodeToPNG();
        // The PNG bytes are already encoded, so the texture is freed at once.
        Destroy(tex);

        Debug.Log("---------------------------------" + downPath + "/WXGame.png");
        // 保存字节到制定的地址变成PNG
        File.WriteAllBytes(FrameworkInit.downPath + "/WXGame.png" , bytes); 
        if (fenxiangScript.Instance != null)
        { 
            fenxiangScript.Instance.move();
        }
    }

	public void setDesignContentScale()
	{
	}

    void OnApplicationPause(bool paused) {
        // The scale is applied again when the app resumes from pause.
        if (!paused)
        {
            setDesignContentScale(); 
        }
        else
        {
 
        } 
    }

    public void OnDestroy()
    {
        FileDownLoad.Instance.close();
    }
}

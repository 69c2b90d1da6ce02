/*
 * Progress panel that redraws every frame from FileDownLoad's progress and size; init sets the
 * file count used in the count display.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 资源下载界面 Prefabs/UI/Public/downLoadPanel
/// </summary>
public class downLoadScript : MonoBehaviour
{
    public static downLoadScript Instance;

    public Image jindutiao;
    public Text info;

    private int num;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// num:要下载的文件数
    /// </summary>
    public void init(int num)
    {
        this.num = num;
    }

    void Update()
    {
        jindutiao.fillAmount = FileDownLoad.Instance.progress;
        // Progress 0.37 with num 10 rounds 3.7 to show 4/10; size is divided by 1048576 and shown
        // with one decimal, so 3145728 shows 3.0MB.
        info.text = "正在下载资源 " + Mathf.RoundToInt(FileDownLoad.Instance.progress * num) + "/" + num + "  " + (FileDownLoad.Instance.size / 1048576f).ToString("0.0") + "MB";
    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        Destroy(gameObject);
    }
}

/*
 * Runs the daily task panel: it builds one renwu_obj row per task, grouped by state, and shows the
 * activity score on a bar with gift boxes that unlock every 20 points. Rows reach the sprite
 * arrays, the list rebuild, the activity refresh and the navigation switch through the static
 * Instance, so Awake must run before any row uses it. Claiming a gift checks the score threshold
 * and a per-gift flag in GameBean.huoyuelingqu before granting its rewards.
 */
using UnityEngine;
using System.Collections;
using DG;
using DG.Tweening;
using UnityEngine.UI;

public class renwu_panel_Script : MonoBehaviour
{
    public Sprite[] renwuIcon;//类型图标
    public Sprite[] renwuName;//类型名称
    public Sprite[] libaoSprite;

    private static renwu_panel_Script _instance;
    public static renwu_panel_Script Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new renwu_panel_Script();
            }
            return renwu_panel_Script._instance;
        }
    }

    /// <summary>
    /// 任务显示obj父物体
    /// </summary>
    public Transform renwuListParent;
    public Scrollbar scrollbar;
    public Text huoyueNum;//活跃度
    public Image huoyuetiao;//活跃度进度条
    public Image[] libao;//活跃礼包
    public GameObject[] texiaoliang;//可领取特效
    public Animator[] texiaoWeilingqu;//未领取特效
    public GameObject texiao;//活跃度增加特效

    private int biaoqianID;
    public void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
    void Start()
    {
        for (int i = 0; i < texiaoliang.Length; i++)
        {
            texiaoliang[i].SetActive(false);
            texiaoWeilingqu[i].gameObject.SetActive(false);
        }
        huoyuetiao.fillAmount = 0;
        // Cleared when the panel opens; renwuQianwang sets it to 1 when the player navigates away
        // from a task.
        HUDControl.isOpenRenwu = 0;
        updataRenwu(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Rebuilds the list in three passes, so rows appear in this order: ready to claim, then still
    /// in progress, then already claimed. Within each pass, tasks keep their data order. When boo
    /// is set, the activity bar is also refreshed immediately.
    /// </summary>
    public void updataRenwu(bool boo)
    {
        if (boo)
        {
            setHuoyuetiao();
        }
        // Destroy takes effect at the end of the frame, so the old rows remain children until
        // then.
        if (renwuListParent.childCount > 0)
        {
            for (int i = 0; i < GameData.renwu.Count; i++)
            {
                Destroy(renwuListParent.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < GameData.renwu.Count; i++)
        {
            // Each new row is named with its task index and initialised with that index.
            if (GameBean.renwuBean[i].jindu >= GameData.renwu[i].xuqiu[0] && GameBean.renwuBean[i].lingqu < 1)
            {
                GameObject renwuObj = Instantiate(Resources.Load("Prefabs/UI/Lobby/chengjiu/renwu_obj"))as GameObject;
                renwuObj.transform.SetParent(renwuListParent);
                renwuObj.transform.rectTransform().localPosition = Vector3.zero;
                renwuObj.transform.rectTransform().localScale = Vector3.one;
                renwuObj.name = i + "";
                renwuObj.GetComponent<renwu_obj_Script>().init(i);
            }
        }
        for (int i = 0; i < GameData.renwu.Count; i++)
        {
            if (GameBean.renwuBean[i].jindu < GameData.renwu[i].xuqiu[0])
            {
                GameObject renwuObj = Instantiate(Resources.Load("Prefabs/UI/Lobby/chengjiu/renwu_obj"))as GameObject;
                renwuObj.transform.SetParent(renwuListParent);
                renwuObj.transform.rectTransform().localPosition = Vector3.zero;
                renwuObj.transform.rectTransform().localScale = Vector3.one;
                renwuObj.name = i + "";
                renwuObj.GetComponent<renwu_obj_Script>().init(i);
            }
        }
        for (int i = 0; i < GameData.renwu.Count; i++)
        {
            if (GameBean.renwuBean[i].lingqu > 0)
            {
                GameObject renwuObj = Instantiate(Resources.Load("Prefabs/UI/Lobby/chengjiu/renwu_obj"))as GameObject;
                renwuObj.transform.SetParent(renwuListParent);
                renwuObj.transform.rectTransform().localPosition = Vector3.zero;
                renwuObj.transform.rectTransform().localScale = Vector3.one;
                renwuObj.name = i + "";
                renwuObj.GetComponent<renwu_obj_Script>().init(i);
            }
        }
    }

    /// <summary>
    /// Gift i unlocks at (i+1)*20 points, and the bar shows the score divided by 100; for example,
    /// a score of 45 unlocks gifts 0 and 1 and fills 0.45. Unlocked gifts that are not yet claimed
    /// get both highlight effects turned on, and claimed gifts show their child 1 marker.
    /// </summary>
    public void setHuoyuetiao()
    {
        for (int i = 0; i < libao.Length; i++)
        {
            if (GameBean.huoyuedu >= (i + 1) * 20)
            {
                libao[i].sprite = libaoSprite[1];
                if (GameBean.huoyuelingqu[i] < 1)
                {
                    texiaoliang[i].SetActive(true);
                    texiaoWeilingqu[i].gameObject.SetActive(true);
                }
            }
            else
            {
                libao[i].sprite = libaoSprite[0];
            }
            libao[i].transform.GetChild(0).GetComponent<Text>().text = (i + 1) * 20 + "";
            if (GameBean.huoyuelingqu[i] > 0)
            {
                libao[i].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                libao[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        huoyueNum.text = GameBean.huoyuedu.ToString();
        huoyuetiao.DOFillAmount(GameBean.huoyuedu * 1.0f / 100, 0.3f);
    }
    /// <summary>
    /// Waits 2 s, the same length as the effect's flight in renwu_obj_Script.lingqu, before
    /// refreshing the bar.
    /// </summary>
    public IEnumerator setHuoyuetiao1()
    {
        yield return new WaitForSeconds(2f);
        huoyuetiao.DOFillAmount(GameBean.huoyuedu * 1.0f / 100, 0.3f);
        setHuoyuetiao();
    }

    IEnumerator setValue()
    {
        yield return new WaitForSeconds(0.3f);
        scrollbar.value = 1;
    }

    //关闭
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }

    /// <summary>
    /// Closes the panel without the click sound, then branches by task type. Types 0, 1, 4 and 6
    /// call CameraMoveToXuanGuan; types 2 and 3 call click on diaoyutanScript and baoxiangScript.
    /// Type 5 calls CameraMoveToJuBaoPen(false), type 7 calls GameData.openGold(0), and any other
    /// type only closes.
    /// </summary>
    public void renwuQianwang(int type)
    {
        close(false);
        switch (type)
        {
            case 0:
            case 1:
            case 4:
            case 6:
                CameraMotion._instance.CameraMoveToXuanGuan();
                break;
            case 2:
                diaoyutanScript.Instance.click();
                break;
            case 3:
                baoxiangScript.Instance.click();
                break;
            case 5:
                CameraMotion._instance.CameraMoveToJuBaoPen(false);
                break;
            case 7:
                GameData.openGold(0);
                break;
        }
        HUDControl.isOpenRenwu = 1;
    }

    //活跃度领取
    public void huoyuelingqu(int id)
    {
        // Claims gift id only if the score has reached (id+1)*20 and its flag is still 0; for
        // example, id 2 needs 60 points. Otherwise a tip is shown instead.
        if (GameBean.huoyuedu >= (id + 1) * 20)
        {
            if (GameBean.huoyuelingqu[id] == 0)
            {
                libao[id].transform.GetChild(1).gameObject.SetActive(true);
                texiaoWeilingqu[id].gameObject.SetActive(false);
                texiaoliang[id].SetActive(false);
                // The flag is set before the rewards start, so a second tap takes the
                // already-claimed branch.
                GameBean.huoyuelingqu[id] = 1;
                for (int i = 0; i < GameData.huoyuejiangli[id].jiangliType.Length; i++)
                {
                    StartCoroutine(GameData.addItem(GameData.huoyuejiangli[id].jiangliType[i], GameData.huoyuejiangli[id].jiangliNum[i], i * 0.2f, true));
                }
                Music.Instance().playSound("sg_get");
                SaveData.save();
                HUDControl.Instance.setHongdian();
            }
            else
            {
                MyTips.Instance.openTips("已领取");
            }
        }
        else
        {
            MyTips.Instance.openTips("请先提升活跃度");
        }
    }

    //获得后的特效
    public IEnumerator closeTexiao()
    {
        // The reference is captured before waiting, so a later claim that replaces texiao does not
        // change which effect this coroutine destroys.
        GameObject obj = texiao;
        yield return new WaitForSeconds(2);
        Destroy(obj);
    }
}

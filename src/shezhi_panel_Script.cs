/*
 * Runs the settings panel, which has five tabs: mail, code redemption, sound and quality settings,
 * help and about. The top array marks the selected tab and setTop shows one content panel after
 * hiding all of them. Mail data comes from EmailManage and fills a list of prefab items.
 * Redemption and claim-all send requests through MyHttp after setting chongshiScript.type. The
 * sound and quality toggles flip GameBean values and keep their on and off icons in step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class shezhi_panel_Script : MonoBehaviour
{

    private static shezhi_panel_Script _instance;

    public static shezhi_panel_Script Instance
    {

        get
        {

            // Falls back to a scene search when accessed before Awake has run.
            if (_instance == null)
            {

                _instance = FindObjectOfType<shezhi_panel_Script>();
            }

            return _instance;
        }
    }

    public Sprite[] mailIcon;
    public GameObject[] top;
    public GameObject youjianObj;
    public Transform listParent;
    public GameObject zanwuyoujian;
    public GameObject youjianHongdian;
    public GameObject duihuanObj;
    public InputField duihuanma;
    public GameObject shezhiObj;
    public GameObject[] yinyue;
    public GameObject[] yinxiao;
    public GameObject[] xiaoguo;
    public GameObject dengdai;



    public GameObject bangzhuObj;
    public Text[] biaoqianName;
    public GameObject[] biaoqianXuanzhong;
    public GameObject[] bangzhuInfo;

    public GameObject guanyuObj;

    public int mailID;

    public void Awake()
    {

        _instance = this;

    }
    // Use this for initialization
    void Start()
    {
		
		
        // Opens on tab 0. The redemption panel's parent is hidden too, because setTop reveals it
        // only for tab 1.
        for (int i = 0; i < top.Length; i++)
        {
			
            top[i].SetActive(false);
        }
        top[0].SetActive(true);
        youjianObj.SetActive(false);
        duihuanObj.SetActive(false);
        shezhiObj.SetActive(false);
        bangzhuObj.SetActive(false);
        guanyuObj.SetActive(false);
        dengdai.SetActive(false);
        duihuanObj.transform.parent.gameObject.SetActive(false);

        updateMail();
        youjianObj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void setTop(int id)
    {
        Music.Instance().playSound("sg_click");
        // Plays a click, highlights the tab, hides every content panel and then opens only the one
        // for id; an id outside 0 to 4 leaves all of them hidden.
        for (int i = 0; i < top.Length; i++)
        {
            top[i].SetActive(false);
        }
        top[id].SetActive(true);
        youjianObj.SetActive(false);
        duihuanObj.SetActive(false);
        shezhiObj.SetActive(false);
        bangzhuObj.SetActive(false);
        guanyuObj.SetActive(false);
        duihuanObj.transform.parent.gameObject.SetActive(false);

        switch (id)
        {
            case 0:
                updateMail();
				youjianObj.SetActive(true);
                break;
            case 1:
				duihuanObj.transform.parent.gameObject.SetActive(true);
				duihuanObj.SetActive(true);
                break;
            case 2:
				shezhiObj.transform.parent.gameObject.SetActive(true);
				shezhiObj.SetActive(true);
                // In each toggle pair, element 0 is shown when the setting is above zero and
                // element 1 when it is zero or below.
                if (GameBean.yinyue > 0)
                {
                    yinyue[0].SetActive(true);
                    yinyue[1].SetActive(false);
                }
				else {
                    yinyue[1].SetActive(true);
                    yinyue[0].SetActive(false);
                }
                if (GameBean.yinxiao > 0)
                {
                    yinxiao[0].SetActive(true);
                    yinxiao[1].SetActive(false);
                }
				else {
                    yinxiao[1].SetActive(true);
                    yinxiao[0].SetActive(false);
                }
                if (GameBean.xiaoguo > 0)
                {
                    xiaoguo[0].SetActive(true);
                    xiaoguo[1].SetActive(false);
                }
				else {
                    xiaoguo[1].SetActive(true);
                    xiaoguo[0].SetActive(false);
                }
                break;
			case 3:
				bangzhuObj.SetActive(true);
				setBangzhuBiaoqian(0);
                break;
			case 4:
				guanyuObj.transform.parent.gameObject.SetActive(true);
				guanyuObj.SetActive(true);
                break;
        }
    }

    public void setBangzhuBiaoqian(int id)
    {
        // biaoqianName and bangzhuInfo must be at least as long as biaoqianXuanzhong. All labels
        // are reset to one colour before the chosen one gets the highlight colour.
        for (int i = 0; i < biaoqianXuanzhong.Length; i++)
        {
            biaoqianName[i].color = new Color(0.49803922f, 0.8745098f, 1, 1);
            biaoqianXuanzhong[i].SetActive(false);
            bangzhuInfo[i].SetActive(false);
        }
        biaoqianName[id].color = new Color(0.827451f, 0.30980393f, 0.02745098f, 1);
        biaoqianXuanzhong[id].SetActive(true);
        bangzhuInfo[id].SetActive(true);

    }

    public void openBangzhuInfo(int id)
    {
		GameData.openYindaotu (id, HUDControl.Instance.parent1);
	}
    public void updateMail()
    {
        // The red dot shows when any mail has an adjunctType below 1.
        youjianHongdian.SetActive(false);
        for (int i = 0; i < EmailManage.Instant.emailList.Count; i++)
        {
            if (EmailManage.Instant.emailList[i].adjunctType < 1)
            {
                youjianHongdian.SetActive(true);
                break;
            }
        }
        zanwuyoujian.SetActive(true);
        // Child 2 is shown whenever there is mail. If no mail has adjunctType 0 with attachments,
        // it is centred at x 0; otherwise it shifts to x -100 and child 3 appears beside it.
        youjianObj.transform.GetChild(2).gameObject.SetActive(false);
        youjianObj.transform.GetChild(3).gameObject.SetActive(false);
        if (EmailManage.Instant.emailList.Count > 0)
        {
            zanwuyoujian.SetActive(false);
            bool ishaveadj = false;
            for (int i = 0; i < EmailManage.Instant.emailList.Count; i++)
            {
                if (EmailManage.Instant.emailList[i].adjunctType == 0 && EmailManage.Instant.emailList[i].GetAccessory().Count > 0)
                {
                    ishaveadj = true;
                    break;
                }
            }
            youjianObj.transform.GetChild(2).gameObject.SetActive(true);
            if (!ishaveadj)
            {
                youjianObj.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, youjianObj.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition.y);
            }
			else 
			{
				youjianObj.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(-100, youjianObj.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition.y);
				youjianObj.transform.GetChild(3).gameObject.SetActive(true);
			}
        }

        // Old list items are removed before one prefab per mail is created, each named by its list
        // index.
        for (int i = 0; i < listParent.childCount; i++)
        {
            Destroy(listParent.GetChild(i).gameObject);
        }
        for (int i = 0; i < EmailManage.Instant.emailList.Count; i++)
        {
            GameObject mailObj = Instantiate(Resources.Load("Prefabs/UI/Lobby/shezhi/mail_obj")) as GameObject;
            mailObj.transform.SetParent(listParent);
            mailObj.transform.localPosition = Vector3.zero;
            mailObj.transform.localScale = Vector3.one;

            mailObj.name = i.ToString();
            mailObj.GetComponent<mail_obj_Script>().init(EmailManage.Instant.emailList[i]);
        }
    }
	public void yijianshanchu()
	{
		GameData.openHUD ("Prefabs/UI/Lobby/shezhi/shanchuMail_panel", HUDControl.Instance.parent1, 0);
	}
	public void yijianlingqu()
	{
		// The type is set before the request.
		chongshiScript.type = 9;
		MyHttp.Instance.GetOpenAllMail_new ();
	}
	public void yijianlingquOK()
	{
		bool hasLingqu = false;
		// Reports success if any mail now has adjunctType 1, and otherwise says there was nothing
		// to claim.
		for (int i = 0; i < EmailManage.Instant.emailList.Count; i++)
		{
			if (EmailManage.Instant.emailList[i].adjunctType == 1)
			{
				hasLingqu = true;
			}
		}
		if (!hasLingqu) {
			MyTips.Instance.openTips ("没有邮件可领取");
		} else {
			MyTips.Instance.openTips("领取成功");
		}
	}

    public void duihuan()
    {
		// The code is sent only when a connection is available; otherwise a tip is shown and no
		// request is made.
		if (HttpUtility.IsHttpConnection ()) {
			chongshiScript.type = 3;
			MyHttp.Instance.GetCdkKey_new (duihuanma.text);
		} else {
			MyTips.Instance.openTips("网络不可用，请联网后再试！");
		}
    }

    public void setYinyue()
    {
        // Flips the music setting through GameData and swaps the icons to match the new state.
        if (GameBean.yinyue > 0)
        {
            yinyue[0].SetActive(false);
            yinyue[1].SetActive(true);
            GameData.setYinyue (false);
        }
		else {
            yinyue[0].SetActive(true);
            yinyue[1].SetActive(false);
            GameData.setYinyue (true);
        }
    }
    public void setYinxiao()
    {
        if (GameBean.yinxiao > 0)
        {
            yinxiao[0].SetActive(false);
            yinxiao[1].SetActive(true);
            GameData.setYinxiao (false);
        }
		else {
            yinxiao[0].SetActive(true);
            yinxiao[1].SetActive(false);
            GameData.setYinxiao (true);
        }
    }
    public void setXiaoguo()
    {
        StartCoroutine(setXiaoguo1());
    }
    private IEnumerator setXiaoguo1()
    {
        // The waiting overlay is shown and one short wait lets it appear before the quality level
        // changes. xiaoguo moves between 0 and 1, matching quality levels 0 and 1 with expensive
        // changes applied, and the result is saved.
        dengdai.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        if (GameBean.xiaoguo > 0)
        {
            GameBean.xiaoguo = 0;
            xiaoguo[0].SetActive(false);
            xiaoguo[1].SetActive(true);
            QualitySettings.SetQualityLevel(0,true);
        }
		else {
            GameBean.xiaoguo = 1;
            xiaoguo[0].SetActive(true);
            xiaoguo[1].SetActive(false);
            QualitySettings.SetQualityLevel(1,true);
        }
        SaveData.save();
        dengdai.SetActive(false);
    }

    public void close(bool boo)
    {
        // The click sound plays only when boo is true; the panel is then closed through the
        // openZijiemian on its first child.
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();

    }

}

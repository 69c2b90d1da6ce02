/*
 * Fills a mail detail panel from an EmailData and handles deleting that mail. When a connection
 * exists, init first reports a mail with adjunctType 0 to the server as opened. It then writes the
 * title, body, sender and time and shows up to two attachment slots. shanchu sends the delete
 * request, and shanchuOK shows a tip, closes the panel and refreshes the mail list in
 * shezhi_panel_Script.
 */
using UnityEngine;
using UnityEngine.UI;

public class mailInfo_Script : MonoBehaviour
{
    private static mailInfo_Script _instance;

    public Text biaoti;
    public Text info;
    public GameObject fujian;
    public Sprite[] iconSprite;
    public Image[] fujianObj;
    public Text[] fujianNum;
    public Text fajianren;
    public Text time;
    public GameObject shanchuButton;

    private EmailData data;

    public static mailInfo_Script Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new mailInfo_Script();
            }
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(EmailData data)
    {
        this.data = data;
        if (data.adjunctType == 0)
        {
            if (HttpUtility.IsHttpConnection())
            {
                // chongshiScript.type is set just before each request in this class: 2 before the
                // open request and 10 before the delete request.
                chongshiScript.type = 2;
                MyHttp.Instance.GetOpenMail_new(data.mid);
            }
            else
            {
                MyTips.Instance.openTips("网络不可用，请联网后再试！");
            }
        }
        biaoti.text = data.account;
        info.text = data.content;
        // Only a mail with no attachment turns the delete button on. The attachment branch leaves
        // the button as it is.
        if (data.adjunct.Equals(string.Empty))
        {
            fujian.SetActive(false);
            shanchuButton.SetActive(true);
            fajianren.text = data.addresser;
            time.text = data.getEmailTime();
        }
        else
        {
            fujian.SetActive(true);
            // Both slots are hidden first, so only the slots filled below become visible.
            for (int i = 0; i < 2; i++)
            {
                fujianObj[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < data.GetAccessory().Count; i++)
            {
                // Attachments past the second are skipped, and fujianObj and fujianNum need at
                // least two entries. Element 0 of each attachment entry indexes iconSprite, and
                // element 2 is the shown count.
                if (i < 2)
                {
                    fujianObj[i].gameObject.SetActive(true);
                    fujianObj[i].sprite = iconSprite[data.GetAccessory()[i][0]];
                    fujianNum[i].text = data.GetAccessory()[i][2].ToString();
                    if (data.adjunctType == 0)
                    {
                        fujianObj[i].transform.GetChild(1).gameObject.SetActive(false);
                        fujianObj[i].transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else
                    {
                        fujianObj[i].transform.GetChild(1).gameObject.SetActive(true);
                        fujianObj[i].transform.GetChild(2).gameObject.SetActive(true);
                    }
                }
            }
            fajianren.text = data.addresser;
            time.text = data.getEmailTime();
        }
    }

    public void shanchu()
    {
        chongshiScript.type = 10;
        MyHttp.Instance.GetDeleMail_new(data.mid);
    }

    public void shanchuOK()
    {
        MyTips.Instance.openTips("删除成功");
        // false skips the click sound.
        close(false);
        shezhi_panel_Script.Instance.updateMail();
    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }
}

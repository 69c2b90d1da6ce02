/*
 * Lists submitted feedback and sends new feedback. On Start, updateInfo rebuilds the list from
 * FeedbackMagager.Instance.list_feedbackMsg, with one fankuiItem prefab per message, then resets
 * the scrollbar. tijiao rejects a submission while the stored GameBean.fankuiTime deadline is
 * still ahead, and rejects empty input. The close methods hand closing to the openZijiemian
 * component on the first child.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class fankui_panel_Script : MonoBehaviour {
    private static fankui_panel_Script _instance;
    public static fankui_panel_Script Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new fankui_panel_Script();
            }
            return fankui_panel_Script._instance;
        }
    }

    public Transform listParent;
    public Scrollbar scrollbar;
    public InputField info;
   
    public void Awake()
    {
        _instance = this;
    }

    void Start () 
    {
        updateInfo();
    }
    void Update()
    {
    }
    public void updateInfo()
    {
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for (int i = 0; i < listParent.childCount; i++)
        {
            Destroy(listParent.GetChild(i).gameObject);
        }
        for (int i = 0; i < FeedbackMagager.Instance.list_feedbackMsg.Count; i++)
        {
            GameObject wenti = Instantiate(Resources.Load("Prefabs/UI/Lobby/fankuiItem")) as GameObject;
            wenti.transform.SetParent(listParent);
            wenti.transform.localPosition = Vector3.zero;
            wenti.transform.localScale = Vector3.one;
            wenti.name = i.ToString();
            // The row text is the question and answer on two lines, and numbering starts at 1, so
            // message index 0 shows "1.".
            wenti.GetComponent<fankuiItem_Script>().init( FeedbackMagager.Instance.list_feedbackMsg[i].question+"\n"+
                FeedbackMagager.Instance.list_feedbackMsg[i].answer,
                FeedbackMagager.Instance.list_feedbackMsg[i].questionTime,i+1);
        }
        // The scroll reset runs 0.1 s later rather than at once, after the new rows have been
        // added.
        Invoke("setValue",0.1f);
    }
    void setValue()
    {
        scrollbar.value = 0;
    }
    public void tijiao()
    {
        // An empty string means no deadline has been stored, so the check is skipped.
        if (GameBean.fankuiTime.Length > 0)
        {
            DateTime time = DateTime.Parse(GameBean.fankuiTime);
            // A deadline later than now blocks the submission.
            if ((time - DateTime.Now).TotalSeconds > 0)
            {
                MyTips.Instance.openTips("请勿频繁提交");
                return;
            }
        }
        // Cleared once the deadline has passed, even if the input below turns out to be empty.
        GameBean.fankuiTime = string.Empty;
        if (info.text != null && info.text.Length > 0)
        {
            TalkingDataControl.OnEvent_other(TDType.反馈提交, info.text, string.Empty);
            MyHttp.Instance.GetCreationFeedback_new(info.text);
        }
        else
        {
            MyTips.Instance.openTips("请输入信息");
        }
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

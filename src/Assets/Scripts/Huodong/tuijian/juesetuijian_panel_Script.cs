/*
 * Shows a bear-recommendation panel in one of four modes chosen by init(type, id): type 0 shows
 * the hero's info text, 1 announces one trial use, 2 offers a trial or a paid unlock, and 3
 * announces an unlock. init stores type and id in fields that the button handlers (xiangqing,
 * shiyong, buy, buyOK, yingchuang, close) read later, so init must run before any of them. Each
 * handler first calls close(false) to shut the panel, then hands control to another screen through
 * levelInfo_Script, shengji_panel_Script, WinScript or LoseScript. The action buttons slide up
 * from y -100 to 59 on open and slide back down when the user closes the panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class juesetuijian_panel_Script : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the scene's panel once that object has woken.
    /// </summary>
    private static juesetuijian_panel_Script _instance;
    public Sprite[] heroNameSprite;
    public Sprite[] heroSprite;
    public Sprite[] jiageSprite;

    public Image heroName;
    public Image gongxi;
    public Image hero;
    public GameObject chakanxiangqing;
    public GameObject shiyongtuijian;
    public GameObject rmb15;
    public GameObject rmb29;

    public GameObject tuijianInfo1;
    public Text tuijianInfo2;
    private int type;
    private int id;
    /// <summary>
    /// Indexed by id in the type 1 and type 3 messages, so those modes need id 0 to 6.
    /// </summary>
    private string[] xiongName = new string[] { "倒霉熊", "警官熊", "沙滩熊", "牛仔熊", "海盗熊", "玛丽熊", "超人熊" };

    public static juesetuijian_panel_Script Instance //单例
    {
        get
        {
            if (_instance == null)
            {
                _instance = new juesetuijian_panel_Script();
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

    public void init(int type, int id)
    {
        this.type = type;
        this.id = id;
        // A kaiguan_jifei30 of 0 gives rmb29 jiageSprite[0]; any other value gives jiageSprite[1].
        if (GameData.kaiguan_jifei30 == 0)
        {
            rmb29.GetComponent<Image>().sprite = jiageSprite[0];
        }
        else
        {
            rmb29.GetComponent<Image>().sprite = jiageSprite[1];
        }
        // Everything starts hidden, and each type branch below turns on only the pieces it needs.
        heroName.gameObject.SetActive(false);
        gongxi.gameObject.SetActive(false);
        chakanxiangqing.SetActive(false);
        shiyongtuijian.SetActive(false);
        rmb15.SetActive(false);
        rmb29.SetActive(false);
        // Each button is reset to y -100 with its x kept, then tweened to y 59 over 0.5 s. Hidden
        // buttons move too, so any button a branch enables is already animating.
        chakanxiangqing.GetComponent<RectTransform>().anchoredPosition = new Vector2(chakanxiangqing.GetComponent<RectTransform>().anchoredPosition.x, -100);
        shiyongtuijian.GetComponent<RectTransform>().anchoredPosition = new Vector2(shiyongtuijian.GetComponent<RectTransform>().anchoredPosition.x, -100);
        rmb15.GetComponent<RectTransform>().anchoredPosition = new Vector2(rmb15.GetComponent<RectTransform>().anchoredPosition.x, -100);
        rmb29.GetComponent<RectTransform>().anchoredPosition = new Vector2(rmb29.GetComponent<RectTransform>().anchoredPosition.x, -100);
        chakanxiangqing.GetComponent<RectTransform>().DOAnchorPosY(59, 0.5f);
        shiyongtuijian.GetComponent<RectTransform>().DOAnchorPosY(59, 0.5f);
        rmb15.GetComponent<RectTransform>().DOAnchorPosY(59, 0.5f);
        rmb29.GetComponent<RectTransform>().DOAnchorPosY(59, 0.5f);
        if (type == 0)
        {
            tuijianInfo1.SetActive(false);
            tuijianInfo2.gameObject.SetActive(true);
            tuijianInfo2.text = GameData.hero[id].info;
            heroName.gameObject.SetActive(true);
            chakanxiangqing.SetActive(true);
        }
        else if (type == 1)
        {
            Music.Instance().playSound("sg_getitemscroll");
            tuijianInfo1.SetActive(false);
            tuijianInfo2.gameObject.SetActive(true);
            tuijianInfo2.text = "获得<color=#00f1fa>" + xiongName[id]+ "</color>试用次数x1";
            gongxi.gameObject.SetActive(true);
            chakanxiangqing.SetActive(true);
        }
        else if (type == 2)
        {
            tuijianInfo1.SetActive(true);
            tuijianInfo2.gameObject.SetActive(false);
            heroName.gameObject.SetActive(true);
            // A bear with trial uses left shows the trial button. Otherwise only id 5 (rmb15) and
            // id 6 (rmb29) get a paid button, logged with OnEvent_Pay code 0; any other id shows
            // no action button.
            if (GameBean.heroShiyongNum[id] > 0)
            {
                shiyongtuijian.SetActive(true);
            }
            else
            {
                shiyongtuijian.SetActive(false);
                if (id == 5)
                {
                    TalkingDataControl.OnEvent_Pay(0, "玛丽熊");
                    rmb15.SetActive(true);
                }
                else if (id == 6)
                {
                    TalkingDataControl.OnEvent_Pay(0, "超人熊");
                    rmb29.SetActive(true);
                }
            }
        }
        else if (type == 3)
        {
            tuijianInfo1.SetActive(false);
            tuijianInfo2.gameObject.SetActive(true);
            tuijianInfo2.text = "解锁<color=#00f1fa>" + xiongName[id] + "</color>";
            gongxi.gameObject.SetActive(true);
            chakanxiangqing.SetActive(true);
        }
        // Runs for every type, so heroNameSprite and heroSprite need an entry at id even when
        // heroName is hidden.
        heroName.sprite = heroNameSprite[id];
        hero.sprite = heroSprite[id];
    }

    public void xiangqing(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        close(false);
        // Both checks are independent: from the HUD it opens the upgrade panel on this bear, and
        // if a win screen exists it also leaves that screen.
        if (HUDControl.Instance != null)
        {
            shengjiScript.Instance.click();
            shengji_panel_Script.Instance.StartCoroutine(shengji_panel_Script.Instance.setHero1(id));
        }
        if (WinScript.Instance != null)
        {
            WinScript.Instance.tuichu();
        }
    }

    public void shiyong(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        close(false);
        // Ends the trial timer of the bear currently on trial; index 0 counts as no trial running.
        if (GameBean.bearCurrentIndexShiyong > 0 && GameBean.heroShiyongTime[GameBean.bearCurrentIndexShiyong].Length > 0)
        {
            GameBean.heroShiyongTime[GameBean.bearCurrentIndexShiyong] = string.Empty;
        }
        // An unowned bear starts a trial whose expiry is stored as the text of now plus its cd
        // seconds, e.g. cd 600 gives a time ten minutes ahead. An owned bear is simply selected.
        if (GameBean.hero[id] < 1)
        {
            GameBean.bearCurrentIndexShiyong = id;
            GameBean.heroShiyongTime[id] = DateTime.Now.AddSeconds(GameData.hero[id].cd).ToString();
        }
        else
        {
            GameBean.bearCurrentIndex = id;
        }
        levelInfo_Script.Instance.next();
    }

    public void buy()
    {
        // The billing index is id minus one, so bear 5 bills index 4 and bear 6 bills index 5.
        SdkControl.onBilling(id - 1);
    }

    public void buyOK()
    {
        // Closes the panel, ends any running trial, then continues the level flow or leaves the
        // lose screen, whichever exists.
        close(false);
        if (levelInfo_Script.Instance != null)
        {
            if (GameBean.bearCurrentIndexShiyong > 0)
            {
                GameBean.heroShiyongTime[GameBean.bearCurrentIndexShiyong] = string.Empty;
                GameBean.bearCurrentIndexShiyong = 0;
            }
            levelInfo_Script.Instance.next();
        }
        if (LoseScript.Instance != null)
        {
            LoseScript.Instance.tuichu();
        }
        // Ownership, selection and the save happen after the navigation calls above.
        GameBean.hero[id] = 1;
        GameBean.bearCurrentIndex = id;
        SaveData.save();
    }

    public void yingchuang(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        close(false);
        levelInfo_Script.Instance.next();
    }

    /// <summary>
    /// boo true means the user dismissed the panel: it plays the click sound, slides the buttons
    /// down, and for a type 2 offer on bear 5 or 6 logs OnEvent_Pay code 1. The handlers pass false
    /// and skip all of this.
    /// </summary>
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
            chakanxiangqing.GetComponent<RectTransform>().DOAnchorPosY(-100, 0.5f);
            shiyongtuijian.GetComponent<RectTransform>().DOAnchorPosY(-100, 0.5f);
            rmb15.GetComponent<RectTransform>().DOAnchorPosY(-100, 0.5f);
            rmb29.GetComponent<RectTransform>().DOAnchorPosY(-100, 0.5f);
            if (type == 2)
            {
                if (id == 5)
                {
                    TalkingDataControl.OnEvent_Pay(1,"玛丽熊");
                }
                else if (id == 6)
                {
                    TalkingDataControl.OnEvent_Pay(1, "超人熊");
                }
            }
        }
        // The first child of this object must carry openZijiemian; it does the actual closing in
        // both cases.
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
        // Only a user-dismissed type 2 offer advances the level here; the other handlers call next
        // themselves.
        if (boo && type == 2 && levelInfo_Script.Instance != null)
        {
            levelInfo_Script.Instance.next();
        }
    }
}

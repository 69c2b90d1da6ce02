/*
 * Runs the victory screen after a level is won, with one path for story levels (GameBean.levelType
 * 0) and one for challenge levels (levelType 1). Start logs analytics, resets the flags and starts
 * init, which scores the run, grants rewards, records stars, unlocks the next level and saves.
 * Story wins then show their detail rows after three seconds. Challenge wins upload the score and
 * wait for shangchuanOK to fill in the ranking, or fall back to the level's fixed rewards after
 * ten seconds or when offline. The fields http, httpOK, boo and openZuanshi control when openInfo
 * may run, so it animates the detail rows in only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WinScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance returns the most recently awakened victory screen.
    /// </summary>
    private static WinScript _instance;

    /// <summary>
    /// Connection state read once in Start and used by open, shangchuan and openData for the rest
    /// of the screen's life.
    /// </summary>
    bool http;

    /// <summary>
    /// Matched to the current GameBean.guanID in init: data is the level's static definition and
    /// bean is its saved progress.
    /// </summary>
    levelData data;
    levelBean bean;

    int goldMax;
    int diamondMax;

    public GameObject juqing;

    public GameObject juqing1;
    public GameObject juqing2;

    /// <summary>
    /// The Texts in this group belong to the story panel.
    /// </summary>
    public Text shoujidefen;    //收集到的分数
    public Text jiachengdefen1; //获取金币加成的分数
    public Text jiachengdefen1baifenbi; //获取金币加成的百分比
    public Text shaguaidefen;   //杀怪的分数
    public Text jiachengdefen2; //杀怪的分数加成
    public Text jiachengdefen2baifenbi; //杀怪的加成的百分比
    public Text zongdefen1;     //裸奔状态的总分

    public Text goldNum;   //裸奔状态下的 获取的金币数量
    public Text powerNum;  //裸奔状态下的 获取的体力药水数量

    public GameObject tiaozhan;

    public GameObject tiaozhan1;
    public GameObject tiaozhan2;

    public GameObject[] jiangli;    //裸奔模式下的奖励

    /// <summary>
    /// The Texts in this group belong to the challenge panel.
    /// </summary>
    public Text paiming;    //挑战模式的排名
    public GameObject weilianwangText;
    public Text bencidefen; //处于联网上传的时候显示暂时为0
    public Text zuigaodefen;
    public Text jiachengdefen3;
    public Text zongdefen2; //挑战模式的总分
    public GameObject xinjilu;

    /// <summary>
    /// Copied from bean.count in init before the upload, so shangchuanOK can compare the new result
    /// with the earlier value.
    /// </summary>
    private int tiaozhanCount;
    public Text chaoyuepaiming; //一个挑战模式的排行display
    public Text nicheng;    //当排行榜显示的时候，这个是显示的nicheng
    public Text jifen;  //当排行榜显示 的时候，这个是显示 的jifen

    public GameObject[] weilianwang;    //联网失败的时候显示的内容，当联网成功的时候隐藏
    public RectTransform goldObj;
    public RectTransform diamondObj;
    /// <summary>
    /// Rank and score stay at -1 until a successful upload sets them, and fenxiang passes them to
    /// the share panel as they are.
    /// </summary>
    private int paimingNum = -1;
    private int defenNum = -1;

    /// <summary>
    /// Set in init when this win opens the next story or challenge level.
    /// </summary>
    public static bool isNewJuqing, isNewTiaozhan;
    /// <summary>
    /// Becomes true the first time openInfo gets past its checks, so the detail rows animate in
    /// only once.
    /// </summary>
    private bool boo;
    /// <summary>
    /// Becomes true only after init opens the diamond panel. openInfo refuses to run while that
    /// panel is enabled but this flag is still false.
    /// </summary>
    private bool openZuanshi;
    /// <summary>
    /// Becomes true on the first call to shangchuanOK. It lets challenge openInfo proceed, stops
    /// the ten-second fallback in open, and stops rewards being granted twice.
    /// </summary>
    private bool httpOK;
    /// <summary>
    /// Makes tuichu run only once, even if the exit button is pressed repeatedly.
    /// </summary>
    private bool tuichuBoo;

    public static WinScript Instance
    {
        get
        {
            if (_instance == null)
                _instance = new WinScript();
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The TalkingData event IDs are hard-coded per stage. Only story stages 0 to 5 and challenge
    /// stage 0 get a one-off event, and every challenge win also logs event 17 through
    /// OnEvent_other.
    /// </summary>
    void Start()
    {
        openZuanshi = false;
        if (GameBean.levelType == 0)
        {
            if (GameBean.guanID == 0)
                TalkingDataControl.OnEvent_Once(4);
            if (GameBean.guanID == 1)
                TalkingDataControl.OnEvent_Once(7);
            if (GameBean.guanID == 2)
                TalkingDataControl.OnEvent_Once(9);
            if (GameBean.guanID == 3)
                TalkingDataControl.OnEvent_Once(12);
            if (GameBean.guanID == 4)
                TalkingDataControl.OnEvent_Once(15);
            if (GameBean.guanID == 5)
                TalkingDataControl.OnEvent_Once(17);
        }
        else
        {
            TalkingDataControl.OnEvent_other(17, "", "");
            if (GameBean.guanID == 0)
                TalkingDataControl.OnEvent_Once(19);
        }
        TalkingDataControl.onGameOver(true, StageManager.Instance.GetPlayer());

        // The network check happens once here, so a connection lost later on this screen is not
        // noticed.
        http = HttpUtility.IsHttpConnection();
        httpOK = false;
        boo = false;
        tuichuBoo = false;
        // The static new-level flags are cleared first, so a value left over from an earlier win
        // cannot leak into this one.
        isNewJuqing = false;
        isNewTiaozhan = false;
        Music.Instance().playSound("sg_gamewin");
        juqing.SetActive(false);
        tiaozhan.SetActive(false);

        // Resets the gold and diamond objects to the anchor origin before any rewards are added.
        goldObj.anchoredPosition = new Vector2(0, 0);
        diamondObj.anchoredPosition = new Vector2(0, 0);

        StartCoroutine(init());
        GameRunSetting.upDataGameItem();
    }

    void Update()
    {
    }

    /// <summary>
    /// The story and challenge branches each prepare their panel and grant or queue rewards. The
    /// shared tail then looks up the level, records the first clear, saves, and either opens the
    /// diamond panel or starts open.
    /// </summary>
    IEnumerator init()
    {
        if (GameBean.levelType == 0)
        {
            GameData.Instance.setRenwu(0, 1);
            juqing.SetActive(true);
            juqing1.SetActive(true);
            juqing2.SetActive(false);

            int zongfen = 0;

            shoujidefen.text = juqingScript.Instance.getGoldCount() + "";
            zongfen += juqingScript.Instance.getGoldCount();
            // The bonus percentage is the hero's heroDefenLv times 10, and integer division drops
            // the fraction. For example, level 2 with 350 gold gives 20%, and 350*20/100 = 70.
            jiachengdefen1.text = (GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 * juqingScript.Instance.getGoldCount() / 100) + "";
            zongfen += GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 * juqingScript.Instance.getGoldCount() / 100;
            jiachengdefen1baifenbi.text = "(额外" + GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 + "%)";

            shaguaidefen.text = juqingScript.Instance.getEnemyCount() + "";
            zongfen += juqingScript.Instance.getEnemyCount();
            jiachengdefen2.text = (GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 * juqingScript.Instance.getEnemyCount() / 100) + "";
            zongfen += GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 * juqingScript.Instance.getEnemyCount() / 100;
            jiachengdefen2baifenbi.text = "(额外" + GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 + "%)";

            // Total = gold + gold bonus + kills + kill bonus. With 350 gold, 120 kills and level
            // 2, that is 350+70+120+24 = 564.
            zongdefen1.text = zongfen + "";

            // Gold is 50 plus one per full 100 points, and potions are the total rounded to the
            // nearest 10000. A total of 564 gives 55 gold and 0 potions. A total of 5000 gives 1
            // potion and 15000 gives 2.
            goldNum.text = (50 + zongfen / 100) + "";
            powerNum.text = ((zongfen + 5000) / 10000) + "";

            // The potion grant starts 0.2 s after the gold so the two are staggered.
            StartCoroutine(GameData.addItem(0, 50 + zongfen / 100, 0, false));
            StartCoroutine(GameData.addItem(1, (zongfen + 5000) / 10000, 0.2f, false));

            // The chain is else-if, so a win that moves a tutorial step forward skips the
            // losing-streak bookkeeping below.
            if (GameBean.guanID == 0 && GameBean.ui_yindao < 100)
            {
                GameBean.ui_yindao = 100;
                SaveData.save();
            }
            else if (GameBean.guanID == 1 && GameBean.ui_yindao <= 199)
            {
                GameBean.ui_yindao = 200;
                SaveData.save();
            }
            else if (GameBean.guanID == 2 && GameBean.ui_yindao <= 299)
            {
                GameBean.ui_yindao = 300;
                SaveData.save();
            }
            else if (GameBean.guanID == 3 && GameBean.ui_yindao <= 399)
            {
                GameBean.ui_yindao = 400;
                SaveData.save();
            }
            else if (GameBean.guanID == 5 && GameBean.levelBean[5].star == 0)
            {
                GameBean.ui_yindao = 500;
                SaveData.save();
            }
            else if (zongfen < GameBean.zongdefen1)
            {
                if (GameBean.lianxu1 >= 2)
                {
                    GameBean.lianxu1 = 0;
                    GameBean.heroShiyongNum[4]++;
                    SaveData.save();
                }
                else
                {
                    GameBean.lianxu1++;
                    SaveData.save();
                }
            }
            else
            {
                // Meeting or beating the best stores the new best and clears the streak.
                GameBean.zongdefen1 = zongfen;
                GameBean.lianxu1 = 0;
                SaveData.save();
            }

            // These star checks run before the star update further down, so star == 0 here still
            // means this is the first clear of the level.
            if ((GameBean.guanID == 2 && GameBean.levelBean[2].star == 0) || (GameBean.guanID == 6 && GameBean.levelBean[6].star == 0))
            {//上官桀
                // Adds to heroShiyongNum[5] only when hero[5] and heroShiyongNum[5] are both below
                // 1, so at most one grant is made.
                if (GameBean.hero[5] < 1 && GameBean.heroShiyongNum[5] < 1)
                {
                    GameBean.heroShiyongNum[5]++;
                    SaveData.save();
                }
            }
            if ((GameBean.guanID == 5 && GameBean.levelBean[5].star == 0) || (GameBean.guanID == 9 && GameBean.levelBean[9].star == 0))
            {//越氏
                if (GameBean.hero[6] < 1 && GameBean.heroShiyongNum[6] < 1)
                {
                    GameBean.heroShiyongNum[6]++;
                    SaveData.save();
                }
            }
        }
        else
        {
            tiaozhan.SetActive(true);
            tiaozhan1.SetActive(true);
            tiaozhan2.SetActive(false);
            // The ranking panel stays hidden until setChaoyueInfo shows it.
            chaoyuepaiming.transform.parent.parent.gameObject.SetActive(false);

            GameData.Instance.setRenwu(6, 1);

            // The count goes up in memory here and is written by the SaveData.save call at the end
            // of init.
            GameBean.tiaozhanNum++;

            if (GameBean.guanID == 0 && PlayerPrefs.GetInt("ui_yindao") <= 599)
            {
                GameBean.ui_yindao = 600;
                SaveData.save();
            }
        }
        // Finds the first level definition whose guan matches. The saved progress is taken from
        // levelBean at the same index, which assumes both lists share their order. With no match,
        // data and bean stay null.
        for (int a = 0; a < GameData.level.Count; a++)
        {
            if (GameBean.guanID == GameData.level[a].guan)
            {
                data = GameData.level[a];
                bean = GameBean.levelBean[a];
                break;
            }
        }
        // Every win is recorded as 3 stars.
        int star = 3;
        for (int a = 0; a < GameBean.levelBean.Count; a++)
        {
            if (GameBean.guanID == GameBean.levelBean[a].guan)
            {
                if (GameBean.levelType == 0)
                {
                    // A star value of 0 is the first-clear state. It is replaced with 3, and the
                    // next level is set to 0 so its own first win takes this same path.
                    if (GameBean.levelBean[a].star == 0)
                    {
                        GameBean.levelBean[a].star = star;
                        TalkingDataControl.onLevel(GameBean.guanID);
                        if (a < GameBean.levelBean.Count - 1)
                        {
                            GameBean.levelBean[a + 1].star = 0;
                            isNewJuqing = true;
                        }
                        GameData.Instance.setChengjiu(0, a + 1);

                        // Clearing story stage 5 puts challenge level 0 into its first-clear
                        // state.
                        if (GameBean.guanID == 5)
                            GameBean.levelBean[0].starTiaozhan = 0;
                    }
                }
                else
                {
                    if (GameBean.levelBean[a].starTiaozhan == 0)
                    {
                        GameBean.levelBean[a].starTiaozhan = star;
                        if (a < GameBean.levelBean.Count - 1)
                        {
                            GameBean.levelBean[a + 1].starTiaozhan = 0;
                            isNewTiaozhan = true;
                        }
                        // Clearing the two update flags after a first challenge clear.
                        GameBean.upDataRank = false;
                        GameBean.upDataMyRank = false;
                        GameData.Instance.setChengjiu(1, a + 1);
                    }
                }
                break;
            }
        }
        SaveData.saveStory(GameRunSetting.getStoryName());
        tiaozhanCount = bean.count;
        // Stores the score with the hero bonus, using the same formula as the upload and the
        // challenge score text. A count of 1000 at level 2 gives 1000 + 200 = 1200.
        SaveData.saveTiaozhanLevel(bean.getCount() + bean.getCount() * GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 / 100);
        SaveData.save();
        // When the diamond panel is enabled, open is not started here. The panel is shown after
        // one second, and openZuanshi allows openInfo to run afterwards.
        if (GameData.kaiguan_qiangzuanshi > 0)
        {
            yield return new WaitForSeconds(1);
            qiangjinbiScript.type = 0;
            GameData.openHUD("Prefabs/UI/GameHUD/qiangjinbiPanel", GameHUDControl.Instance.parent, 0);
            openZuanshi = true;
        }
        else
            StartCoroutine(open());
    }

    /// <summary>
    /// Story mode waits three seconds and then shows the details. Challenge mode starts the upload,
    /// switches between the online and offline widgets, and grants level rewards straight away when
    /// offline.
    /// </summary>
    public IEnumerator open()
    {
        if (GameBean.levelType == 0)
        {
            yield return new WaitForSeconds(3f);
            openInfo();
        }
        else
        {
            shangchuan();
            if (http)
            {
                chaoyuepaiming.gameObject.SetActive(true);
                nicheng.gameObject.SetActive(true);
                jifen.gameObject.SetActive(true);
                for (int a = 0; a < weilianwang.Length; a++)
                {
                    weilianwang[a].SetActive(false);
                }
            }
            else
            {
                chaoyuepaiming.gameObject.SetActive(false);
                nicheng.gameObject.SetActive(false);
                jifen.gameObject.SetActive(false);
                for (int a = 0; a < weilianwang.Length; a++)
                {
                    weilianwang[a].SetActive(true);
                }
                // Only gold (type 0) and diamond (type 1) entries are granted here, each delayed
                // 0.2 s more than the one before. Other types are only shown as icons by
                // shangchuanOK.
                for (int a = 0; a < data.jiangliType.Length; a++)
                {
                    if (data.jiangliType[a] == 0)
                    {
                        goldMax = data.jiangliNum[a];
                        StartCoroutine(GameData.addItem(0, goldMax, a * 0.2f, false));
                    }
                    else if (data.jiangliType[a] == 1)
                    {
                        diamondMax = data.jiangliNum[a];
                        StartCoroutine(GameData.addItem(1, diamondMax, a * 0.2f, false));
                    }
                }
            }
            // If online but shangchuanOK has still not been called after ten seconds, the screen
            // falls back to offline display and rewards.
            yield return new WaitForSeconds(10f);
            if (!httpOK && http)
            {
                chaoyuepaiming.gameObject.SetActive(false);
                nicheng.gameObject.SetActive(false);
                jifen.gameObject.SetActive(false);
                for (int a = 0; a < weilianwang.Length; a++)
                {
                    weilianwang[a].SetActive(true);
                }
                for (int a = 0; a < data.jiangliType.Length; a++)
                {
                    if (data.jiangliType[a] == 0)
                    {
                        goldMax = data.jiangliNum[a];
                        StartCoroutine(GameData.addItem(0, goldMax, a * 0.2f, false));
                    }
                    else if (data.jiangliType[a] == 1)
                    {
                        diamondMax = data.jiangliNum[a];
                        StartCoroutine(GameData.addItem(1, diamondMax, a * 0.2f, false));
                    }
                }
                // When a result has already arrived, httpOK is true and this fallback is skipped.
                // Calling shangchuanOK here also sets httpOK, so openInfo below can proceed.
                shangchuanOK(0, 0, null, 0);
                openInfo();
            }
        }
    }

    /// <summary>
    /// Can be called more than once but acts only once. It places the rows and buttons at their
    /// start positions off screen and then starts openInfo1 to slide them in.
    /// </summary>
    public void openInfo()
    {
        if (GameData.kaiguan_qiangzuanshi > 0 && !openZuanshi)
            return;
        // The challenge details need the upload result, so until then the player only gets a tip.
        if (GameBean.levelType == 1 && !httpOK)
        {
            MyTips.Instance.openTips("正在获取数据，请稍后！");
            return;
        }
        if (boo)
            return;
        boo = true;
        if (GameBean.levelType == 0)
        {
            juqing2.SetActive(true);
            // Story rows 0 to 4 are moved to x -1500, and buttons 5 and 6 are moved to y -200,
            // before they slide in.
            for (int a = 0; a < 5; a++)
            {
                juqing2.transform.GetChild(a).GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(-1500, juqing2.transform.GetChild(a).GetComponent<RectTransform>().anchoredPosition.y);
            }
            juqing2.transform.GetChild(5).GetComponent<RectTransform>().anchoredPosition =
                new Vector2(juqing2.transform.GetChild(5).GetComponent<RectTransform>().anchoredPosition.x, -200);
            juqing2.transform.GetChild(6).GetComponent<RectTransform>().anchoredPosition =
                new Vector2(juqing2.transform.GetChild(6).GetComponent<RectTransform>().anchoredPosition.x, -200);
            StartCoroutine(openInfo1());
        }
        else
        {
            tiaozhan2.SetActive(true);
            // Challenge rows 0 to 6 start at x -1500, and buttons 7 and 8 start at y -200.
            for (int a = 0; a < 7; a++)
            {
                tiaozhan2.transform.GetChild(a).GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(-1500, tiaozhan2.transform.GetChild(a).GetComponent<RectTransform>().anchoredPosition.y);
            }
            tiaozhan2.transform.GetChild(7).GetComponent<RectTransform>().anchoredPosition =
                new Vector2(tiaozhan2.transform.GetChild(7).GetComponent<RectTransform>().anchoredPosition.x, -200);
            tiaozhan2.transform.GetChild(8).GetComponent<RectTransform>().anchoredPosition =
                new Vector2(tiaozhan2.transform.GetChild(8).GetComponent<RectTransform>().anchoredPosition.x, -200);
            StartCoroutine(openInfo1());
        }
    }

    /// <summary>
    /// Shrinks the header to 0.7 and raises it to y 190 over 0.5 s. Each row then slides in 0.3 s
    /// after the previous one with a sound, and the buttons rise last.
    /// </summary>
    IEnumerator openInfo1()
    {
        if (GameBean.levelType == 0)
        {
            juqing1.GetComponent<RectTransform>().DOScale(new Vector2(0.7f, 0.7f), 0.5f);
            juqing1.GetComponent<RectTransform>().DOAnchorPosY(190, 0.5f);
            yield return new WaitForSeconds(0.5f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            juqing2.transform.GetChild(0).GetComponent<RectTransform>().DOAnchorPosX(-186, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            juqing2.transform.GetChild(1).GetComponent<RectTransform>().DOAnchorPosX(-186, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);
            Music.Instance().playSound("sg_gameui_winshowtext");
            juqing2.transform.GetChild(2).GetComponent<RectTransform>().DOAnchorPosX(-112, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            juqing2.transform.GetChild(3).GetComponent<RectTransform>().DOAnchorPosX(0, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            juqing2.transform.GetChild(4).GetComponent<RectTransform>().DOAnchorPosX(-145, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            juqing2.transform.GetChild(5).GetComponent<RectTransform>().DOAnchorPosY(65, 0.5f).SetEase(Ease.InOutQuint);
            juqing2.transform.GetChild(6).GetComponent<RectTransform>().DOAnchorPosY(65, 0.5f).SetEase(Ease.InOutQuint);
        }
        else
        {
            tiaozhan1.GetComponent<RectTransform>().DOScale(new Vector2(0.7f, 0.7f), 0.5f);
            tiaozhan1.GetComponent<RectTransform>().DOAnchorPosY(190, 0.5f);
            yield return new WaitForSeconds(0.5f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            tiaozhan2.transform.GetChild(0).GetComponent<RectTransform>().DOAnchorPosX(-220, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            tiaozhan2.transform.GetChild(1).GetComponent<RectTransform>().DOAnchorPosX(-220, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            tiaozhan2.transform.GetChild(2).GetComponent<RectTransform>().DOAnchorPosX(-220, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            tiaozhan2.transform.GetChild(4).GetComponent<RectTransform>().DOAnchorPosX(-220, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            tiaozhan2.transform.GetChild(5).GetComponent<RectTransform>().DOAnchorPosX(0, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            Music.Instance().playSound("sg_gameui_winshowtext");
            tiaozhan2.transform.GetChild(6).GetComponent<RectTransform>().DOAnchorPosX(-157, 0.5f).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(0.3f);

            // This boo is a local variable, separate from the field. It records whether activity
            // id 1 is in the active list.
            bool boo = false;
            for (int a = 0; a < ActivityManager.Instance.list_activityTime.Count; a++)
            {
                if (ActivityManager.Instance.list_activityTime[a].id == 1)
                {
                    boo = true;
                    break;
                }
            }
            // Without that activity, button 7 is hidden and button 8 is centred at x 0.
            if (!boo)
            {
                tiaozhan2.transform.GetChild(7).gameObject.SetActive(false);
                tiaozhan2.transform.GetChild(8).GetComponent<RectTransform>().anchoredPosition =
                                            new Vector2(0, tiaozhan2.transform.GetChild(8).GetComponent<RectTransform>().anchoredPosition.y);
            }
            tiaozhan2.transform.GetChild(7).GetComponent<RectTransform>().DOAnchorPosY(60, 0.5f).SetEase(Ease.InOutQuint);
            tiaozhan2.transform.GetChild(8).GetComponent<RectTransform>().DOAnchorPosY(60, 0.5f).SetEase(Ease.InOutQuint);
        }
    }

    /// <summary>
    /// Online, it sends the score with the hero bonus, the second entries of the time, kill and gem
    /// arrays, the combined stage index zhang*12+guan, and the hero string. Offline, it goes
    /// straight to the offline display.
    /// </summary>
    public void shangchuan()
    {
        if (http)
        {
            chongshiScript.type = 0;
            string mimi = "作弊字段";
            // The hero string is the bear ID and the hero count joined by "|".
            string heroString = GameRunSetting.getBearID() + "|" + GameBean.getHeroNum();
            MyHttp.Instance.GetUploading_new(bean.getCount() + bean.getCount() * GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 / 100, bean.tiaozhanTime[1],
                bean.kill[1], bean.baoshi[1], bean.zhang * 12 + bean.guan, mimi, heroString);
        }
        else
            shangchuanOK(0, 0, null, 0, 0);
    }

    /// <summary>
    /// Fills the challenge result panel. type 0 means no server data: the level's fixed rewards are
    /// shown. Any other type shows the rank, the scores, the new-record flag and the server's
    /// reward list.
    /// </summary>
    public void shangchuanOK(int paiming, int defen, List<int[]> jiangli, int zuigao, int type = 0)
    {
        // Records whether a result had already been handled, so server rewards are granted only on
        // the first call.
        bool paid = httpOK;
        httpOK = true;
        for (int a = 0; a < this.jiangli.Length; a++)
        {
            this.jiangli[a].SetActive(false);
        }
        if (type == 0)
        {
            weilianwangText.SetActive(true);
            this.paiming.gameObject.SetActive(false);
            bencidefen.text = "未联网";
            zuigaodefen.text = "未联网";
            jiachengdefen3.text = "未联网";
            // Shows one icon slot for each level reward, so the jiangli array must have at least
            // that many entries. Types 0 and 1 use the gold and diamond icons, and higher types
            // index baoxiangIcon.
            for (int a = 0; a < data.jiangliType.Length; a++)
            {
                this.jiangli[a].SetActive(true);
                switch (data.jiangliType[a])
                {
                    case 0:
                        this.jiangli[a].GetComponent<Image>().sprite = GameData.Instance.iconGold;
                        break;
                    case 1:
                        this.jiangli[a].GetComponent<Image>().sprite = GameData.Instance.iconDiamond;
                        break;
                    default:
                        this.jiangli[a].GetComponent<Image>().sprite = GameData.Instance.baoxiangIcon[data.jiangliType[a]];
                        break;
                }

                this.jiangli[a].transform.GetChild(0).GetComponent<Text>().text = data.jiangliNum[a] + "";
            }
            setChaoyueInfo(0, "", 0);
        }
        else
        {
            paimingNum = paiming;
            defenNum = defen;
            weilianwangText.SetActive(false);
            this.paiming.gameObject.SetActive(true);
            this.paiming.text = paiming + "";
            bencidefen.text = (bean.getCount() + bean.getCount() * GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 / 100) +
                                "<color=#32ff10>(额外" + GameBean.heroDefenLv[GameRunSetting.getBearID()] * 10 + "%)</color>";
            zuigaodefen.text = zuigao + "";
            zongdefen2.text = defen + "";
            // With an earlier count, a new record means beating it strictly. Without one, it means
            // meeting or beating the server's best.
            if (tiaozhanCount > 0)
            {
                if (tiaozhanCount < defen)
                {
                    xinjilu.SetActive(true);
                }
                else
                {
                    xinjilu.SetActive(false);
                }
            }
            else if (defen >= zuigao)
            {
                xinjilu.SetActive(true);
            }
            else
            {
                xinjilu.SetActive(false);
            }
            // Same three-in-a-row losing-streak rule as in story mode, using lianxu2 and
            // zongdefen2.
            if (defen < GameBean.zongdefen2)
            {
                if (GameBean.lianxu2 >= 2)
                {
                    GameBean.lianxu2 = 0;
                    GameBean.heroShiyongNum[4]++;
                    SaveData.save();
                }
                else
                {
                    GameBean.lianxu2++;
                    SaveData.save();
                }
            }
            else
            {
                GameBean.zongdefen2 = defen;
                GameBean.lianxu2 = 0;
                SaveData.save();
            }

            // Each server reward array gives the type at [0] and the amount at [2]. Index [1] is
            // not read here.
            for (int a = 0; a < jiangli.Count; a++)
            {
                this.jiangli[a].SetActive(true);

                switch (jiangli[a][0])
                {
                    case 0:
                        this.jiangli[a].GetComponent<Image>().sprite = GameData.Instance.iconGold;
                        break;
                    case 1:
                        this.jiangli[a].GetComponent<Image>().sprite = GameData.Instance.iconDiamond;
                        break;
                    default:
                        this.jiangli[a].GetComponent<Image>().sprite = GameData.Instance.baoxiangIcon[jiangli[a][0]];
                        break;
                }

                this.jiangli[a].transform.GetChild(0).GetComponent<Text>().text = jiangli[a][2] + "";
                if (!paid)
                    StartCoroutine(GameData.addItem(jiangli[a][0], jiangli[a][2], a * 0.2f, false));
            }
        }
    }
    /// <summary>
    /// Shows the ranking panel hidden during init. type 0 fills it with the offline text, and any
    /// other type fills it with the given rank, name and score.
    /// </summary>
    public void setChaoyueInfo(int paiming, string name, int defen, int type = 0)
    {
        chaoyuepaiming.transform.parent.parent.gameObject.SetActive(true);
        if (type == 0)
        {
            chaoyuepaiming.text = "未联网";
            nicheng.text = "未联网";
            jifen.text = "未联网";
        }
        else
        {
            chaoyuepaiming.text = paiming + "";
            nicheng.text = name;
            jifen.text = defen + "";
        }
    }

    /// <summary>
    /// The data panel opens only when the connection check made in Start succeeded.
    /// </summary>
    public void openData()
    {
        Music.Instance().playSound("sg_click");
        if (http)
            GameData.openHUD("Prefabs/UI/GameHUD/data_panel", GameHUDControl.Instance.parent, 0);
        else
            MyTips.Instance.openTips("网络不可用，请联网后再试！");
    }

    /// <summary>
    /// Reloads the current stage scene. For example, guanID 3 loads "Level0_3".
    /// </summary>
    public void chongxinkaishi()
    {
        Music.Instance().playSound("sg_click");
        Music.Instance().PauseMusic();
        LoadLevel.LoadScene("Level0_" + GameBean.guanID);
    }

    /// <summary>
    /// In challenge mode, an analytics event is logged before leaving.
    /// </summary>
    public void tuichu()
    {
        if (tuichuBoo)
            return;
        if (GameBean.levelType == 1)
        {
            TalkingDataControl.OnEvent_other(18, "", "");
        }
        tuichuBoo = true;
        Music.Instance().playSound("sg_click");
        Music.Instance().PauseMusic();
        GameHUDControl.Instance.tuichu();
    }

    /// <summary>
    /// Before a result arrives, the share panel receives -1 for both rank and score.
    /// </summary>
    public void fenxiang()
    {
        Music.Instance().playSound("sg_click");
        GameObject obj = GameData.openHUD("Prefabs/UI/Public/fenxiangPanel", GameHUDControl.Instance.parent, 0);
        obj.GetComponent<fenxiangScript>().init(paimingNum, defenNum);
    }
}

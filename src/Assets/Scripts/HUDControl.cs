/*
 * Runs the main lobby screen. Start restores building-level visuals from GameBean, seeds first-run
 * data, lays out the panels through setStage(0), and then runs exactly one entry flow. That flow
 * is a pending building action, a guided tutorial step, a return from a level, or the sign-in,
 * activity and gift panels. Update keeps the draw-ticket label and the limited-gift countdown
 * current every frame, and setHongdian rebuilds every red-dot badge from GameBean and GameData
 * state after each level-up. Panels open through GameData.openHUD under parent or parent1. The
 * tutorial is a coroutine state machine keyed by GameBean.ui_yindao, advanced by calling
 * openYindao with the next step id.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class HUDControl : MonoBehaviour {
    /// <summary>
    /// Backing field for Instance; Awake points it at the scene's component.
    /// </summary>
    private static HUDControl _instance;
    //引导
    public GameObject closeButton;//升级界面除关闭按钮
    /// <summary>
    /// Backdrop that objGaoliang reparents a target under, so the target is drawn above the rest of
    /// the UI; it is enabled only while a highlight is active.
    /// </summary>
    public GameObject gaoloangBg;
    /// <summary>
    /// Tutorial pointer. yindao repositions it by anchoredPosition and temporarily reparents it
    /// into panel buttons, saving its old parent in shouzhiParent.
    /// </summary>
    public RectTransform yd_shouzhi;//手指引导图
    /***************常用面板****************/
    public Transform parent;
    public Transform parent1;
    /// <summary>
    /// Tutorial steps hide this by sliding it to Y 480 and show it again at Y 0. Start only enters
    /// a tutorial step while it is active.
    /// </summary>
    public RectTransform topPanel;
    /// <summary>
    /// Slid to Y -120 to hide and Y 120 to show during tutorial segments 200 and 500.
    /// </summary>
    public RectTransform bottomPanel;
    /// <summary>
    /// openNext fades this image's alpha to 0 over one second before moving on.
    /// </summary>
    public GameObject banhao;
    public GameObject next;
    /// <summary>
    /// Checkmark that setXieyi keeps in step with xieyi.
    /// </summary>
    public GameObject duihao;
    //升级道具
    public GameObject shengjishiUp;
    public GameObject duanzaoUp;
    public GameObject leyuanUp;
    public GameObject diaoyutanUp;
    public GameObject baoxiangUp;
    /// <summary>
    /// Per-level visuals, indexed by the matching GameBean level. Start switches off indices 0 to 4
    /// and then turns on the current one, so each array needs at least five entries. closeUp stops
    /// at level 4, so 4 is the highest index used.
    /// </summary>
    public GameObject[] shengjishiLv;
    public GameObject[] duanzaoLv;
    public GameObject[] myRank;
    public GameObject[] diaoyutanLv;
    public GameObject[] baoxiangLv;

    /// <summary>
    /// Only read and written through setOpenMap and getOpenMap.
    /// </summary>
    bool openMap = false;
    /// <summary>
    /// One-shot request flags read by Start. Each is cleared before its flow runs, so a flag
    /// triggers its flow only once per lobby load.
    /// </summary>
    public static bool upDiaoyutan = false;
    public static bool upHero = false;
    public static bool upWuqi = false;
    public static int isOpenRenwu = 0;
    public static int isOpenChengjiu = 0;
    public static bool isOpenDiaoyu = false;

    /// <summary>
    /// Set when returning from a level. Start then shows the level-select layout and, if enabled,
    /// the startup gift.
    /// </summary>
    public static bool gameBack = false;
    /// <summary>
    /// openQiandao opens the first activity panel only while this is 0.
    /// </summary>
    public static int huodongIndex = 0;
    /// <summary>
    /// Guards the one-time unlock pick in setStage(0). Cases 1 and 2 reset it to 0, so coming back
    /// to layout 0 picks a new random hero recommendation.
    /// </summary>
    public int command;
    public GameObject activity;
    public Camera xuanGuanCamera;

    /// <summary>
    /// Shared by setXieyi, which toggles it, and openNext, which runs only while it is false and
    /// then sets it true.
    /// </summary>
    bool xieyi;
    /// <summary>
    /// Value of SaveData.miao at the last marquee request. openPaomadeng allows a new request only
    /// after 120 more units.
    /// </summary>
    public int paomadengTime;
    /// <summary>
    /// Last level id selected in story mode; arrowIndexT holds the same for challenge mode. Both
    /// are set in openLevelInfo_New.
    /// </summary>
    public static int arrowIndex;
    public static int arrowIndexT;
    /// <summary>
    /// Paired mode buttons. Index 0 and 1 are toggled opposite to each other according to
    /// GameBean.levelType, in both Start and guanqiaqiehuan.
    /// </summary>
    public GameObject[] putong;
    public GameObject[] tiaozhan;
    /// <summary>
    /// Start uses entry 1 on tiaozhan[1] while story level 5 has no stars, the same condition that
    /// blocks guanqiaqiehuan.
    /// </summary>
    public Sprite[] tiaozhanSprite;
    public GameObject shezhi;
    public GameObject fanhui;
    public GameObject chengjiu;
    public GameObject xianshi;
    public Text xianshiTime;
    public GameObject shouchong;
    public GameObject jubaopen;
    public GameObject zongnengli;
    public GameObject huodong;
    public GameObject renwu;
    public GameObject fankui;
    public GameObject juesejiesuo;
    public GameObject wuqijiesuo;
    public Sprite[] juesejiesuoSprite;
    public Sprite[] wuqijiesuoSprite;
    public Text choujiangjuanNum;
    public GameObject jubaopenName;
    /// <summary>
    /// Hero id picked at random in setStage(0) or closeUp case 0 and passed to the recommendation
    /// panel by openJuesejiesuo.
    /// </summary>
    int juesetuijianID;
    /// <summary>
    /// First weapon index 0 to 3 not owned, or -1 when all four are owned. Set in setStage(0) and
    /// used by openWuqijiesuo.
    /// </summary>
    int wuqijiesuoID;

    /// <summary>
    /// Returns the component registered by Awake.
    /// </summary>
    public static HUDControl Instance {
        get {
            if (_instance == null) {
                _instance = new HUDControl();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Id of the level panel opened last. Starting at -1 makes the first openLevelInfo_New call
    /// fetch challenge rankings; reopening the same level skips the fetch.
    /// </summary>
    public int levelID = -1;

    // Use this for initialization

    public void Awake() {
        // Registering in Awake means Instance is already set when other scripts' Start methods run
        // in the same scene.
        _instance = this;
    }

    void Start() {
        // Loads the skybox material through AssetBundleManage before any lobby UI is built.
        RenderSettings.skybox = AssetBundleManage.Instant.LoadMaterial(0, "Skybox");//初始化天空盒
        xieyi = false;
        command = 0;
        // Switches to bg_menu only when some other track is set. A null or empty id leaves music
        // off, and bg_cg or bg_menu keep playing.
        if (Music.musicID != null && Music.musicID != "bg_cg" && Music.musicID != "bg_menu" && Music.musicID != string.Empty)
            Music.Instance().playMusic("bg_menu");

        // Backdates the timer by 120 so the first openPaomadeng check (miao >= paomadengTime +
        // 120) passes at once. For example, with miao at 1000 this stores 880, and a call at 1000
        // requests immediately.
        paomadengTime = SaveData.miao - 120;//为了完美显示第一条

        // Rank and mail are each fetched only while their GameBean flag is unset and a connection
        // exists. chongshiScript.type is set to -1 before each request.
        if (!GameBean.upDataMyRank && HttpUtility.IsHttpConnection()) {
            chongshiScript.type = -1;
            MyHttp.Instance.GetOneselfWorldTop_new();
        }
        if (!GameBean.upDataMail && HttpUtility.IsHttpConnection()) {
            chongshiScript.type = -1;
            MyHttp.Instance.GetQurMail_new();
        }

        // Hides the mode-button container; setTiaozhanButtonY or the gameBack path brings it back.
        next.SetActive(false);
        putong[0].transform.parent.gameObject.SetActive(false);
        
        // Runs only on an empty chest list, so existing saves keep their chests. The save
        // afterwards persists the seeded entries.
        if (GameBean.baoxiangBean.Count <1) {//初始化七个宝箱
            for (int i = 0; i < 7; i++) {
                GameBean.addBaowuku_baoxiang();
            }
            for (int i = 0; i < 1; i++) {//初始化1个蓝宝箱
                GameBean.setbaoxiangType(0);
            }
            SaveData.save();
        }

        closeButton.SetActive(false);
        for (int i = 0; i < 5; i++) {
            setJianzhu(i);
            shengjishiLv[i].SetActive(false);
            duanzaoLv[i].SetActive(false);
            diaoyutanLv[i].SetActive(false);
            baoxiangLv[i].SetActive(false);
        }
        shengjishiLv[GameBean.heroLv].SetActive(true);
        duanzaoLv[GameBean.duanzaoLv].SetActive(true);
        diaoyutanLv[GameBean.diaoyutanLv].SetActive(true);
        baoxiangLv[GameBean.baoxiangLv].SetActive(true);
        
        // Ensures a sign-in timestamp exists when none has been stored yet.
        if (GameBean.qiandaoTime == null || GameBean.qiandaoTime.Length<1) {
            SaveData.saveQiandaoTime();
        }
        // Runs before the entry flows so the widgets and unlock hints exist; some branches below
        // then hide juesejiesuo and wuqijiesuo again.
        setStage(0);
        // Precedence is isOpenDiaoyu, then upDiaoyutan, upHero and upWuqi, then the default flow,
        // and only the first match runs. isOpenDiaoyu also clears upDiaoyutan, so a pending pond
        // upgrade animation is dropped in that case.
        if (isOpenDiaoyu) {
            isOpenDiaoyu = false;
            upDiaoyutan = false;
            diaoyutanScript.Instance.click();
        } else if (upDiaoyutan) {
            upDiaoyutan = false;
            // Both coroutines start together. openUp shows the effect after 1.5 s and closeUp
            // applies the level-up at 4 s, so the effect is visible for about 2.5 s.
            StartCoroutine(openUp(3));
            StartCoroutine(closeUp(3));
        } else if (upHero) {
            upHero = false;
            shengjiScript.Instance.click();
        } else if (upWuqi) {
            upWuqi = false;
            duanzaoScript.Instance.click();
        } else {
            //设置导航区域为原样
            fanhui.GetComponent<RectTransform>().DOAnchorPosY(40, 0.3f);
            putong[0].transform.parent.rectTransform().DOAnchorPosY(-70, 0.3f);
            jubaopenName.GetComponent<RectTransform>().DOAnchorPosY(50, 0.3f);
            choujiangjuanNum.transform.parent.GetComponent<RectTransform>().DOAnchorPosY(50, 0.3f);

            //播放引导剧情
            if (GameBean.ui_yindao == 100 && topPanel.gameObject.activeSelf) {
                openYindao(100);
            } else if (GameBean.ui_yindao == 200 && topPanel.gameObject.activeSelf) {
                // Segments 200 and 500 first move the camera to the level-select view and then
                // show the mode buttons.
                CameraMotion._instance.GoToXuanGuan();
                openYindao(200);
                juesejiesuo.SetActive(false);
                wuqijiesuo.SetActive(false);
                StartCoroutine(setTiaozhanButtonY());
            } else if (GameBean.ui_yindao == 300 && topPanel.gameObject.activeSelf) {
                openYindao(300);
            } else if (GameBean.ui_yindao == 400 && topPanel.gameObject.activeSelf) {
                openYindao(400);
            } else if (GameBean.ui_yindao == 500 && topPanel.gameObject.activeSelf) {
                CameraMotion._instance.GoToXuanGuan();
                juesejiesuo.SetActive(false);
                wuqijiesuo.SetActive(false);
                openYindao(500);
                StartCoroutine(setTiaozhanButtonY());
            } else if (GameBean.ui_yindao == 600 && topPanel.gameObject.activeSelf) {
                openYindao(600);
            }else if (gameBack) {
                gameBack = false;
                CameraMotion._instance.GoToXuanGuan();
                juesejiesuo.SetActive(false);
                wuqijiesuo.SetActive(false);
                
                fanhui.SetActive(true);
                fanhui.GetComponent<RectTransform>().DOAnchorPosY(-22, 0.3f);
                StartCoroutine(setTiaozhanButtonY());
                if (GameData.kaiguan_qidonglibao >0&& GameData.qidonglibaoNum <1) {
                    GameObject libao = GameData.openHUD("Prefabs/UI/Shop/Libao", parent, 0);
                    LibaoScript.closeType = 0;
                    libao.GetComponent<LibaoScript>().init(2 + GameBean.rand.Next(0, 2));
                    GameData.qidonglibaoNum++;
                }
            } else if (topPanel.gameObject.activeSelf) {
                openQiandao();
            }
        }
        
        // levelType 0 is story mode and 1 is challenge mode. The visible putong and tiaozhan
        // entries swap accordingly.
        if (GameBean.levelType == 0) {//是否有挑战模式按钮
            putong[0].SetActive(true);
            putong[1].SetActive(false);
            tiaozhan[0].SetActive(false);
            tiaozhan[1].SetActive(true);
            if (GameBean.levelBean[5].star < 1) {
                tiaozhan[1].GetComponent<Image>().sprite = tiaozhanSprite[1];
            }
        } else {
            putong[0].SetActive(false);
            putong[1].SetActive(true);
            tiaozhan[0].SetActive(true);
            tiaozhan[1].SetActive(false);
        }

        // updateJubaopenInfo starts true, so this copy into the notice list happens only after
        // that flag has been cleared.
        if (!updateJubaopenInfo) {
            for (int i = 0; i < GameBean.jubaopenBean.Count;i++ ) {
                NoticePlat.Instance.CreatItem(GameBean.jubaopenBean[i].time, GameBean.jubaopenBean[i].num, GameBean.jubaopenBean[i].type);//将聚宝盆数据放入公告列表
            }
        }
        // Runs last, so the badges reflect the chests and levels seeded above.
        setHongdian();
    }

    /// <summary>
    /// Waits 0.1 s so it runs after the Start tweens. DOKill stops the move to -70 that is still
    /// running, so it cannot override the move to 29.
    /// </summary>
    IEnumerator setTiaozhanButtonY() {
        yield return new WaitForSeconds(0.1f);
        putong[0].transform.parent.gameObject.SetActive(true);
        putong[0].transform.parent.rectTransform().DOKill();
        putong[0].transform.parent.rectTransform().DOAnchorPosY(29, 0.3f);
    }

    /// <summary>
    /// Value that steps one unit per frame toward GameBean.choujiangjuan in Update.
    /// </summary>
    public int choujiangjuanNum1 = 0;
    void Update() {
        // While the counter differs from the ticket count, it moves one step per frame and the
        // label is rewritten with the real count. For example, a counter of 3 and 6 tickets gives
        // three frames of writes, and the label shows 6 at once.
        if (choujiangjuanNum1 != GameBean.choujiangjuan) {
            if (choujiangjuanNum1 < GameBean.choujiangjuan) {
                choujiangjuanNum1++;
            } else if (choujiangjuanNum1 > GameBean.choujiangjuan) {
                choujiangjuanNum1--;
            }
            choujiangjuanNum.text = GameBean.choujiangjuan + "";
        }
        
        // With switch value 0 the icon is a countdown. The stored end time is parsed every frame,
        // the remaining time is shown as HH:MM:SS, and the stored time is cleared once hours,
        // minutes and seconds are all zero or below. TimeSpan.Hours is the hours component, so
        // whole days are not part of the label.
        if (GameData.kaiguan_XianShi == 0) {
            if (GameBean.xianshilibaoTime.Length > 0) {
                time = DateTime.Parse(GameBean.xianshilibaoTime);
                shi = (time - DateTime.Now).Hours;
                fen = (time - DateTime.Now).Minutes;
                miao = (time - DateTime.Now).Seconds;
                if (shi > 0 || fen > 0 || miao > 0) {
                    xianshi.SetActive(true);
                    xianshiTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (time - DateTime.Now).Hours, (time - DateTime.Now).Minutes, (time - DateTime.Now).Seconds);
                } else {
                    GameBean.xianshilibaoTime = string.Empty;
                    xianshi.SetActive(false);
                }
            } else {
                xianshi.SetActive(false);
            }
        } else {
            xianshi.SetActive(true);
            xianshiTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Per-frame working values for the countdown in Update.
    /// </summary>
    private DateTime time;
    private int shi;
    private int fen;
    private int miao;

    /// <summary>
    /// Every badge is first cleared and then re-lit by its rules, so the method can be called after
    /// any state change. Apart from tiaozhanHongdian at the end of the activity check, nothing is
    /// switched off again once lit.
    /// </summary>
    public void setHongdian() {
        for (int i = 0; i < jianzhuHongdian.Length; i++) {
            jianzhuHongdian[i].SetActive(false);
        }
        jubaopenHongdian.SetActive(false);
        chengjiuHongdian.SetActive(false);
        shouchongHongdian.SetActive(false);
        shezhiHongdian.SetActive(false);
        huodongHongdian.SetActive(false);
        renwuHongdian.SetActive(false);
        tiaozhanHongdian.SetActive(false);
        zongnengliHongdian.SetActive(false);
        // Building 0 follows baoxiangLv and shows only after tutorial milestone 300. Levels stop
        // at 4, so level 4 shows no upgrade badge. xiaohaoType 0 means the price is paid in gold;
        // any other value means diamonds.
        if (GameBean.baoxiangLv < 4&&GameBean.ui_yindao>=300) {
            if (GameData.baowuku[GameBean.baoxiangLv].xiaohaoType == 0) {
                if (GameBean.gold >= GameData.baowuku[GameBean.baoxiangLv].price)
                    jianzhuHongdian[0].SetActive(true);
            } else {
                if (GameBean.diamond >= GameData.baowuku[GameBean.baoxiangLv].price)
                    jianzhuHongdian[0].SetActive(true);
            }
            // The same badge also lights when the first chest has a type above 0 and isOpen is 0.
            if (GameBean.baoxiangBean.Count > 0 && GameBean.baoxiangBean[0].type > 0 && GameBean.baoxiangBean[0].isOpen == 0) {
                jianzhuHongdian[0].SetActive(true);
            }
        }
        // heroLv below 4 gates both the building upgrade and every per-hero stat check below it.
        if (GameBean.heroLv < 4) {
            if (GameData.jianzhuUp.shengjiUpType[GameBean.heroLv] == 0) {
                if (GameBean.gold >= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv])
                    jianzhuHongdian[1].SetActive(true);
            } else {
                if (GameBean.diamond >= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv])
                    jianzhuHongdian[1].SetActive(true);
            }
            // For each of the seven owned heroes, every stat below its cap [1] is priced at the
            // index (current level minus base [0]). For example, hp {2, 6} with heroHpLv 4 reads
            // hpUpType[2] and hpUpPrice[2]. The badge lights if the matching currency covers any
            // one of those prices.
            for (int i = 0; i < 7; i++) {
                if (GameBean.hero[i] > 0) {
                    if (GameBean.heroHpLv[i] < GameData.hero[i].hp[1]) {
                        if (GameData.hero[i].hpUpType[GameBean.heroHpLv[i] - GameData.hero[i].hp[0]] == 0) {
                            if (GameBean.gold >= GameData.hero[i].hpUpPrice[GameBean.heroHpLv[i] - GameData.hero[i].hp[0]]) {
                                jianzhuHongdian[1].SetActive(true);
                            }
                        } else {
                            if (GameBean.diamond >= GameData.hero[i].hpUpPrice[GameBean.heroHpLv[i] - GameData.hero[i].hp[0]]) {
                                jianzhuHongdian[1].SetActive(true);
                            }
                        }
                    }
                    if (GameBean.heroAttLv[i] < GameData.hero[i].att[1]) {
                        if (GameData.hero[i].attUpType[GameBean.heroAttLv[i] - GameData.hero[i].att[0]] == 0) {
                            if (GameBean.gold >= GameData.hero[i].attUpPrice[GameBean.heroAttLv[i] - GameData.hero[i].att[0]]) {
                                jianzhuHongdian[1].SetActive(true);
                            }
                        } else {
                            if (GameBean.diamond >= GameData.hero[i].attUpPrice[GameBean.heroAttLv[i] - GameData.hero[i].att[0]]) {
                                jianzhuHongdian[1].SetActive(true);
                            }
                        }
                    }
                    if (GameBean.heroDefenLv[i] < GameData.hero[i].defen[1]) {
                        if (GameData.hero[i].defenUpType[GameBean.heroDefenLv[i] - GameData.hero[i].defen[0]] == 0) {
                            if (GameBean.gold >= GameData.hero[i].defenUpPrice[GameBean.heroDefenLv[i] - GameData.hero[i].defen[0]]) {
                                jianzhuHongdian[1].SetActive(true);
                            }
                        } else {
                            if (GameBean.diamond >= GameData.hero[i].defenUpPrice[GameBean.heroDefenLv[i] - GameData.hero[i].defen[0]]) {
                                jianzhuHongdian[1].SetActive(true);
                            }
                        }
                    }
                }
            }
        }
        // The duanzao building shows from milestone 100 and the diaoyutan building from 400. Both
        // use the same gold-or-diamond rule.
        if (GameBean.duanzaoLv < 4 && GameBean.ui_yindao >= 100) {
            if (GameData.duanzao[GameBean.duanzaoLv].xiaohaoType == 0) {
                if (GameBean.gold >= GameData.duanzao[GameBean.duanzaoLv].price)
                    jianzhuHongdian[2].SetActive(true);
            } else {
                if (GameBean.diamond >= GameData.duanzao[GameBean.duanzaoLv].price)
                    jianzhuHongdian[2].SetActive(true);
            }
        }
        if (GameBean.diaoyutanLv < 4 && GameBean.ui_yindao >= 400) {
            if (GameData.diaoyutan[GameBean.diaoyutanLv].xiaohaoType == 0) {
                if (GameBean.gold >= GameData.diaoyutan[GameBean.diaoyutanLv].price)
                    jianzhuHongdian[3].SetActive(true);
            } else {
                if (GameBean.diamond >= GameData.diaoyutan[GameBean.diaoyutanLv].price)
                    jianzhuHongdian[3].SetActive(true);
            }
            // Any yuer above zero also lights the pond badge.
            if (GameBean.yuer > 0) {
                jianzhuHongdian[3].SetActive(true);
            }
            // A recipe counts as soon as any one of its requirements j has count minus shiyongNum
            // at or above xuqiuNum[j]. The outer loop stops after the first recipe that counts.
            bool canDuihuan = false;
            for (int i = 0; i < GameData.diaoyuDuihuan.Count;i++ ) {
                diaoyuDuihuanData diao = GameData.diaoyuDuihuan[i];
                for (int j = 0; j < diao.xuqiuType.Length;j++ ) {
                    if (GameBean.yuBean[diao.xuqiuType[j]].count - GameBean.yuBean[diao.xuqiuType[j]].shiyongNum >= diao.xuqiuNum[j]) {
                        jianzhuHongdian[3].SetActive(true);
                        canDuihuan = true;
                    }
                        
                }
                if (canDuihuan) {
                    break;
                }
            }
        }
        // Draw-pot badge: the ticket count covers one draw cost.
        if (GameBean.choujiangjuan >= GameBean.choujiangXiaohaoNum) {
            jubaopenHongdian.SetActive(true);
        }

        //成就
        for (int i = 0; i < GameBean.chengjiuBean.Count; i++) {
            if (GameBean.chengjiuBean[i].lingqu <= 0) {
                if (GameData.chengjiu[i].type != 3) {
                    if (GameBean.chengjiuBean[i].jindu >= GameData.chengjiu[i].xuqiu) {
                        chengjiuHongdian.SetActive(true);
                        break;
                    }
                } else {
                    if (GameBean.chengjiuBean[i].jindu <= GameData.chengjiu[i].xuqiu) {
                        chengjiuHongdian.SetActive(true);
                        break;
                    }
                }
            }
        }
        //首充礼包
        if (GameBean.chongzhiNum >= 5 && GameBean.shouchonglibaoLingqu <1) {
            shouchongHongdian.SetActive(true);
        }
        //邮件
        for (int i = 0; i < EmailManage.Instant.emailList.Count; i++) {
            if (EmailManage.Instant.emailList[i].adjunctType < 1) {
                shezhiHongdian.SetActive(true);
                break;
            }
        }
        //每日赠送
        if (GameBean.getMeirilingquTime(0) > 0 && GameBean.meirizongsongLingqu1 < 1)
            huodongHongdian.SetActive(true);
        if (GameBean.getMeirilingquTime(1) > 0 && GameBean.meirizongsongLingqu2 < 1)
            huodongHongdian.SetActive(true);
        // Activity badges start only after story level 5 has stars. During tutorial step 501 the
        // challenge badge is forced on instead.
        if (GameBean.levelBean[5].star > 0) {
            if (GameBean.ui_yindao != 501) {
                for (int i = 0; i < ActivityManager.Instance.list_activityTime.Count; i++) {
                    //微信赠送
                    if (ActivityManager.Instance.list_activityTime[i].id == 1) {
                        if (GameBean.fenxianghaoyouNum >= 5 && GameBean.fenxianghaoyouLingqu < 1)
                            huodongHongdian.SetActive(true);
                        if (GameBean.fenxiangpengyouquanNum >= 1 && GameBean.fenxiangpengyouquanLingqu < 1)
                            huodongHongdian.SetActive(true);
                    } else if (ActivityManager.Instance.list_activityTime[i].id == 3 && ActivityManager.Instance.activity_WZDW != null) {//王者段位赠送
                        tiaozhanHongdian.SetActive(true);
                        if (GameBean.wangzheduanweiRank > -1) {
                            for (int j = 0; j < 2; j++) {
                                if (GameBean.wangzheduanweiRank <= ActivityManager.Instance.activity_WZDW.num[j][1])//满足领取条件
                                    if (GameBean.wangzheduanweiLingqu[j] < 1)
                                        huodongHongdian.SetActive(true);
                            }
                            if (GameBean.wangzheduanweiRank <= ActivityManager.Instance.activity_WZDW.num[0][1] && GameBean.wangzheduanweiLingqu[0] > 0 && GameBean.wangzheduanweiRank <= ActivityManager.Instance.activity_WZDW.num[1][1] && GameBean.wangzheduanweiLingqu[1] > 0)
                                tiaozhanHongdian.SetActive(false);
                        }
                    }
                }
            } else {
                tiaozhanHongdian.SetActive(true);
            }
        }
        
        // Stays lit until openHuodong first raises gameNum above 0.
        if (GameBean.gameNum == 0) {
            huodongHongdian.SetActive(true);
        }
        //任务
        for (int i = 0; i < GameBean.renwuBean.Count; i++) {
            if (GameBean.renwuBean[i].lingqu <= 0) {
                if (GameBean.renwuBean[i].jindu >= GameData.renwu[i].xuqiu[0]) {
                    renwuHongdian.SetActive(true);
                    break;
                }
            }
        }
        // Activity reward i unlocks at (i + 1) * 20 points. For example, index 2 needs huoyuedu of
        // 60 or more while huoyuelingqu[2] is 0.
        for (int i = 0; i < GameBean.huoyuelingqu.Length; i++) {
            if (GameBean.huoyuelingqu[i] == 0) {
                if (GameBean.huoyuedu >= (i + 1) * 20) {
                    renwuHongdian.SetActive(true);
                    break;
                }
            }
        }
        // Target story level: the first level with 0 stars, or the last level when all are
        // starred. The challenge target is the first level with 0 challenge stars, or null when
        // there is none.
        levelData level_yiguan = GameData.level[GameData.level.Count - 1];
        levelData level_yiguan1 = null;
        for (int i = 0; i < GameData.level.Count; i++) {
            if (GameBean.levelBean[i].star == 0) {
                level_yiguan = GameData.level[i];
                break;
            }
        }
        for (int i = 0; i < GameData.level.Count; i++) {
            if (GameBean.levelBean[i].starTiaozhan == 0) {
                level_yiguan1 = GameData.level[i];
                break;
            }
        }
        // A trial hero, when set, replaces the current hero in the power check.
        int cur_id = GameBean.bearCurrentIndex;
        if (GameBean.bearCurrentIndexShiyong > 0) {
            cur_id = GameBean.bearCurrentIndexShiyong;
        }
        // The threshold is the story target's power if that exceeds twice the challenge target's,
        // otherwise twice the challenge power. For example, 500 against 200 gives 500, and 300
        // against 200 gives 400. With no challenge target only story power counts. The badge
        // lights when the hero's power is below the threshold.
        if (level_yiguan1 != null) {
            if (level_yiguan.power > level_yiguan1.power * 2) {
                if (GameBean.getHeroNengli(1, cur_id) < level_yiguan.power) {
                    zongnengliHongdian.SetActive(true);
                }
            } else {
                if (GameBean.getHeroNengli(1, cur_id) < level_yiguan1.power * 2) {
                    zongnengliHongdian.SetActive(true);
                }
            }
        } else {
            if (GameBean.getHeroNengli(1, cur_id) < level_yiguan.power) {
                zongnengliHongdian.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs only while xieyi is false and then sets it, so a repeated call or a prior setXieyi
    /// toggle makes it do nothing. After the one-second fade it hands over to
    /// CGControl.moveKaishiyouxi.
    /// </summary>
    public IEnumerator openNext() {
        if (xieyi == false) {
            xieyi = true;
            next.SetActive(true);
            banhao.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 1);
            yield return new WaitForSeconds(1);
            CGControl.Instance.moveKaishiyouxi();
        }
    }

    /// <summary>
    /// Flips the agreement flag and mirrors it on the checkmark.
    /// </summary>
    public void setXieyi() {
        xieyi = !xieyi;
        duihao.SetActive(xieyi);
    }

    public void openXieyi() {
        Music.Instance().playSound("sg_click");
        // Opened beside CGControl's image rather than under parent.
        GameData.openHUD("Prefabs/UI/Lobby/xieyi_panel", CGControl.Instance.image.transform.parent, 0);
    }

    public void setOpenMap(bool boo) {
        openMap = boo;
    }

    public bool getOpenMap() {
        return openMap;
    }

    /// <summary>
    /// On a new day only the login-reward panel opens. Otherwise the first listed activity panel
    /// opens, with its time text written into the child at (0, 2), when huodongIndex is 0 and the
    /// list is not empty. The startup gift follows if its switch is on. This path raises
    /// qidonglibaoNum without first checking it.
    /// </summary>
    public void openQiandao() {
        if (GameBean.isNewDay == true) {
            GameData.openHUD("Prefabs/UI/Lobby/denglujiangli_panel", parent, 0);
        } else{
            if (huodongIndex == 0 && ActivityManager.Instance.list_activityTime.Count>0) {
                // The prefab path is built from the first activity's id, so each activity id needs
                // its own huodong panel prefab.
                GameObject huodongPanel = GameData.openHUD("Prefabs/UI/Lobby/huodong" + ActivityManager.Instance.list_activityTime[0].id + "_panel", parent, 0);
                huodongPanel.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = ActivityManager.Instance.list_activityTime[0].time;
            }

            if (GameData.kaiguan_qidonglibao>0) {
                GameObject libao = GameData.openHUD("Prefabs/UI/Shop/Libao", parent, 0);
                LibaoScript.closeType = 0;
                libao.GetComponent<LibaoScript>().init(2 + GameBean.rand.Next(0, 2));
                GameData.qidonglibaoNum++;
            }
        }
    }

    public void openLobby() {
        GameData.openHUD("Prefabs/UI/Lobby/LobbyHUD_panel", parent, 0);
    }

    /// <summary>
    /// Throttles marquee requests to one per 120 units of SaveData.miao and sets
    /// chongshiScript.type to 12 before requesting.
    /// </summary>
    public void openPaomadeng() {
        if (SaveData.miao >= paomadengTime + 120) {
            paomadengTime = SaveData.miao;
            chongshiScript.type = 12;
            MyHttp.Instance.GetAwardMsg_new();
        }
    }
    GameObject paomadengObj;
    /// <summary>
    /// Builds the marquee only while jubaopenName is showing, which is the setStage(2) layout. Each
    /// call replaces the stored reference used by closePaomadeng.
    /// </summary>
    public void openPaomadengOK(string str) {
        if (jubaopenName.activeSelf) {
            paomadengObj = GameData.openHUD("Prefabs/UI/Lobby/jubaopen/paomadeng", parent, 0);
            paomadengObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            paomadengObj.GetComponent<paomadengScript>().init(str);
        }
    }

    /// <summary>
    /// Destroys the current marquee and clears the reference; calling it with none open does
    /// nothing.
    /// </summary>
    public void closePaomadeng() {
        if (paomadengObj != null) {
            Destroy(paomadengObj);
            paomadengObj = null;
        }
    }

    /// <summary>
    /// The flag only decides whether the click sound plays, and the other open methods taking a
    /// bool use it the same way.
    /// </summary>
    public void openRenwu(bool boo)
    {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameData.openHUD("Prefabs/UI/Lobby/chengjiu/renwu_panel", parent, 0);
    }

    public void openChengjiu(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameData.openHUD("Prefabs/UI/Lobby/chengjiu/chengjiu_panel", parent, 0);
    }

    /// <summary>
    /// Raising gameNum and saving stops the first-visit badge rule in setHongdian from lighting the
    /// activity badge again.
    /// </summary>
    public void openHuodong(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameBean.gameNum++;
        SaveData.save();
        GameData.openHUD("Prefabs/UI/Lobby/huodong_panel", parent, 0);
    }

    /// <summary>
    /// The first call only sets upDataFankui and sends the feedback query; later calls open the
    /// panel directly through openFankui1.
    /// </summary>
    public void openFankui(bool boo) {
        if (!GameBean.upDataFankui) {
            GameBean.upDataFankui = true;
            chongshiScript.type = -1;
            MyHttp.Instance.GetQueryFeedback_new();
        } else {
            openFankui1();
        }
    }

    public void openFankui1() {
        GameData.openHUD("Prefabs/UI/Lobby/fankui_panel", parent, 0);
    }

    public void openShouchong(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        // Gift panels open under parent1. Libao init takes 1 for first purchase, 0 for the limited
        // gift and 2 for the item gift.
        GameObject obj = GameData.openHUD("Prefabs/UI/Shop/Libao", HUDControl.Instance.parent1, 0);
        obj.GetComponent<LibaoScript>().init(1);
    }

    public void openXianshi(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameObject obj = GameData.openHUD("Prefabs/UI/Shop/Libao", HUDControl.Instance.parent1, 0);
        obj.GetComponent<LibaoScript>().init(0);
    }

    public void openDaoju(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameObject obj = GameData.openHUD("Prefabs/UI/Shop/Libao", HUDControl.Instance.parent1, 0);
        obj.GetComponent<LibaoScript>().init(2);
    }

    public void openZongnengli(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameData.openHUD("Prefabs/UI/Lobby/zongnengli_panel", parent, 0);
    }
    /// <summary>
    /// Plays the click itself and passes false, so openDaoju does not play a second click.
    /// </summary>
    public void openHuoqutujing(int type) {
        Music.Instance().playSound("sg_click");
        openDaoju(false);
    }

    /// <summary>
    /// Uses the hero id last chosen by setStage(0) or closeUp case 0.
    /// </summary>
    public void openJuesejiesuo(int type) {
        GameObject obj = GameData.openHUD("Prefabs/UI/Lobby/juesetuijian_panel", parent, 0);
        obj.GetComponent<juesetuijian_panel_Script>().init(type, juesetuijianID);
    }

    public void openWuqijiesuo(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameObject obj = GameData.openHUD("Prefabs/UI/Lobby/wuqijiesuo_panel", parent, 0);
        obj.GetComponent<wuqijiesuo_panel_Script>().init(wuqijiesuoID);
    }

    public void openGonggao(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameData.openHUD("Prefabs/UI/Lobby/gonggao_panel", parent, 0);
    }
    public void openBuyChoujiangjuan(bool boo) {
        if (boo) {
            Music.Instance().playSound("sg_click");
        }
        GameData.openChoujiangjuan(0);
    }
    public void openHeroUp() {
        GameData.openHUD("Prefabs/UI/Lobby/heroShengji_panel", parent, 0);
    }

    public GameObject[] jianzhuHongdian;
    public GameObject jubaopenHongdian;
    public GameObject chengjiuHongdian;
    public GameObject shouchongHongdian;
    public GameObject shezhiHongdian;
    public GameObject huodongHongdian;
    public GameObject renwuHongdian;
    public GameObject tiaozhanHongdian;
    public GameObject zongnengliHongdian;

    /// <summary>
    /// Story mode: star below 0 means locked; ids 24 and above need challenge level 20 unlocked,
    /// and ids 12 to 23 need challenge level 8. Challenge mode: the challenge entry must be
    /// unlocked and the story level starred. For example, story id 15 with
    /// levelBean[8].starTiaozhan of -1 shows a tip and returns. When FrameworkInit.isLoad is set,
    /// the level is handed to LevelDownLoadManager.joinGame with openLevelInfo_New as the callback.
    /// </summary>
    public void openLevelInfo(int id) {
        Music.Instance().playSound("sg_click");
        if (FrameworkInit.Instance.isLoad) {
            if (GameBean.levelType == 0) {
                if (GameBean.levelBean[id].star < 0) {
                    MyTips.Instance.openTips("请先通关上一关");
                    return;
                } else {
                    if (id >= 24) {
                        if (GameBean.levelBean[20].starTiaozhan < 0) {
                            MyTips.Instance.openTips("请先通关挑战模式第20关");
                            return;
                        }
                    } else if (id >= 12) {
                        if (GameBean.levelBean[8].starTiaozhan < 0) {
                            MyTips.Instance.openTips("请先通关挑战模式第8关");
                            return;
                        }
                    }
                }
            } else {
                if (GameBean.levelBean[id].starTiaozhan < 0) {
                    MyTips.Instance.openTips("请先通关上一关");
                    return;
                } else {
                    if (GameBean.levelBean[id].star < 1) {
                        MyTips.Instance.openTips("请先通关剧情关");
                        return;
                    }
                }
            }
            LevelDownLoadManager.Instance.joinGame(id, openLevelInfo_New);
        } else {
            openLevelInfo_New(id);
        }
    }

    /// <summary>
    /// Repeats the unlock checks because it is also the direct entry point and the download
    /// callback.
    /// </summary>
    public void openLevelInfo_New(int id) {
        if (GameBean.levelType == 0) {
            if (GameBean.levelBean[id].star < 0) {
                MyTips.Instance.openTips("请先通关上一关");
                return;
            } else {
                if (id >= 24) {
                    if (GameBean.levelBean[20].starTiaozhan < 0) {
                        MyTips.Instance.openTips("请先通关挑战模式第20关");
                        return;
                    }
                } else if (id >= 12) {
                    if (GameBean.levelBean[8].starTiaozhan < 0) {
                        MyTips.Instance.openTips("请先通关挑战模式第8关");
                        return;
                    }
                }
            }
        } else {
            if (GameBean.levelBean[id].starTiaozhan < 0) {
                MyTips.Instance.openTips("请先通关上一关");
                return;
            } else {
                if (GameBean.levelBean[id].star < 1) {
                    MyTips.Instance.openTips("请先通关剧情关");
                    return;
                }
            }
        }
        // Sets the current guan from level data before the info panel reads it.
        GameBean.guanID = GameData.level[id].guan;

        // Challenge rankings and the player's own record are fetched only for a different level
        // than last time and only with a connection.
        if (levelID != id) {
            if (GameBean.levelType == 1) {
                if (HttpUtility.IsHttpConnection()) {
                    chongshiScript.type = 8;
                    MyHttp.Instance.GetQurGkTop_new(id);
                    MyHttp.Instance.GetOneselfGkMsg_new(id);
                }
            }
        }
        // The arrow moves to every selected level, but the selection is stored in PlayerPrefs only
        // once the level has stars in the current mode.
        if (GameBean.levelType == 0) {
            arrowIndex = id;
            if (GameBean.levelBean[id].star > 0) {
                PlayerPrefs.SetInt("buttonIndex", id);
            }
            ButtonContol.Instance.SetArrowPosition(id, 0);
        } else {
            arrowIndexT = id;
            if (GameBean.levelBean[id].starTiaozhan > 0) {
                PlayerPrefs.SetInt("buttonIndexT", id);
            }
            ButtonContol.Instance.SetArrowPosition(id, 1);
        }

        GameObject obj = GameData.openHUD("Prefabs/UI/Map/levelInfo_panel", parent, 0);
        // levelID is updated only after the panel's init coroutine starts, so the comparison above
        // always uses the previous level.
        StartCoroutine(obj.GetComponent<levelInfo_Script>().init());
        levelID = id;


        //引导
        if (GameBean.ui_yindao == 8) {
            openYindao(9);
        }
        if (GameBean.ui_yindao == 108) {
            openYindao(109);
        }
        if (GameBean.ui_yindao == 200) {
            openYindao(201);
        }
        if (GameBean.ui_yindao == 502 && GameBean.levelType == 1) {
            openYindao(503);
        }
    }
    public void setJianzhu(int type) {
    }

    /// <summary>
    /// After 0.5 s the chuping coroutine starts, and after another second the effect for building
    /// type 0 to 4 appears. Any other type shows nothing.
    /// </summary>
    public IEnumerator openUp(int type) {
        closeButton.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(InterfaceBear.instance.PlayChuping_sj());
        yield return new WaitForSeconds(1f);
        switch (type) {
            case 0:
                shengjishiUp.SetActive(true);
                break;
            case 1:
                duanzaoUp.SetActive(true);
                break;
            case 2:
                leyuanUp.SetActive(true);
                break;
            case 3:
                diaoyutanUp.SetActive(true);
                break;
            case 4:
                baoxiangUp.SetActive(true);
                break;
        }
        
    }


    /// <summary>
    /// Waits 4 s from its own start, then hides the effect and spawns the finish burst. Each case
    /// applies its level-up only below level 4, updates visuals, achievement 8 to 11 with level
    /// plus 1, saves and plays the sound.
    /// </summary>
    public IEnumerator closeUp(int type) {
        yield return new WaitForSeconds(4f);
        closeButton.SetActive(false);
        switch (type) {
            case 0:
                shengjishiUp.SetActive(false);
                creatEff_LeveupOver(shengjishiUp.transform.position);
                if (GameBean.heroLv < 4) {
                    shengjishiLv[GameBean.heroLv].SetActive(false);
                    // Raising heroLv also unlocks the hero with the same index. For example, going
                    // from 1 to 2 sets hero[2] to 1, and the recommendation panel opens with type
                    // 3 for that hero.
                    GameBean.heroLv++;
                    TalkingDataControl.OnEvent_other(3, "训练场", GameBean.heroLv + "");
                    GameBean.hero[GameBean.heroLv] = 1;
                    TalkingDataControl.OnEvent_other(0, GameBean.heroLv + "", string.Empty);
                    GameData.Instance.setChengjiu(8, GameBean.heroLv + 1);

                    shengjishiLv[GameBean.heroLv].SetActive(true);
                    GameObject obj = GameData.openHUD("Prefabs/UI/Lobby/juesetuijian_panel", parent, 0);
                    obj.GetComponent<juesetuijian_panel_Script>().init(3, GameBean.heroLv);
                    // A new hero recommendation is drawn at random from ids 1 to 6 not yet owned.
                    // Its hint shows remaining trial uses, or a different text for ids below 5 and
                    // for higher ids. With no candidates the hint is hidden.
                    List<int> juesetuijian = new List<int>();
                    for (int i = 1; i < 7; i++) {
                        if (GameBean.hero[i] < 1) {
                            juesetuijian.Add(i);
                        }
                    }
                    if (juesetuijian.Count > 0) {
                        int rand = GameBean.rand.Next(0, juesetuijian.Count);
                        juesetuijianID = juesetuijian[rand];
                        juesejiesuo.SetActive(true);

                        if (GameBean.heroShiyongNum[juesetuijianID] > 0) {
                            juesejiesuo.transform.GetChild(0).GetComponent<Text>().text = "还有" + GameBean.heroShiyongNum[juesetuijianID] + "次试用机会";
                        } else {
                            if (juesetuijianID < 5)
                                juesejiesuo.transform.GetChild(0).GetComponent<Text>().text = "训练场升到" + (juesetuijianID + 1) + "级获得";
                            else
                                juesejiesuo.transform.GetChild(0).GetComponent<Text>().text = "可开启强力的特殊技能";
                        }
                        juesejiesuo.SetActive(true);
                        juesejiesuo.transform.GetChild(1).GetComponent<Image>().sprite = juesejiesuoSprite[juesetuijianID];
                    } else {
                        juesejiesuo.SetActive(false);
                    }

                    setJianzhu(0);
                    setHongdian();
                    SaveData.save();
                    Music.Instance().playSound("sg_up");
                }
                break;
            case 1:
                duanzaoUp.SetActive(false);
                creatEff_LeveupOver(duanzaoUp.transform.position);
                if (GameBean.duanzaoLv < 4) {
                    duanzaoLv[GameBean.duanzaoLv].SetActive(false);
                    GameBean.duanzaoLv++;
                    TalkingDataControl.OnEvent_other(3, "锻造室", GameBean.duanzaoLv + "");
                    GameData.Instance.setChengjiu(9, GameBean.duanzaoLv + 1);
                    duanzaoLv[GameBean.duanzaoLv].SetActive(true);
                    setJianzhu(1);
                    // Refreshes the power label, using the trial hero when one is set.
                    if (GameBean.bearCurrentIndexShiyong > 0) {
                        zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndexShiyong) + "";
                    } else {
                        zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndex) + "";
                    }
                    setHongdian();
                    SaveData.save();
                    Music.Instance().playSound("sg_up");
                }
                break;
            case 2:
                leyuanUp.SetActive(false);
                creatEff_LeveupOver(leyuanUp.transform.position);
                // leyuanLv has no per-level visuals or badges here, so this case only raises and
                // saves it.
                if (GameBean.leyuanLv < 4) {
                    GameBean.leyuanLv++;
                    TalkingDataControl.OnEvent_other(3, "荣耀石", GameBean.leyuanLv + "");
                    setJianzhu(2);
                    SaveData.save();
                }
                break;
            case 3:
                diaoyutanUp.SetActive(false);
                creatEff_LeveupOver(diaoyutanUp.transform.position);
                if (GameBean.diaoyutanLv < 4) {
                    diaoyutanLv[GameBean.diaoyutanLv].SetActive(false);
                    GameBean.diaoyutanLv++;
                    TalkingDataControl.OnEvent_other(3, "钓鱼潭", GameBean.diaoyutanLv + "");
                    GameData.Instance.setChengjiu(10, GameBean.diaoyutanLv + 1);
                    diaoyutanLv[GameBean.diaoyutanLv].SetActive(true);
                    setJianzhu(3);
                    setHongdian();
                    SaveData.save();
                    Music.Instance().playSound("sg_up");
                }
                break;
            case 4:
                baoxiangUp.SetActive(false);
                creatEff_LeveupOver(baoxiangUp.transform.position);
                if (GameBean.baoxiangLv < 4) {
                    baoxiangLv[GameBean.baoxiangLv].SetActive(false);
                    GameBean.baoxiangLv++;
                    TalkingDataControl.OnEvent_other(3, "宝物库", GameBean.baoxiangLv + "");
                    GameData.Instance.setChengjiu(11, GameBean.baoxiangLv + 1);
                    baoxiangLv[GameBean.baoxiangLv].SetActive(true);

                    // Higher chest-building levels add more chest slots through
                    // setbaoxiangType(0): one at levels 1 and 2, two at levels 3 and 4.
                    switch (GameBean.baoxiangLv) {
                        case 1:
                        case 2:
                            GameBean.setbaoxiangType(0);
                            break;
                        case 3:
                        case 4:
                            GameBean.setbaoxiangType(0);
                            GameBean.setbaoxiangType(0);
                            break;
                    }
                    setHongdian();
                    setJianzhu(4);
                    SaveData.save();
                    Music.Instance().playSound("sg_up");
                }
                break;
        }
        // One second after the level-up the ruping coroutine starts.
        yield return new WaitForSeconds(1f);
        StartCoroutine(InterfaceBear.instance.PlayRuping_sj());
    }

    /// <summary>
    /// Spawns the level-up burst at a world position and destroys it after 2 s.
    /// </summary>
    void creatEff_LeveupOver(Vector3 pos) {
        GameObject eff = Instantiate(Resources.Load("Prefabs/Effect/TX_zhucheng@shengji_002")) as GameObject;
        eff.transform.position = pos;
        Destroy(eff, 2);
    }

    public void addBaoxiang() {
        GameBean.setbaoxiangType(1);
    }
    public void jianshijian() {
        GameBean.setbaoxiangTime(15);
    }

    /// <summary>
    /// Switching stays locked until story level 5 has stars, and clicks are ignored while
    /// ButtonContol reports it cannot accept one. The first switch to challenge mode starts
    /// tutorial step 502 while ui_yindaoTiaozhan is 0.
    /// </summary>
    public void guanqiaqiehuan() {
        if (GameBean.levelBean[5].star < 1) {
            MyTips.Instance.openTips("通关剧情关第6关后开启");
        } else {
            if (ButtonContol.Instance.CanClickButton()) {

                Music.Instance().playSound("sg_click");
                if (GameBean.levelType == 0) {
                    GameBean.levelType = 1;
                    putong[0].SetActive(false);
                    putong[1].SetActive(true);
                    tiaozhan[0].SetActive(true);
                    tiaozhan[1].SetActive(false);
                    if (GameBean.ui_yindaoTiaozhan == 0) {
                        openYindao(502);
                    }
                } else {
                    GameBean.levelType = 0;
                    putong[0].SetActive(true);
                    putong[1].SetActive(false);
                    tiaozhan[0].SetActive(false);
                    tiaozhan[1].SetActive(true);
                }
                // ButtonContol refreshes the level buttons for the new mode.
                ButtonContol.Instance.SwitchLevel(1);
            }
        }
    }

    /// <summary>
    /// Stage 0 is the home layout, and stages 1 and 2 slide the side widgets off screen and show
    /// the back button. Stage 2 also shows the draw-pot title and ticket count. The server switches
    /// at the end apply after every stage.
    /// </summary>
    public void setStage(int type) {
        switch (type) {
            case 0://默认副本界面和底部按钮
                if (command == 0) {
                    command++;
                    // Recommendation candidates are heroes 1 to 6 that are neither owned nor have
                    // a trial time recorded.
                    List<int> juesetuijian = new List<int>();
                    for (int i = 1; i < 7; i++) {
                        if (GameBean.hero[i] < 1 &&GameBean.heroShiyongTime[i].Length<1) {
                            juesetuijian.Add(i);
                        }
                    }
                    if (juesetuijian.Count > 0) {
                        int rand = GameBean.rand.Next(0, juesetuijian.Count);
                        juesetuijianID = juesetuijian[rand];
                        juesejiesuo.SetActive(true);
                        if (GameBean.heroShiyongNum[juesetuijianID] > 0) {
                            juesejiesuo.transform.GetChild(0).GetComponent<Text>().text = "还有" + GameBean.heroShiyongNum[juesetuijianID] + "次试用机会";
                        } else {
                            if (juesetuijianID < 5)
                                juesejiesuo.transform.GetChild(0).GetComponent<Text>().text = "训练场升到" + (juesetuijianID + 1) + "级获得";
                            else
                                juesejiesuo.transform.GetChild(0).GetComponent<Text>().text = "可开启强力的特殊技能";
                        }
                        juesejiesuo.SetActive(true);
                        juesejiesuo.transform.GetChild(1).GetComponent<Image>().sprite = juesejiesuoSprite[juesetuijianID];
                    } else {
                        juesejiesuo.SetActive(false);
                    }

                    // Picks the lowest weapon index from 0 to 3 not yet owned. Each index has a
                    // fixed unlock hint.
                    wuqijiesuoID = -1;
                    for (int i = 0; i < 4; i++) {
                        if (GameBean.wuqi[i] < 1) {
                            wuqijiesuoID = i;
                            break;
                        }
                    }
                    if (wuqijiesuoID > -1) {
                        switch (wuqijiesuoID) {
                            case 0:
                                wuqijiesuo.transform.GetChild(0).GetComponent<Text>().text = "完成剧情第1关解锁";
                                break;
                            case 1:
                                wuqijiesuo.transform.GetChild(0).GetComponent<Text>().text = "完成剧情第4关解锁";
                                break;
                            case 2:
                                wuqijiesuo.transform.GetChild(0).GetComponent<Text>().text = "完成剧情第7关解锁";
                                break;
                            case 3:
                                wuqijiesuo.transform.GetChild(0).GetComponent<Text>().text = "完成剧情第10关解锁";
                                break;
                        }
                        wuqijiesuo.SetActive(true);
                        wuqijiesuo.transform.GetChild(1).GetComponent<Image>().sprite = wuqijiesuoSprite[wuqijiesuoID];
                    } else {
                        wuqijiesuo.SetActive(false);
                    }
                }
                if (GameBean.bearCurrentIndexShiyong > 0) {
                    zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndexShiyong) + "";
                } else {
                    zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndex) + "";
                }
                huodong.GetComponent<RectTransform>().DOAnchorPosX(-43, 0.3f);
                renwu.GetComponent<RectTransform>().DOAnchorPosX(-74, 0.3f);
                fankui.GetComponent<RectTransform>().DOAnchorPosX(-44, 0.3f);
                zongnengli.GetComponent<RectTransform>().DOAnchorPosX(57, 0.3f);
                xianshi.GetComponent<RectTransform>().DOAnchorPosY(-26, 0.3f);
                // The first-purchase button is hidden for good once its gift is claimed; setStage
                // never re-enables it.
                if (GameBean.shouchonglibaoLingqu < 1) {
                    shouchong.GetComponent<RectTransform>().DOAnchorPosY(-26, 0.3f);
                } else {
                    shouchong.SetActive(false);
                }
                chengjiu.SetActive(true);
                chengjiu.GetComponent<RectTransform>().DOAnchorPosY(-74, 0.3f);
                // Re-enables clicks on the draw pot that ClickMaoXianButton turns off.
                jubaopen.GetComponent<Image>().raycastTarget = true;
                jubaopen.GetComponent<RectTransform>().DOAnchorPosY(-71, 0.3f);
                shezhi.SetActive(true);
                shezhi.GetComponent<RectTransform>().DOAnchorPosY(-2, 0.3f);

                fanhui.GetComponent<RectTransform>().DOAnchorPosY(40, 0.3f);
                putong[0].transform.parent.rectTransform().DOAnchorPosY(-70, 0.3f);
                break;

            case 1://赠送界面
                command = 0;
                huodong.GetComponent<RectTransform>().DOAnchorPosX(100, 0.3f);
                renwu.GetComponent<RectTransform>().DOAnchorPosX(100, 0.3f);
                fankui.GetComponent<RectTransform>().DOAnchorPosX(100, 0.3f);
                zongnengli.GetComponent<RectTransform>().DOAnchorPosX(-100, 0.3f);
                xianshi.GetComponent<RectTransform>().DOAnchorPosY(50, 0.3f);
                shouchong.GetComponent<RectTransform>().DOAnchorPosY(50, 0.3f);
                chengjiu.GetComponent<RectTransform>().DOAnchorPosY(30, 0.3f);
                jubaopen.GetComponent<RectTransform>().DOAnchorPosY(20, 0.3f);
                shezhi.GetComponent<RectTransform>().DOAnchorPosY(60, 0.3f);

                fanhui.SetActive(true);
                fanhui.GetComponent<RectTransform>().DOAnchorPosY(-22, 0.3f);
                break;
            case 2://聚宝盆界面
                command = 0;
                huodong.GetComponent<RectTransform>().DOAnchorPosX(100, 0.3f);
                renwu.GetComponent<RectTransform>().DOAnchorPosX(100, 0.3f);
                fankui.GetComponent<RectTransform>().DOAnchorPosX(100, 0.3f);
                zongnengli.GetComponent<RectTransform>().DOAnchorPosX(-100, 0.3f);
                xianshi.GetComponent<RectTransform>().DOAnchorPosY(50, 0.3f);
                shouchong.GetComponent<RectTransform>().DOAnchorPosY(50, 0.3f);
                chengjiu.GetComponent<RectTransform>().DOAnchorPosY(30, 0.3f);
                jubaopen.GetComponent<RectTransform>().DOAnchorPosY(20, 0.3f);
                shezhi.GetComponent<RectTransform>().DOAnchorPosY(60, 0.3f);

                fanhui.SetActive(true);
                fanhui.GetComponent<RectTransform>().DOAnchorPosY(-22, 0.3f);
                jubaopenName.SetActive(true);
                jubaopenName.GetComponent<RectTransform>().DOAnchorPosY(-21, 0.3f);
                choujiangjuanNum.transform.parent.gameObject.SetActive(true);
                choujiangjuanNum.transform.parent.GetComponent<RectTransform>().DOAnchorPosY(-22, 0.3f);
                choujiangjuanNum.text = GameBean.choujiangjuan + "";
                break;
        }

        // Server switches override the layout. Limited gift value 1 shows the icon without a
        // timer, and draw pot or feedback value 0 hides them. Nothing here turns those two back
        // on.
        if (GameData.kaiguan_XianShi == 1) {
            xianshi.SetActive(true);
            xianshiTime.gameObject.SetActive(false);
        }
        if (GameData.kaiguan_JuBaoPenOpen == 0) {
            jubaopen.SetActive(false);
        }
        if (GameData.kaiguan_FanKuiOpen == 0) {
            fankui.SetActive(false);
        }
    }

    /// <summary>
    /// Single slot for the highlighted object's original parent and sibling index, so each
    /// highlight must be restored before the next one starts.
    /// </summary>
    Transform p;
    int pIndex;
    Transform shouzhiParent;
    //type=0为高亮显示
    public void objGaoliang(int type, Transform obj) {
        if (type == 0) {
            gaoloangBg.SetActive(true);
            p = obj.parent;
            pIndex = obj.GetSiblingIndex();
            obj.SetParent(gaoloangBg.transform);
        } else {
            gaoloangBg.SetActive(false);
            obj.SetParent(p);
            obj.SetSiblingIndex(pIndex);
        }
    }

    // 教程
    public void openYindao(int id)
    {
        // Runs as a coroutine so steps that wait do not block the caller.
        StartCoroutine(yindao(id));
    }

    IEnumerator yindao(int id) {
        // The step id is stored first, so ui_yindao already reflects it while a step waits.
        // Closing steps overwrite it with the segment's x99 value and save, which keeps Start from
        // entering that segment again.
        GameBean.ui_yindao = id;
        Vector3 posv3 = new Vector3();

        switch (GameBean.ui_yindao) {
            case 0:
                DialogManager2D.Instance.openDialog(0, 0, 0);
                break;
            case 1://训练场提示点击升级
                HighLightControl.Instance.setObjHighLight(2);
                posv3 = HighLightControl.Instance.getHighLightObjPos(2);
                // Pointer and dialog are placed relative to the highlighted object's position;
                // most other steps reuse this pattern with their own offsets.
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x, posv3.y+40);
                DialogManager2D.Instance.openDialog(1, posv3.x + 200, posv3.y + 80);
                yd_shouzhi.gameObject.SetActive(true);
                break;
            case 2://升级界面
                closeButton.SetActive(true);
                yield return new WaitForSeconds(1);
                closeButton.SetActive(false);
                DialogManager2D.Instance.openDialog(2, 0, 0);
                break;
            case 3://升级界面开启
                objGaoliang(0, shengji_panel_Script.Instance.back);
                yd_shouzhi.gameObject.SetActive(true);
                // Saves the pointer's parent before moving it into a panel; the matching closing
                // step restores it.
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(shengji_panel_Script.Instance.back);
                yd_shouzhi.anchoredPosition = new Vector2(75, 20);
                break;
            case 4:
                objGaoliang(1, shengji_panel_Script.Instance.back);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                break;
            case 5:
                HighLightControl.Instance.setObjHighLight(0);
                posv3 = HighLightControl.Instance.getHighLightObjPos(0);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x-20, posv3.y + 80);
                DialogManager2D.Instance.openDialog(3, posv3.x -300, posv3.y + 110, 1);
                yd_shouzhi.gameObject.SetActive(true);
                break;
            case 6:
                          
               HighLightControl.Instance.setObjLayerReset();
               yd_shouzhi.gameObject.SetActive(false);
               DialogManager2D.Instance.closeDialog();
               break;
            case 7:
                yield return new WaitForSeconds(1);
                DialogManager2D.Instance.openDialog(4, 0, 0);
                break;
            case 8:
                HighLightControl.Instance.setObjHighLight(1);
                yd_shouzhi.gameObject.SetActive(true);
                posv3 = HighLightControl.Instance.getHighLightObjPos(1);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x+20, posv3.y-20);
                break;
            case 9:
                HighLightControl.Instance.setObjLayerReset();
                yd_shouzhi.gameObject.SetActive(false);                
                // topPanel slides back first, and the 0.3 s wait lets the slide finish before the
                // pointer is attached to the level panel's next button.
                topPanel.DOAnchorPosY(0, 0.3f);
                yield return new WaitForSeconds(0.3f);
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(levelInfo_Script.Instance.yd_next);
                yd_shouzhi.anchoredPosition = new Vector2(130, 25);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0,levelInfo_Script.Instance.yd_next);
                break;
            case 10:
                objGaoliang(1, levelInfo_Script.Instance.yd_next);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                // Marks the first segment done in memory and saves it.
                GameBean.ui_yindao = 99;
                SaveData.save();
                break;
            // Segment 100 hides the top UI and the unlock hints before the dialog.
            case 100://主菜单第一次开启，去掉所有ui，游戏暂停
                topPanel.DOAnchorPosY(480, 0.3f);
                juesejiesuo.SetActive(false);
                wuqijiesuo.SetActive(false);
                DialogManager2D.Instance.openDialog(5, 0, 0);
                break;
            case 101://出现开启训练场提示框
                HighLightControl.Instance.setObjHighLight(3);
                posv3 = HighLightControl.Instance.getHighLightObjPos(3);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x + 30, posv3.y +5);
                yd_shouzhi.gameObject.SetActive(true);
                break;
            case 102:
                HighLightControl.Instance.setObjLayerReset();
                yd_shouzhi.gameObject.SetActive(false);
                break;
            case 103://开启锻造室提示框
                DialogManager2D.Instance.openDialog(6, 0, 0);
                break;
            case 104://开启锻造室界面
                objGaoliang(0, duanzao_panel_Script.Instance.back);
                yd_shouzhi.gameObject.SetActive(true);
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(duanzao_panel_Script.Instance.back);
                yd_shouzhi.anchoredPosition = new Vector2(75, 20);
                break;
            case 105:
                objGaoliang(1, duanzao_panel_Script.Instance.back);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                break;
            case 106://主界面指向底部按钮
                yield return new WaitForSeconds(0.2f);
                HighLightControl.Instance.setObjHighLight(0);
                posv3 = HighLightControl.Instance.getHighLightObjPos(0);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x+50, posv3.y + 40);
                yd_shouzhi.gameObject.SetActive(true);
                break;
            case 107:
                HighLightControl.Instance.setObjLayerReset();
                yd_shouzhi.gameObject.SetActive(false);
                break;
            case 108:
                yield return new WaitForSeconds(1);
                HighLightControl.Instance.setObjHighLight(5);
                yd_shouzhi.gameObject.SetActive(true);
                posv3 = HighLightControl.Instance.getHighLightObjPos(5);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x + 20, posv3.y - 20);
                break;
            case 109:
                HighLightControl.Instance.setObjLayerReset();
                yd_shouzhi.gameObject.SetActive(false);
                topPanel.DOAnchorPosY(0, 0.3f);
                yield return new WaitForSeconds(0.3f);
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(levelInfo_Script.Instance.yd_next);
                yd_shouzhi.anchoredPosition = new Vector2(130, 25);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0, levelInfo_Script.Instance.yd_next);
                break;
            case 110:
                objGaoliang(1, levelInfo_Script.Instance.yd_next);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                GameBean.ui_yindao = 199;
                SaveData.save();
                break;
            case 200:
                topPanel.DOAnchorPosY(480, 0.3f);
                juesejiesuo.SetActive(false);
                wuqijiesuo.SetActive(false);
                // Segment 200 hides both bars, waits 0.5 s, and then points at highlight 6 with a
                // dialog beside it.
                bottomPanel.DOAnchorPosY(-120, 0.3f);
                yield return new WaitForSeconds(0.5f);
                HighLightControl.Instance.setObjHighLight(6);
                yd_shouzhi.gameObject.SetActive(true);
                posv3 = HighLightControl.Instance.getHighLightObjPos(6);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x + 20, posv3.y - 20);
                DialogManager2D.Instance.openDialog(7, posv3.x + 200, posv3.y + 5);
                break;
            case 201:
                topPanel.DOAnchorPosY(0, 0.3f);
                bottomPanel.DOAnchorPosY(120, 0.3f);
                DialogManager2D.Instance.closeDialog();
                HighLightControl.Instance.setObjLayerReset();
                yd_shouzhi.gameObject.SetActive(false);
                GameBean.ui_yindao = 299;
                SaveData.save();
                break;
            case 300://开启宝箱系统
                topPanel.DOAnchorPosY(480, 0.3f);
                juesejiesuo.SetActive(false);
                // Segment 300 hides the top UI and unlock hints before its dialog.
                wuqijiesuo.SetActive(false);
                DialogManager2D.Instance.openDialog(8, 0, 0);
                break;
            case 301:
                HighLightControl.Instance.setObjHighLight(4);
                posv3 = HighLightControl.Instance.getHighLightObjPos(4);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x + 30, posv3.y + 15);
                DialogManager2D.Instance.openDialog(9, posv3.x + 200, posv3.y + 40);
                yd_shouzhi.gameObject.SetActive(true);
                break;
            case 302:
                DialogManager2D.Instance.closeDialog();
                HighLightControl.Instance.setObjLayerReset();
                yd_shouzhi.gameObject.SetActive(false);
                break;
            case 303:
                DialogManager2D.Instance.openDialog(10, 0, 0);
                break;
            case 304:
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(baoxiang_panel_Script.Instance.baoxiangInfoOpen.transform);
                yd_shouzhi.anchoredPosition = new Vector2(130, 25);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0, baoxiang_panel_Script.Instance.baoxiangInfoOpen.transform);
                break;
            case 305:
                objGaoliang(1, baoxiang_panel_Script.Instance.baoxiangInfoOpen.transform);
                yd_shouzhi.SetParent(shouzhiParent);
                // Restores the pointer before re-saving its parent and moving it to the next chest
                // button, so shouzhiParent still holds the original parent.
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(baoxiang_panel_Script.Instance.baoxiangInfoLijiOpen.transform);
                yd_shouzhi.anchoredPosition = new Vector2(130, 25);
                objGaoliang(0, baoxiang_panel_Script.Instance.baoxiangInfoLijiOpen.transform);
                break;
            case 306:
                objGaoliang(1, baoxiang_panel_Script.Instance.baoxiangInfoLijiOpen.transform);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                // Stores 399 through saveYindao while ui_yindao stays at 306 in memory.
                SaveData.saveYindao(399);
                break;
            case 307:
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(baoxiangOpen_panel_Script.Instance.queding.transform);
                yd_shouzhi.anchoredPosition = new Vector2(135, 25);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0, baoxiangOpen_panel_Script.Instance.queding.transform);
                break;
            case 308:
                objGaoliang(1, baoxiangOpen_panel_Script.Instance.queding.transform);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);

                // Moves the pointer to the panel's back button without re-saving shouzhiParent, so
                // step 309 still restores the parent saved in step 305.
                objGaoliang(0, baoxiang_panel_Script.Instance.back);
                yd_shouzhi.gameObject.SetActive(true);
                yd_shouzhi.SetParent(baoxiang_panel_Script.Instance.back);
                yd_shouzhi.anchoredPosition = new Vector2(75, 20);
                break;
            case 309:
                objGaoliang(1, baoxiang_panel_Script.Instance.back);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                GameBean.ui_yindao = 399;
                SaveData.save();

                topPanel.DOAnchorPosY(0, 0.3f);
                juesejiesuo.SetActive(true);
                wuqijiesuo.SetActive(true);
                break;
            case 500:
                DialogManager2D.Instance.openDialog(13, 0, 0);
                tiaozhanHongdian.SetActive(true);
                juesejiesuo.SetActive(false);
                wuqijiesuo.SetActive(false);
                // Stores 599 through saveYindao immediately, while the in-memory value stays 500
                // until later steps change it.
                SaveData.saveYindao(599);
                break;
            case 501:
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(tiaozhan[1].transform);
                yd_shouzhi.anchoredPosition = new Vector2(80, 5);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0, tiaozhan[1].transform);
                break;
            case 502:
                objGaoliang(1, tiaozhan[1].transform);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                topPanel.DOAnchorPosY(480, 0.3f);
                juesejiesuo.SetActive(false);
                wuqijiesuo.SetActive(false);
                bottomPanel.DOAnchorPosY(-120, 0.3f);

                tiaozhanHongdian.SetActive(false);
                // Waits 0.5 s for the bars to move, highlights the level button, and reads its
                // position one frame later.
                yield return new WaitForSeconds(0.5f);
                HighLightControl.Instance.setObjHighLight(7);
                yield return new WaitForEndOfFrame();
                yd_shouzhi.gameObject.SetActive(true);
                posv3 = HighLightControl.Instance.getHighLightObjPos(7);
                yd_shouzhi.anchoredPosition = new Vector2(posv3.x + 20, posv3.y - 20);
                break;
            case 503:
                topPanel.DOAnchorPosY(0, 0.3f);
                bottomPanel.DOAnchorPosY(120, 0.3f);
                DialogManager2D.Instance.closeDialog();
                HighLightControl.Instance.setObjLayerReset();
                yd_shouzhi.gameObject.SetActive(false);
                // Marks the challenge tutorial seen, which stops guanqiaqiehuan from starting step
                // 502 again.
                GameBean.ui_yindaoTiaozhan = 1;
                SaveData.saveYindao(599);
                DialogManager2D.Instance.openDialog(21, 0, 0);
                break;
            case 504:
                break;
            case 505:
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(levelInfo_Script.Instance.yd_xiangqing);
                yd_shouzhi.anchoredPosition = new Vector2(65, -20);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0, levelInfo_Script.Instance.yd_xiangqing);
                DialogManager2D.Instance.openDialog(22, 0, 0);
                break;
            case 506:
                objGaoliang(1, levelInfo_Script.Instance.yd_xiangqing);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                // Sets the segment marker in memory without saving it.
                GameBean.ui_yindao = 599;
                break;
            case 400:
                DialogManager2D.Instance.openDialog(11, 0, 0);
                jianzhuHongdian[3].SetActive(true);
                // Moves the in-memory state past the segment start while 499 is stored, and lights
                // the pond badge until step 401 rebuilds all badges.
                GameBean.ui_yindao = 401;
                SaveData.saveYindao(499);
                break;
            case 401:
                jianzhuHongdian[3].SetActive(false);
                setHongdian();
                break;
            case 402:
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(diaoyutan_panel_Script.Instance.qudiaoyu);
                yd_shouzhi.anchoredPosition = new Vector2(125, 20);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0, diaoyutan_panel_Script.Instance.qudiaoyu);
                // The dialog is placed relative to the button's anchored position.
                Vector3 qudiaoyuPos = diaoyutan_panel_Script.Instance.qudiaoyu.rectTransform().anchoredPosition;
                DialogManager2D.Instance.openDialog(12, qudiaoyuPos.x + 140, qudiaoyuPos.y - 35);
                break;
            case 403:
                DialogManager2D.Instance.closeDialog();
                objGaoliang(1, diaoyutan_panel_Script.Instance.qudiaoyu);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                GameBean.ui_yindaoDiaoyu = 1;
                SaveData.saveYindao(499);
                SaveData.save();
                break;
            case 600:
                DialogManager2D.Instance.openDialog(15, 0, 0);
                // In memory the state moves to 601 while 699 is stored. The chest-building badge
                // is lit until step 601 clears it.
                GameBean.ui_yindao = 601;
                SaveData.saveYindao(699);
                jianzhuHongdian[4].SetActive(true);
                break;
            case 601:
                jianzhuHongdian[4].SetActive(false);
                DialogManager2D.Instance.openDialog(16, 0, 0);
                GameBean.ui_yindaoLeyuan = 1;
                GameBean.ui_yindao = 699;
                SaveData.save();
                break;
            case 414:
                shouzhiParent = yd_shouzhi.transform.parent;
                yd_shouzhi.SetParent(diaoyutan_panel_Script.Instance.shop);
                yd_shouzhi.anchoredPosition = new Vector2(115, 0);
                yd_shouzhi.gameObject.SetActive(true);
                objGaoliang(0, diaoyutan_panel_Script.Instance.shop);
                break;
            case 415:
                objGaoliang(1, diaoyutan_panel_Script.Instance.shop);
                yd_shouzhi.SetParent(shouzhiParent);
                yd_shouzhi.gameObject.SetActive(false);
                DialogManager2D.Instance.openDialog(20, 0, 0);
                break;
            case 416:
                // Ends the pond segment in memory and in the save.
                GameBean.ui_yindao = 499;
                GameBean.ui_yindaoDiaoyu = 1;
                SaveData.save();
                break;
        }
    }
    public void closeYindao(int id) {
        
    }

    /// <summary>
    /// Turns off clicks on the draw pot and hides the unlock hints; setStage(0) turns those clicks
    /// back on.
    /// </summary>
    public void ClickMaoXianButton() {
        jubaopen.GetComponent<Image>().raycastTarget = false;
        juesejiesuo.SetActive(false);
        wuqijiesuo.SetActive(false);
    }

    public void ClickParty() {
        Debug.Log("<size=18>进入活动</size>");

        // Converts the activity object's world position into the 854 by 480 UI space before
        // showing the tip there.
        Vector2 pos = GetWorldPosOnUICanvas(activity, xuanGuanCamera);
        openLevelTips(pos.x, pos.y);
    }
    /// <summary>
    /// 以当前场景主Camera的视⾓获取uiCanvas参照物体的位置
    /// </summary>
    /// <param name="activity_gameobject">参照物体</param>
    /// <param name="worldCamera">当前场景的主Camera</param>
    /// <returns>对应uiCanvas参照物体的位置</returns>
    public Vector2 GetWorldPosOnUICanvas(GameObject activity_gameobject, Camera worldCamera) {
        // The screen point is scaled to an 854 by 480 reference. For example, on a 1920 by 1080
        // screen a point at (960, 540) becomes (427, 240).
        Vector3 tempScreenPos = worldCamera.WorldToScreenPoint(activity_gameobject.transform.position); //转换为屏幕空间坐标
        float percentageX = 854f / Screen.width;

        float percentageY = 480f / Screen.height;
        // The Vector3 is converted to a Vector2, so its z component is dropped.
        Vector2 screenPos = new Vector3(tempScreenPos.x * percentageX, tempScreenPos.y * percentageY);
        return screenPos;
    }

    /// <summary>
    /// Only one tip exists at a time; calls are ignored while levelObj is set.
    /// </summary>
    public void openLevelTips(float x,float y){
        if (levelObj == null) {
            StartCoroutine(openTips2(x, y));
        }
    }

    /// <summary>
    /// Destroys the open tip early and clears the reference so a new tip can open.
    /// </summary>
    public void closeLevelTips() {
        if (levelObj != null) {
            Destroy(levelObj);
            levelObj = null;
        }
    }

    GameObject levelObj;
    /// <summary>
    /// The tip is parented under parent at scale 1 and anchored 100 units above the given point.
    /// After 3 s it is destroyed if it still exists.
    /// </summary>
    IEnumerator openTips2(float x, float y) {
        levelObj = Instantiate(Resources.Load("Prefabs/UI/GameHUD/tips3")) as GameObject;
        levelObj.transform.SetParent(parent);
        levelObj.transform.rectTransform().localPosition = new Vector3(x, y, 0);
        levelObj.transform.rectTransform().localScale = Vector3.one;
        levelObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y+100);
        levelObj.transform.GetChild(1).GetComponent<Text>().text = "活动关卡，详情点击主界面活动按钮";
        
        yield return new WaitForSeconds(3);
        if (levelObj != null) {
            Destroy(levelObj);
        }
    }

    /// <summary>
    /// Initialised to true, which skips the notice-list copy at the end of Start until it is
    /// cleared.
    /// </summary>
    public static bool updateJubaopenInfo = true;
}

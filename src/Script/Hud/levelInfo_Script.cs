/*
 * Drives the level-info popup for the level in GameBean.guanID, in one of two layouts: a normal
 * panel when GameBean.levelType is 0, and otherwise a challenge panel with the player's record and
 * a leaderboard. The coroutine init must run first: it finds the level's levelData, fills the
 * texts and compares the active hero's power with the requirement, which is doubled for
 * challenges. next may open a hero-recommendation panel once; otherwise it takes stamina and sets
 * started, and 1.3 s later next1 sends analytics, configures GameRunSetting and saves. started
 * blocks a second start and the clicked close button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class levelInfo_Script : MonoBehaviour
{
    /// <summary>
    /// Indexed by guanID / 12, so each sprite covers a block of twelve levels: guanID 0–11 use [0]
    /// and 12–23 use [1].
    /// </summary>
    public Sprite[] bgSprite;
    public GameObject putong;//普通
    public Text levelID;//关卡ID
    public Text levelName;//关卡名称
    public Text info;//关卡介绍
    public Text tiliText;//体力
    public Text putongPower;//体力值
    public Text putongxuqiuPower;//体力需求
    public GameObject nenglibuzu;
    public Image bg;

    public Transform tiaozhan;//挑战
    public Text levelID_T;//关卡ID
    public Text levelName_T;//关卡名称
    public Text tiliText_T;//体力
    /// <summary>
    /// time[0] shows the clear time, time[1] the kill count and time[2] the item count.
    /// updateMyData loops over weitongguan.Length and indexes time and jifen with it, so both need
    /// at least that many entries.
    /// </summary>
    public Text[] time;
    public Text[] jifen;
    public GameObject[] weitongguan;//每个任务的“未通关”，共4个（包括“总榜”）
    /// <summary>
    /// jindutiao[0] shows kills against renwuXuqiu[1] and jindutiao[1] shows items against
    /// renwuXuqiu[2]. Each image's parent object is what gets shown or hidden.
    /// </summary>
    public Image[] jindutiao;//杀怪和收集进度条
    public Text[] jindu;
    public RectTransform zuigaoPanel;//挑战最高记录区
    public Text zuigaoCount;
    public Text zuigaoRank;
    public Text tiaozhanPower;//体力值
    public Text tiaozhanxuqiuPower;//体力需求
    public GameObject nenglibuzu_T;
    public Image bg_T;
    public Sprite[] heroSprite;
    public Sprite[] rank;//1,2,3名的ImageSprite
    public Transform paihang;
    public Text myRank;
    public Text myName;
    public Text myCount;
    public Text myTime;
    public Text myShaguai;
    public Text myShouji;
    public Image hero;
    public Text myWeishangbang;
    public GameObject[] myWeitongguan;//在这个关卡没排名时，每个人的“未通关”，共4个（包括“总榜”）
    public Transform listParent;
    private Camera xuanGuanCamera;
    /// <summary>
    /// Stamina-fly effect, shown only between a successful next and next1.
    /// </summary>
    public RectTransform tilifei;
    public Transform yd_next;
    public Transform yd_xiangqing;

    /// <summary>
    /// Set by init from the matching list index. next and next1 read data, so init must have run
    /// before either is called.
    /// </summary>
    private levelData data;
    private levelBean bean;
    /// <summary>
    /// Assigned only in the challenge branch of init, so in normal mode it keeps its earlier value
    /// (false before any challenge init).
    /// </summary>
    private bool net;//判断是否联网
    /// <summary>
    /// 6 for normal levels, 12 for challenges; deducted from GameBean.power in next.
    /// </summary>
    private int tiliNum;//体力值
    private bool started;//判断是否已按开始游戏，一开始started=false，有开始游戏获取started为true，避免重复执行开始游戏
    /// <summary>
    /// Set to true on the first next call that passes the recommendation checks. Nothing in this
    /// class sets it back to false, so the recommendation is offered at most once per instance.
    /// </summary>
    private bool tuijian;

    /// <summary>
    /// Returns the instance whose Awake ran last; it never creates one.
    /// </summary>
    public static levelInfo_Script Instance
    {
        get 
        {
            return _instance;
        }
    }
    private static levelInfo_Script _instance;

    public void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        started = false;
        tilifei.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator init()
    {
        // Normal-level stamina cost; the challenge branch below overrides it.
        tiliNum = 6;
        if (GameBean.levelType == 1)
        {
            net = HttpUtility.IsHttpConnection();
            // Multiplying by 0 makes the challenge cost 12 whatever tiaozhanNum holds.
            tiliNum = 12 + 0 * GameBean.tiaozhanNum;
            tiliText_T.text = tiliNum + "";
        }
        else 
        {
            tiliText.text = tiliNum + "";
        }
        
        // Picks the first level whose guan equals guanID and reads GameBean.levelBean at the same
        // index, so the two lists must share one order.
        for (int i = 0; i < GameData.level.Count; i++)
        {
            if (GameData.level[i].guan == GameBean.guanID)
            {
                data = GameData.level[i];
                bean = GameBean.levelBean[i];
                break;
            }
        }
        if (GameBean.levelType == 0)
        {
            // Example: guanID 13 gives 13 / 12 = 1, so bgSprite[1].
            bg.sprite = bgSprite[GameBean.guanID / 12];
            putong.gameObject.SetActive(true);
            tiaozhan.gameObject.SetActive(false);
            paihang.gameObject.SetActive(false);
            nenglibuzu.SetActive(false);
            // Displays the level as 1-based, so guanID 0 shows 第1关.
            levelID.text = "第" + (GameBean.guanID + 1) + "关";
            levelName.text = data.name;
            info.text = data.info;
            // A trial hero index above 0 takes precedence over the owned hero bearCurrentIndex;
            // the same precedence is used in next and next1.
            if (GameBean.bearCurrentIndexShiyong > 0)
            {
                putongPower.text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndexShiyong) + "";
                if (GameBean.getHeroNengli(1, GameBean.bearCurrentIndexShiyong) < data.power)
                {
                    nenglibuzu.SetActive(true);
                }
            }
            else
            {
                putongPower.text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndex) + "";
                if (GameBean.getHeroNengli(1, GameBean.bearCurrentIndex) < data.power)
                {
                    nenglibuzu.SetActive(true);
                }
            }
            putongxuqiuPower.text = data.power + "";
        }
        else
        {
            // When ui_yindao is at least 599, the record panel is parked at x = 100 here and slid
            // to x = 351 after the 0.3 s wait below.
            if (GameBean.ui_yindao >= 599)
            {
                zuigaoPanel.anchoredPosition = new Vector2(100,zuigaoPanel.anchoredPosition.y);
            }
            bg_T.sprite = bgSprite[GameBean.guanID / 12];
            putong.gameObject.SetActive(false);
            paihang.gameObject.SetActive(false);
            tiaozhan.gameObject.SetActive(true);
            nenglibuzu_T.SetActive(false);
            // Put the two panels in the closed positions that closeRank uses (0 and -500), so a
            // leaderboard left open earlier starts closed. paihang takes tiaozhan's x.
            tiaozhan.rectTransform().anchoredPosition = new Vector2(tiaozhan.rectTransform().anchoredPosition.x, 0);
            paihang.rectTransform().anchoredPosition = new Vector2(tiaozhan.rectTransform().anchoredPosition.x, -500);
            levelID_T.text = "第" + (GameBean.guanID + 1) + "关";
            levelName_T.text = data.name;
            if (GameBean.bearCurrentIndexShiyong > 0)
            {
                tiaozhanPower.text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndexShiyong) + "";
                // The challenge requirement is twice data.power; for example, power 800 needs
                // 1600.
                if (GameBean.getHeroNengli(1, GameBean.bearCurrentIndexShiyong) < data.power*2)
                {
                    nenglibuzu_T.SetActive(true);
                }
            }
            else
            {
                tiaozhanPower.text = GameBean.getHeroNengli(1, GameBean.bearCurrentIndex) + "";
                if (GameBean.getHeroNengli(1, GameBean.bearCurrentIndex) < data.power*2)
                {
                    nenglibuzu_T.SetActive(true);
                }
            }

            tiaozhanxuqiuPower.text = (data.power * 2) + "";

            //数据更新
            updateMyData();

            // The leaderboard is enabled only after this delay, together with the record-panel
            // slide.
            yield return new WaitForSeconds(0.3f);

            paihang.gameObject.SetActive(true);
            if (GameBean.ui_yindao >= 599)
            {
                zuigaoPanel.DOAnchorPosX(351, 0.5f);
            }
        }
    }

    public void updateMyData()
    {
        if (GameData.myLevelRank.count > 0)//显示进度条
        {
            for (int i = 0; i < weitongguan.Length; i++)
            {
                weitongguan[i].SetActive(false);
                time[i].gameObject.SetActive(true);
                jifen[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < jindutiao.Length; i++)
            {
                jindutiao[i].transform.parent.gameObject.SetActive(true);//打开包含进度条的父物体
            }

            // time is in seconds and is split by integer division; 135 shows 2分15秒.
            time[0].text = (GameData.myLevelRank.time / 60) + "分" + (GameData.myLevelRank.time % 60) + "秒";
            time[1].text = GameData.myLevelRank.killNum + "";
            time[2].text = GameData.myLevelRank.itemNum + "";

            //算积分
            if (GameData.myLevelRank.time >= data.renwuXuqiu[0])
            {
                jifen[0].text = "得分：1000";
            }
            else
            {
                // The time score is 1000 plus 10 for each second under renwuXuqiu[0]; a target of
                // 180 with a time of 150 scores (180 − 150) × 10 + 1000 = 1300. Times at or over
                // the target score a flat 1000.
                jifen[0].text = "得分：" + ((data.renwuXuqiu[0] - GameData.myLevelRank.time) * 10 + 1000);
            }
            // 50 points per kill and 20 per item; 12 kills score 600.
            jifen[1].text = "得分：" + GameData.myLevelRank.killNum * 50;
            jifen[2].text = "得分：" + GameData.myLevelRank.itemNum * 20;

            {//进度条
                // Multiplying by 1f forces float division for the fill. The percentage texts use
                // integer division and truncate: 7 of 30 gives a fill of about 0.233 and the text
                // 23%.
                jindutiao[0].fillAmount = GameData.myLevelRank.killNum * 1f / data.renwuXuqiu[1];
                jindutiao[1].fillAmount = GameData.myLevelRank.itemNum * 1f / data.renwuXuqiu[2];
                jindu[0].text = GameData.myLevelRank.killNum * 100 / data.renwuXuqiu[1] + "%";
                jindu[1].text = GameData.myLevelRank.itemNum * 100 / data.renwuXuqiu[2] + "%";
            }

            //最高记录
            if (net)
            {
                zuigaoCount.text = GameData.myLevelRank.count + "";
                // rank is 0-based, so rank 0 displays as 1.
                zuigaoRank.text = (GameData.myLevelRank.rank + 1) + "";
            }
            else
            {
                zuigaoCount.text = "未联网";
                zuigaoRank.text = "未联网";

                // Offline, the times and scores just written are replaced with 未联网 and 得分：0.
                for (int i = 0; i < time.Length; i++)
                {
                    time[i].text = "未联网";
                    jifen[i].text = "得分：0";
                }
            }
            for (int i = 0; i < weitongguan.Length; i++)
            {
                weitongguan[i].SetActive(false);
            }
        }
        else//显示“未通关”
        {
            for (int i = 0; i < weitongguan.Length; i++)
            {
                weitongguan[i].SetActive(true);
                time[i].gameObject.SetActive(false);
                jifen[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < jindutiao.Length; i++)
            {
                jindutiao[i].transform.parent.gameObject.SetActive(false);//关闭包含进度条的父物体
            }

            //最高记录
            if (net)
            {
                zuigaoCount.text = "未通关";
                zuigaoRank.text = "未通关";
            }
            else
            {
                zuigaoCount.text = "未联网";
                zuigaoRank.text = "未联网";
            }
        }

        //我的排名信息
        if (net)
        {
            // Online with a record, the player's row shows rank, count, time, kills, items and the
            // hero sprite chosen by mapBearID. Without a record, those fields are hidden and the
            // 未上榜-style label and the myWeitongguan markers are shown instead.
            if (GameData.myLevelRank.count > 0)//不同状态下显示不一样的信息
            {
                myWeishangbang.gameObject.SetActive(false);
                myRank.gameObject.SetActive(true);
                myRank.text = (GameData.myLevelRank.rank + 1) + "";
                myName.text = GameData.myWorldRank.name;
                myCount.gameObject.SetActive(true);
                myTime.gameObject.SetActive(true);
                myShaguai.gameObject.SetActive(true);
                myShouji.gameObject.SetActive(true);
                hero.gameObject.SetActive(true);
                for (int i = 0; i < myWeitongguan.Length; i++)
                {
                    myWeitongguan[i].SetActive(false);
                }
                myCount.text = GameData.myLevelRank.count + "";
                myTime.text = (GameData.myLevelRank.time / 60) + "分" + (GameData.myLevelRank.time % 60) + "秒";
                myShaguai.text = GameData.myLevelRank.killNum + "";
                myShouji.text = GameData.myLevelRank.itemNum + "";
                hero.sprite = heroSprite[GameData.myLevelRank.mapBearID];
            }
            else
            {
                myWeishangbang.gameObject.SetActive(true);
                myRank.gameObject.SetActive(false);
                myName.text = GameData.myWorldRank.name;
                myCount.gameObject.SetActive(false);
                myTime.gameObject.SetActive(false);
                myShaguai.gameObject.SetActive(false);
                myShouji.gameObject.SetActive(false);
                hero.gameObject.SetActive(false);
                for (int i = 0; i < myWeitongguan.Length; i++)
                {
                    myWeitongguan[i].SetActive(true);
                }
            }
        }
        else
        {
            myWeishangbang.gameObject.SetActive(true);
            myWeishangbang.text = "未联网";
            myRank.gameObject.SetActive(false);
            myName.text = GameData.myWorldRank.name;
            myCount.gameObject.SetActive(false);
            myTime.gameObject.SetActive(false);
            myShaguai.gameObject.SetActive(false);
            myShouji.gameObject.SetActive(false);
            hero.gameObject.SetActive(false);
            for (int i = 0; i < myWeitongguan.Length; i++)
            {
                myWeitongguan[i].SetActive(true);
                // Each myWeitongguan object must carry a Text component for this relabel.
                myWeitongguan[i].GetComponent<Text>().text = "未联网";
            }
        }
    }

    /// <summary>
    /// Online, it builds the list if needed and slides the challenge panel up to y = 500 and the
    /// leaderboard to y = -23. Guide step 505 advances to 506 whether or not the network is up.
    /// </summary>
    public void openRank()
    {
        Music.Instance().playSound("sg_click");
        if (net)//若联网
        {
            updata();//刷新
            tiaozhan.rectTransform().DOAnchorPosY(500, 0.5f).SetEase(Ease.InQuart);
            paihang.rectTransform().DOAnchorPosY(-23, 0.5f).SetEase(Ease.InQuart);
        }
        else
        {
            MyTips.Instance.openTips("网络不可用，请联网后再试！");
        }
        if (GameBean.ui_yindao == 505)
        {
            HUDControl.Instance.openYindao(506);
        }
    }
    public void closeRank()
    {
        Music.Instance().playSound("sg_click");
        tiaozhan.rectTransform().DOAnchorPosY(0, 0.5f).SetEase(Ease.InQuart);
        paihang.rectTransform().DOAnchorPosY(-500, 0.5f).SetEase(Ease.InQuart);
    }
    public void updata()
    {
        // Rows are built only while listParent is empty, so the list is created once and later
        // calls reuse it.
        if (listParent.childCount > 0)//如果已经有排行数据就不要刷新
        {
            return;
        }
        for (int i = 0; i < GameData.levelRank.Count; i++)
        {
            // Each row is loaded from Resources, named by its index and given that index into
            // GameData.levelRank. Position and scale are reset after SetParent because SetParent
            // keeps the world transform by default.
            GameObject obj = Instantiate(Resources.Load("Prefabs/UI/Map/levelRank_obj")) as GameObject;
            obj.transform.SetParent(listParent);
            obj.transform.rectTransform().localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.name = i + "";
            obj.GetComponent<levelRank_obj_Script>().init(i);
        }
    }
    /// <summary>
    /// boo is true for a button click: it plays the click and is ignored once started is set.
    /// readyJoin passes false, which closes the panel even while started.
    /// </summary>
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
            if (this.started)
            {
                return;
            }
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
        paihang.gameObject.SetActive(false);
    }
    public void next()
    {
        //检查是否需要弹推荐角色界面
        if (GameData.kaiguan_XiongTuiJian == 1)
        {
            // Skipped when ui_yindao is 9 or 109, per the inline note.
            if (!tuijian && GameBean.ui_yindao != 9 && GameBean.ui_yindao != 109)//9跳推荐,109挑战跳推荐
            {
                // Set before any id is chosen, so the checks run only on the first qualifying
                // press whether or not a hero is recommended.
                tuijian = true;
                int id = -1;
                // Heroes 5 and 6 qualify when hero[n] < 1, heroShiyongTime[n] is empty,
                // heroShiyongNum[n] > 0 and n is not the current trial hero. If both qualify, one
                // is picked at random: Next(0, 2) returns 0 or 1, giving 5 or 6. Otherwise the
                // first that qualifies is chosen, and if neither does, the power check follows.
                if (GameBean.hero[5] < 1 && GameBean.heroShiyongTime[5].Length < 1 &&
                    GameBean.hero[6] < 1 && GameBean.heroShiyongTime[6].Length < 1 && GameBean.heroShiyongNum[5] > 0 &&
                    GameBean.heroShiyongNum[6] > 0 && GameBean.bearCurrentIndexShiyong != 5 && GameBean.bearCurrentIndexShiyong != 6)
                {//没有白虎那就优先推白虎
                    id = GameBean.rand.Next(0, 2) + 5;
                }
                else if (GameBean.hero[5] < 1 && GameBean.heroShiyongTime[5].Length < 1 && GameBean.heroShiyongNum[5] > 0 && GameBean.bearCurrentIndexShiyong != 5)
                {
                    id = 5;
                }
                else if (GameBean.hero[6] < 1 && GameBean.heroShiyongTime[6].Length < 1 && GameBean.heroShiyongNum[6] > 0 && GameBean.bearCurrentIndexShiyong != 6)
                {
                    id = 6;
                }
                else
                {
                    //检查战力达到否
                    int bearID = GameBean.bearCurrentIndex;
                    if (GameBean.bearCurrentIndexShiyong > 0)
                    {
                        bearID = GameBean.bearCurrentIndexShiyong;
                    }

                    // && binds tighter than ||, so this reads as (normal and below power) or
                    // (challenge and below twice power).
                    if (GameBean.levelType == 0 && GameBean.getHeroNengli(1, bearID) < data.power
                        || GameBean.levelType == 1 && GameBean.getHeroNengli(1, bearID) < data.power * 2)//能力不足
                    {
                        // Each level type has a preferred hero: 3 for type 0, 2 for type 1 and 4
                        // for type 2. It is chosen when hero[n] > 0, or when heroShiyongNum[n] > 0
                        // and heroShiyongTime[n] is empty. The fallback to 5 and 6 checks fewer
                        // conditions than the first check above.
                        if (data.type == 0)//战斗
                        {
                            if (GameBean.bearCurrentIndexShiyong != 3)
                            {
                                if (GameBean.hero[3] > 0 || (GameBean.heroShiyongNum[3] > 0 && GameBean.heroShiyongTime[3].Length < 1))
                                {
                                    id = 3;
                                }
                                else if (GameBean.hero[5] < 1 && GameBean.hero[6] < 1 && GameBean.heroShiyongNum[5] > 0 &&
                    GameBean.heroShiyongNum[6] > 0 && GameBean.bearCurrentIndexShiyong != 5 && GameBean.bearCurrentIndexShiyong != 6)
                                {//没有白虎那就优先推白虎
                                    id = GameBean.rand.Next(0, 2) + 5;
                                }
                                else if (GameBean.hero[5] < 1 && GameBean.bearCurrentIndexShiyong != 5)
                                {
                                    id = 5;
                                }
                                else if (GameBean.hero[6] < 1 && GameBean.bearCurrentIndexShiyong != 6)
                                {
                                    id = 6;
                                }
                            }
                        }
                        else if (data.type == 1)//射击
                        {
                            if (GameBean.bearCurrentIndexShiyong != 2)
                            {
                                if (GameBean.hero[2] > 0 || (GameBean.heroShiyongNum[2] > 0 && GameBean.heroShiyongTime[2].Length < 1))
                                {
                                    id = 2;
                                }
                                else if (GameBean.hero[5] < 1 && GameBean.hero[6] < 1 && GameBean.heroShiyongNum[5] > 0 &&
                    GameBean.heroShiyongNum[6] > 0 && GameBean.bearCurrentIndexShiyong != 5 && GameBean.bearCurrentIndexShiyong != 6)
                                {//没有白虎那就优先推白虎
                                    id = GameBean.rand.Next(0, 2) + 5;
                                }
                                else if (GameBean.hero[5] < 1 && GameBean.bearCurrentIndexShiyong != 5)
                                {
                                    id = 5;
                                }
                                else if (GameBean.hero[6] < 1 && GameBean.bearCurrentIndexShiyong != 6)
                                {
                                    id = 6;
                                }
                            }
                        }
                        else if (data.type == 2)//移动
                        {
                            if (GameBean.bearCurrentIndexShiyong != 4)
                            {
                                if (GameBean.hero[4] > 0 || (GameBean.heroShiyongNum[4] > 0 && GameBean.heroShiyongTime[4].Length < 1))
                                {
                                    id = 4;
                                }
                                else if (GameBean.hero[5] < 1 && GameBean.hero[6] < 1 && GameBean.heroShiyongNum[5] > 0 &&
                    GameBean.heroShiyongNum[6] > 0 && GameBean.bearCurrentIndexShiyong != 5 && GameBean.bearCurrentIndexShiyong != 6)
                                {//没有白虎那就优先推白虎
                                    id = GameBean.rand.Next(0, 2) + 5;
                                }
                                else if (GameBean.hero[5] < 1 && GameBean.bearCurrentIndexShiyong != 5)
                                {
                                    id = 5;
                                }
                                else if (GameBean.hero[6] < 1 && GameBean.bearCurrentIndexShiyong != 6)
                                {
                                    id = 6;
                                }
                            }
                        }
                    }
                }

                Debug.Log("推荐id==============" + id);
                // id stays -1 when nothing is recommended. When a panel opens, the start is
                // abandoned; the next press skips the recommendation because tuijian is already
                // true.
                if (id > 0)
                {
                    GameObject tuijianPanel = GameData.openHUD("Prefabs/UI/Lobby/juesetuijian_panel", HUDControl.Instance.parent, 0);
                    tuijianPanel.GetComponent<juesetuijian_panel_Script>().init(2, id);
                    return;
                }
            }
        }
        if (started)
        {
            return;
        }
        Music.Instance().playSound("sg_click");
        // Stamina is deducted at once, while the level itself launches from next1 via Invoke after
        // 1.3 s. The string passed to Invoke must match the method name. If stamina is short, the
        // stamina panel opens instead.
        if (GameBean.power >= tiliNum)
        {

            this.started = true;
            GameBean.power -= tiliNum;
            // Advances the tutorial: step 9 goes to 10 and step 109 goes to 110.
            if (GameBean.ui_yindao == 9)//新手引导｜开始游戏
                HUDControl.Instance.openYindao(10);
            if (GameBean.ui_yindao == 109)//新手引导挑战模式｜开始游戏
                HUDControl.Instance.openYindao(110);
            tilifei.gameObject.SetActive(true);
            Music.Instance().playSound("sg_menu_powerfly");
            this.Invoke("next1", 1.3f);
        }
        else
        {
            GameData.openPower(0);//体力不足
        }
    }

    private void next1()
    {
        // One-off analytics events fire for the first six normal levels and the first challenge
        // level.
        if (GameBean.levelType == 0)
        {//第1关剧情
            if (GameBean.guanID == 0)
            {
                TalkingDataControl.OnEvent_Once(3);
            }
            //第2关剧情
            if (GameBean.guanID == 1)
            {
                TalkingDataControl.OnEvent_Once(6);
            }
            //第3关剧情
            if (GameBean.guanID == 2)
            {
                TalkingDataControl.OnEvent_Once(8);
            }
            //第4关剧情
            if (GameBean.guanID == 3)
            {
                TalkingDataControl.OnEvent_Once(11);
            }
            //第5关剧情
            if (GameBean.guanID == 4)
            {
                TalkingDataControl.OnEvent_Once(14);
            }
            //第6关剧情
            if (GameBean.guanID == 5)
            {
                TalkingDataControl.OnEvent_Once(16);
            }
        }
        else//挑战关卡第一关
        {
            if (GameBean.guanID == 0)
            {
                TalkingDataControl.OnEvent_Once(18);
            }
        }

        // The begin key is levelType_guanID; challenge level index 4 gives "1_4".
        TalkingDataControl.onBegin(GameBean.levelType + "_" + GameBean.guanID);

        tilifei.gameObject.SetActive(false);
        readyJoin();
        // Turns off physics raycasts on the level-select camera so map objects stop taking clicks.
        XuanGuanCamera.Instance.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>().enabled = false;
        // Reset comes before setBearID and setMapPower so that those values are not cleared.
        GameRunSetting.reset();
        if (GameBean.bearCurrentIndexShiyong > 0)//使用体验
        {
            TalkingDataControl.OnEvent_other(2, GameBean.bearCurrentIndexShiyong + "", "");
            GameRunSetting.setBearID(GameBean.bearCurrentIndexShiyong, true);
            // Starting with a trial hero uses up one of its trial counts.
            GameBean.heroShiyongNum[GameBean.bearCurrentIndexShiyong]--;
        }
        else
        {
            GameRunSetting.setBearID(GameBean.bearCurrentIndex, false);
        }
        // This must be read before bearCurrentIndexShiyong is cleared below; otherwise the map
        // power would come from the owned hero.
        int id = GameBean.bearCurrentIndex;
        if (GameBean.bearCurrentIndexShiyong > 0)
        {
            id = GameBean.bearCurrentIndexShiyong;
        }
        if (GameBean.levelType == 0)
        {
            GameRunSetting.setMapPower(GameBean.getHeroNengli(1, id), data.power);
        }
        else
        {
            GameRunSetting.setMapPower(GameBean.getHeroNengli(1, id), data.power * 2);
        }
        if (GameBean.bearCurrentIndexShiyong > 0)//使用体验
        {
            GameBean.bearCurrentIndexShiyong = 0;
        }

        // Saves the stamina deduction, the trial count and the cleared trial index.
        SaveData.save();
    }

    public void readyJoin()
    {
        // Passing false closes the panel even though started is now true.
        close(false);
        HUDControl.Instance.closeButton.SetActive(true);
        CameraMotion._instance.XuanGuanXiangJi_Script.GetComponent<CameraInertiaMove>().setCameraJoin();
        CameraMotion._instance.chooseLevelBear.PlayJump();
    }
}

/*
 * A Unity panel with several tabs that each show one page of rewards and progress read from the
 * static GameBean state and the ActivityManager singleton. Start wires up the seven reward slots
 * of page 0, then calls setBiaoqian to pick tab 0 and setBiaoqianName to show tabs 2 to 4 for the
 * activities that are present. Tab clicks go through clickBiaoqian to setBiaoqian, which rebuilds
 * the dots on each tab and fills the chosen page. The claim handlers change GameBean flags, grant
 * items through GameData.addItem coroutines and refresh the tab dots and the HUD. close hides the
 * panel and may open the next activity panel, chosen by HUDControl.huodongIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class huodong_panel_Script : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake so other code can reach the live panel through Instance.
    /// </summary>
    private static huodong_panel_Script _instance;

    private RectTransform bg;

    /// <summary>
    /// Returns the component stored by Awake; it only builds a new object when nothing has been
    /// stored yet.
    /// </summary>
    public static huodong_panel_Script Instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new huodong_panel_Script();
            }
            return huodong_panel_Script._instance;

        }
    }

    public Scrollbar scrollbar;


    /// <summary>
    /// Badge sprites for tabs 2 to 4, indexed directly by an activity's hotType, so each hotType of
    /// 0 or more must be a valid index.
    /// </summary>
    public Sprite[] biaoqianSprite;
    /// <summary>
    /// Tab objects: child 0 is shown only on the selected tab, child 1 holds the label Text, child
    /// 2 is the badge Image and child 3 is the dot toggled by the claim checks.
    /// </summary>
    public GameObject[] biaoqianObj;
    /// <summary>
    /// Pages parallel to biaoqianObj: setBiaoqian indexes both with the same i, so this array must
    /// be at least as long as biaoqianObj; page 0 holds the seven reward slots read in Start.
    /// </summary>
    public GameObject[] huodongObj;

    /// <summary>
    /// Slot backgrounds: index 0 for days after the current one, 1 for the current unclaimed day, 2
    /// for days already passed.
    /// </summary>
    public Sprite[] denglujiangliBgSprite;
    /// <summary>
    /// The three icon sets follow the same split as the backgrounds (1 later, 2 current, 3 passed);
    /// each is indexed by reward type and must also hold entries 13 and 14 for the two replacement
    /// rewards.
    /// </summary>
    public Sprite[] denglujiangliIconSprite1;
    public Sprite[] denglujiangliIconSprite2;
    public Sprite[] denglujiangliIconSprite3;

    /// <summary>
    /// These slot arrays are built in Start with seven entries; slot 6 only fills the background,
    /// marker and effect, so its icon, count and day text stay null.
    /// </summary>
    private Image[] denglujiangliBg, denglujiangliIcon;
    private Text[] denglujiangliNum;
    private GameObject[] denglujiangliYilingqu;
    private Text[] denglujiangliDay;
    private GameObject[] qiandaotexiao;

    /// <summary>
    /// Two reward rows; children 2/0 and 2/1 show progress, child 3 is the claim button, child 4
    /// the taken marker and child 5 the remaining-days text.
    /// </summary>
    public GameObject[] chongzhifanliObj;
    /// <summary>
    /// Index 0 is set on a row's button when the goal is met and unclaimed, index 1 when the goal
    /// is not yet met.
    /// </summary>
    public Sprite[] lingquSprite;


    public GameObject[] fenxiangfanliObj;
    public Text fenxiangTime;


    public Text myYaoqingma;
    public InputField yaoqingma;
    public Text yaoqingma1;
    public Text zhijieyaoqingrenshu, zhijieyaoqingrenshuDiamond,
        haoyouyaoqingrenshu, haoyouyaoqingrenshuDiamond;

    public GameObject tijiaoButton;
    public Text yaoqingTime;
    /// <summary>
    /// Reward icons indexed by element [0] of an award entry; element [2] of the same entry is the
    /// count shown as "x" + count.
    /// </summary>
    public Sprite[] jiangliType;

    public GameObject[] wangzheduanweiObj;
    public Text zuigaoRank;
    public GameObject weishangbang;
    public Text wangzheTime;

    /// <summary>
    /// Runs before Start, so Instance and child 0 are ready before any page is built.
    /// </summary>
    public void Awake()
    {
        _instance = this;

        bg = transform.GetChild(0).rectTransform();
    }

    /// <summary>
    /// Sets up the tabs, shows tab 0, then fills the seven slots of page 0 from GameBean.qiandaoNum
    /// and GameBean.jinriqiandao.
    /// </summary>
    void Start()
    {
        // Clears the badge and dot on each tab and hides tabs 2 and up; setBiaoqianName below
        // shows those tabs again only when a matching activity exists.
        for (int i = 0; i < biaoqianObj.Length; i++)
        {
            biaoqianObj[i].transform.GetChild(2).gameObject.SetActive(false);
            biaoqianObj[i].transform.GetChild(3).gameObject.SetActive(false);

            if(i>1)
            {
                biaoqianObj[i].SetActive(false);
            }

            // When gameNum is 1 each dot is turned on here, but the setBiaoqian call below hides
            // and recomputes the dots of tabs 0 to 4.
            if (GameBean.gameNum == 1)
            {
                biaoqianObj[i].transform.GetChild(3).gameObject.SetActive(true);
            }
        }


        biaoqianObj[0].transform.GetChild(1).GetComponent<Text>().text = "七日签到\n天天有礼拿";
        biaoqianObj[1].transform.GetChild(1).GetComponent<Text>().text = "充值返利\n无限累加";

        // Selecting with boo false keeps HUDControl.huodongIndex unchanged, since this is not a
        // user click.
        setBiaoqian(0, false);

        setBiaoqianName();

        denglujiangliBg = new Image[7];
        denglujiangliIcon = new Image[7];
        denglujiangliNum = new Text[7];
        denglujiangliYilingqu = new GameObject[7];
        denglujiangliDay = new Text[7];
        qiandaotexiao = new GameObject[7];

        // Slots 0 to 5 share one child layout: Image on the slot, icon Image at child 0 with its
        // count Text under it, marker at child 1, day Text at child 2 and effect at child 3.
        for (int i = 0; i < 6; i++)
        {
            denglujiangliBg[i] = huodongObj[0].transform.GetChild(i).GetComponent<Image>();
            denglujiangliIcon[i] = huodongObj[0].transform.GetChild(i).GetChild(0).GetComponent<Image>();
            denglujiangliNum[i] = huodongObj[0].transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>();
            denglujiangliYilingqu[i] = huodongObj[0].transform.GetChild(i).GetChild(1).gameObject;
            denglujiangliDay[i] = huodongObj[0].transform.GetChild(i).GetChild(2).GetComponent<Text>();
            qiandaotexiao[i] = huodongObj[0].transform.GetChild(i).GetChild(3).gameObject;
        }
        // Slot 6 uses a different layout: marker at child 0 and effect at child 1, with no icon,
        // count or day text.
        denglujiangliYilingqu[6] = huodongObj[0].transform.GetChild(6).GetChild(0).gameObject;
        qiandaotexiao[6] = huodongObj[0].transform.GetChild(6).GetChild(1).gameObject;
        denglujiangliBg[6] = huodongObj[0].transform.GetChild(6).GetComponent<Image>();
        denglujiangliYilingqu[6].SetActive(false);
        qiandaotexiao[6].SetActive(false);

        // Slot 6 is only touched when qiandaoNum is 6; its effect shows while today is still
        // unclaimed.
        if (GameBean.qiandaoNum == 6)
        {
            if (GameBean.jinriqiandao > 0)
            {
                denglujiangliYilingqu[6].SetActive(false);
            }
            qiandaotexiao[6].SetActive(GameBean.jinriqiandao < 1);
        }
        {
            // This block has no else, so it runs on every Start whatever qiandaoNum is and styles
            // slots 0 to 5.
            for (int i = 0; i < 6; i++)
            {
                denglujiangliYilingqu[i].SetActive(false);
                qiandaotexiao[i].SetActive(false);

                // Example with qiandaoNum 3 and jinriqiandao 0: slots 0 to 2 take background 2,
                // icons from set 3 and the marker; slot 3 takes background 1, set 2 and the
                // effect; slots 4 and 5 take background 0 and set 1.
                if (i < GameBean.qiandaoNum)
                {
                    denglujiangliBg[i].sprite = denglujiangliBgSprite[2];

                    // Slot 1 falls back to reward 13 when hero[5] is below 1, and slot 5 falls
                    // back to reward 14 when hero[6] is below 1; the same swap is used for counts
                    // here and for the grant in qiandao.
                    if (i == 1 && GameBean.hero[5] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite3[13];
                    }
                    else if (i == 5 && GameBean.hero[6] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite3[14];
                    }
                    else
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite3[GameData.qiandao[i].type];
                    }

                    denglujiangliYilingqu[i].SetActive(true);

                }
                else if (i == GameBean.qiandaoNum && GameBean.jinriqiandao < 1)
                {
                    denglujiangliBg[i].sprite = denglujiangliBgSprite[1];
                    qiandaotexiao[i].SetActive(true);

                    if (i == 1 && GameBean.hero[5] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite2[13];
                    }
                    else if (i == 5 && GameBean.hero[6] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite2[14];
                    }
                    else
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite2[GameData.qiandao[i].type];
                    }
                }
                else
                {
                    // Covers later slots and also slot qiandaoNum once today is already claimed,
                    // so it then looks like a later day.
                    denglujiangliBg[i].sprite = denglujiangliBgSprite[0];

                    if (i == 1 && GameBean.hero[5] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite1[13];
                    }
                    else if (i == 5 && GameBean.hero[6] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite1[14];
                    }
                    else
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite1[GameData.qiandao[i].type];
                    }
                }

                // The replacement rewards always show a count of 1, matching the 1 granted in
                // qiandao.
                if (i == 1 && GameBean.hero[5] < 1)
                {
                    denglujiangliNum[i].text = "x" + 1;
                }
                else if (i == 5 && GameBean.hero[6] < 1)
                {
                    denglujiangliNum[i].text = "x" + 1;
                }
                else
                {
                    denglujiangliNum[i].text = "x" + GameData.qiandao[i].num;
                }
                // Day labels are 1-based, so slot 0 shows day 1.
                denglujiangliDay[i].text = "第" + (i + 1) + "天";
            }
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Maps activity ids 1, 2 and 3 to tabs 2, 3 and 4, turns those tabs on and puts the activity
    /// name in their label; any other id is ignored by these checks.
    /// </summary>
    public void setBiaoqianName()
    {
        for (int i = 0; i < ActivityManager.Instance.list_activityTime.Count; i++)
        {
            if (ActivityManager.Instance.list_activityTime[i].id == 1)
            {
                biaoqianObj[2].SetActive(true);
                biaoqianObj[2].transform.GetChild(1).GetComponent<Text>().text = ActivityManager.Instance.list_activityTime[i].name;
            }
            if (ActivityManager.Instance.list_activityTime[i].id == 2)
            {
                biaoqianObj[3].SetActive(true);
                biaoqianObj[3].transform.GetChild(1).GetComponent<Text>().text = ActivityManager.Instance.list_activityTime[i].name;
            }
            if (ActivityManager.Instance.list_activityTime[i].id == 3)
            {
                biaoqianObj[4].SetActive(true);
                biaoqianObj[4].transform.GetChild(1).GetComponent<Text>().text = ActivityManager.Instance.list_activityTime[i].name;
            }

            // The badge is looked up at tab id + 1 for every entry; a negative hotType hides it,
            // otherwise hotType picks the sprite in biaoqianSprite.
            if (ActivityManager.Instance.list_activityTime[i].hotType < 0)
            {
                biaoqianObj[ActivityManager.Instance.list_activityTime[i].id + 1].transform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                biaoqianObj[ActivityManager.Instance.list_activityTime[i].id + 1].transform.GetChild(2).gameObject.SetActive(true);
                biaoqianObj[ActivityManager.Instance.list_activityTime[i].id + 1].transform.GetChild(2).GetComponent<Image>().sprite =
                    biaoqianSprite[ActivityManager.Instance.list_activityTime[i].hotType];
            }
        }
    }

    /// <summary>
    /// Button entry point: plays the click sound and selects with boo true, which lets tabs 2 to 4
    /// advance HUDControl.huodongIndex.
    /// </summary>
    public void clickBiaoqian(int id)
    {
        Music.Instance().playSound("sg_click");
        setBiaoqian(id, true);
    }

    /// <summary>
    /// Selects tab id and fills its page; id must be a valid index into both biaoqianObj and
    /// huodongObj, and tabs 0 to 4 must exist because the dot checks below use them directly.
    /// </summary>
    public void setBiaoqian(int id, bool boo)
    {
        for (int i = 0; i < biaoqianObj.Length; i++)
        {
            // Resets every tab to the unselected colour (127, 223, 255) and hides each page; the
            // chosen tab then gets (211, 79, 7) and its page is shown.
            biaoqianObj[i].transform.GetChild(1).GetComponent<Text>().color = new Color(127f / 255f, 223f / 255f, 1f, 1f);
            biaoqianObj[i].transform.GetChild(0).gameObject.SetActive(false);
            huodongObj[i].SetActive(false);
        }
        biaoqianObj[id].transform.GetChild(1).GetComponent<Text>().color = new Color(211f / 255f, 79f / 255f, 7f / 255f, 1f);
        biaoqianObj[id].transform.GetChild(0).gameObject.SetActive(true);
        huodongObj[id].SetActive(true);

        // Dots are rebuilt from scratch on every call, so they match the current GameBean flags
        // whatever tab was opened.
        biaoqianObj[0].transform.GetChild(3).gameObject.SetActive(false);
        biaoqianObj[1].transform.GetChild(3).gameObject.SetActive(false);
        biaoqianObj[2].transform.GetChild(3).gameObject.SetActive(false);
        biaoqianObj[3].transform.GetChild(3).gameObject.SetActive(false);
        biaoqianObj[4].transform.GetChild(3).gameObject.SetActive(false);
        // Tab 0 dot: today's claim not yet made.
        if (GameBean.jinriqiandao < 1)
        {
            biaoqianObj[0].transform.GetChild(3).gameObject.SetActive(true);
        }
        // Tab 1 dot: either row has remaining days above 0 and its taken flag is still below 1.
        if (GameBean.getMeirilingquTime(0) > 0 && GameBean.meirizongsongLingqu1 < 1)
        {
            biaoqianObj[1].transform.GetChild(3).gameObject.SetActive(true);
        }
        if (GameBean.getMeirilingquTime(1) > 0 && GameBean.meirizongsongLingqu2 < 1)
        {
            biaoqianObj[1].transform.GetChild(3).gameObject.SetActive(true);
        }
        // Tab 2 dot: 5 or more for the first share count or 1 or more for the second, with the
        // matching taken flag below 1.
        if (GameBean.fenxianghaoyouNum >= 5 && GameBean.fenxianghaoyouLingqu < 1)
        {
            biaoqianObj[2].transform.GetChild(3).gameObject.SetActive(true);
        }
        if (GameBean.fenxiangpengyouquanNum >= 1 && GameBean.fenxiangpengyouquanLingqu < 1)
        {
            biaoqianObj[2].transform.GetChild(3).gameObject.SetActive(true);
        }

        // Tab 4 dot uses the same eligibility as its page: a rank of 0 or above that is at most
        // num[i][1], for either row whose taken flag is below 1.
        if (ActivityManager.Instance.activity_WZDW != null)
        {
            for (int i = 0; i < 2; i++)
            {
                if (GameBean.wangzheduanweiRank > -1 && GameBean.wangzheduanweiRank <= ActivityManager.Instance.activity_WZDW.num[i][1])
                {
                    if (GameBean.wangzheduanweiLingqu[i] < 1)
                    {
                        biaoqianObj[4].transform.GetChild(3).gameObject.SetActive(true);
                    }
                }
            }
        }

        // Each page from 1 to 4 increments gameNum and saves before filling its content.
        if (id == 1)
        {
            GameBean.gameNum++;
            SaveData.save();

            chongzhifanliObj[0].transform.GetChild(0).GetComponent<Text>().text = "购买体力次数" + 4 + "次";
            chongzhifanliObj[1].transform.GetChild(0).GetComponent<Text>().text = "购买体力次数" + 6 + "次";

            chongzhifanliObj[0].transform.GetChild(1).GetComponent<Text>().text = "兑换金币次数" + 10 + "次";
            chongzhifanliObj[1].transform.GetChild(1).GetComponent<Text>().text = "兑换金币次数" + 15 + "次";

           

            // While getMeirilingquTime(0) is above 0, the progress is hidden and either the claim
            // button or the taken marker is shown, with the remaining days in child 5.
            if (GameBean.getMeirilingquTime(0) > 0)
            {
                chongzhifanliObj[0].transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                chongzhifanliObj[0].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
                chongzhifanliObj[0].transform.GetChild(3).gameObject.SetActive(false);
                chongzhifanliObj[0].transform.GetChild(4).gameObject.SetActive(false);

                if (GameBean.meirizongsongLingqu1 < 1)
                {
                    chongzhifanliObj[0].transform.GetChild(3).gameObject.SetActive(true);
                }
                else
                {
                    chongzhifanliObj[0].transform.GetChild(4).gameObject.SetActive(true);
                }

                chongzhifanliObj[0].transform.GetChild(5).gameObject.SetActive(true);
                chongzhifanliObj[0].transform.GetChild(5).GetComponent<Text>().text = "(剩余" + GameBean.getMeirilingquTime(0) + "天)";
            }
            else
            {
                // With no remaining days the row shows progress instead, e.g. chongzhiNum1 of 7
                // shows "7/20"; the second row uses a goal of 50.
                chongzhifanliObj[0].transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                chongzhifanliObj[0].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);

                chongzhifanliObj[0].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = GameBean.chongzhiNum1 + "/20";

                chongzhifanliObj[0].transform.GetChild(3).gameObject.SetActive(false);
                chongzhifanliObj[0].transform.GetChild(4).gameObject.SetActive(false);
                chongzhifanliObj[0].transform.GetChild(5).gameObject.SetActive(false);
            }

            if (GameBean.getMeirilingquTime(1) > 0)
            {
                chongzhifanliObj[1].transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                chongzhifanliObj[1].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
                chongzhifanliObj[1].transform.GetChild(3).gameObject.SetActive(false);
                chongzhifanliObj[1].transform.GetChild(4).gameObject.SetActive(false);

                if (GameBean.meirizongsongLingqu2 < 1)
                {
                    chongzhifanliObj[1].transform.GetChild(3).gameObject.SetActive(true);
                }
                else
                {
                    chongzhifanliObj[1].transform.GetChild(4).gameObject.SetActive(true);
                }

                chongzhifanliObj[1].transform.GetChild(5).gameObject.SetActive(true);
                chongzhifanliObj[1].transform.GetChild(5).GetComponent<Text>().text = "(剩余" + GameBean.getMeirilingquTime(1) + "天)";
            }
            else
            {
                chongzhifanliObj[1].transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                chongzhifanliObj[1].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);

                chongzhifanliObj[1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = GameBean.chongzhiNum2 + "/50";

                chongzhifanliObj[1].transform.GetChild(3).gameObject.SetActive(false);
                chongzhifanliObj[1].transform.GetChild(4).gameObject.SetActive(false);
                chongzhifanliObj[1].transform.GetChild(5).gameObject.SetActive(false);
            }

           
        }

        if (id == 2)
        {
            GameBean.gameNum++;
            SaveData.save();

            // boo is true only through clickBiaoqian, so opening this tab from Start or other code
            // leaves huodongIndex alone.
            if (boo)
            {
                HUDControl.huodongIndex++;
            }

            // Shows the time text of the first activity with id 1; if none exists the text keeps
            // its previous value.
            for (int i = 0; i < ActivityManager.Instance.list_activityTime.Count; i++)
            {
                if (ActivityManager.Instance.list_activityTime[i].id == 1)
                {
                    fenxiangTime.text = ActivityManager.Instance.list_activityTime[i].time;
                    break;
                }
            }

            // First row goal is 5: at 5 or more the counter reads "5/5" and the row shows either
            // the claim button with sprite 0 or, once taken, marker child 5 with the button
            // hidden.
            fenxiangfanliObj[0].transform.GetChild(5).gameObject.SetActive(false);
            if (GameBean.fenxianghaoyouNum >= 5)
            {
                fenxiangfanliObj[0].transform.GetChild(4).GetComponent<Text>().text = "5/5";

                if (GameBean.fenxianghaoyouLingqu < 1)
                {//领取
                    fenxiangfanliObj[0].transform.GetChild(3).gameObject.SetActive(true);
                    fenxiangfanliObj[0].transform.GetChild(3).GetComponent<Image>().sprite = lingquSprite[0];
                }
                else
                {
                    fenxiangfanliObj[0].transform.GetChild(3).gameObject.SetActive(false);
                    fenxiangfanliObj[0].transform.GetChild(5).gameObject.SetActive(true);
                }
            }
            else
            {//未达留
                // Below the goal the button stays visible with sprite 1 and the counter shows the
                // real count, e.g. 3 gives "3/5".
                fenxiangfanliObj[0].transform.GetChild(3).gameObject.SetActive(true);
                fenxiangfanliObj[0].transform.GetChild(3).GetComponent<Image>().sprite = lingquSprite[1];
                fenxiangfanliObj[0].transform.GetChild(4).GetComponent<Text>().text = GameBean.fenxianghaoyouNum + "/5";
            }            

            // Second row needs only 1; its taken marker is child 4 and it has no counter text.
            fenxiangfanliObj[1].transform.GetChild(4).gameObject.SetActive(false);
            if (GameBean.fenxiangpengyouquanNum >= 1)
            {
                if (GameBean.fenxiangpengyouquanLingqu < 1)
                {
                    fenxiangfanliObj[1].transform.GetChild(3).gameObject.SetActive(true);
                    fenxiangfanliObj[1].transform.GetChild(3).GetComponent<Image>().sprite = lingquSprite[0];
                }
                else
                {
                    fenxiangfanliObj[1].transform.GetChild(3).gameObject.SetActive(false);
                    fenxiangfanliObj[1].transform.GetChild(4).gameObject.SetActive(true);
                }
            }
            else
            {
                fenxiangfanliObj[1].transform.GetChild(3).gameObject.SetActive(true);
                fenxiangfanliObj[1].transform.GetChild(3).GetComponent<Image>().sprite = lingquSprite[1];
            }

            // With no activity_FXFL data yet this asks ActivityManager for it with
            // getActivityMsg(1) and leaves the reward icons as they are.
            if (ActivityManager.Instance.activity_FXFL == null)
            {
                ActivityManager.Instance.getActivityMsg(1);
            }
            else
            {
                // award_haoyou[row][item] holds two items per row here: element [0] picks the icon
                // and element [2] the count.
                fenxiangfanliObj[0].transform.GetChild(0).GetComponent<Image>().sprite = jiangliType[ActivityManager.Instance.activity_FXFL.award_haoyou[0][0][0]];
                fenxiangfanliObj[0].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "x" + ActivityManager.Instance.activity_FXFL.award_haoyou[0][0][2];

                fenxiangfanliObj[0].transform.GetChild(1).GetComponent<Image>().sprite = jiangliType[ActivityManager.Instance.activity_FXFL.award_haoyou[0][1][0]];
                fenxiangfanliObj[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "x" + ActivityManager.Instance.activity_FXFL.award_haoyou[0][1][2];
                fenxiangfanliObj[1].transform.GetChild(0).GetComponent<Image>().sprite = jiangliType[ActivityManager.Instance.activity_FXFL.award_haoyou[1][0][0]];
                fenxiangfanliObj[1].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "x" + ActivityManager.Instance.activity_FXFL.award_haoyou[1][0][2];
                fenxiangfanliObj[1].transform.GetChild(1).GetComponent<Image>().sprite = jiangliType[ActivityManager.Instance.activity_FXFL.award_haoyou[1][1][0]];
                fenxiangfanliObj[1].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "x" + ActivityManager.Instance.activity_FXFL.award_haoyou[1][1][2];
            }
        }

        if (id == 3)
        {
            GameBean.gameNum++;
            SaveData.save();

            if (boo)
            {
                HUDControl.huodongIndex++;
            }

            for (int i = 0; i < ActivityManager.Instance.list_activityTime.Count; i++)
            {
                if (ActivityManager.Instance.list_activityTime[i].id == 2)
                {
                    // Shows the time text of the first activity with id 2.
                    yaoqingTime.text = ActivityManager.Instance.list_activityTime[i].time;
                    break;
                }
            }

            // The read-only code text is hidden first and shown again only when a code has already
            // been submitted.
            yaoqingma1.gameObject.SetActive(false);

            // With no invitationMsg loaded this asks MyHttp for it and leaves the fields empty.
            if (InvitationManager.Instance.invitationMsg == null)
            {
                MyHttp.Instance.GetQueryInvition_new();
            }
            else
            {
                myYaoqingma.text = InvitationManager.Instance.invitationMsg.myKEY;
                yaoqingma.text = InvitationManager.Instance.invitationMsg.invitationKEY;
                zhijieyaoqingrenshu.text = InvitationManager.Instance.invitationMsg.invitationNum;
                zhijieyaoqingrenshuDiamond.text = "x" + InvitationManager.Instance.invitationMsg.award;
                haoyouyaoqingrenshu.text = InvitationManager.Instance.invitationMsg.JianJieNum;
                haoyouyaoqingrenshuDiamond.text = "x" + InvitationManager.Instance.invitationMsg.JianJieAward;
                
                // Once yaoqingmaTijiao is above 0 the input, its sibling at child 1 and the submit
                // button are hidden, and the submitted code is shown as plain text.
                if (GameBean.yaoqingmaTijiao > 0)
                {
                    tijiaoButton.SetActive(false);
                    yaoqingma.gameObject.SetActive(false);
                    yaoqingma.transform.parent.GetChild(1).gameObject.SetActive(false);
                    yaoqingma1.gameObject.SetActive(true);

                    yaoqingma1.text = InvitationManager.Instance.invitationMsg.invitationKEY;
                }
            }
        }

        if (id == 4)
        {
            GameBean.gameNum++;
            SaveData.save();

            if (boo)
            {
                HUDControl.huodongIndex++;
            }
           
            for (int i = 0; i < ActivityManager.Instance.list_activityTime.Count; i++)
            {
                if (ActivityManager.Instance.list_activityTime[i].id ==3)
                {
                    wangzheTime.text = ActivityManager.Instance.list_activityTime[i].time;
                    break;
                }
            }

            // Both rows start with award slots 0 and 1 and the three state children 4 to 6 hidden;
            // they stay hidden if activity_WZDW is null.
            for (int i = 0; i < 2; i++)
            {
                wangzheduanweiObj[i].transform.GetChild(0).gameObject.SetActive(false);
                wangzheduanweiObj[i].transform.GetChild(1).gameObject.SetActive(false);
                wangzheduanweiObj[i].transform.GetChild(4).gameObject.SetActive(false);
                wangzheduanweiObj[i].transform.GetChild(5).gameObject.SetActive(false);
                wangzheduanweiObj[i].transform.GetChild(6).gameObject.SetActive(false);
            }

            if (ActivityManager.Instance.activity_WZDW != null)
            {
                // A rank of -1 means no rank; it shows weishangbang instead of the rank text.
                if (GameBean.wangzheduanweiRank > -1)
                {
                    zuigaoRank.gameObject.SetActive(true);
                    zuigaoRank.text = GameBean.wangzheduanweiRank + "";
                    weishangbang.SetActive(false);
                }
                else
                {
                    weishangbang.SetActive(true);
                    zuigaoRank.gameObject.SetActive(false);
                }

                for (int i = 0; i < 2; i++)
                {
                    // Award slots are shown for p from 0 up to the item count of row 0, used for
                    // both rows; each slot is child p of the row.
                    for (int p = 0; p < ActivityManager.Instance.activity_WZDW.award_haoyou[0].Length; p++)
                    {
                        wangzheduanweiObj[i].transform.GetChild(p).gameObject.SetActive(true);
                        wangzheduanweiObj[i].transform.GetChild(p).GetComponent<Image>().sprite = jiangliType[ActivityManager.Instance.activity_WZDW.award_haoyou[i][p][0]];
                        wangzheduanweiObj[i].transform.GetChild(p).GetChild(0).GetComponent<Text>().text = "x" + ActivityManager.Instance.activity_WZDW.award_haoyou[i][p][2];
                    }

                    // num[i][0] is shown plus one, so 0 reads as stage 1; num[i][1] is the rank
                    // cutoff.
                    wangzheduanweiObj[i].transform.GetChild(2).GetComponent<Text>().text = "挑战关卡"
                        + (ActivityManager.Instance.activity_WZDW.num[i][0] + 1);
                    wangzheduanweiObj[i].transform.GetChild(3).GetComponent<Text>().text = "分数达到前"
                        + ActivityManager.Instance.activity_WZDW.num[i][1] + "名";

                    // Example: rank 3 with cutoff 10 is eligible, showing child 4 if not yet taken
                    // or child 6 if taken; rank -1 or 11 shows child 5.
                    if (GameBean.wangzheduanweiRank >-1 && GameBean.wangzheduanweiRank <= ActivityManager.Instance.activity_WZDW.num[i][1])
                    {
                        if (GameBean.wangzheduanweiLingqu[i] < 1)
                        {
                            wangzheduanweiObj[i].transform.GetChild(4).gameObject.SetActive(true);
                        }
                        else
                        {
                            wangzheduanweiObj[i].transform.GetChild(6).gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        wangzheduanweiObj[i].transform.GetChild(5).gameObject.SetActive(true);
                    }

                }
            }
        }

        // Lets the HUD refresh its own dots after the flags above have been read.
        HUDControl.Instance.setHongdian();
    }

    /// <summary>
    /// Claims the reward for slot id; nothing happens if today is already claimed or if id is not
    /// the current slot qiandaoNum.
    /// </summary>
    public void qiandao(int id)
    {
        if(GameBean.jinriqiandao>0)
        {
            return;
        }

        if (id == GameBean.qiandaoNum)
        {
            // Reports progress 1 on task 8 to GameData, then marks today as claimed and saves the
            // claim time before the slot visuals change.
            GameData.Instance.setRenwu(8, 1);
            GameBean.jinriqiandao = 1;
            SaveData.saveQiandaoTime();

            qiandaotexiao[id].SetActive(false);
            denglujiangliBg[id].sprite = denglujiangliBgSprite[2];
            denglujiangliYilingqu[id].SetActive(true);

            // Same swaps as in Start: slot 1 grants reward 13 and slot 5 reward 14 while the
            // linked hero count is below 1; otherwise the slot's type and num are granted.
            if (id == 1 && GameBean.hero[5] < 1)
            {
                StartCoroutine(GameData.addItem(13, 1, 0, true));
            }
            else if (id == 5 && GameBean.hero[6] < 1)
            {
                StartCoroutine(GameData.addItem(14, 1, 0, true));
            }
            else
            {
                StartCoroutine(GameData.addItem(GameData.qiandao[GameBean.qiandaoNum].type,
                    GameData.qiandao[GameBean.qiandaoNum].num, 0, true));
            }

            // Moves to the next slot and wraps after the seventh, e.g. claiming slot 6 makes
            // qiandaoNum 7, which resets to 0.
            GameBean.qiandaoNum++;

            if (GameBean.qiandaoNum > 6)
            {
                GameBean.qiandaoNum = 0;
            }
            Music.Instance().playSound("sg_get");
            SaveData.save();
        }
    }


    /// <summary>
    /// type 0 sets the first taken flag and grants item 1 x100; any other value sets the second
    /// flag and grants item 1 x150, with no eligibility check here.
    /// </summary>
    public void chongzhifanliLingqu(int type)
    {
        if (type == 0)
        {
            biaoqianObj[1].transform.GetChild(3).gameObject.SetActive(false);
            GameBean.meirizongsongLingqu1 = 1;
            chongzhifanliObj[0].transform.GetChild(3).gameObject.SetActive(false);
            chongzhifanliObj[0].transform.GetChild(4).gameObject.SetActive(true);
            StartCoroutine(GameData.addItem(1, 100, 0, true));
        }
        else
        {
            biaoqianObj[1].transform.GetChild(3).gameObject.SetActive(false);
            GameBean.meirizongsongLingqu2 = 1;
            chongzhifanliObj[1].transform.GetChild(3).gameObject.SetActive(false);
            chongzhifanliObj[1].transform.GetChild(4).gameObject.SetActive(true);
            StartCoroutine(GameData.addItem(1, 150, 0, true));
        }


        // The tab 1 dot is hidden above and turned on again if the other row can still be claimed.
        if (GameBean.getMeirilingquTime(0) > 0 && GameBean.meirizongsongLingqu1 < 1)
        {
            biaoqianObj[1].transform.GetChild(3).gameObject.SetActive(true);
        }
        if (GameBean.getMeirilingquTime(1) > 0 && GameBean.meirizongsongLingqu2 < 1)
        {
            biaoqianObj[1].transform.GetChild(3).gameObject.SetActive(true);
        }

        HUDControl.Instance.setHongdian();
    }


    /// <summary>
    /// Each branch claims only when its share goal is met, it is untaken and activity_FXFL is
    /// loaded; it logs an event, sets the flag, swaps button for marker and grants the row's two
    /// items.
    /// </summary>
    public void fenxiangfanliLingqu(int type)
    {
        if (type == 0)
        {
            if (GameBean.fenxianghaoyouNum >= 5
                && GameBean.fenxianghaoyouLingqu < 1 && ActivityManager.Instance.activity_FXFL != null)
            {
                TalkingDataControl.OnEvent_Activity(2);
                biaoqianObj[2].transform.GetChild(3).gameObject.SetActive(false);

                GameBean.fenxianghaoyouLingqu = 1;
                fenxiangfanliObj[0].transform.GetChild(3).gameObject.SetActive(false);
                fenxiangfanliObj[0].transform.GetChild(5).gameObject.SetActive(true);

                StartCoroutine(GameData.addItem(ActivityManager.Instance.activity_FXFL.award_haoyou[0][0][0],
                    ActivityManager.Instance.activity_FXFL.award_haoyou[0][0][2], 0, true));

                // The second item is passed 0.2 as the third argument where the first gets 0.
                StartCoroutine(GameData.addItem(ActivityManager.Instance.activity_FXFL.award_haoyou[0][1][0],
                    ActivityManager.Instance.activity_FXFL.award_haoyou[0][1][2], 0.2f, true));
            }
        }
        else
        {
            if (GameBean.fenxiangpengyouquanNum >= 1
                && GameBean.fenxiangpengyouquanLingqu < 1 && ActivityManager.Instance.activity_FXFL != null)
            {
                TalkingDataControl.OnEvent_Activity(3);
                biaoqianObj[2].transform.GetChild(3).gameObject.SetActive(false);
                GameBean.fenxiangpengyouquanLingqu = 1;
                fenxiangfanliObj[1].transform.GetChild(3).gameObject.SetActive(false);
                fenxiangfanliObj[1].transform.GetChild(4).gameObject.SetActive(true);

                StartCoroutine(GameData.addItem(ActivityManager.Instance.activity_FXFL.award_haoyou[1][0][0],
                    ActivityManager.Instance.activity_FXFL.award_haoyou[1][0][2], 0, true));

                StartCoroutine(GameData.addItem(ActivityManager.Instance.activity_FXFL.award_haoyou[1][1][0],
                    ActivityManager.Instance.activity_FXFL.award_haoyou[1][1][2], 0.2f, true));
            }
        }

        // Restores the tab 2 dot if the other row is still claimable after this claim.
        if (GameBean.fenxianghaoyouNum >= 5
                && GameBean.fenxianghaoyouLingqu < 1)
        {
            biaoqianObj[2].transform.GetChild(3).gameObject.SetActive(true);
        }
        if (GameBean.fenxiangpengyouquanNum >= 1
                && GameBean.fenxiangpengyouquanLingqu < 1)
        {
            biaoqianObj[2].transform.GetChild(3).gameObject.SetActive(true);
        }

        HUDControl.Instance.setHongdian();
    }

    /// <summary>
    /// Copies the player's own code from myYaoqingma to the clipboard; an empty text is skipped.
    /// </summary>
    public void fuzhi()
    {
        Debug.Log("复制");
        if (myYaoqingma.text.Length > 0)
        {
            UniClipboard.SetText(myYaoqingma.text);
        }

    }


    /// <summary>
    /// Sends the typed code through MyHttp; an empty field or the player's own code shows a tip
    /// instead.
    /// </summary>
    public void tijiao()
    {
        if (yaoqingma.text != null && yaoqingma.text.Length > 0)
        {
            // Reads invitationMsg.myKEY, so the invitation data must already be loaded by the time
            // this runs.
            if (yaoqingma.text.Equals(InvitationManager.Instance.invitationMsg.myKEY))
            {
                MyTips.Instance.openTips("无效的邀请码");
                return;
            }

            MyHttp.Instance.GetUpdateInvition_new(yaoqingma.text);
        }
        else
        {
            MyTips.Instance.openTips("请输入邀请码");
        }
    }


    /// <summary>
    /// Claims rank row 0 or, for any other type, row 1; it sets the taken flag and grants each item
    /// in the row, and it needs activity_WZDW to be loaded.
    /// </summary>
    public void wangzheduanweiLingqu(int type)
    {
        if (type == 0)
        {
            TalkingDataControl.OnEvent_Activity(4);
            biaoqianObj[4].transform.GetChild(3).gameObject.SetActive(false);
            wangzheduanweiObj[0].transform.GetChild(4).gameObject.SetActive(false);
            wangzheduanweiObj[0].transform.GetChild(6).gameObject.SetActive(true);

            GameBean.wangzheduanweiLingqu[0] = 1;

            // The third argument grows by 0.2 for each item, e.g. 0, 0.2 and 0.4 for three items.
            for (int i = 0; i < ActivityManager.Instance.activity_WZDW.award_haoyou[0].Length; i++)
            {
                StartCoroutine(GameData.addItem(ActivityManager.Instance.activity_WZDW.award_haoyou[0][i][0],
                    ActivityManager.Instance.activity_WZDW.award_haoyou[0][i][2], i * 0.2f, true));
            }
        }
        else
        {
            TalkingDataControl.OnEvent_Activity(5);
            biaoqianObj[4].transform.GetChild(3).gameObject.SetActive(false);
            wangzheduanweiObj[1].transform.GetChild(4).gameObject.SetActive(false);
            wangzheduanweiObj[1].transform.GetChild(6).gameObject.SetActive(true);
            GameBean.wangzheduanweiLingqu[1] = 1;
            for (int i = 0; i < ActivityManager.Instance.activity_WZDW.award_haoyou[1].Length; i++)
            {
                StartCoroutine(GameData.addItem(ActivityManager.Instance.activity_WZDW.award_haoyou[1][i][0],
                    ActivityManager.Instance.activity_WZDW.award_haoyou[1][i][2], i * 0.2f, true));
            }
        }

        // Re-shows the tab 4 dot if either row is still eligible and not yet taken, using the same
        // rank test as the page.
        if (GameBean.wangzheduanweiRank > -1 && GameBean.wangzheduanweiRank <= ActivityManager.Instance.activity_WZDW.num[0][1] && GameBean.wangzheduanweiLingqu[0] < 1)
        {
            biaoqianObj[4].transform.GetChild(3).gameObject.SetActive(true);
        }

        if (GameBean.wangzheduanweiRank > -1 && GameBean.wangzheduanweiRank <= ActivityManager.Instance.activity_WZDW.num[1][1] && GameBean.wangzheduanweiLingqu[1] < 1)
        {
            biaoqianObj[4].transform.GetChild(3).gameObject.SetActive(true);
        }
           

        HUDControl.Instance.setHongdian();
    }

    /// <summary>
    /// boo decides whether the click sound plays; the panel itself is hidden through the
    /// openZijiemian component on child 0.
    /// </summary>
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }

        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();

        // If huodongIndex is still below the activity count, opens the prefab named after that
        // entry's id, e.g. id 2 loads "Prefabs/UI/Lobby/huodong2_panel".
        if (ActivityManager.Instance.list_activityTime.Count > HUDControl.huodongIndex)
        {
            GameObject obj = GameData.openHUD("Prefabs/UI/Lobby/huodong"
                + ActivityManager.Instance.list_activityTime[HUDControl.huodongIndex].id
                + "_panel", HUDControl.Instance.parent, 0);
            // The new panel's child 0/2 Text gets the same activity's time string.
            obj.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = ActivityManager.Instance.list_activityTime[HUDControl.huodongIndex].time;
        }
    }
}

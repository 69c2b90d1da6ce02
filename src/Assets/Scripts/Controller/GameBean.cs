/*
 * Holds the player's game state in static fields that every script reads and writes, alongside
 * static helpers that change it. When Start runs, the first GameBean claims the singleton slot and
 * calls init. init builds default per-hero levels and the level, chengjiu, renwu and yu lists from
 * GameData tables, and only then calls SaveData.read. The helpers manage a fixed set of baoxiang
 * slots, track recharge totals that raise buy limits and set expiry dates, and derive level
 * progress and hero strength; setbaoxiangType, setbaoxiangTime and setChongzhiNum persist through
 * SaveData.save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GameBean : MonoBehaviour
{

    /// <summary>
    /// Created in init, so it is null until the first GameBean's Start has run.
    /// </summary>
    public static System.Random rand;
    
    /// <summary>
    /// Added as seconds to both stored expiry dates in getMeirilingquTime before days are counted.
    /// </summary>
    public static int netMiao;

    public static int gameNum = 0;
    public static int guanID = 0;
    public static int gold = 0;
    public static int diamond = 0;

    public static int power = 0;
    public static int buyPowerNum = 0;
    public static int buyGoldNum = 0;
    public static int tilihuifuTime = 0;

    public static int choujiangjuan = 0;
    public static int tiaozhanNum = 0;

    public static int yuer = 0;

    public static int qiandaoNum = 0; 
    public static string qiandaoTime;
    public static int jinriqiandao = 0;

    public static int diaoyuNum = 0;
    public static int diaoyuLoseNum = 0;

    public static int shouchonglibaoLingqu = 0;
    public static int xianshilibao = 0;

    public static int geiyuNum = 0;

    public static int zongdefen1 = 0;
    public static int zongdefen2 = 0;
    public static int lianxu1 = 0;
    public static int lianxu2 = 0;

    public static int heroLv = 0;
    public static int baoxiangLv = 0;
    public static int diaoyutanLv = 0;
    public static int duanzaoLv = 0;

    public static bool upDataMail = false;
    public static bool upDataMyRank = false;
    public static bool upDataRank = false;
    public static bool upDataFankui = false;

    public static int chongzhiNum = 0;
    /// <summary>
    /// Running remainders checked against 20 and 50 in setChongzhiNum, which subtracts from them,
    /// while chongzhiNum keeps the full total.
    /// </summary>
    public static int chongzhiNum1 = 0; 
    public static int chongzhiNum2 = 0;

    public static int meirizongsongLingqu1 = 0; 
    public static int meirizongsongLingqu2 = 0;

    public static int fenxianghaoyouNum = 0;
    public static int fenxiangpengyouquanNum = 0;
    public static int fenxianghaoyouLingqu = 0;
    public static int fenxiangpengyouquanLingqu = 0;

    public static int yaoqingmaTijiao = 0;

    public static int wangzheduanweiRank = -1;

    public static int ui_yindao = 0;
    public static int ui_yindaoDiaoyu = 0;
    public static int ui_yindaoTiaozhan = 0;
    public static int ui_yindaoLeyuan = 0;
    public static int game_yindao = 0;

    public static int yinyue = 0;
    public static int yinxiao = 0;

    public static int xiaoguo = 0;
 
    


    /// <summary>
    /// Chooses the star field that getLevelMaxID scans: 0 uses star, and any other value uses
    /// starTiaozhan.
    /// </summary>
    public static int levelType = 0;
    public static int powerMax = 80;
    public static int buyPowerMax = 2;
    public static int buyGoldMax = 5;
    public static int tilihuifuTimeMax = 360;
    public static int choujiangXiaohaoNum = 8;
    public static int huoyuedu = 0;
    public static int[] huoyuelingqu = new int[5];

    public static int[] itemNum = new int[] { 5,5,2,2};


    public static string severTime = "01/01/2016";
    public static string severTime_mark = "1513840292000";

    public static bool isNewDay = false;


    public static int[] wuqi = new int[4];
    public static int wuqiCurrentIndex = 0;

    public static int bearCurrentIndex = 0;
    public static int bearCurrentIndexShiyong = 0;

    /// <summary>
    /// Seven entries with the first set to 1, matching the seven-slot hero arrays below; newHero
    /// indexes those arrays by GameData.hero, so that table must not hold more than seven heroes.
    /// </summary>
    public static int[] hero = new int[] { 1,0,0,0,0,0,0 };
   
    public static int[] heroHpLv = new int[7];
    public static int[] heroAttLv = new int[7];
    public static int[] heroDefenLv = new int[7];

    public static int[] heroShiyongNum = new int[7];
    public static string[] heroShiyongTime = new string[7];

    public static string xianshilibaoTime = string.Empty;
    public static int leyuanLv = 4; 

    /// <summary>
    /// setbaoxiangType treats a slot whose type is 0 as free and a negative type as a slot that a
    /// type-0 call opens.
    /// </summary>
    public static List<baowuku_baoxiangBean> baoxiangBean = new List<baowuku_baoxiangBean>();
    public static List<yuBean> yuBean = new List<yuBean>();
    public static List<chengjiuBean> chengjiuBean = new List<chengjiuBean>();
    public static List<renwuBean> renwuBean = new List<renwuBean>();
    public static List<levelBean> levelBean = new List<levelBean>();
    public static List<jubaopenBean> jubaopenBean = new List<jubaopenBean>();

    public static string nickname = "Player";

    public static string fankuiTime = string.Empty;

    public static string meirizongsongTime1 = string.Empty;
    public static string meirizongsongTime2 = string.Empty;

    public static int[] wangzheduanweiLingqu = new int[2];

    private static GameBean _instance;
    public static GameBean Instance
    {
        get
        {         
            if (_instance == null)
            {
                _instance = new GameBean();
              
            }           
            return _instance;
        }
    }

    // Use this for initialization
    public void Start()
    {
        // A later GameBean destroys its own object and returns, so init, and the list building in
        // it, runs only for the first one.
        if (_instance != null)
        {
            GameObject.DestroyImmediate(this.gameObject);
            return;
        }
        _instance = this;
        init();
    }

    /// <summary>
    /// The defaults must exist before SaveData.read runs, which is why the read comes last.
    /// </summary>
    void init()
    {
        rand = new System.Random();
        newHero();
        newLevel();
        newChengjiu();
        newRenwu();
        


        initYu();


        SaveData.read(); 
    
    }

    /// <summary>
    /// Starts each hero at element 0 of its hp, att and defen pairs; getHeroNengliMax uses element
    /// 1 of the same pairs.
    /// </summary>
    void newHero() { 
        for (int i = 0; i < GameData.hero.Count; i++)
        {
            heroHpLv[i] = GameData.hero[i].hp[0];
            heroAttLv[i] = GameData.hero[i].att[0];
            heroDefenLv[i] = GameData.hero[i].defen[0];
        }
    }




	/// <summary>
	/// Clears the list first and adds one bean per GameData.level entry; only the first bean gets
	/// star set explicitly, and the others keep levelBean's defaults.
	/// </summary>
	void newLevel () {
		levelBean.Clear ();
		for (int i=0; i<GameData.level.Count; i++) {
			levelBean bean = new levelBean ();
            if (i == 0)
            {
                bean.star = 0;
            }            
			bean.zhang = GameData.level [i].zhang;
			bean.guan = GameData.level [i].guan;
			levelBean.Add (bean);
		}  
		Debug.Log ("关卡bean长度============="+levelBean.Count);  

	}

    /// <summary>
    /// Unlike newLevel and newRenwu, this does not clear the list first, so each call appends
    /// another full set; type-3 entries start with jindu at 999999.
    /// </summary>
    public static void newChengjiu()
    {
        for (int i = 0; i < GameData.chengjiu.Count; i++)
        {
            chengjiuBean bean = new chengjiuBean();
            bean.type = GameData.chengjiu[i].type;
            bean.id = GameData.chengjiu[i].id;
           
            if (bean.type == 3)
            {
                bean.jindu = 999999;
            }
            chengjiuBean.Add(bean);
        }
        Debug.Log("成就bean长度=============" + chengjiuBean.Count);
    }


	public static void newRenwu(){
        renwuBean.Clear();
		for (int j=0; j<GameData.renwu.Count; j++) {
            
			renwuBean bean = new renwuBean ();
			renwuBean.Add (bean);
		}  
		Debug.Log ("任务bean长度============="+renwuBean.Count);  
	}

	public static void addBaowuku_baoxiang(){
		baoxiangBean.Add(new baowuku_baoxiangBean ());
	}

	/// <summary>
	/// A type of 0 turns the first slot with a negative type into a free one. Any other type fills
	/// the first free slot, stamps it with nextBaoxiangID and saves. If no slot is free, a tip is
	/// shown and nothing changes.
	/// </summary>
	public static void setbaoxiangType(int type){
		if (type == 0) {
			for (int i=0; i<baoxiangBean.Count; i++) {
				if (baoxiangBean [i].type < 0) {
					baoxiangBean [i].type = type;
					break;
				}
			}
		} else {
			bool placed = false;
			for (int i=0; i<baoxiangBean.Count; i++) {
				if (baoxiangBean [i].type == 0) {
					baoxiangBean [i].type = type;
                    baoxiangBean[i].baoxiangID = nextBaoxiangID;
                    // Cycles the stamp through 0, 1, 2 and back to 0 (0→1, 1→2, 2→0).
                    nextBaoxiangID = nextBaoxiangID < 2 ? (nextBaoxiangID+1) : 0;
                    SaveData.save();
                    placed = true;
					break;
				}
			}
			if (!placed) {
				MyTips.Instance.openTips ("宝箱栏位已满");
			}
		}
	}

    /// <summary>
    /// Moves the stored time of the first type-1 slot back by fen minutes. For example, fen 10
    /// turns 12:30 into 12:20. The stored string must be parseable by DateTime.Parse.
    /// </summary>
    public static void setbaoxiangTime(int fen)
    {
        for (int i = 0; i < baoxiangBean.Count; i++)
        {
            if (baoxiangBean[i].type == 1)
            {
                baoxiangBean[i].time = System.DateTime.Parse(baoxiangBean[i].time).AddMinutes(-fen).ToString();
                SaveData.save(); 
                break;
            }
        }
    }

	/// <summary>
	/// Removes the slot at index id, then appends a fresh bean and opens a slot with
	/// setbaoxiangType(0), so the slot count stays the same; id must be a valid index.
	/// </summary>
	public static void deleteBaowuku_baoxiang(int id){
		if (baoxiangBean.Count > 0) {
			baoxiangBean.RemoveAt (id); 
			addBaowuku_baoxiang ();  
			setbaoxiangType (0);   
		}
	}

    /// <summary>
    /// Kept only in memory, so it restarts at 0 on each launch.
    /// </summary>
    private static int nextBaoxiangID = 0;

	/// <summary>
	/// Appends five default beans without clearing the list.
	/// </summary>
	public static void initYu(){
		for (int i=0; i<5; i++) {
			yuBean bean = new yuBean ();
			yuBean.Add (bean);
		}  
	}

	/// <summary>
	/// Returns the index of the first level whose star count for the current levelType is 0. For
	/// example, stars 3,2,0,0 gives 2. When every level has stars it returns the last index, and on
	/// an empty list that is Count-1, or -1.
	/// </summary>
	public static int getLevelMaxID(int type){
		int maxID = -1;
		if (levelType == 0) {
			for (int i=0; i<levelBean.Count; i++) {
				if (levelBean [i].star == 0) {
					maxID = i;
					break;
				}
			}
		} else {
			for (int i=0; i<levelBean.Count; i++) {
				if (levelBean [i].starTiaozhan == 0) {
					maxID = i;
					break;
				}
			}
		}
		if (maxID == -1) {
			maxID = levelBean.Count - 1;
		}
		return maxID;
	}

    /// <summary>
    /// Joins the counts with "~"; the default array gives "1~0~0~0~0~0~0".
    /// </summary>
    public static string getHeroNum()
    {
        string str = string.Empty;
        for (int i = 0; i < hero.Length; i++)
        {
            str += hero[i];
            if (i < hero.Length -1)
            {
                str += "~";
            }
        }
        return str;
    }

    /// <summary>
    /// Adds num to all three totals, then checks the tiers in order, so reaching 50 overrides the
    /// 4/10 limits with 6/15. Each tier adds (remainder/20 or /50)×30 days to its date, or to today
    /// if the date is unset, but subtracts only one 20 or 50 per call. For example, num 45 from 0
    /// adds 60 days and leaves chongzhiNum1 at 25. Dates are stored as MM/dd/yyyy.
    /// </summary>
    public static void setChongzhiNum(int num)
    {
        chongzhiNum += num;
        chongzhiNum1 += num;
        chongzhiNum2 += num;
        if (chongzhiNum1 >= 20)
        {
            TalkingDataControl.OnEvent_Activity(0); 
            if (meirizongsongTime1.Length < 1)
            {
                meirizongsongTime1 = DateTime.Now.AddDays(chongzhiNum1/20 * 30).ToString("MM/dd/yyyy");
            }
            else
            {
                meirizongsongTime1 = DateTime.Parse(meirizongsongTime1).AddDays(chongzhiNum1/20 * 30).ToString("MM/dd/yyyy");
            }
            chongzhiNum1 -= 20;           
            buyPowerMax = 4;
            buyGoldMax = 10;
        }
        if (chongzhiNum2 >= 50)
        {
            TalkingDataControl.OnEvent_Activity(1);
            if (meirizongsongTime2.Length < 1)
            {
                meirizongsongTime2 = DateTime.Now.AddDays(chongzhiNum2/50 * 30).ToString("MM/dd/yyyy");
            }
            else
            {
                meirizongsongTime2 = DateTime.Parse(meirizongsongTime2).AddDays(chongzhiNum2/50 * 30).ToString("MM/dd/yyyy");
            }
            chongzhiNum2 -= 50;
            buyPowerMax = 6;
            buyGoldMax = 15;
        }
        SaveData.save();
    }

    /// <summary>
    /// Returns the whole days left on date 1 (type 0) or date 2 (any other type), or -1 when that
    /// date is unset. An expired date is cleared only for the requested type. When both results are
    /// negative, the buy limits return to 2 and 5. Days truncate toward zero: an expiry of
    /// yesterday shifted by 3600 seconds is -23 hours, which gives 0 rather than -1.
    /// </summary>
    public static int getMeirilingquTime(int type)
    {
        int daysLeft1 = -1;
        int daysLeft2 = -1;
        if (meirizongsongTime1.Length > 0)
        {
            DateTime dt1 = (DateTime.Parse(meirizongsongTime1).AddSeconds(netMiao));  
            DateTime dt2 = DateTime.Parse(DateTime.Now.ToString("MM/dd/yyyy"));
            System.TimeSpan ts = dt1 - dt2;
            daysLeft1 = ts.Days;        
        }
        if (meirizongsongTime2.Length > 0)
        {
            DateTime dt1 = (DateTime.Parse(meirizongsongTime2).AddSeconds(netMiao));
            DateTime dt2 = DateTime.Parse(DateTime.Now.ToString("MM/dd/yyyy"));
            System.TimeSpan ts = dt1 - dt2;
            daysLeft2 = ts.Days;
        }
        if (type == 0 && daysLeft1 < 0)
        {
            meirizongsongTime1 = string.Empty;
        }
        if (type == 1 && daysLeft2 < 0)
        {
            meirizongsongTime2 = string.Empty;
        }
        if (daysLeft1 < 0 && daysLeft2 < 0)
        {
            buyPowerMax = 2;
            buyGoldMax = 5;
        }


        
        if (type == 0)
        {
            return daysLeft1;
        }
        else
        {
            return daysLeft2;
        }
       
    }

    /// <summary>
    /// Adds 150 per level of hp, att and defen, plus (duanzaoLv+1)×300 when type is above 0. For
    /// example, levels 2, 3 and 1 with duanzaoLv 0 and type 1 give 6×150+300 = 1200.
    /// </summary>
    public static int getHeroNengli(int type, int id)
    {
        int nengli = 0;
        nengli += GameBean.heroHpLv[id] * 150;
        nengli += GameBean.heroAttLv[id] * 150;
        nengli += GameBean.heroDefenLv[id] * 150;
        if (type > 0)
        {
            nengli += (GameBean.duanzaoLv + 1) * 300;
        }
        return nengli;
    }

    /// <summary>
    /// Uses the same formula as getHeroNengli but with each hero's element-1 table levels, giving
    /// the ceiling to compare against.
    /// </summary>
    public static int getHeroNengliMax(int type, int id)
    {
        int nengli = 0;
        nengli += GameData.hero[id].hp[1] * 150;
        nengli += GameData.hero[id].att[1] * 150;
        nengli += GameData.hero[id].defen[1] * 150;

        if (type > 0)
        {
            nengli += (GameBean.duanzaoLv + 1) * 300;
        }
        return nengli;
    }
}

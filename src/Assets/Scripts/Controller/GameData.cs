/*
 * Loads the game's configuration tables from text resources into shared static lists at startup,
 * and provides helpers that grant rewards, advance task and achievement progress, and open UI
 * panels. Awake keeps the first instance and runs initData, which parses each table by row and
 * column position. Other scripts read the static lists directly. Reward and progress helpers write
 * into GameBean and persist the result through SaveData.save. Panel helpers instantiate prefabs
 * through openHUD, under HUDControl's parent when that instance exists and under GameHUDControl's
 * parent otherwise.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Meant to sit on one scene object. The static tables below are read directly by other scripts, so
/// they stay readable without going through the instance.
/// </summary>
public class GameData : MonoBehaviour
{
	//原地复活次数
	public static int yuandifuhuoNumMax;
	//金币充值表
	public static List<goldData> gold = new List<goldData>();
	//钻石充值表
	public static List<diamondData> diamond = new List<diamondData>();
	//英雄表
	public static List<heroData> hero = new List<heroData>();
	//任务表
	public static List<renwuData> renwu = new List<renwuData>();
	//活跃奖励表
	public static List<huoyuejiangliData> huoyuejiangli = new List<huoyuejiangliData>();
	//成就表
	public static List<chengjiuData> chengjiu = new List<chengjiuData>();
	//关卡表
	public static List<levelData> level = new List<levelData>();
	//签到表
	public static List<qiandaoData> qiandao = new List<qiandaoData>();
	//小提示表
	public static List<tipsData> tips = new List<tipsData>();
	//随机昵称表
	public static List<string[]> suijiName = new List<string[]>();
	//抽奖表
	public static List<choujiangData> choujiang = new List<choujiangData>();
	//聚宝盆表
	public static List<jubaopenData> jubaopen = new List<jubaopenData>();
	//宝物库表
	public static List<baowukuData> baowuku = new List<baowukuData>();
	//宝箱表
	public static List<baoxiangData> baoxiangData = new List<baoxiangData>();
	//锻造表
	public static List<duanzaoData> duanzao = new List<duanzaoData>();
	//钓鱼潭表
	public static List<diaoyutanData> diaoyutan = new List<diaoyutanData>();
	/// <summary>
	/// Each fishing table is filled by its loader in file order, so a list index equals the row
	/// index in the text file.
	/// </summary>
	public static List<diaoyuHpData> diaoyuHp = new List<diaoyuHpData>();
	public static List<diaoyuSpdData> diaoyuSpd = new List<diaoyuSpdData>();
	public static List<chuyuData> chuyu = new List<chuyuData>();
	public static List<diaoyuDuihuanData> diaoyuDuihuan = new List<diaoyuDuihuanData>();
	public static List<diaoyuLoseData> diaoyuLose = new List<diaoyuLoseData>();
	//建造升级表
	public static jianzhuUpData jianzhuUp = new jianzhuUpData();
	//对话表
	public static List<dialogData> dialog = new List<dialogData>();
	//跑马灯
	public static List<string> noitce = new List<string>();
	public Sprite iconGold, iconDiamond;
	public Sprite[] baoxiang, baoxiangIcon;
	public GameObject updtePanel;
	/// <summary>
	/// Filled in initData by ConfigManage's excelManage. textureDatas is what GetTextureName
	/// searches.
	/// </summary>
	public List<HeroData> heroDatas;
	public List<TextureData> textureDatas;
	//世界排行榜
	public static List<worldRankData> worldRank = new List<worldRankData>();
	//我的世界排行榜
	public static myWorldRankData myWorldRank = new myWorldRankData();
	//关卡排行榜
	public static List<levelRankData> levelRank = new List<levelRankData>();
	//我的关卡排行榜
	public static myLevelRankData myLevelRank = new myLevelRankData();
	//网络状态
	public static int netWorkState = 0;
	public static long ram = 0;
	//老版本信息
	public static string oldVer = "0.00.001";
	/// <summary>
	/// A comma-separated list of mail IDs kept by addOldMailID. An empty string means no IDs are
	/// recorded yet.
	/// </summary>
	public static string oldMailIDs = "";
	//1打开了免费试玩按钮
	public static int tryOnMapID = 0;
	//是否是新手教学状态
	public static bool isteaching = false;

	/// <summary>
	/// Each of these three arrays holds two values, taken from columns 1 and 2 of publicTxt rows 0,
	/// 1 and 2.
	/// </summary>
	public static int[] zhongjichoujiang = new int[2];
	public static int[] gaojichoujiang = new int[2];
	public static int[] yuandifuhuo = new int[2];

	//开关
	public static int kaiguan_DebugLog = 0;
	//调试模式开关
	public static int kaiguan_XianShi = 0;
	//显示码
	public static int kaiguan_XianShiNum = 0;
	//是否开启聚宝盆
	public static int kaiguan_JuBaoPenOpen = 1;
	//是否开启反馈
	public static int kaiguan_FanKuiOpen = 1;
	//是否开启熊推荐
	public static int kaiguan_XiongTuiJian = 1;
	//超级数美支付开关
	public static int kaiguan_pay_YD = 1;
	/// <summary>
	/// These payment switches use the same 0/1 integer flag style as the other kaiguan fields and
	/// start switched off, while kaiguan_pay_YD starts at 1.
	/// </summary>
	public static int kaiguan_pay_LT = 0;
	public static int kaiguan_pay_DX = 0;
	public static int kaiguan_pay_SC = 0;
	public static int kaiguan_pay_WX = 0;
	//打开炫耀分享
	public static int kaiguan_game_ShuaiJian = 1;
	//资费调成30元
	public static int kaiguan_jifei30 = 0;
	//钻石充值替换成礼包
	public static int kaiguan_zuanshilibao = 0;
	//强制弹出钻石充值
	public static int kaiguan_qiangzuanshi = 0;
	//启动礼包条数
	public static int kaiguan_qidonglibao = 0;
	//失败页面打开推荐
	public static int kaiguan_loseTuijian = 0;
	//4G网络下载开关
	public static int kaiguan_4Gdownload = 1;

	public static int hpRate = 100;

	public static int qidonglibaoNum;

	/// <summary>
	/// Set by the first Awake. It backs the Instance property.
	/// </summary>
	private static GameData _instance;
	/// <summary>
	/// Three slots indexed by the boss dialog id. openBossDialog fills a slot, and closeBossDialog
	/// or the five-second timer empties it.
	/// </summary>
	private GameObject[] bossDialog = new GameObject[3];

	/// <summary>
	/// Returns the object registered by Awake. When none is registered it constructs one with new,
	/// and that path runs no Awake, so initData's table loading does not happen through it.
	/// </summary>
	public static GameData Instance{
		get{
			if (_instance == null) {
				_instance = new GameData ();
			}	
			return _instance;	
		}

	}

	// Use this for initialization
	public void Awake ()
	{
		// A duplicate is destroyed and returns before initData, so the shared static lists are not
		// appended to a second time by a copy of this component.
		if (_instance != null) {
			DestroyImmediate (gameObject);	
			return;		
		}	
		_instance = this;
		initData ();	
		Debug.Log ("GameData-->Start");	
	}


	/// <summary>
	/// Runs every loader once. Each loader appends to its static list and nothing here clears the
	/// lists, so running it again would duplicate every row. An int.Parse failure or a short row
	/// throws out of this method, and every table after that point stays empty.
	/// </summary>
	void initData ()
	{
		// publicTxt rows are read by fixed position: row 0 is the medium draw pair, row 1 the high
		// draw pair, row 2 the revive pair and row 3 the revive limit. Column 0 is never read.
		loadPublicTxt ();

		loadGoldTxt ();
		loadDiamondTxt ();
		loadHeroTxt ();
		loadRenwuTxt ();
		loadHuoyuejiangliTxt ();
		loadChengjiuTxt ();
		loadLevelTxt ();
		loadQiandaoTxt ();
		loadTipsTxt ();
		loadNameTxt ();
		loadChoujiangTxt ();
		loadJubaopenTxt ();
		loadBaowukuTxt ();
		loadBaoxiangTxt ();
		loadDuanzaoTxt ();
		loadDiaoyutanTxt ();

		loadDiaoyuHpTxt ();
		loadDiaoyuSpdTxt ();
		loadChuyuTxt ();
		loadDiaoyuDuihuanTxt ();
		loadDiaoyuLoseTxt ();
		loadJianzhuUpTxt ();

		loadDialogTxt ();

		// Enemy and organ data load through their own singletons after all the text tables.
		DataEnemy.Instant.loadData ();
		DataOrgan.Instant.loadData ();


		heroDatas = ConfigManage.Instant.excelManage.ReadHeroDatas ();
		Debug.Log ("属性" + heroDatas.Count);

		textureDatas = ConfigManage.Instant.excelManage.ReadTextureData ();
		Debug.Log ("长度：" + textureDatas.Count);
	}

	/// <summary>
	/// 获取图片
	/// </summary>
	/// <param name="levelId">Level identifier.</param>
	/// <param name="jgID">机关ID</param>
	/// <param name="matId">材质ID</param>
	public string GetTextureName (int levelId, int jgID, int matId)
	{
		// Scans for the first row whose id equals jgID and whose num equals matId, then picks a
		// column by level band of 12. Example: levelId 13 falls in 12–23, so section2 is returned.
		// A match returns at once, so a levelId outside 0–35 returns null from a matching row
		// without the error log; the log only runs when no row matches.
		string resultName = null;
		foreach (var item in textureDatas) {
			if (item.id == jgID && item.num == matId) {
				if (levelId >= 0 && levelId < 12) {
					resultName = item.section1;
				}
				if (levelId >= 12 && levelId < 24) {
					resultName = item.section2;
				}
				if (levelId >= 24 && levelId < 36) {
					resultName = item.section3;
				}

				return resultName;
			}
		}

		if (resultName == null)
			Debug.LogError (string.Format ("[Can't find target name,lelevId={0},jgId={1},matId={2}]", levelId, jgID, matId));
		return null;
	}

	void loadPublicTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("publicTxt"));

		//金币抽奖哪两个档位可以万能翻牌
		zhongjichoujiang [0] = int.Parse (datas [0] [1]);
		zhongjichoujiang [1] = int.Parse (datas [0] [2]);
		//钻石抽奖哪两个档位可以万能翻牌
		gaojichoujiang [0] = int.Parse (datas [1] [1]);
		gaojichoujiang [1] = int.Parse (datas [1] [2]);

		yuandifuhuo [0] = int.Parse (datas [2] [1]);
		yuandifuhuo [1] = int.Parse (datas [2] [2]);
		//每局原地复活最大次数
		yuandifuhuoNumMax = int.Parse (datas [3] [1]);
		Debug.Log ("每局原地复活次数======="+yuandifuhuoNumMax);
	}

	void loadGoldTxt ()
	{
		// Each row becomes one goldData built from columns num, price and rexiao. A non-numeric
		// cell makes int.Parse throw a FormatException.
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("goldTxt"));
		for (int i = 0; i < datas.Length; i++) {
			goldData d = new goldData ();
			d.num = int.Parse (datas [i] [0]);
			d.price = int.Parse (datas [i] [1]);
			d.rexiao = int.Parse (datas [i] [2]);
			gold.Add (d);
		}
		Debug.Log ("金币长度===" + gold.Count);
	}

	void loadDiamondTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("diamondTxt"));
		for (int i = 0; i < datas.Length; i++) {
			diamondData d = new diamondData ();
			d.num = int.Parse (datas [i] [0]);
			d.rexiao = int.Parse (datas [i] [1]);
			diamond.Add (d);
		}
		Debug.Log ("钻石长度===" + diamond.Count);
	}

	void loadHeroTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("heroTxt"));
		for (int i = 0; i < datas.Length; i++) {
			heroData d = new heroData ();
			// getArrayInt turns a comma-separated cell into an int array. Columns 0–8 come in
			// triples of value, upgrade type and upgrade price for hp, att and defen. Column 9 is
			// a single cooldown integer and column 10 is kept as raw text.
			d.hp = MyTools.getArrayInt (datas [i] [0], ',');
			d.hpUpType = MyTools.getArrayInt (datas [i] [1], ',');
			d.hpUpPrice = MyTools.getArrayInt (datas [i] [2], ',');
			d.att = MyTools.getArrayInt (datas [i] [3], ',');
			d.attUpType = MyTools.getArrayInt (datas [i] [4], ',');
			d.attUpPrice = MyTools.getArrayInt (datas [i] [5], ',');
			d.defen = MyTools.getArrayInt (datas [i] [6], ',');
			d.defenUpType = MyTools.getArrayInt (datas [i] [7], ',');
			d.defenUpPrice = MyTools.getArrayInt (datas [i] [8], ',');
			d.cd = int.Parse (datas [i] [9]);
			d.info = datas [i] [10];
			hero.Add (d);
		}
		Debug.Log ("主角数据长度===" + hero.Count);
	}

	void loadRenwuTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("renwuTxt"));
		for (int i = 0; i < datas.Length; i++) {
			renwuData d = new renwuData ();
			d.type = int.Parse (datas [i] [0]);
			d.id = int.Parse (datas [i] [1]);
			d.name = datas [i] [2];
			d.info = datas [i] [3];
			// xuqiu is stored as an array, but setRenwu compares progress against only its first
			// element.
			d.xuqiu = MyTools.getArrayInt (datas [i] [4], ',');
			d.jiangliType = int.Parse (datas [i] [5]);
			d.jiangliNum = int.Parse (datas [i] [6]);
			renwu.Add (d);
		}
		Debug.Log ("任务长度===" + renwu.Count);
	}

	void loadHuoyuejiangliTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("huoyuejiangliTxt"));
		for (int i = 0; i < datas.Length; i++) {
			huoyuejiangliData d = new huoyuejiangliData ();
			// jiangliType and jiangliNum are parallel arrays, so entry k of one pairs with entry k
			// of the other.
			d.jiangliType = MyTools.getArrayInt (datas [i] [0], ',');
			d.jiangliNum = MyTools.getArrayInt (datas [i] [1], ',');
			huoyuejiangli.Add (d);
		}
		Debug.Log ("活跃奖励长度===" + huoyuejiangli.Count);
	}

	void loadChengjiuTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("chengjiuTxt"));
		for (int i = 0; i < datas.Length; i++) {
			chengjiuData d = new chengjiuData ();
			d.type = int.Parse (datas [i] [0]);
			d.id = int.Parse (datas [i] [1]);
			d.name = datas [i] [2];
			d.info = datas [i] [3];
			// Unlike tasks, an achievement target is a single integer, and setChengjiu compares
			// progress against it directly.
			d.xuqiu = int.Parse (datas [i] [4]);
			d.jiangliType = MyTools.getArrayInt (datas [i] [5], ',');
			d.jiangliNum = MyTools.getArrayInt (datas [i] [6], ',');
			chengjiu.Add (d);
		}
		Debug.Log ("成就长度===" + chengjiu.Count);
	}

	void loadLevelTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("levelTxt"));
		for (int i = 0; i < datas.Length; i++) {
			levelData d = new levelData ();
			// A level row needs at least 13 columns. Columns 4–7 are comma lists and the rest are
			// single values.
			d.zhang = int.Parse (datas [i] [0]);
			d.guan = int.Parse (datas [i] [1]);
			d.name = datas [i] [2];
			d.info = datas [i] [3];
			d.jiangliType = MyTools.getArrayInt (datas [i] [4], ',');
			d.jiangliNum = MyTools.getArrayInt (datas [i] [5], ',');
			d.renwuType = MyTools.getArrayInt (datas [i] [6], ',');
			d.renwuXuqiu = MyTools.getArrayInt (datas [i] [7], ',');
			d.levelType = int.Parse (datas [i] [8]);
			d.juqingBaoshi = int.Parse (datas [i] [9]);
			d.tiaozhanBaoshi = int.Parse (datas [i] [10]);
			d.power = int.Parse (datas [i] [11]);
			d.type = int.Parse (datas [i] [12]);
			level.Add (d);
		}
		Debug.Log ("关卡长度===" + level.Count);
	}

	void loadQiandaoTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("qiandaoTxt"));
		for (int i = 0; i < datas.Length; i++) {
			qiandaoData d = new qiandaoData ();
			d.type = int.Parse (datas [i] [0]);
			d.num = int.Parse (datas [i] [1]);
			qiandao.Add (d);
		}
		Debug.Log ("签到长度===" + qiandao.Count);
	}

	void loadTipsTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("tipsTxt"));
		for (int i = 0; i < datas.Length; i++) {
			tipsData d = new tipsData ();
			// Only column 1 is read. It is split on '|' into several tip strings, and column 0 is
			// ignored.
			d.info = MyTools.getArrayString (datas [i] [1], '|');
			tips.Add (d);
		}
		Debug.Log ("Loading小提示长度===" + tips.Count);
	}

	void loadNameTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("nameTxt"));
		for (int i = 0; i < datas.Length; i++) {
			// Each name row keeps its first two columns as a two-element array. Extra columns are
			// dropped.
			string[] a = new string[2];
			a [0] = datas [i] [0];
			a [1] = datas [i] [1];
			suijiName.Add (a);
		}
		Debug.Log ("随机昵称长度===" + suijiName.Count);
	}

	void loadChoujiangTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("choujiangTxt"));
		for (int i = 0; i < datas.Length; i++) {
			choujiangData d = new choujiangData ();
			// The reward amount is a comma list, while the appearance and flip weights are single
			// integers.
			d.jiangliType = int.Parse (datas [i] [0]);
			d.jiangliNum = MyTools.getArrayInt (datas [i] [1], ',');
			d.chuxianjilv = int.Parse (datas [i] [2]);
			d.fanpaijilv = int.Parse (datas [i] [3]);
			choujiang.Add (d);
		}
		Debug.Log ("抽奖长度===" + choujiang.Count);
	}

	void loadJubaopenTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("jubaopenTxt"));
		for (int i = 0; i < datas.Length; i++) {
			jubaopenData d = new jubaopenData ();
			d.zhongjiType = int.Parse (datas [i] [0]);
			d.zhongjiNum = int.Parse (datas [i] [1]);
			d.zhongjiJilv = int.Parse (datas [i] [2]);
			d.name = datas [i] [3];
			jubaopen.Add (d);
		}
		Debug.Log ("聚宝盆长度===" + jubaopen.Count);
	}

	void loadBaowukuTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("baowukuTxt"));
		for (int i = 0; i < datas.Length; i++) {
			baowukuData d = new baowukuData ();
			d.xiaohaoType = int.Parse (datas [i] [0]);
			d.price = int.Parse (datas [i] [1]);
			d.info = MyTools.getArrayString (datas [i] [2], ',');
			// The invariant culture makes '.' the decimal separator whatever the device locale is.
			// The int.Parse calls use the current culture.
			d.time = float.Parse (datas [i] [3], System.Globalization.CultureInfo.InvariantCulture);
			baowuku.Add (d);
		}
	
		Debug.Log ("宝物库数据ok");
	}

	void loadBaoxiangTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("baoxiangTxt"));
		for (int i = 0; i < datas.Length; i++) {
			baoxiangData d = new baoxiangData ();
			// Logs column 1 for every row. Column 0 of a chest row is never read, and the
			// remaining columns pair each amount list with its probability list.
			Debug.Log ("datas[i][1]===============" + datas [i] [1]);
			d.numMax = MyTools.getArrayInt (datas [i] [1], ',');
			d.numMaxJilv = MyTools.getArrayInt (datas [i] [2], ',');
			d.typeJilv = MyTools.getArrayInt (datas [i] [3], ',');
			d.zuanshiNum = MyTools.getArrayInt (datas [i] [4], ',');
			d.zuanshiNumJilv = MyTools.getArrayInt (datas [i] [5], ',');
			d.jinbiNum = MyTools.getArrayInt (datas [i] [6], ',');
			d.jinbiNumJilv = MyTools.getArrayInt (datas [i] [7], ',');
			d.tiliMaxNum = MyTools.getArrayInt (datas [i] [8], ',');
			d.tiliMaxNumJilv = MyTools.getArrayInt (datas [i] [9], ',');
			d.tiliNum = MyTools.getArrayInt (datas [i] [10], ',');
			d.tiliNumJilv = MyTools.getArrayInt (datas [i] [11], ',');
			d.yuerNum = MyTools.getArrayInt (datas [i] [12], ',');
			d.yuerNumJilv = MyTools.getArrayInt (datas [i] [13], ',');
			d.choujiangjuanNum = MyTools.getArrayInt (datas [i] [14], ',');
			d.choujiangjuanNumJilv = MyTools.getArrayInt (datas [i] [15], ',');
			d.yinlugeNum = MyTools.getArrayInt (datas [i] [16], ',');
			d.yinlugeNumJilv = MyTools.getArrayInt (datas [i] [17], ',');
			d.tanceyiNum = MyTools.getArrayInt (datas [i] [18], ',');
			d.tanceyiNumJilv = MyTools.getArrayInt (datas [i] [19], ',');
			baoxiangData.Add (d);
		}
	
		Debug.Log ("宝箱数据ok");
	}

	void loadDuanzaoTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("duanzaoTxt"));
		for (int i = 0; i < datas.Length; i++) {
			duanzaoData d = new duanzaoData ();
			d.xiaohaoType = int.Parse (datas [i] [0]);
			d.price = int.Parse (datas [i] [1]);
			// shuxing is written by index, so duanzaoData has to supply a non-null array with at
			// least four slots.
			d.shuxing [0] = int.Parse (datas [i] [2]);
			d.shuxing [1] = int.Parse (datas [i] [3]);
			d.shuxing [2] = int.Parse (datas [i] [4]);
			d.shuxing [3] = int.Parse (datas [i] [5]);
			duanzao.Add (d);
		}
	
		Debug.Log ("锻造数据ok");
	}

	void loadDiaoyutanTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("diaoyutanTxt"));
		for (int i = 0; i < datas.Length; i++) {
			diaoyutanData d = new diaoyutanData ();
			d.xiaohaoType = int.Parse (datas [i] [0]);
			d.price = int.Parse (datas [i] [1]);
			d.info = MyTools.getArrayString (datas [i] [2], ',');
			d.toufangNum = int.Parse (datas [i] [3]);
			diaoyutan.Add (d);
		}
	
		Debug.Log ("钓鱼潭数据ok");
	}

	void loadDiaoyuHpTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("diaoyuHpTxt"));
		for (int i = 0; i < datas.Length; i++) {
			diaoyuHpData d = new diaoyuHpData ();
			// chenggonglv is parsed as an invariant-culture float. The five weights in columns 1–5
			// fill jilv[0]–jilv[4], so the data class needs a five-slot jilv array; the speed and
			// chuyu loaders below follow the same layout.
			d.chenggonglv = float.Parse (datas [i] [0], System.Globalization.CultureInfo.InvariantCulture);
			d.jilv [0] = int.Parse (datas [i] [1]);
			d.jilv [1] = int.Parse (datas [i] [2]);
			d.jilv [2] = int.Parse (datas [i] [3]);
			d.jilv [3] = int.Parse (datas [i] [4]);
			d.jilv [4] = int.Parse (datas [i] [5]);
			diaoyuHp.Add (d);
		}
	
		Debug.Log ("钓鱼hp数据ok");
	}

	void loadDiaoyuSpdTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("diaoyuSpdTxt"));
		for (int i = 0; i < datas.Length; i++) {
			diaoyuSpdData d = new diaoyuSpdData ();
			d.chenggonglv = float.Parse (datas [i] [0], System.Globalization.CultureInfo.InvariantCulture);
			d.jilv [0] = int.Parse (datas [i] [1]);
			d.jilv [1] = int.Parse (datas [i] [2]);
			d.jilv [2] = int.Parse (datas [i] [3]);
			d.jilv [3] = int.Parse (datas [i] [4]);
			d.jilv [4] = int.Parse (datas [i] [5]);
			diaoyuSpd.Add (d);
		}
	
		Debug.Log ("钓鱼spd数据ok");
	}

	void loadChuyuTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("chuyuTxt"));
		for (int i = 0; i < datas.Length; i++) {
			chuyuData d = new chuyuData ();
			d.yuerNum = int.Parse (datas [i] [0]);
			d.jilv [0] = int.Parse (datas [i] [1]);
			d.jilv [1] = int.Parse (datas [i] [2]);
			d.jilv [2] = int.Parse (datas [i] [3]);
			d.jilv [3] = int.Parse (datas [i] [4]);
			d.jilv [4] = int.Parse (datas [i] [5]);
			chuyu.Add (d);
		}
	
		Debug.Log ("出鱼数据ok");
	}

	void loadDiaoyuDuihuanTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("diaoyuDuihuanTxt"));
		for (int i = 0; i < datas.Length; i++) {
			diaoyuDuihuanData d = new diaoyuDuihuanData ();
			d.duihuanType = int.Parse (datas [i] [0]);
			d.duihuanNum = int.Parse (datas [i] [1]);
			// xuqiuType and xuqiuNum are parallel comma lists describing what an exchange costs.
			d.xuqiuType = MyTools.getArrayInt (datas [i] [2], ',');
			d.xuqiuNum = MyTools.getArrayInt (datas [i] [3], ',');
			diaoyuDuihuan.Add (d);
		}
	
		Debug.Log ("钓鱼兑换数据ok");
	}

	void loadDiaoyuLoseTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("diaoyuLoseTxt"));
		for (int i = 0; i < datas.Length; i++) {
			diaoyuLoseData d = new diaoyuLoseData ();
			d.name = datas [i] [0];
			d.type = int.Parse (datas [i] [1]);
			d.price = int.Parse (datas [i] [2]);
			diaoyuLose.Add (d);
		}
	
		Debug.Log ("钓鱼失败捞鱼数据ok");
	}

	void loadJianzhuUpTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("jianzhuUpTxt"));
		for (int i = 0; i < datas.Length; i++) {
			// No per-row object is created. Row i writes slot i of jianzhuUp's two arrays, so the
			// file cannot have more rows than those arrays hold. addItem later indexes
			// shengjiUpPrice by GameBean.heroLv.
			jianzhuUp.shengjiUpType [i] = int.Parse (datas [i] [0]);
			jianzhuUp.shengjiUpPrice [i] = int.Parse (datas [i] [1]);
		}
	
		Debug.Log ("建筑升级数据ok");
	}

	void loadDialogTxt ()
	{
		string[][] datas = MyTools.splitToArrayString (MyTools.loadTxt ("dialogTxt"));
		for (int i = 0; i < datas.Length; i++) {
			dialogData d = new dialogData ();
			// type is a comma list and info is split on '|', so one dialog row can carry several
			// lines of text.
			d.type = MyTools.getArrayInt (datas [i] [0], ',');
			d.info = MyTools.getArrayString (datas [i] [1], '|');
			dialog.Add (d);
		}
	
		Debug.Log ("对话数据ok");
	}

	/// <summary>
	/// With type 0 the shop opens on its gold page. With any other type, HUDControl's parent gets
	/// the gift pack panel initialised with 0, while the GameHUDControl fallback opens the shop's
	/// gold page instead.
	/// </summary>
	public static void openGold (int type)
	{
		//0是直接打开商城
		if (type == 0) {
			if (HUDControl.Instance != null) {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", HUDControl.Instance.parent1);
				hud.GetComponent<Shop> ().openGold ();
			}	else {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", GameHUDControl.Instance.parent);
				hud.GetComponent<Shop> ().openGold ();
			}
		}

		//其他是打开推荐礼包
		else {
			if (HUDControl.Instance != null) {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Libao", HUDControl.Instance.parent1);
				hud.GetComponent<LibaoScript> ().init (0);
			}	else {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", GameHUDControl.Instance.parent);
				hud.GetComponent<Shop> ().openGold ();
			}
		}
	}

	public static void openDiamond (int type)
	{
		//0是打开礼包
		if (type == 0) {
			// closeType is set before any panel opens and only for type 0.
			LibaoScript.closeType = 1;

			if (HUDControl.Instance != null) {
				// A switch value of 0 opens the shop's diamond page. Any other value opens the
				// gift pack panel initialised with 3.
				if (kaiguan_zuanshilibao == 0) {
					GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", HUDControl.Instance.parent1);
					hud.GetComponent<Shop> ().openDiamond ();
				}	else {
					GameObject hud = openHUD ("Prefabs/UI/Shop/Libao", HUDControl.Instance.parent1);
					hud.GetComponent<LibaoScript> ().init (3);
				}
			}	else {
				if (kaiguan_zuanshilibao == 0) {
					GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", GameHUDControl.Instance.parent);
					hud.GetComponent<Shop> ().openDiamond ();
				}	else {
					GameObject hud = openHUD ("Prefabs/UI/Shop/Libao", GameHUDControl.Instance.parent);
					hud.GetComponent<LibaoScript> ().init (3);
				}
			}
		}

		//其他是打开商城
		else {
			if (HUDControl.Instance != null) {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", HUDControl.Instance.parent1);
				hud.GetComponent<Shop> ().openDiamond ();
			}	else {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", GameHUDControl.Instance.parent);
				hud.GetComponent<Shop> ().openDiamond ();
			}
		}
	}

	/// <summary>
	/// Type 0 opens the shop on the stamina page. Any other type shows only a short tip and opens
	/// no panel; the bait and ticket helpers below behave the same way.
	/// </summary>
	public static void openPower (int type)
	{
		//0是打开商城
		if (type == 0) {
			if (HUDControl.Instance != null) {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", HUDControl.Instance.parent1);
				hud.GetComponent<Shop> ().openPower ();
			}	else {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", GameHUDControl.Instance.parent);
				hud.GetComponent<Shop> ().openPower ();
			}
		} else {
			MyTips.Instance.openTips ("体力不足！");
		}
	}

	public static void openYuer (int type)
	{
		//0是打开商城
		if (type == 0) {
			if (HUDControl.Instance != null) {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", HUDControl.Instance.parent1);
				hud.GetComponent<Shop> ().openYuer ();
			}	else {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", GameHUDControl.Instance.parent);
				hud.GetComponent<Shop> ().openYuer ();
			}
		} else {
			MyTips.Instance.openTips ("鱼饵不足！");
		}
	}

	public static void openChoujiangjuan (int type)
	{
		//0是打开商城
		if (type == 0) {
			if (HUDControl.Instance != null) {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", HUDControl.Instance.parent1);
				hud.GetComponent<Shop> ().openChoujiangjuan ();
			}	else {
				GameObject hud = openHUD ("Prefabs/UI/Shop/Shop", GameHUDControl.Instance.parent);
				hud.GetComponent<Shop> ().openChoujiangjuan ();
			}
		} else {
			MyTips.Instance.openTips ("抽奖卷不足！");
		}
	}

	/// <summary>
	/// Turning music on sets the flag to 1 and plays Music.musicID. Turning it off pauses the
	/// music, then clears the flag. The setting is saved on every call.
	/// </summary>
	public static void setYinyue (bool boo)
	{
		if (boo == true) {
			GameBean.yinyue = 1;
			Music.Instance ().playMusic (Music.musicID);
		}	else {
			Music.Instance ().PauseMusic ();
			GameBean.yinyue = 0;
		}
		SaveData.save ();
	}

	/// <summary>
	/// Only the sound-effect flag changes here; no audio is started or stopped. The setting is
	/// saved on every call.
	/// </summary>
	public static void setYinxiao (bool boo)
	{
		if (boo == true) {
			GameBean.yinxiao = 1;
		}	else {
			GameBean.yinxiao = 0;
		}
		SaveData.save ();
	}


	/// <summary>
	/// Appends id unless it is already present. Example: starting from "" adding 5 gives "5",
	/// adding 7 gives "5,7", and adding 5 again returns without change.
	/// </summary>
	public void addOldMailID (int id)
	{
		if (oldMailIDs.Equals ("")) {
			oldMailIDs += "" + id;		
		}	else {
			string[] s = oldMailIDs.Split (new char[]{ ',' });		
			for (int i = 0; i < s.Length; i++) {
				// Every stored entry is parsed back to an int. This method only writes integers,
				// so each entry parses.
				if (id == int.Parse (s [i]))
					return;			
			}		
			oldMailIDs += "," + id;		
		}	
	}

	public static Color getColor ()
	{
		return Color.white;
	}
 

	/// <summary>
	/// Walks the tasks in order and advances only the first one of this type that is unclaimed
	/// (lingqu 0) and still below xuqiu[0], then breaks. GameBean.renwuBean must be index-aligned
	/// with renwu. Example: target 10, progress 8, num 5 gives 13, which is clamped to 10 and
	/// triggers the red-dot refresh. The save happens only when a task changed.
	/// </summary>
	public void setRenwu (int type, int num)
	{
		int boo = 0;

		for (int i = 0; i < renwu.Count; i++) {
			if (renwu [i].type == type && GameBean.renwuBean [i].lingqu == 0 && GameBean.renwuBean [i].jindu < renwu [i].xuqiu [0]) {			
				GameBean.renwuBean [i].jindu += num;
				if (GameBean.renwuBean [i].jindu >= renwu [i].xuqiu [0]) {
					GameBean.renwuBean [i].jindu = renwu [i].xuqiu [0];
					if (HUDControl.Instance != null) {
						HUDControl.Instance.setHongdian ();
					}
				}
				if (renwu_panel_Script.Instance != null) {
					renwu_panel_Script.Instance.updataRenwu (true);
				}
				boo = 1;
				break;
			}
		}

		if (boo > 0)
			SaveData.save ();
	}

	/// <summary>
	/// Unlike setRenwu there is no break, so every unclaimed achievement of the type is updated.
	/// Types 0, 1 and 8–11 overwrite progress with num as an absolute value, type 3 has its own
	/// branch, and all others add num. Example: type 8 with num 12 and targets 10 and 50 leaves
	/// progress 10 on the first and 12 on the second.
	/// </summary>
	public void setChengjiu (int type, int num)
	{
		int boo = 0;
		//type[2] 背包格子
		//type[3] 当前章节
		//type[4] 添加机关类型 0为绳索  1为吊车  2为滑车  3为巨型吊车  4为热气球
		//type[5] 删除机关类型
		//type[6] 累计拾取材料
		//type[7] 连续登陆
		//type[8] 累计游戏局数
		//type[9] 人物星星总数
		//type[10] 驾驶时长，单位分钟
		//type[11] 连续胜利局数
		switch (type) {
		case 8:
		case 9:
		case 10:
		case 11:
		case 0:
		case 1:
			for (int i = 0; i < chengjiu.Count; i++) {

				if (chengjiu [i].type == type && GameBean.chengjiuBean [i].lingqu == 0 && GameBean.chengjiuBean [i].jindu < chengjiu [i].xuqiu) {
					GameBean.chengjiuBean [i].jindu = num;
					if (GameBean.chengjiuBean [i].jindu >= chengjiu [i].xuqiu) {
						GameBean.chengjiuBean [i].jindu = chengjiu [i].xuqiu;
						if (HUDControl.Instance != null) {
							HUDControl.Instance.setHongdian ();
						}
					}
					boo = 1;
					if (chengjiu_panel_Script.Instance != null) {
						chengjiu_panel_Script.Instance.updataChengjiu ();
					}
				}
			}
			break;

		case 3:
			for (int i = 0; i < chengjiu.Count; i++) {
				// Type 3 only touches entries whose progress is above the target. Progress becomes
				// num, and a num at or below the target is set to the target. Example: target 5,
				// progress 9, num 4 gives 4, which becomes 5.
				if (chengjiu [i].type == type && GameBean.chengjiuBean [i].lingqu == 0 && GameBean.chengjiuBean [i].jindu > chengjiu [i].xuqiu) {
					GameBean.chengjiuBean [i].jindu = num;
					if (GameBean.chengjiuBean [i].jindu <= chengjiu [i].xuqiu) {
						GameBean.chengjiuBean [i].jindu = chengjiu [i].xuqiu;
						if (HUDControl.Instance != null) {
							HUDControl.Instance.setHongdian ();
						}
					}
					boo = 1;
					if (chengjiu_panel_Script.Instance != null) {
						chengjiu_panel_Script.Instance.updataChengjiu ();
					}
				}
			}
			break;
		default:
			for (int i = 0; i < chengjiu.Count; i++) {
				if (chengjiu [i].type == type && GameBean.chengjiuBean [i].lingqu == 0 && GameBean.chengjiuBean [i].jindu < chengjiu [i].xuqiu) {
					GameBean.chengjiuBean [i].jindu += num;
					if (GameBean.chengjiuBean [i].jindu >= chengjiu [i].xuqiu) {
						GameBean.chengjiuBean [i].jindu = chengjiu [i].xuqiu;
						if (HUDControl.Instance != null) {
							HUDControl.Instance.setHongdian ();
						}
					}
					boo = 1;
					if (chengjiu_panel_Script.Instance != null) {
						chengjiu_panel_Script.Instance.updataChengjiu ();
					}
				}
			}
			break;
		}

		if (boo > 0) {
			SaveData.save ();
		}
	}

	/// <summary>
	/// This is a coroutine, so its body runs only when passed to StartCoroutine. It waits time
	/// seconds, applies the reward by type, shows a green tip when boo is true, and saves at the
	/// end. Types -1 and -2 only show a message.
	/// </summary>
	public static IEnumerator addItem (int type, int num, float time = 0,bool boo=true)
	{	
		//0金币，1钻石，2体力，3血瓶，4护盾【新增宝箱类型：5复活币，6抢金币，7鱼饵，8抽奖劵，9活跃度，10体力上限，11引路鸽，12探测仪】
		//13玛丽熊试用券，14超人熊试用券，15警官熊试用券，16沙滩熊试用券，17牛仔熊试用券，18海盗熊试用券	
		//19玛丽熊永久使用，20超人熊永久使用
		yield return new WaitForSeconds (time);
		switch (type) {
		case -1:
			MyTips.Instance.openTips ("谢谢参与");
			break;
		case -2:
			MyTips.Instance.openTips ("再来一次");
			break;
		case 0:		
			GameBean.gold += num;	
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>金币</color>+" + num);
			}
			break;
		case 1:		
			GameBean.diamond += num;	
			if (fuhuoScript.Instance != null) {
				fuhuoScript.Instance.zuanshiNum.text = GameBean.diamond + "";
			}
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>钻石</color>+" + num);
			}
			break;
		case 2:		
			GameBean.power += num;	
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>体力</color>+" + num);
			}
			// Stamina may exceed powerMax up to twice its value. Reaching the max resets the
			// recovery timer and saves stamina. Example: powerMax 100, power 190, adding 30 gives
			// 220, which is capped to 200.
			if (GameBean.power >= GameBean.powerMax) {
				GameBean.tilihuifuTime = 0;
				if (GameBean.power > GameBean.powerMax * 2) {
					GameBean.power = GameBean.powerMax * 2;
				}
				SaveData.savePower ();
			}	
			break;
		case 3:		
			GameBean.itemNum [0] += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>血瓶</color>+" + num);
			}
			break;
		case 4:		
			GameBean.itemNum [1] += num;	
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>护盾</color>+" + num);
			}
			break;


		// Types 5 and 6 grant nothing in this method.
		case 5:
			break;
		case 6:
			break;
		case 7:		
			GameBean.yuer += num;	
			if (diaoyutan_panel_Script.Instance != null) {
				diaoyutan_panel_Script.Instance.yuerNum.text = GameBean.yuer + "";
			}
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>鱼饵</color>+" + num);
			}
			break;
		case 8:		
			GameBean.choujiangjuan += num;	
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>抽奖卷</color>+" + num);
			}
			break;
		case 9:		
			GameBean.huoyuedu += num;	
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>活跃度</color>+" + num);
			}
			// Activity points are capped at 100.
			if (GameBean.huoyuedu > 100) 
				GameBean.huoyuedu = 100;
			break;
		case 10:		
			GameBean.powerMax += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>体力上限</color>+" + num);
			}
			// The stamina cap stops at 240, and savePower runs only when that cap is hit.
			if (GameBean.powerMax >= 240) {
				GameBean.powerMax = 240;
				SaveData.savePower ();
			}
			break;	
		case 11:
			GameBean.itemNum [2] += num;
			if (GameHUDControl.Instance != null) {
				GameHUDControl.Instance.itemText [0].text = GameBean.itemNum [2] + "";
			}
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>引路鸽</color>+" + num);
			}
			break;
		case 12:
			GameBean.itemNum [3] += num;
			if (GameHUDControl.Instance != null) {
				GameHUDControl.Instance.itemText [1].text = GameBean.itemNum [3] + "";
			}
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>探测仪</color>+" + num);
			}
			break;


		case 13:
			GameBean.heroShiyongNum [5] += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>玛丽熊试用卷</color>+" + num);
			}
			break;
		case 14:
			GameBean.heroShiyongNum [6] += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>超人熊试用卷</color>+" + num);
			}
			break;
		case 15:
			GameBean.heroShiyongNum [1] += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>警官熊试用卷</color>+" + num);
			}
			break;
		case 16:
			GameBean.heroShiyongNum [2] += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>沙滩熊试用卷</color>+" + num);
			}
			break;
		case 17:
			GameBean.heroShiyongNum [3] += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>牛仔熊试用卷</color>+" + num);
			}
			break;
		case 18:
			GameBean.heroShiyongNum [4] += num;
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>海盗熊试用卷</color>+" + num);
			}
			break;

		// Grants permanent ownership of hero 5. If that hero is the current trial bear, the trial
		// selection resets to 0 and its trial time is cleared. num only appears in the tip text.
		case 19:
			GameBean.hero [5] = 1;
			if (GameBean.bearCurrentIndexShiyong == 5) {
				GameBean.bearCurrentIndexShiyong = 0;
				GameBean.heroShiyongTime [5] = "";
			}
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>获得玛丽熊</color>+" + num);
			}
			break;
		case 20:
			GameBean.hero [6] = 1;
			if (GameBean.bearCurrentIndexShiyong == 6) {
				GameBean.bearCurrentIndexShiyong = 0;
				GameBean.heroShiyongTime [6] = "";
			}
			if (boo) {
				MyTips.Instance.openTips ("<color=#00ff00>获得超人熊</color>+" + num);
			}
			break;

		default:
			break;
	
		}
		// After a gold or diamond change, the upgrade red dot of each open panel is switched on
		// when GameBean.gold covers the price at its current level. This code only switches the
		// dots on.
		if (type == 0 || type == 1) {
			if (baoxiang_panel_Script.Instance != null) {
				if (GameBean.gold >= baowuku [GameBean.baoxiangLv].price) {
					baoxiang_panel_Script.Instance.upHongdian.SetActive (true);
				}
			}
			if (shengji_panel_Script.Instance != null) {
				if (GameBean.gold >= jianzhuUp.shengjiUpPrice [GameBean.heroLv]) {
					shengji_panel_Script.Instance.upHongdian.SetActive (true);
				} 	
				shengji_panel_Script.Instance.setShuxing (shengji_panel_Script.Instance.id);
			}
			if (duanzao_panel_Script.Instance != null) {
				if (GameBean.gold >= duanzao [GameBean.duanzaoLv].price) {
					duanzao_panel_Script.Instance.upHongdian.SetActive (true);
				}
			}
			if (diaoyutan_panel_Script.Instance != null) {
				if (GameBean.gold >= diaoyutan [GameBean.diaoyutanLv].price) {
					diaoyutan_panel_Script.Instance.upHongdian.SetActive (true);
				}
			}

		}	
		// Runs for every type, including -1, -2 and unknown types.
		SaveData.save ();
	}

	/// <summary>
	/// 增加 金币 或 宝石 或 体力 等
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="num">Number.</param>
	public static void addItem_noTips (int type, int num)
	{	
		//0金币，1钻石，2体力，3血瓶，4护盾，5引路鸽，6探测仪，7鱼饵，8抽奖劵，9活跃度，10体力上限
		switch (type) {
		// This method uses a different type numbering from addItem: here 5 and 6 raise itemNum[2]
		// and itemNum[3], which addItem reaches through types 11 and 12. It shows no tips and
		// refreshes no panels, and any type above 10 changes nothing but is still saved.
		case 0:		
			GameBean.gold += num;	
			break;
		case 1:		
			GameBean.diamond += num;	
			break;
		case 2:	
			GameBean.power += num;	
			if (GameBean.power >= GameBean.powerMax) {
				GameBean.tilihuifuTime = 0;
				if (GameBean.power > GameBean.powerMax * 2) {
					GameBean.power = GameBean.powerMax * 2;
				}
				SaveData.savePower ();
			}	
			break;
		case 3:		
			GameBean.itemNum [0] += num;	
			break;
		case 4:		
			GameBean.itemNum [1] += num;	
			break;
		case 5:		
			GameBean.itemNum [2] += num;		
			break;
		case 6:		
			GameBean.itemNum [3] += num;		
			break;
		case 7:		
			GameBean.yuer += num;		
			break;
		case 8:		
			GameBean.choujiangjuan += num;		
			break;
		case 9:		
			GameBean.huoyuedu += num;		
			if (GameBean.huoyuedu > 100) 
				GameBean.huoyuedu = 100;
			break;
		case 10:		
			GameBean.powerMax += num;		
			if (GameBean.powerMax >= 240) {
				GameBean.powerMax = 240;
				SaveData.savePower ();
			}
			break;	
		}
		SaveData.save ();
	}


	/// <summary>
	/// Opens the guide panel under the given parent and passes id to its init.
	/// </summary>
	public static void openYindaotu (int id, Transform parent)
	{
		GameObject hud = openHUD ("Prefabs/UI/Lobby/yindaotu_panel", parent);
		hud.GetComponent<yindaotu_panel_Script> ().init (id);
	}

	/// <summary>
	/// Loads the prefab by Resources path and puts it under par at unit scale. With type 0 its
	/// offsets are zeroed so its edges sit on its anchors. It is then re-centred on the parent at
	/// local zero. The prefab must carry a RectTransform.
	/// </summary>
	public static GameObject openHUD (string str, Transform par, int type = 0)
	{
		GameObject hud = Instantiate (Resources.Load (str)) as GameObject;
		hud.transform.parent = par;
		hud.transform.localScale = new Vector3 (1f, 1f, 1f);	
		if (type == 0) {
			hud.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			hud.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		}
		hud.GetComponent<RectTransform> ().localPosition = Vector3.zero;	
		return hud;
	}

	/// <summary>
	/// Same placement as the path overload, but it takes an already loaded prefab.
	/// </summary>
	public static GameObject openHUD (GameObject prefab, Transform par, int type = 0)
	{
		GameObject hud = Instantiate (prefab);
		hud.transform.parent = par;
		hud.transform.localScale = new Vector3 (1f, 1f, 1f);	
		if (type == 0) {
			hud.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			hud.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		}
		hud.GetComponent<RectTransform> ().localPosition = Vector3.zero;	
		return hud;
	}

	/// <summary>
	/// The download panels are placed only under HUDControl's parent, with no GameHUDControl
	/// fallback, so HUDControl.Instance must exist.
	/// </summary>
	public void openDownLoad (int id)
	{
		GameObject hud = openHUD ("Prefabs/UI/Public/downLoadPanel", HUDControl.Instance.parent);
		hud.GetComponent<downLoadScript> ().init (id);
	}

	public void openDownLoadTips ()
	{
		GameObject hud = openHUD ("Prefabs/UI/Public/downLoadTipsPanel", HUDControl.Instance.parent);
	}

	/// <summary>
	/// Id 0 uses the boss1 prefab and any other id uses the boss2 prefab. SetAsFirstSibling moves
	/// it first in its parent's child order, so uGUI draws it behind later siblings.
	/// anchoredPosition places it at (x, y). The text on child 0 is chosen by id and type; id 2
	/// with a nonzero type keeps the prefab's own text.
	/// </summary>
	public void openBossDialog (int id, int type, string str, float x, float y)
	{
		if (id == 0) {
			bossDialog [id] = Instantiate (Resources.Load ("Prefabs/UI/Lobby/boss1Dialog")) as GameObject;
		} else {
			bossDialog [id] = Instantiate (Resources.Load ("Prefabs/UI/Lobby/boss2Dialog")) as GameObject;
		}

		bossDialog [id].transform.SetParent (HUDControl.Instance.parent);
		bossDialog [id].transform.SetAsFirstSibling ();
		bossDialog [id].transform.rectTransform ().localPosition = Vector3.zero;
		bossDialog [id].transform.rectTransform ().localScale = Vector3.one;
		bossDialog [id].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (x, y);
		switch (id) {
		case 0:
			if (type == 0) {
				bossDialog [id].transform.GetChild (0).GetComponent<Text> ().text = "贝肯…快到我这里来吧…我在等你…";
			} else {
				bossDialog [id].transform.GetChild (0).GetComponent<Text> ().text = "……";
			}
			break;
		case 1:
			if (type == 0) {
				bossDialog [id].transform.GetChild (0).GetComponent<Text> ().text = "战斗指令接收，目标：抹消倒霉熊！";
			} else {
				bossDialog [id].transform.GetChild (0).GetComponent<Text> ().text = "系统严重损坏……&%￥&…再战不能。";
			}
			break;
		case 2:
			if (type == 0) {
				bossDialog [id].transform.GetChild (0).GetComponent<Text> ().text = "全体外星人准备战斗！打倒倒霉熊后即刻侵攻地球！";
			}
			break;
		case 3:
			break;
		}


		// Starts the timer that removes this dialog after five seconds unless it was closed
		// earlier.
		StartCoroutine (closeBossDialog1 (id));
	}

	/// <summary>
	/// Closes a dialog early. Nulling the slot lets the pending timer's null check skip it.
	/// </summary>
	public void closeBossDialog (int id)
	{
		if (bossDialog [id] != null) {
			Destroy (bossDialog [id]);
			bossDialog [id] = null;
		}
	}

	/// <summary>
	/// Waits five seconds, then destroys whatever object is in the slot at that moment.
	/// </summary>
	IEnumerator closeBossDialog1 (int id)
	{
		yield return new WaitForSeconds (5f);
		if (bossDialog [id] != null) {
			Destroy (bossDialog [id]);
			bossDialog [id] = null;
		}
	}

}

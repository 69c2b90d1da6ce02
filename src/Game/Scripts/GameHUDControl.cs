/*
 * Runs the in-level heads-up display for a Unity scene: on Start it looks up the current level's
 * data, sets the weapon, item, gem and chest widgets, health bar and timer, and slides the panels
 * in with DOTween. Gameplay code then drives it through the static Instance with calls such as
 * setHeroHp, setKillEnemy, setItemNum, setWuqi, initBaoxiang and the arrow and tip methods, while
 * the UI buttons feed flags into InputManager. Most state is kept in static GameBean fields and
 * the level bean found in init. The pause field stops the challenge timer, and state stops it for
 * good after a win or loss.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class GameHUDControl : MonoBehaviour
{
	private static GameHUDControl _instance;

	public static GameHUDControl Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameHUDControl();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Awake runs before any Start, so other components that read Instance from their own Start get
	/// this scene component.
	/// </summary>
	public void Awake()
	{
		_instance = this;
	}
	
	[Header ("金币吸附点")]
	public RectTransform coinpoint;
	[Header ("宝石吸附点:0菱形1圆形2三角3宝箱")]
	public RectTransform[] baoshipoint;
	public Transform parent;
	/// <summary>
	/// Upper bound for hpNum. init replaces it with the hero's health level times 50.
	/// </summary>
	private float hpMax = 100;
	
	private levelData data;
	private levelBean bean;
	
	public GameObject topPanel;
	public GameObject bottomPanel;
	public GameObject rightPanel;
	public RectTransform setWuqiPanel;
	public RectTransform duogongnengPanel;
	public GameObject[] fangxiang;
	public GameObject[] wuqiWeiyongyou;
	public GameObject[] wuqiYiyongyou;
	public GameObject[] wuqiYishiyong;
	public GameObject[] xinwuqi;
	public GameObject[] jiesuotexiao;
	/// <summary>
	/// Target Y positions, one per weapon slot, where jiesuowuqi flies the new-weapon icon; it is
	/// indexed by weapon id, so it needs an entry for every slot used.
	/// </summary>
	private int[] wuqiY = new int[]{-49,12,74,136};
	
	public Sprite[] touxiangSprite;
	public UnityEngine.UI.Image touxiang;
	public UnityEngine.UI.Image[] hp;
	public UnityEngine.UI.Text lv;
	
	public GameObject baoshiObj;
	public GameObject[] baoshi;
	public UnityEngine.UI.Text countText;
	public UnityEngine.UI.Text[] itemText;
	public UnityEngine.UI.Image itemCD;
	
	public GameObject tanceyiTexiao;
	
	/// <summary>
	/// hpNum is the current health. The bar shows hpNum/500, so 500 is a full bar whatever hpMax
	/// is.
	/// </summary>
	private float hpNum;
	private int count;
	private int killEnemy;
	private int itemNum;
	
	[HideInInspector]
	public bool isgengxin = true;
	public int fuhuoNum = 0;
	public int pause = 0;
	/// <summary>
	/// Set to 1 by openWin and 2 by openLose; any value above 0 ends the startTime loop.
	/// </summary>
	private int state = 0;//0正常1胜利2失败
	
	public GameObject juqingrenwu;
	public Text guanqiaTime;
	public Text shaguai;
	public Text shouji;
	public Transform baoxiang;
	
	public Sprite[] att_Sprite;
	public UnityEngine.UI.Image att;
	public UnityEngine.UI.Image jump;
	[HideInInspector]
	public bool isJumpDown;
	
	/// <summary>
	/// Holds the chest id from an initBaoxiang type 3 call, for a later type 2 call to use.
	/// </summary>
	private int ID;
	
	public Sprite[] duogongnengSprite;
	public Image duogongnengButton;
	/// <summary>
	/// Last type applied by setDuogongnengButton. It starts at -1 so the first non-negative type
	/// always passes the same-type check.
	/// </summary>
	private int duogongnengButtonType;
	
	public Image bossHpBg;
	public Image bossHpTiao;
	public GameObject heitiao;
	public GameObject heiping;
	
	public GameObject gaoliangBg;

	public RectTransform[] jiantou;
	public Image[] baoshiImage;
	public Sprite[] baoshiSprite;
	
	public GameObject winPanel;
	
	[Header ("引路鸽")]
	public GameObject item0;
	[Header ("探测仪")]
	public GameObject item1;

	public int fen;
	public int miao;
	private string fenStr;
	private string miaoStr;
	
	[HideInInspector]
	public bool isfly_out;
	[HideInInspector]
	public bool isopen;
	
	/// <summary>
	/// Last direction id drawn by setFangxiangpan, so the arrows are only redrawn when InputManager
	/// reports a change.
	/// </summary>
	private int fangxiangType;
	
	/// <summary>
	/// Parent and sibling index saved by objGaoliang(0) so that objGaoliang(1) can put the element
	/// back where it was.
	/// </summary>
	private Transform p;
	private int pIndex;
	
	/// <summary>
	/// tipsObj is the single shared tip used by openTips1 when type is not 0. tipsObj1 and tipsObj2
	/// are the two character tips from openTips3.
	/// </summary>
	private GameObject tipsObj;
	private GameObject tipsObj1;
	private GameObject tipsObj2;
	/// <summary>
	/// Flags that make each character tip in openJueseTips show at most once for this component's
	/// lifetime.
	/// </summary>
	private bool boo1;
	private bool boo2;
	
	public Image shoushangObj;

	// Use this for initialization
	void Start ()
	{
		init();
	}
	// Update is called once per frame
	void Update ()
	{
		setFangxiangpan();
		// The item cooldown overlay shows the remaining detector time each frame and hides itself
		// once the fill reaches 0 or below.
		if(itemCD.gameObject.activeSelf)
		{
			itemCD.fillAmount = Organ_GemAuxiliary.Instance.getTimeS();
			if(itemCD.fillAmount <= 0)
			{
				itemCD.gameObject.SetActive(false);
			}
		}
	}
	
	private void init()
	{
		// Finds the level entry whose guan matches GameBean.guanID and takes the
		// GameBean.levelBean at the same index, so both lists must be in the same order. If
		// nothing matches, data and bean stay null.
		for(int i = 0; i < GameData.level.Count; i++)
		{
			if(GameBean.guanID == GameData.level[i].guan)
			{
				data = GameData.level[i];
				bean = GameBean.levelBean[i];
				bean.init();
				break;
			}
		}
		// Each weapon slot shows either its not-owned or its owned state, based on GameBean.wuqi.
		// The in-use marker is cleared here and set later by setWuqi(0).
		for(int i = 0; i < wuqiYishiyong.Length; i++)
		{
			if(GameBean.wuqi[i] > 0)
			{
				wuqiWeiyongyou[i].SetActive(false);
				wuqiYiyongyou[i].SetActive(true);
				wuqiYishiyong[i].SetActive(false);
			}
			else
			{
				wuqiWeiyongyou[i].SetActive(true);
				wuqiYiyongyou[i].SetActive(false);
				wuqiYishiyong[i].SetActive(false);
			}
		}
		
		// Background music is chosen by level id in blocks of 12 (0–11, 12–23, 24–35). Ids of 36
		// and above start no new track.
		if(GameBean.guanID < 12)
		{
			Music.Instance().playMusic("bg_yulin");
		}
		else if(GameBean.guanID < 24)
		{
			Music.Instance().playMusic("bg_lvl2");
		}
		else if(GameBean.guanID < 36)
		{
			Music.Instance().playMusic("bg_lvl3");
		}
		
		heitiao.SetActive(false);
		heiping.SetActive(false);
		itemCD.gameObject.SetActive(false);
		bossHpBg.gameObject.SetActive(false);
		shoushangObj.gameObject.SetActive(false);
		
		initBaoshi();
		//--ui进入效果
		setWuqiPanel.anchoredPosition = new Vector2(200,setWuqiPanel.anchoredPosition.y);
		topPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(topPanel.GetComponent<RectTransform>().anchoredPosition.x,100);
		bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(bottomPanel.GetComponent<RectTransform>().anchoredPosition.x,-150);
		rightPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(200,rightPanel.GetComponent<RectTransform>().anchoredPosition.y);
		
		// Resets all per-run counters and the pause and win/loss state, so a restart of the scene
		// begins clean.
		count = killEnemy = fuhuoNum = itemNum = miao = fen = pause = state = 0;
		countText.text = count.ToString();
		duogongnengButtonType = -1;
		// A negative type hides the multi-function button and does not store the type, so
		// duogongnengButtonType stays -1.
		setDuogongnengButton(-1);
		
		moveRightPanel(0);
		
		Debug.Log("GameData.Instance.GetHeroHp(GameRunSetting.getBearID())" + GameBean.heroHpLv[GameRunSetting.getBearID()]*50);
		hpMax = GameBean.heroHpLv[GameRunSetting.getBearID()]*50;
		// Example: health level 4 gives hpMax 200 and a fill of 200/500 = 0.4 on both bar images.
		hpNum = hpMax;
		hp[0].fillAmount = hpNum/500;
		hp[1].fillAmount = hp[0].fillAmount;
		itemText[0].text = GameBean.itemNum[2].ToString();
		itemText[1].text = GameBean.itemNum[3].ToString();
		lv.text = (GameBean.heroLv + 1).ToString();
		
		touxiang.sprite = touxiangSprite[GameRunSetting.getBearID()];
		// hpNum already equals hpMax, so this adds hpMax and clamps back to hpMax. In effect it
		// only replays the bar tween at the same value.
		setHeroHp(GameBean.heroHpLv[GameRunSetting.getBearID()]*50);
		
		// levelType 0 shows the story task panel. Any other type shows the challenge panel with
		// red kill and collect counts against the level's targets in renwuXuqiu[1] and [2].
		if(GameBean.levelType == 0)
		{
			juqingrenwu.SetActive(true);
			guanqiaTime.transform.parent.parent.gameObject.SetActive(false);
		}
		else
		{
			juqingrenwu.SetActive(false);
			guanqiaTime.transform.parent.parent.gameObject.SetActive(true);
			shaguai.text = "<color=#f01515ff>" + 0 + "</color>" + "/" + data.renwuXuqiu[1];
			shouji.text = "<color=#f01515ff>" + 0 + "</color>" + "/" + data.renwuXuqiu[2];
			guanqiaTime.text = "00:00";
		}
		tanceyiTexiao.SetActive(false);
		// Selects weapon 0 if it is owned. setWuqi returns at once when slot 0 is not owned.
		setWuqi(0);
		setJiantouType(-1,0);
		// Type 0 only redraws the chest slots from GameBean.baoxiangBean and resets the strip's Y
		// to 58, with no animation.
		StartCoroutine(initBaoxiang(0));
		StartCoroutine(startTime());
		
		// On levels 11 and 23 both item buttons are hidden.
		if(GameBean.guanID == 11 || GameBean.guanID == 23)
		{
			item0.SetActive(false);
			item1.SetActive(false);
		}
	}
	
	/// <summary>
	/// type 0 slides the top, bottom and right panels into view. A positive type1 hides the bottom
	/// panel's second child, and a positive type2 hides the weapon panel. Any other type slides the
	/// three panels back to their off-screen positions.
	/// </summary>
	public void moveUI(int type, int type1 = 0, int type2 = 0)
	{
		if(type == 0)
		{
			topPanel.GetComponent<RectTransform>().DOAnchorPosY(-65,0.5f).SetEase(Ease.OutQuint);
			bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(100,0.5f).SetEase(Ease.OutQuint);
			if(type1 > 0)
			{
				bottomPanel.transform.GetChild(1).gameObject.SetActive(false);
			}
			else
			{
				bottomPanel.transform.GetChild(1).gameObject.SetActive(true);
			}
			rightPanel.GetComponent<RectTransform>().DOAnchorPosX(-200,0.5f).SetEase(Ease.OutQuint);
			if(type2 > 0)
			{
				setWuqiPanel.gameObject.SetActive(false);
			}
			else
			{
				setWuqiPanel.gameObject.SetActive(true);
			}
		}
		else
		{
			topPanel.GetComponent<RectTransform>().DOAnchorPosY(100,0.5f).SetEase(Ease.OutQuint);
			bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(-150,0.5f).SetEase(Ease.OutQuint);
			rightPanel.GetComponent<RectTransform>().DOAnchorPosX(200,0.5f).SetEase(Ease.OutQuint);
		}
	}
	
	/// <summary>
	/// Animates the bottom panel's second child: type 0 makes it active and brings it up from y
	/// -100 to 54, any other type sends it back down to -100.
	/// </summary>
	public void moveAtt(int type)
	{
		if(type == 0)
		{
			bottomPanel.transform.GetChild(1).gameObject.SetActive(true);
			bottomPanel.transform.GetChild(1).rectTransform().anchoredPosition = new Vector2(bottomPanel.transform.GetChild(1).rectTransform().anchoredPosition.x,-100);
			bottomPanel.transform.GetChild(1).rectTransform().DOAnchorPosY(54,0.5f).SetEase(Ease.OutQuint);
		}
		else
		{
			bottomPanel.transform.GetChild(1).rectTransform().DOAnchorPosY(-100,0.5f).SetEase(Ease.OutQuint);
		}
	}
	
	/// <summary>
	/// type 0 makes the weapon panel active and slides it in from x 200 to -200. Any other type
	/// slides it back out.
	/// </summary>
	public void moveWuqi(int type)
	{
		if(type == 0)
		{
			setWuqiPanel.gameObject.SetActive(true);
			setWuqiPanel.anchoredPosition = new Vector2(200,setWuqiPanel.anchoredPosition.y);
			setWuqiPanel.DOAnchorPosX(-200,0.5f).SetEase(Ease.OutQuint);
		}
		else
		{
			setWuqiPanel.DOAnchorPosX(200,0.5f).SetEase(Ease.OutQuint);
		}
	}
	
	public void moveRightUI(int type)
	{
		if(type == 0)
		{
			rightPanel.GetComponent<RectTransform>().DOAnchorPosX(-200,0.5f).SetEase(Ease.OutQuint);
		}
		else
		{
			rightPanel.GetComponent<RectTransform>().DOAnchorPosX(200,0.5f).SetEase(Ease.OutQuint);
		}
	}
	
	/// <summary>
	/// Swaps the right-hand area: type 0 brings the weapon panel in and hides the multi-function
	/// panel, any other type sends the weapon panel out and shows the multi-function panel.
	/// </summary>
	public void moveRightPanel(int type)
	{
		if(type == 0)
		{
			setWuqiPanel.DOAnchorPosX(-200,0.5f).SetEase(Ease.OutQuint);
			duogongnengPanel.gameObject.SetActive(false);
		}
		else
		{
			setWuqiPanel.DOAnchorPosX(200,0.5f).SetEase(Ease.OutQuint);
			duogongnengPanel.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Coroutine that keeps the chest slot strip in sync with GameBean.baoxiangBean. A slot type
	/// below 0 is hidden, 0 is empty, and any other value is filled with the sprite for its chest
	/// id. Each child of baoxiang is matched to the bean at the same index. The type argument
	/// selects a further action: 3 drops the strip to show it and remembers the chest id, 2 stores
	/// that remembered id, and 1 stores the given id.
	/// </summary>
	public IEnumerator initBaoxiang(int type, int baoxiangID = 0)
	{
		Debug.Log("吃到的宝箱id===============" + baoxiangID);
		for(int i = 0; i < baoxiang.childCount; i++)
		{
			if(GameBean.baoxiangBean[i].type < 0)
			{
				baoxiang.GetChild(i).GetChild(0).gameObject.SetActive(false);
				baoxiang.GetChild(i).GetChild(1).gameObject.SetActive(false);
			}
			else if(GameBean.baoxiangBean[i].type == 0)
			{
				baoxiang.GetChild(i).GetChild(0).gameObject.SetActive(true);
				baoxiang.GetChild(i).GetChild(1).gameObject.SetActive(false);
			}
			else
			{
				baoxiang.GetChild(i).GetChild(0).gameObject.SetActive(true);
				baoxiang.GetChild(i).GetChild(1).gameObject.SetActive(true);
				baoxiang.GetChild(i).GetChild(1).GetComponent<Image>().sprite = GameData.Instance.baoxiang[GameBean.baoxiangBean[i].baoxiangID];
			}
		}
		baoxiang.rectTransform().anchoredPosition = new Vector2(baoxiang.rectTransform().anchoredPosition.x,58);
		// Type 3 drops the strip, waits 1.95 s, raises it again and saves baoxiangID into ID for a
		// later type 2 call.
		if(type == 3)
		{
			baoxiang.rectTransform().DOAnchorPosY(-58,1).SetEase(Ease.OutQuart);
			yield return new WaitForSeconds(1.95f);
			baoxiang.rectTransform().DOAnchorPosY(58,1).SetEase(Ease.Linear);
			ID = baoxiangID;
		}
		if(type == 2)
		{
			// Type 2 ignores its argument and uses the id saved by the last type 3 call.
			baoxiangID = ID;
			bool boo = false;
			for(int i = 0; i < GameBean.baoxiangBean.Count; i++)
			{
				if(GameBean.baoxiangBean[i].type == 0)
				{
					baoxiang.GetChild(i).GetChild(0).gameObject.SetActive(true);
					baoxiang.GetChild(i).GetChild(1).gameObject.SetActive(true);
					// The first empty slot becomes filled with this chest and the game is saved at
					// once. The break stops the chest from filling more than one slot.
					GameBean.baoxiangBean[i].type = 1;
					GameBean.baoxiangBean[i].baoxiangID = baoxiangID;
					baoxiang.GetChild(i).GetChild(1).GetComponent<Image>().sprite = GameData.Instance.baoxiang[GameBean.baoxiangBean[i].baoxiangID];
					isgengxin = false;
					SaveData.save();
					boo = true;
					break;
				}
			}
			// With no empty slot, isfly_out is raised if any slot is filled.
			if(!boo)
			{
				for(int i = 0; i < GameBean.baoxiangBean.Count; i++)
				{
					if(GameBean.baoxiangBean[i].type == 1)
					{
						isfly_out = true;
					}
				}
			}
			yield return new WaitForSeconds(1);
			// The award panel opens only when another component has set isopen. It is cleared here
			// so the panel opens once per request.
			if(isopen)
			{
				GameObject huodePanel = GameData.openHUD("Prefabs/UI/GameHUD/huodebaoxiangPanel",parent,0);
				huodePanel.GetComponent<huodebaoxiangScript>().init(baoxiangID);
				pause = 1;
				isopen = false;
			}
		}
		// Type 1 fills the first empty slot and shows the strip for 2 s. If every slot is taken,
		// it opens the award panel for this chest and pauses the game.
		if(type == 1)
		{
			bool boo = false;
			for(int i = 0; i < GameBean.baoxiangBean.Count; i++)
			{
				if(GameBean.baoxiangBean[i].type == 0)
				{
					GameBean.baoxiangBean[i].type = 1;
					GameBean.baoxiangBean[i].baoxiangID = baoxiangID;
					baoxiang.GetChild(i).GetChild(0).gameObject.SetActive(true);
					baoxiang.GetChild(i).GetChild(1).gameObject.SetActive(true);
					baoxiang.GetChild(i).GetChild(1).GetComponent<Image>().sprite = GameData.Instance.baoxiang[GameBean.baoxiangBean[i].baoxiangID];
					SaveData.save();
					boo = true;
					break;
				}
			}
			if(!boo)
			{
				GameObject huodePanel = GameData.openHUD("Prefabs/UI/GameHUD/huodebaoxiangPanel",parent,0);
				huodePanel.GetComponent<huodebaoxiangScript>().init(baoxiangID);
				pause = 1;
			}
			else
			{
				baoxiang.rectTransform().DOAnchorPosY(-58,1).SetEase(Ease.OutQuart);
				yield return new WaitForSeconds(2);
				baoxiang.rectTransform().DOAnchorPosY(58,1).SetEase(Ease.OutQuart);
			}
		}
	}
	
	/// <summary>
	/// Returns true when no slot has type 0, meaning the chest strip is full. This is also true
	/// when the list is empty or every slot is hidden.
	/// </summary>
	public bool getBoxMan()
	{
		bool boo = true;
		for(int i = 0; i < GameBean.baoxiangBean.Count; i++)
		{
			if(GameBean.baoxiangBean[i].type == 0)
			{
				boo = false;
				break;
			}
		}
		return boo;
	}

	/// <summary>
	/// Coroutine for the challenge-mode clock. It does nothing unless levelType is 1.
	/// </summary>
	public IEnumerator startTime()
	{
		if(GameBean.levelType == 1)
		{
			
			while(true)
			{
				//计时
				yield return new WaitForSeconds(1.0f);
				// While paused, the wait still runs but no time is counted. The saved challenge
				// time in bean.tiaozhanTime[1] grows by one per counted second.
				if(pause == 0)
				{
					bean.tiaozhanTime[1]++;
					miao++;
					if(miao >= 60)
					{
						fen ++;
						miao = 0;
					}
					// Pads both fields to two digits. Example: fen 3 and miao 7 show "03:07".
					// After 59 seconds the next tick shows "01:00".
					if(fen < 10)
					{
						fenStr = "0" + fen;
					}
					else
					{
						fenStr = fen.ToString();
					}
					if(miao < 10)
					{
						miaoStr = "0" + miao;
					}
					else
					{
						miaoStr = miao.ToString();
					}
					guanqiaTime.text = fenStr + ":" + miaoStr;
				}
				// The check comes after the one-second wait, so the loop ends on the first tick
				// after openWin or openLose.
				if(state > 0)
				{
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Adds num to health: a negative num counts as damage and plays the hurt flash. The result is
	/// clamped to 0..hpMax before the bar is tweened.
	/// </summary>
	public void setHeroHp(int num)
	{
		if(num < 0)
		{
			StartCoroutine(openShoushang());
		}
		hpNum += num;
		if(hpNum < 0)
		{
			hpNum = 0;
		}
		if(hpNum > hpMax)
		{
			hpNum = hpMax;
		}
		float fill = (hpNum/500);
		// A small positive health still shows a sliver. Example: hpNum 10 gives 10/500 = 0.02,
		// which is raised to 0.03.
		if(fill > 0 && fill < 0.03f)
		{
			fill = 0.03f;
		}
		// Kills any running tween first, so quick repeated hits don't fight over the bar's fill.
		hp[1].DOKill();
		hp[1].DOFillAmount(fill,0.2f);
		// At zero health the bar is emptied at once and the revive flow starts.
		if(hpNum <= 0)
		{
			//游戏结束
			hp[1].fillAmount = 0;
			openFuhuo();
		}
	}
	
	public int getHeroHp()
	{
		return (int)hpNum;
	}
	
	/// <summary>
	/// Adds num to the counter on screen. Each call also adds exactly one to the collected-item
	/// total, whatever num is.
	/// </summary>
	public void setCount(int type, int num)
	{
		count += num;
		countText.text = count.ToString();
		setItemNum(1);
	}
	public int getCount()
	{
		return count;
	}
	/// <summary>
	/// Adds to the kill count, copies it into the level bean and passes the same delta to the task
	/// and achievement counters. Example with a target of 20: a count of 5 shows a red "5" followed
	/// by "/20", and 20 or more shows the whole "20/20" in green.
	/// </summary>
	public void setKillEnemy(int num)
	{
		killEnemy += num;
		bean.kill[1] = killEnemy;
		GameData.Instance.setRenwu(4,num);
		GameData.Instance.setChengjiu(5,num);
		if(killEnemy < data.renwuXuqiu[1])
		{
			shaguai.text = "<color=#f01515ff>" + killEnemy + "</color>" + "/" + data.renwuXuqiu[1];
		}
		else
		{
			shaguai.text = "<color=#3eff02ff>" + killEnemy + "/" + data.renwuXuqiu[1] + "</color>";
		}
	}
	public int getKillEnemy()
	{
		return killEnemy;
	}
	/// <summary>
	/// Same red/green display as the kill counter, but for collected items against renwuXuqiu[2],
	/// stored in bean.baoshi[1].
	/// </summary>
	public void setItemNum(int num)
	{
		itemNum += num;
		bean.baoshi[1] = itemNum;
		if(itemNum < data.renwuXuqiu[2])
		{
			shouji.text = "<color=#f01515ff>" + itemNum + "</color>" + "/" + data.renwuXuqiu[2];
		}
		else
		{
			shouji.text = "<color=#3eff02ff>" + itemNum + "/" + data.renwuXuqiu[2] + "</color>";
		}
	}
	public int getItemNum()
	{
		return itemNum;
	}
	
	/// <summary>
	/// type 0 and 1 map to GameBean.itemNum[2] and [3] and to itemText[0] and [1]. Every early
	/// return below happens before the decrement, so an item is spent only when it was actually
	/// used. With a count of 0 the shop gift panel opens instead.
	/// </summary>
	public void useItem(int type)
	{
		if(GameBean.itemNum[type+2] > 0)
		{
			if(type == 0)
			{
				// The first item works only when the player reports it can use an item, and not
				// while it is already running.
				if(StageManager.Instance.GetPlayer().getIsCanUseItem())
				{
					if(StageManager.Instance.GetPlayer().isPlayerPlayItem(type))
					{
						Debug.Log("正在引导中");
						return;
					}
					Debug.Log("引路鸽");
					StageManager.Instance.GetPlayer().setItem_niao();
					Music.Instance().playSound("sg_item0");
					TalkingDataControl.OnEvent_other(25,"引路鸽",string.Empty);
				}
				else
				{
					Debug.Log("不是待机状态");
					return;
				}
			}
			else if(type == 1)
			{
				if(StageManager.Instance.GetPlayer().isPlayerPlayItem(type))
				{
					Debug.Log("正在引导中");
					MyTips.Instance.openTips("探测仪正在使用中!");
					return;
				}
				Debug.Log("探测仪");
				// The second item needs a gem helper in the level with gems left to reveal. It
				// then starts the cooldown overlay that Update drains.
				if(Organ_GemAuxiliary.Instance!=null)
				{
					if(!Organ_GemAuxiliary.Instance.finishGemAuxiliary())
					{
						itemCD.gameObject.SetActive(true);
						itemCD.fillAmount = 1;
						// Deactivating and then reactivating restarts the effect even if it was
						// already showing.
						tanceyiTexiao.SetActive(false);
						tanceyiTexiao.SetActive(true);
						Organ_GemAuxiliary.Instance.setPlayAuxiliary();
						Music.Instance().playSound("sg_item1");
						TalkingDataControl.OnEvent_other(25,"探测仪",string.Empty);
					}
					else
					{
						Debug.Log("当前关卡可探测的内容已经引导完毕");
						MyTips.Instance.openTips("没有需要探测的宝石");
						return;
					}
				}
				else
				{
					Debug.Log("当前关卡没有可探测的内容");
					return;
				}
			}
			GameBean.itemNum[type+2]--;
			SaveData.save();
			itemText[type].text = GameBean.itemNum[type+2].ToString();
		}
		else
		{
			GameObject libao = GameData.openHUD("Prefabs/UI/Shop/Libao",parent,0);
			libao.GetComponent<LibaoScript>().init(2);
		}
	}
	
	/// <summary>
	/// Shows the multi-function button for positive types and hides it for 0. A negative type hides
	/// it and returns without recording the type. Repeating the current type only updates
	/// visibility, so the right panel swap and sprite change run only when the type changes.
	/// </summary>
	public void setDuogongnengButton(int type)
	{
		if(type < 0)
		{
			duogongnengButton.transform.parent.gameObject.SetActive(false);
			return;
		}
		if(type == 0)
		{
			duogongnengButton.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			duogongnengButton.transform.parent.gameObject.SetActive(true);
		}
		if(duogongnengButtonType == type)
		{
			return;
		}
		moveRightPanel(type);
		duogongnengButtonType = type;
		if(type == 0)
		{
			// Type 0 also releases the held multi-function input, so a press that began before the
			// button hid doesn't stay down.
			InputManager.duogongnengDown = false;
		}
		else
		{
			duogongnengButton.sprite = duogongnengSprite[type];
			// Type 5 uses its own button position. Every other positive type uses the default
			// position.
			if(type == 5)
			{
				duogongnengButton.transform.rectTransform().anchoredPosition = new Vector2(40,-40);
			}
			else
			{
				duogongnengButton.transform.rectTransform().anchoredPosition = new Vector2(427,-240);
			}
		}
	}
	public int getDuogongnengType()
	{
		return duogongnengButtonType;
	}

	/// <summary>
	/// The attack button sprite is picked by index. setWuqi passes the weapon id, so att_Sprite
	/// needs one entry per weapon.
	/// </summary>
	public void SetAttackButton(int type)
	{
		att.sprite = att_Sprite[type];
	}
	
	/// <summary>
	/// Pauses the game, opens the new-weapon panel and makes that weapon the current index.
	/// </summary>
	public void openXinwuqi(int id)
	{
		pause = 1;
		GameObject xinwuqiPanel = GameData.openHUD("Prefabs/UI/GameHUD/xinwuqiPanel",parent,0);
		xinwuqiPanel.GetComponent<xinwuqiScript>().init(id);
		GameBean.wuqiCurrentIndex = id;
	}
	
	public void openPause()
	{
		Music.Instance().playSound("sg_click");
		pause = 1;
		
		GameData.openHUD("Prefabs/UI/GameHUD/pausePanel",parent,0);
	}
	
	public void openWin()
	{
		state = 1;
		GameData.openHUD(winPanel,parent,0);
	}
	/// <summary>
	/// Marks the run as lost, which stops the timer, and opens the lose panel. When the
	/// recommendation switch is on, it also opens the character recommendation panel. If neither
	/// hero 5 nor hero 6 is owned, it picks one of them at random: Next(0,2) gives 0 or 1, so the
	/// result is 5 or 6. If both are owned, the id stays -1.
	/// </summary>
	public void openLose()
	{
		state = 2;
		GameData.openHUD("Prefabs/UI/GameHUD/losePanel",parent,0);
		
		if (GameData.kaiguan_loseTuijian > 0)
		{
			int jueseID = -1; //角色推荐面板
			if (GameBean.hero[5] < 1 && GameBean.hero[6] < 1)
			{
				jueseID = GameBean.rand.Next(0, 2) + 5;
			}
			else if (GameBean.hero[5] < 1)
			{
				jueseID = 5;
			}
			else if (GameBean.hero[6] < 1)
			{
				jueseID = 6;
			}
			
			GameObject juesetuijianPanel = GameData.openHUD("Prefabs/UI/Lobby/juesetuijian_panel", parent,0);
			juesetuijianPanel.GetComponent<juesetuijian_panel_Script> ().init(2,jueseID);
		}
	}
	
	/// <summary>
	/// The game pauses at once, but the revive panel appears only after 1.5 s.
	/// </summary>
	public void openFuhuo()
	{
		pause = 1;
		StartCoroutine(DelayCall(1.5f,delegate {
			GameData.openHUD("Prefabs/UI/GameHUD/fuhuoPanel",parent,0);
		}));
	}
	private IEnumerator DelayCall(float time, McDelegateFunc func)
	{
		yield return new WaitForSeconds(time);
		func();
	}
	
	/// <summary>
	/// Flags the return for the menu scene, updates the battle data and loads the HUD scene.
	/// </summary>
	public void tuichu()
	{
		HUDControl.gameBack = true;
		BattleManage.Instant.AlterBattleData (false);
		LoadLevel.loadLevel (LoadLevel.SceneName.Ui_HUD.ToString());
	}
	
	/// <summary>
	/// While the tutorial step is 200 or 201, jump presses are ignored. At step 202 the first press
	/// moves the tutorial to step 210 and puts the highlighted jump button back in its parent.
	/// </summary>
	public void JumpEnter()
	{
		if(GameBean.game_yindao >= 200 && GameBean.game_yindao <= 201)
		{
			return;
		}
		InputManager.isUIJumpButtonDown = true;
		jump.GetComponent<RectTransform>().localScale = new Vector2(0.8f,0.8f);
		if(GameBean.game_yindao == 202)
		{
			GameBean.game_yindao = 210;
			objGaoliang(1,jump.transform);
		}
	}
	
	/// <summary>
	/// Releasing the button clears both jump flags, so InputManager sees neither a held press nor
	/// the last-frame press.
	/// </summary>
	public void JumpExit()
	{
		InputManager.lastTimeJumpButtonDown = false;
		InputManager.isUIJumpButtonDown = false;
		jump.GetComponent<RectTransform>().localScale = Vector2.one;
	}
	
	IEnumerator JumpAttack(){
		if (StageManager.Instance.battleBear != null){
			if (StageManager.Instance.battleBear.GetComponent<BattlePlayer>().curWeapon == 0){
				yield return 0;
				InputManager.isUIAttackButtonDown = false;
			}
		}
	}
	
	/// <summary>
	/// Tutorial steps 100, 300 and 400 block attack presses. Steps 101, 301 and 401 consume the
	/// press: each removes the highlight and moves to the next step, and 301 and 401 then let a
	/// coroutine finish the story step one frame later.
	/// </summary>
	public void AttackButtonDown()
	{
		if(GameBean.game_yindao == 100 || GameBean.game_yindao == 300 || GameBean.game_yindao == 400)
		{
			return;
		}
		InputManager.isUIAttackButtonDown = true;
		att.GetComponent<RectTransform>().localScale = new Vector2(0.8f,0.8f);
		if(GameBean.game_yindao == 101)
		{
			objGaoliang(1,att.transform);
			GameBean.game_yindao = 200;
			InputManager.joystickPlay();
		}
		if(GameBean.game_yindao == 301)
		{
			objGaoliang(1,att.transform);
			GameBean.game_yindao = 310;
			StartCoroutine(san_story());
		}
		if(GameBean.game_yindao == 401)
		{
			objGaoliang(1,att.transform);
			GameBean.game_yindao = 410;
			StartCoroutine(xichenqi_story());
		}
	}
	
	private IEnumerator san_story()
	{
		// Waits until the end of the frame and checks that the step is still 310 before moving to
		// 320. The story is advanced only when it is waiting for an action to finish.
		yield return new WaitForEndOfFrame();
		if(GameBean.game_yindao == 310)
		{
			GameBean.game_yindao = 320;
			if(StoryManager.isPlayStory && StoryManager.instance.currentStory.sType == ScritType.waitactionend)
			{
				StoryManager.instance.nextScript();
			}
		}
		
	}
	private IEnumerator xichenqi_story()
	{
		yield return new WaitForEndOfFrame();
		if(GameBean.game_yindao == 410)
		{
			GameBean.game_yindao = 420;
			if(StoryManager.isPlayStory && StoryManager.instance.currentStory.sType == ScritType.waitactionend)
			{
				StoryManager.instance.nextScript();
			}
		}
	}
	
	public void AttackButtonUp()
	{
		InputManager.isUIAttackButtonDown = false;
		att.GetComponent<RectTransform>().localScale = Vector2.one;
	}

	/// <summary>
	/// A click takes the same path as a press but never resets the held flag.
	/// </summary>
	public void AttackButtonClick()
	{
		AttackButtonDown();
	}
	
	public void XiachanEnter()
	{
	}
	
	public void XiachanExit()
	{
	}
	
	
	
	/// <summary>
	/// Sets the held flag. When the player stands inside a portal trigger, it also switches the
	/// player's state machine to the portal state.
	/// </summary>
	public void DuogongnengDown()
	{
		InputManager.duogongnengDown = true;
		if (StageManager.Instance.GetPlayer().triggerData.insideChuanSongMen == true)
		{
			StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.ChangeState(U_STATE.CHUANSONGMEN);
		}
	}
	
	
	public void DuogongnengUp()
	{
		InputManager.duogongnengDown = false;
	}
	/// <summary>
	/// Switches to weapon id if it is owned. In battle the switch is allowed only from idle, run,
	/// jump, the chuansongdai state or story. When the current weapon is 0 or 3, it is also allowed
	/// from attack, and the attack is cancelled to idle first. Outside battle only the current
	/// index is stored.
	/// </summary>
	public void setWuqi(int id)
	{
		if(GameBean.wuqi[id] < 1)
		{
			return;
		}
		if(BattleManage.Instant.battleData.battleState == BattleState.Battle)
		{
			if(StageManager.Instance.GetPlayer().GetWeapon() == 0 || StageManager.Instance.GetPlayer().GetWeapon() == 3)
			{
				if(StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.IDLE &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.RUN &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.JUMP &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.CHUANSONGDAI &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.ATTACK &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.STORY)
				{
					return;
				}
				if(StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName == U_STATE.ATTACK)
				{
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.ChangeState(U_STATE.IDLE);
				}
			}
			else
			{
				if(StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.IDLE &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.RUN &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.JUMP &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.CHUANSONGDAI &&
					StageManager.Instance.GetPlayer().GetCurrentSkin().FSM.CurrentStateName != U_STATE.STORY)
				{
					return;
				}
			}
			StageManager.Instance.SwitchBearEvent(id);
			// Only the chosen slot shows its in-use marker.
			for(int i = 0; i < wuqiYishiyong.Length; i++)
			{
				wuqiYishiyong[i].SetActive(i == id);
			}
			// Removes any open weapon tip so it doesn't stay on screen after the switch.
			if(tipsObj != null)
			{
				Destroy(tipsObj);
				tipsObj = null;
			}
			// Choosing weapon 3 with any character other than 6 shows the second character tip
			// once.
			if(id == 3 && GameRunSetting.getBearID() != 6)
			{
				openJueseTips(1);
			}
			SetAttackButton(id);
			Music.Instance().playSound("sg_wq");
		}
		GameBean.wuqiCurrentIndex = id;
	}
	
	/// <summary>
	/// Called from Update and exits early unless the direction changed. Direction 1 lights arrow 3,
	/// 2 lights arrow 0, 3 lights arrow 2 and 4 lights arrow 1. Any other value leaves all arrows
	/// hidden.
	/// </summary>
	public void setFangxiangpan()
	{
		if(fangxiangType == InputManager.getDirID())
		{
			return;
		}
		fangxiangType = InputManager.getDirID();
		for(int i = 0; i < fangxiang.Length; i++)
		{
			fangxiang[i].SetActive(false);
		}
		switch(InputManager.getDirID())
		{
		case 1:
			fangxiang[3].SetActive(true);
			break;
		case 2:
			fangxiang[0].SetActive(true);
			break;
		case 3:
			fangxiang[2].SetActive(true);
			break;
		case 4:
			fangxiang[1].SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Hides all gem icons and shows the gem tracker only when the level defines gems for the
	/// current mode: juqingBaoshi for story, tiaozhanBaoshi for challenge. The first item button is
	/// hidden on story levels with id below 2.
	/// </summary>
	public void initBaoshi()
	{
		baoshiObj.SetActive(false);
		for(int i = 0; i < baoshi.Length; i++)
		{
			baoshi[i].SetActive(false);
		}
		if(GameBean.levelType == 0 && GameBean.guanID < 2)
		{
			itemText[0].transform.parent.parent.gameObject.SetActive(false);
		}
		if(GameBean.levelType == 0)
		{
			if(data.juqingBaoshi > 0)
			{
				baoshiObj.SetActive(true);
				itemText[1].transform.parent.parent.gameObject.SetActive(true);
			}
			else
			{
				itemText[1].transform.parent.parent.gameObject.SetActive(false);
			}
		}
		if(GameBean.levelType == 1)
		{
			if(data.tiaozhanBaoshi > 0)
			{
				baoshiObj.SetActive(true);
				itemText[1].transform.parent.parent.gameObject.SetActive(true);
			}
			else
			{
				itemText[1].transform.parent.parent.gameObject.SetActive(false);
			}
		}
	}
	public void setBaoshi(int id)
	{
		baoshi[id].SetActive(true);
	}
	
	/// <summary>
	/// Coroutine that animates a newly unlocked weapon. The icon appears at (0,27), waits 0.3 s,
	/// then flies and shrinks to half size over 1 s toward (391, wuqiY[id]); for id 2 that is
	/// (391,74). The slot then changes to owned and the unlock effect plays for 1 s. Only weapon 0
	/// is also marked as in use.
	/// </summary>
	public IEnumerator jiesuowuqi(int id)
	{
		xinwuqi[id].SetActive(true);
		xinwuqi[id].GetComponent<RectTransform>().anchoredPosition = new Vector2(0,27);
		xinwuqi[id].GetComponent<RectTransform>().localScale = Vector2.one;
		yield return new WaitForSeconds(0.3f);
		xinwuqi[id].GetComponent<RectTransform>().DOAnchorPos(new Vector2(391,wuqiY[id]),1).SetEase(Ease.OutQuart);
		xinwuqi[id].GetComponent<RectTransform>().DOScale(new Vector2(0.5f,0.5f),1);
		yield return new WaitForSeconds(1.0f);
		Music.Instance().playSound("sg_ui_newweapon");
		xinwuqi[id].SetActive(false);
		jiesuotexiao[id].SetActive(true);
		wuqiWeiyongyou[id].SetActive(false);
		wuqiYiyongyou[id].SetActive(true);
		if(id == 0)
		{
			wuqiYishiyong[id].SetActive(true);
		}
		yield return new WaitForSeconds(1);
		jiesuotexiao[id].SetActive(false);
	}
	
	/// <summary>
	/// type 0 fades the boss bar in and fills it. Any other type slides it up to y 350.
	/// </summary>
	public void openBossHp(int type)
	{
		if(type == 0)
		{
			StartCoroutine(openBossHp1());
		}
		else
		{
			bossHpBg.rectTransform.DOAnchorPosY(350,0.5f);
		}
	}
	private IEnumerator openBossHp1()
	{
		// The background starts transparent at the origin and rises to y 150 while fading in. The
		// fill bar starts empty and fills to full only after that 0.5 s intro.
		bossHpBg.gameObject.SetActive(true);
		bossHpBg.rectTransform.anchoredPosition = Vector2.zero;
		bossHpBg.color = new Color(1,1,1,0);
		bossHpBg.rectTransform.DOAnchorPosY(150,0.5f);
		bossHpBg.DOColor(Color.white,0.5f);
		
		bossHpTiao.fillAmount = 0;
		yield return new WaitForSeconds(0.5f);
		bossHpTiao.DOFillAmount(1,0.5f);
	}
	public void setBossHp(float num)
	{
		bossHpTiao.DOFillAmount(num,0.2f);
	}
	/// <summary>
	/// Shows the two black bars: the first child moves from y 35 to -35 and the second from -35 to
	/// 35. closeHeitiao reverses this and hides the bars after 0.5 s.
	/// </summary>
	public void openHeitiao()
	{
		heitiao.SetActive(true);
		heitiao.transform.GetChild(0).rectTransform().anchoredPosition = new Vector2(heitiao.transform.GetChild(0).rectTransform().anchoredPosition.x,35);
		heitiao.transform.GetChild(1).rectTransform().anchoredPosition = new Vector2(heitiao.transform.GetChild(1).rectTransform().anchoredPosition.x,-35);
		heitiao.transform.GetChild(0).rectTransform().DOAnchorPosY(-35,0.5f);
		heitiao.transform.GetChild(1).rectTransform().DOAnchorPosY(35,0.5f);
	}
	public void closeHeitiao()
	{
		StartCoroutine(closeHeitiao1());
	}
	private IEnumerator closeHeitiao1()
	{
		heitiao.transform.GetChild(0).rectTransform().DOAnchorPosY(35,0.5f);
		heitiao.transform.GetChild(1).rectTransform().DOAnchorPosY(-35,0.5f);
		yield return new WaitForSeconds(0.5f);
		heitiao.SetActive(false);
	}
	
	/// <summary>
	/// Fades the full-screen black overlay from clear to opaque over 1 s. closeHeiping fades it
	/// back and then hides it.
	/// </summary>
	public void openHeiping()
	{
		heiping.SetActive(true);
		heiping.GetComponent<Image>().color = new Color(0,0,0,0);
		heiping.GetComponent<Image>().DOColor(new Color(0,0,0,1),1);
	}
	public void closeHeiping()
	{
		StartCoroutine(closeHeiping1());
	}
	private IEnumerator closeHeiping1()
	{
		heiping.GetComponent<Image>().DOColor(new Color(0,0,0,0),1);
		yield return new WaitForSeconds(1.0f);
		heiping.SetActive(false);
	}
	
	/// <summary>
	/// type 0 moves obj onto the highlight layer and records its original parent and sibling index.
	/// Any other type puts it back. Only one element's place is stored at a time, so each highlight
	/// must be undone before the next one starts. A first child, if present, is shown while
	/// highlighted and hidden afterwards.
	/// </summary>
	public void objGaoliang(int type,Transform obj)
	{
		if(type == 0)
		{
			gaoliangBg.SetActive(true);
			p = obj.parent;
			pIndex = obj.GetSiblingIndex();
			obj.SetParent(gaoliangBg.transform);
			if(obj.childCount > 0)
			{
				obj.GetChild(0).gameObject.SetActive(true);
			}
		}
		else
		{
			gaoliangBg.SetActive(false);
			obj.SetParent(p);
			obj.SetSiblingIndex(pIndex);
			if(obj.childCount > 0)
			{
				obj.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Shows or hides the container two levels above the first arrow, which holds all gem arrows.
	/// </summary>
	public void openJiantou()
	{
		jiantou[0].parent.parent.gameObject.SetActive(true);
	}
	public void closeJiantou()
	{
		jiantou[0].parent.parent.gameObject.SetActive(false);
	}
	/// <summary>
	/// A negative type hides arrows 0 to 8, so jiantou needs at least nine entries. Otherwise it
	/// shows or hides the arrow at index type, depending on boo, and sets that arrow's gem sprite
	/// to baoshiSprite[id].
	/// </summary>
	public void setJiantouType(int type,int id, bool boo = false)
	{
		if(type < 0)
		{
			for(int i = 0; i < 9; i++)
			{
				jiantou[i].gameObject.SetActive(false);
			}
		}
		else
		{
			jiantou[type].gameObject.SetActive(boo);
			baoshiImage[type].sprite = baoshiSprite[id];
		}
	}
	/// <summary>
	/// Places and rotates the arrow, then resets the gem image's world rotation to zero so the icon
	/// stays upright while the arrow turns.
	/// </summary>
	public void setJiantouRotation(int id,int x,int y,int rotation)
	{
		jiantou[id].anchoredPosition = new Vector2(x,y);
		jiantou[id].localRotation = Quaternion.Euler(0,0,rotation);
		baoshiImage[id].rectTransform().rotation = Quaternion.Euler(0,0,0);
	}
	
	/// <summary>
	/// The arrow named "jiantou3" gets its tip above it. Every other arrow gets the tip below.
	/// </summary>
	public void openJiantouTips(Transform parent)
	{
		if(parent.name.Equals("jiantou3"))
		{
			StartCoroutine(openTips1(parent,-56,65,"需要到另外层级获得该宝石"));
		}
		else
		{
			StartCoroutine(openTips2(parent,-56,-65,"需要到另外层级获得该宝石"));
		}
	}
	/// <summary>
	/// Shows the weapon hint tip next to a slot only when the current weapon is not 0. With type 1
	/// it uses the shared tip, so only one shows at a time.
	/// </summary>
	public void openWuqiTips(int id)
	{
		if(GameBean.wuqiCurrentIndex != 0)
		{
			StartCoroutine(openTips1(wuqiWeiyongyou[id].transform.parent,-75,65,"<color=#ffff00>踩踏</color>怪物或切换<color=#ffff00>棒球棍</color>攻击",1));
		}
	}
	/// <summary>
	/// id 0 shows the first character tip and 1 shows the second, each once. Opening one destroys
	/// the other so they never overlap.
	/// </summary>
	public void openJueseTips(int id)
	{
		if(id == 0)
		{
			if(!boo1)
			{
				boo1 = true;
				if(tipsObj2 != null)
				{
					Destroy(tipsObj2);
				}
				StartCoroutine(openTips3(parent,0,0,"玛丽熊可以使用二级跳",0));
			}
		}
		else
		{
			if(!boo2)
			{
				boo2 = true;
				if(tipsObj1 != null)
				{
					Destroy(tipsObj1);
				}
				StartCoroutine(openTips3(parent,0,0,"超人熊可以使用吸尘器杀怪",1));
			}
		}
	}
	/// <summary>
	/// Picks the tip text from the name of the tapped element: "time", "diren", or anything else.
	/// </summary>
	public void openRenwuTips(Transform parent)
	{
		if(parent.name.Equals("time"))
		{
			StartCoroutine(openTips2(parent,-60,-50,"完成关卡时间越短得分越高"));
		}
		else if(parent.name.Equals("diren"))
		{
			StartCoroutine(openTips2(parent,-60,-50,"杀的怪物数量越多得分越高"));
		}
		else
		{
			StartCoroutine(openTips2(parent,-60,-50,"收集鱼的数量越多得分越高"));
		}
	}
	public void openDaojuTips()
	{
		StartCoroutine(Instance.openTips1(itemText[1].transform.parent.parent,-55,75,"使用后可以帮助你更快寻找到宝石",1));
	}
	/// <summary>
	/// Builds a tip from the tips1 prefab under parent at (posX,posY) and removes it after 3 s. A
	/// non-zero type uses the shared tipsObj and does nothing while one exists. Type 0 makes an
	/// independent tip each time.
	/// </summary>
	private IEnumerator openTips1(Transform parent, int posX, int posY, string str, int type = 0)
	{
		if(type != 0)
		{
			if(tipsObj == null)
			{
				tipsObj = Instantiate(Resources.Load("Prefabs/UI/GameHUD/tips1")) as GameObject;
				tipsObj.transform.SetParent(parent);
				tipsObj.transform.rectTransform().localPosition = Vector3.zero;
				tipsObj.transform.rectTransform().localScale = Vector3.one;
				tipsObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX,posY);
				tipsObj.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = str;
				yield return new WaitForSeconds(3);
				if(tipsObj != null)
				{
					Destroy(tipsObj);
				}
			}
		}
		else
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/UI/GameHUD/tips1")) as GameObject;
			obj.transform.SetParent(parent);
			obj.transform.rectTransform().localPosition = Vector3.zero;
			obj.transform.rectTransform().localScale = Vector3.one;
			obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX,posY);
			obj.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = str;
			yield return new WaitForSeconds(3);
			Destroy(obj);
		}
	}
	/// <summary>
	/// Same as the type 0 path of openTips1, but uses the tips2 prefab.
	/// </summary>
	private IEnumerator openTips2(Transform parent, int posX, int posY, string str)
	{
		GameObject obj = Instantiate(Resources.Load("Prefabs/UI/GameHUD/tips2")) as GameObject;
		obj.transform.SetParent(parent);
		obj.transform.rectTransform().localPosition = Vector3.zero;
		obj.transform.rectTransform().localScale = Vector3.one;
		obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX,posY);
		obj.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = str;
		yield return new WaitForSeconds(3);
		Destroy(obj);
	}
	/// <summary>
	/// Like openTips1 but hides the prefab's first child, and stores the tip in tipsObj1 or
	/// tipsObj2 so openJueseTips can remove it early.
	/// </summary>
	private IEnumerator openTips3(Transform parent, int posX, int posY,string str, int id)
	{
		if(id == 0)
		{
			tipsObj1 = Instantiate(Resources.Load("Prefabs/UI/GameHUD/tips1")) as GameObject;
			tipsObj1.transform.SetParent(parent);
			tipsObj1.transform.rectTransform().localPosition = Vector3.zero;
			tipsObj1.transform.rectTransform().localScale = Vector3.one;
			tipsObj1.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX,posY);
			tipsObj1.transform.GetChild(0).gameObject.SetActive(false);
			tipsObj1.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = str;
			yield return new WaitForSeconds(3);
			if(tipsObj1 != null)
			{
				Destroy(tipsObj1);
			}
		}
		else
		{
			tipsObj2 = Instantiate(Resources.Load("Prefabs/UI/GameHUD/tips1")) as GameObject;
			tipsObj2.transform.SetParent(parent);
			tipsObj2.transform.rectTransform().localPosition = Vector3.zero;
			tipsObj2.transform.rectTransform().localScale = Vector3.one;
			tipsObj2.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX,posY);
			tipsObj2.transform.GetChild(0).gameObject.SetActive(false);
			tipsObj2.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = str;
			yield return new WaitForSeconds(3);
			if(tipsObj2 != null)
			{
				Destroy(tipsObj2);
			}
		}
	}
	
	/// <summary>
	/// Shows the hurt flash at full white and fades it to clear over 1 s, then hides it.
	/// </summary>
	public IEnumerator openShoushang()
	{
		shoushangObj.gameObject.SetActive(true);
		shoushangObj.color = Color.white;
		shoushangObj.DOColor(new Color(1,1,1,0),1);
		yield return new WaitForSeconds(1);
		shoushangObj.gameObject.SetActive(false);
	}
	
	public void OpenSettingPannel()
	{
		GameLowerSetting.Instance.OpenPannel();
	}
	
}

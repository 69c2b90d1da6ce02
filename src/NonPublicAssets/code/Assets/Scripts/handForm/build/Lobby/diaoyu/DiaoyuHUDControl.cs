/*
 * Runs the fishing minigame HUD. Each frame a dot slides back and forth along a bar between x -185
 * and 185. Each press of the fishing button stops the dot and counts a hit when it lies within 30
 * units of a target line. A hit removes one point of fish health with an animated effect, and a
 * miss shows a prompt and takes 5 from DiaoYuGan.Instance.FishTime. After a press the dot resumes
 * in its saved direction, and once health reaches zero the win panel opens after 3.5 seconds. The
 * tutorial step in GameBean.ui_yindao gates most actions, and openYindao advances it while moving
 * the guide finger and highlight between buttons.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class DiaoyuHUDControl : MonoBehaviour {

	//全局对象
	private static DiaoyuHUDControl _instance;

	/// <summary>
	/// Returns the component that Awake stores, so the result panels and the rod script reach the
	/// live HUD through this property.
	/// </summary>
	public static DiaoyuHUDControl Instance{
		get{
			if(_instance==null){
					_instance=new DiaoyuHUDControl();
				}
			return _instance;
		}
	}

	//挂接对象
	public Transform parent;
	//鱼的图集
	public Sprite[] yuSprite;
	//顶部动画ui
	public Transform topPanel;
	//底部动画ui
	public Transform bottomPanel;
	//虚拟摇杆的竖线
	public Transform xulitiaoXian;
	//虚拟摇杆的白点
	public Transform xulitiaoDian;
	//鱼血量条背景
	public GameObject[] yuHpBgObj;
	//鱼血量条
	public GameObject[] yuHpObj;
	//能钓的上对象
	public RectTransform shiwu;
	//海竿对象
	public RectTransform biao;
	//钓鱼指针对象
	public RectTransform zhen;
	//新碎了的鱼的血量条
	public GameObject[] xinsui;
	//特效
	public Transform texiao;

	//当前钓的鱼的id
	public int zhongyuID=0;
	//鱼的最大血量
	public int yuHpMax;
	//鱼的当前血量
	public int yuHp;

	//新移动条速度
	public int spd=2;
	/// <summary>
	/// Local x of each health slot that the hit effect flies to, indexed by the health left after
	/// the hit; its six entries match the six health bars that setYuHp handles.
	/// </summary>
	private int[] texiaoX ={-37, -2, 33, 68, 103, 136}; //预设的移动坐标

	//当前钓鱼条坐标
	private float dianX;

	//移动的id，0停止，1往右，2往左
	private int moveID=0;
	//备份移动id
	private int savedMoveID=0;

	//高亮物体
	public GameObject gaoloangBg;
	//游戏守指
	public RectTransform yd_shouzhi;
	/// <summary>
	/// The fishing button; the guide finger is parented to it and it is highlighted during tutorial
	/// steps 410 and 411.
	/// </summary>
	public Transform diaoyuButton;
	//钓鱼指针旋转角度
	private int rotation = 0;
	
	//海竿抖动开启
	public bool doudong = false;

	//钓鱼失败/成功
	private bool diaoyuMingzhong;

	//点击总次数
	public int dianjicishu;

	//当前需要高亮的对象
	private Transform p;
	//备份高亮的对象
	private int pIndex;
	//备份守指父对象
	private Transform shouzhiParent;

	/// <summary>
	/// Stores this scene object as the shared instance that other panels read through Instance.
	/// </summary>
	public void Awake(){
		_instance=this;
	}

	// Use this for initialization
	void Start () {	
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		// Dot movement runs every frame, but xulitiaoMove returns at once until tutorial step 407.
		xulitiaoMove ();//移动虚线条

		// While the rod counts time, the needle turns 2 degrees per frame clockwise; the angle
		// wraps at -360 so the int stays bounded.
		if (DiaoYuGan.Instance.startCountTime) {
				rotation -= 2;
				if (rotation <= -360)
						rotation = 0;
				zhen.rotation = Quaternion.Euler (new Vector3 (0, 0, rotation));
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void init(){
		// Before tutorial step 499 the rod is hidden and its closeTime is called, so no timed
		// needle runs during the guide.
		if (GameBean.ui_yindao < 499) {
						biao.gameObject.SetActive (false);
						DiaoYuGan.Instance.closeTime ();
				}

		texiao.gameObject.SetActive (false);
		for (int i=0; i<xinsui.Length; i++) {
			xinsui[i].SetActive(false);
		}
		shiwu.gameObject.SetActive (false);

		// The top and bottom panels start at y 120 and -120; moveUI(0) later moves them to -120
		// and 120.
		topPanel.rectTransform().anchoredPosition=new Vector2(topPanel.rectTransform().anchoredPosition.x,120);
		bottomPanel.rectTransform().anchoredPosition=new Vector2(bottomPanel.rectTransform().anchoredPosition.x,-120);

		xulitiaoDian.rectTransform().anchoredPosition = new Vector2 (-185, xulitiaoDian.rectTransform().anchoredPosition.y);
		dianX = -185;

		dianjicishu = 0;

		zhongyuID = 0;
		// Starting at -185 while moving left means the first movement step clamps at the left
		// bound, turns right and saves that direction.
		moveID = 2;
		savedMoveID=moveID;

		randomXulitiao ();
		xulitiaoMove ();

		// Opens the bait panel each time a round resets, including rounds restarted from the win
		// and lose panels.
		GameData.openHUD("Prefabs/UI/Lobby/diaoyutan/toufangyuer_panel", parent, 0);
	}

	/// <summary>
	/// 海竿抖动
	/// </summary>
	public void biaoDoudong(){
		// The doudong flag lets the shake start only once; this class never sets it back to false.
		if (!doudong) {
						doudong = true;
						biao.DOShakeRotation (10f, 90f, 10, 90f, false);
				}
	}
	
	/// <summary>
	/// 没钓中时弹出的提示
	/// </summary>
	private IEnumerator openShiwu(){
		shiwu.gameObject.SetActive (true);
		// The miss prompt grows from scale 0 at y 131 to scale 1 at y 190 over 0.3 s, then hides
		// after 1 s.
		shiwu.localScale=Vector2.zero;
		shiwu.anchoredPosition = new Vector2 (shiwu.anchoredPosition.x, 131);
		shiwu.DOScale(1,0.3f);
		shiwu.DOAnchorPosY(190,0.3f);
		yield return new WaitForSeconds(1);
		shiwu.gameObject.SetActive (false);
	}

	/// <summary>
	/// 关闭/开启动画ui
	/// </summary>
	/// <param name="type">Type:0关闭,1开启</param>
	public void moveUI(int type){
		// Type 0 moves the panels to y -120 and 120 and any other value restores 120 and -120; at
		// tutorial step 406, type 0 also advances the guide to 407.
		if (type == 0) {
						topPanel.rectTransform ().DOAnchorPosY (-120, 0.5f);
						bottomPanel.rectTransform ().DOAnchorPosY (120, 0.5f);

						if(GameBean.ui_yindao==406){
								openYindao(407);
						}
				} else {
						topPanel.rectTransform ().DOAnchorPosY (120, 0.5f);
						bottomPanel.rectTransform ().DOAnchorPosY (-120, 0.5f);
				}
	}

	/// <summary>
	/// 设置鱼的血量
	/// </summary>
	private IEnumerator setYuHp(){
			// Health drops first, so the new value indexes the slot that breaks. With 6 health, a
			// hit leaves 5, sends the effect to texiaoX[5] = 136 and shows xinsui[5].
			yuHp--;
			texiao.gameObject.SetActive(true);
			texiao.localPosition=new Vector2(xulitiaoXian.rectTransform().anchoredPosition.x,0);
			texiao.DOLocalMove(new Vector2(texiaoX[yuHp],305),0.4f);
			yield return new WaitForSeconds(0.4f);

			texiao.gameObject.SetActive(false);
			xinsui[yuHp].SetActive(true);
			Music.Instance().playSound("sg_fish_s");
			// Bars below the new health stay on, and the rest up to the fixed count of 6 are
			// turned off.
			for(int i=0;i<yuHp;i++){
				yuHpObj[i].SetActive(true);
			}
			for(int i=yuHp;i<6;i++){
				yuHpObj[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.5f);
			xinsui[yuHp].SetActive(false);
	}

	/// <summary>
	/// 虚拟条移动
	/// </summary>
	private void xulitiaoMove(){
		if (GameBean.ui_yindao < 407)
			return;
		// At step 408 the dot stops by itself once it is within 10 units of the target line, and
		// the guide moves on to 409.
		if (GameBean.ui_yindao == 408) {
						if(dianX>=xulitiaoXian.rectTransform().anchoredPosition.x-10){
							if(dianX<=xulitiaoXian.rectTransform().anchoredPosition.x+10){
								moveID=0;
								openYindao(409);
							}
						}
				}

		if (moveID == 1) {
						// The dot bounces between -185 and 185, clamping any overshoot and storing
						// the new direction in savedMoveID so that a pause can later resume it.
						dianX += spd;
						
						xulitiaoDian.rectTransform ().anchoredPosition = new Vector2 (dianX, xulitiaoDian.rectTransform ().anchoredPosition.y);
						
						if (dianX >= 185) {
								dianX = 185;
								moveID = 2;
								savedMoveID = moveID;
						}
				} else if (moveID == 2) {
						dianX -= spd;
						
						xulitiaoDian.rectTransform ().anchoredPosition = new Vector2 (dianX, xulitiaoDian.rectTransform ().anchoredPosition.y);
						
						if (dianX <= -185) {
								dianX = -185;
								moveID = 1;
								savedMoveID = moveID;
						}
				}
	}

	/// <summary>
	/// 随机生成虚拟条线坐标
	/// </summary>
	private void randomXulitiao(){
		if (GameBean.ui_yindao > 498) {
					// After the tutorial the line lands at a random x from -150 to 149, because
					// Next excludes its upper bound; during the tutorial the line stays at 0.
					int rand = GameBean.rand.Next (0, 300);
					xulitiaoXian.rectTransform ().anchoredPosition = new Vector2 (0 - 150 + rand, xulitiaoXian.rectTransform ().anchoredPosition.y);
				} else {
					xulitiaoXian.rectTransform ().anchoredPosition = new Vector2 (0, xulitiaoXian.rectTransform ().anchoredPosition.y);
				}
	}
	
	/// <summary>
	/// 点击钓鱼按钮
	/// </summary>
	public void clickDiaoyu(){
		// Presses before step 410 are ignored; at step 410 the guide advances to 411 and the press
		// still counts.
		if (GameBean.ui_yindao < 410)
			return;

		if (GameBean.ui_yindao == 410) {
			openYindao(411);
		}

		// A moveID of 0 means the dot is already paused, so a second press before jixu resumes it
		// only passes the current health to DiaoYuGan.DiaoYu.
		if (moveID > 0) {
			Music.Instance().playSound("sg_click");
			moveID=0;
			// A hit needs the dot strictly within 30 units of the line. With the line at 40, x
			// from 11 to 69 hits, while 10 or 70 misses.
			if(xulitiaoDian.rectTransform().anchoredPosition.x>xulitiaoXian.rectTransform().anchoredPosition.x-30
			   &&xulitiaoDian.rectTransform().anchoredPosition.x<xulitiaoXian.rectTransform().anchoredPosition.x+30){
				StartCoroutine(setYuHp());

				diaoyuMingzhong=true;
			}else{
					StartCoroutine(openShiwu());
					DiaoYuGan.Instance.FishTime-=5;
					Music.Instance().playSound("sg_fish_f");
					diaoyuMingzhong=false;
			}
			dianjicishu++;
			// At health 0 the win panel opens after 3.5 s; otherwise jixu restarts the dot after
			// 0.5 s.
			if(yuHp<=0){
				StartCoroutine(OpenDiaoYuPannel(1,3.5f));
			}else{
				StartCoroutine(jixu());
			}
		}
		DiaoYuGan.Instance.DiaoYu (yuHp);
	}

	/// <summary>
	/// 继续
	/// </summary>
	private IEnumerator jixu(){
		yield return new WaitForSeconds(0.5f);
		randomXulitiao ();
		//随机改变速度
		int rand = GameBean.rand.Next (0, 2);
		// Half the time the speed is scaled by 1.5 after a hit or 0.5 after a miss, then truncated
		// and clamped to 2..16. After a hit 2 becomes 3 and 16 stays 16; after a miss 5 becomes 2.
		if (rand < 1) {
			if (diaoyuMingzhong) {
				spd = (int)(spd * 1.5f);
			} else {
				spd = (int)(spd * 0.5f);
			}
			if (spd < 2) {
				spd = 2;
			}
			if (spd > 16) {
				spd = 16;
			}
		}
		// Resumes in the direction that was stored before the pause.
		moveID = savedMoveID;
	}

	/// <summary>
	/// 打开结果窗口
	/// </summary>
	/// <param name="n">N.0失败，1成功</param>
	public IEnumerator OpenDiaoYuPannel(int n,float time=3.5f){
		yield return new WaitForSeconds(time);
		// For n 0 it sends event 9 with max health, remaining health and press count joined by
		// underscores, then opens the lose panel; any other n sends event 8 and opens the win
		// panel.
		if (n == 0) {
			TalkingDataControl.OnEvent_other(9,yuHpMax+"_"+yuHp+"_"+dianjicishu,string.Empty);
			GameData.openHUD ("Prefabs/UI/Lobby/diaoyutan/diaoyutanLose_panel", parent, 0);
		} else {
			TalkingDataControl.OnEvent_other(8,string.Empty,string.Empty);
			GameData.openHUD ("Prefabs/UI/Lobby/diaoyutan/diaoyutanWin_panel", parent, 0);
		}
	}

	//离开钓鱼潭
	public void exit(bool boo){
		// Leaving is blocked until tutorial step 413.
		if (GameBean.ui_yindao < 413)
			return;
		if (boo) {
						Music.Instance ().playSound ("sg_click");
		}
		HUDControl.isOpenDiaoyu = true;
		//退出钓鱼潭
		LoadLevel.loadLevel ("Ui_HUD");
	}

	/// <summary>
	/// 给游戏中的UI对象高亮显示
	/// </summary>
	/// <param name="type">Type.0 高亮开启,1高亮关闭</param>
	/// <param name="obj">Object.需要高亮的对象</param>
	public void objGaoliang(int type,Transform obj){
		// Only one parent and sibling index are saved, so each type 0 call needs a matching type 1
		// call for the same object before the next type 0 call.
		if (type == 0) {
			gaoloangBg.SetActive(true);
			p=obj.parent;
			pIndex=obj.GetSiblingIndex();
			obj.SetParent(gaoloangBg.transform);
		} else {
			gaoloangBg.SetActive(false);
			obj.SetParent(p);
			obj.SetSiblingIndex(pIndex);
		}
	}

	/// <summary>
	/// 开启引导
	/// </summary>
	/// <param name="id">Identifier.引导id</param>
	public void openYindao(int id){
		StartCoroutine (yindao (id));
	}

	/// <summary>
	/// 引导
	/// </summary>
	/// <param name="id">Identifier.引导id</param>
	private IEnumerator yindao(int id){
		// The step is stored before any wait, so gates elsewhere see the new id even while step
		// 404 is still delaying its dialog.
		GameBean.ui_yindao = id;
		switch (GameBean.ui_yindao) {
		case 404:
					yield return new WaitForSeconds(0.3f);
					DialogManager2D.Instance.openDialog(17);
			break;
		case 405:
					// Steps 405, 410 and 412 place the guide finger on a button and highlight it;
					// steps 406, 411 and 413 undo both and restore the finger's saved parent.
					shouzhiParent = yd_shouzhi.transform.parent;
					yd_shouzhi.SetParent (toufangyuer_panel_Script.Instance.toufangButton);
					yd_shouzhi.anchoredPosition = new Vector2 (100, 0);
					yd_shouzhi.gameObject.SetActive (true);
					objGaoliang (0, toufangyuer_panel_Script.Instance.toufangButton);
			break;
		case 406:
					objGaoliang (1, toufangyuer_panel_Script.Instance.toufangButton);
					yd_shouzhi.SetParent (shouzhiParent);
					yd_shouzhi.gameObject.SetActive (false);
			break;
		case 407:
					DialogManager2D.Instance.openDialog(18);
					// Step 407 pauses the dot while its dialog shows; step 408 resumes it in the
					// saved direction.
					moveID=0;
			break;
		case 408:
					moveID=savedMoveID;
			break;
		case 409:
					DialogManager2D.Instance.openDialog(19);
			break;
		case 410:
					shouzhiParent = yd_shouzhi.transform.parent;
					yd_shouzhi.SetParent (diaoyuButton);
					yd_shouzhi.anchoredPosition = new Vector2 (97, 52);
					yd_shouzhi.gameObject.SetActive (true);
					objGaoliang (0, diaoyuButton);
			break;
		case 411:
					objGaoliang (1, diaoyuButton);
					yd_shouzhi.SetParent (shouzhiParent);
					yd_shouzhi.gameObject.SetActive (false);
					// Closing the button guide also restarts the dot, which the press at step 410
					// stopped.
					moveID=savedMoveID;
			break;
		case 412:
					shouzhiParent = yd_shouzhi.transform.parent;
					yd_shouzhi.SetParent (diaoyutanWin_Script.Instance.closeButton);
					yd_shouzhi.anchoredPosition = new Vector2 (50, 0);
					yd_shouzhi.gameObject.SetActive (true);
					objGaoliang (0, diaoyutanWin_Script.Instance.closeButton);
			break;
		case 413:
					objGaoliang(1,diaoyutanWin_Script.Instance.closeButton);
					yd_shouzhi.SetParent (shouzhiParent);
					yd_shouzhi.gameObject.SetActive (false);
			break;
		}
	}
}

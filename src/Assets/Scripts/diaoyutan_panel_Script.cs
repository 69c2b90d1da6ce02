/*
 * Drives the fishing-ground lobby panel: it shows bait and fish stock, the upgrade cost and the
 * level, and it opens the shop, the fishing scene and the bait purchase. Start fills the bait
 * count and clears the red dots, then the init coroutine sets every part off-screen and tweens it
 * in while it fills the fish slots, upgrade row and info from GameBean and GameData. up spends
 * gold or diamonds and hands off to HUDControl. close moves the camera back and runs close1, which
 * slides everything out to the same off-screen positions, destroys the panel and reopens any task
 * or achievement panel flagged in HUDControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class diaoyutan_panel_Script : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake to the live panel, so Instance returns the instance in the scene.
	/// </summary>
	private static diaoyutan_panel_Script _instance;
	
	public Image bg;
	
	public Transform top;
	public Transform left;
	public Transform bottom;
	
	public Text yuerNum;
	
	public Transform shengjiPanel;
	
	public GameObject upButton;
	public GameObject manjiButton;
	
	public Image upType;
	public Text upPriceText;
	
	public Text lv;
	
	public GameObject[] lvxx;
	
	public Text[] info;
	
	public GameObject upHongdian;
	
	public GameObject diaoyuHongdian;
	public GameObject duihuanHongdian;
	
	public GameObject[] yuObj;
	
	public Transform qudiaoyu;
	
	public Transform shop;
	
	void Start () {
		yuerNum.text = GameBean.yuer.ToString();
		
		// All three red dots start hidden; init turns on only those whose condition holds.
		upHongdian.SetActive(false);
		diaoyuHongdian.SetActive(false);
		duihuanHongdian.SetActive(false);
		
		StartCoroutine(init());
	}
	
	private IEnumerator init(){
		//yu
		yuObj[0].transform.GetChild(2).GetComponent<Text>().text = "X"+GameBean.yuBean[0].count+"<color=#19fb14ff>（可用"+(GameBean.yuBean[0].count-GameBean.yuBean[0].shiyongNum)+"）</color>";
		// Slots 1 to 4 unlock when their index is at most diaoyutanLv; at level 2, slots 1 and 2
		// show counts and slots 3 and 4 show children 3 and 4 instead.
		for(int i=1; i<5; i++){
			if(i <= GameBean.diaoyutanLv){
				yuObj[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				yuObj[i].transform.GetChild(2).gameObject.SetActive(true);
				yuObj[i].transform.GetChild(2).GetComponent<Text>().text = "X"+GameBean.yuBean[i].count+"<color=#19fb14ff>（可用"+(GameBean.yuBean[i].count-GameBean.yuBean[i].shiyongNum)+"）</color>";
				yuObj[i].transform.GetChild(3).gameObject.SetActive(false);
				yuObj[i].transform.GetChild(4).gameObject.SetActive(false);
			}else{
				yuObj[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
				yuObj[i].transform.GetChild(2).gameObject.SetActive(false);
				yuObj[i].transform.GetChild(3).gameObject.SetActive(true);
				yuObj[i].transform.GetChild(4).gameObject.SetActive(true);
			}
		}
		
		// Off-screen start values; close1 tweens back to these same numbers, so the in and out
		// animations mirror each other.
		bg.color = new Color(1, 1, 1, 0);
		shengjiPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(shengjiPanel.GetComponent<RectTransform>().anchoredPosition.x, 250);
		shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().anchoredPosition.x, 575);
		
		shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().anchoredPosition.x, 562);
		
		top.GetComponent<RectTransform>().anchoredPosition = new Vector2(top.GetComponent<RectTransform>().anchoredPosition.x, 20);
		left.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, left.GetComponent<RectTransform>().anchoredPosition.y);
		bottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(bottom.GetComponent<RectTransform>().anchoredPosition.x, -50);
		
		// Timeline: 0.3s pause, 0.3s background fade, another 0.3s pause, then the panels bounce
		// in over 1s and the bottom bar follows 1s later.
		yield return new WaitForSeconds(0.3f);
		bg.DOColor(Color.white, 0.3f);
		
		
		yield return new WaitForSeconds(0.3f);
		// Levels run from 0 to 4, so only levels below 4 have a next-level row to price; at 4 the
		// max-level button replaces the upgrade button.
		if(GameBean.diaoyutanLv < 4){
			upType.sprite = GameData.diaoyutan[GameBean.diaoyutanLv].xiaohaoType==0?GameData.Instance.iconGold:GameData.Instance.iconDiamond;
			upPriceText.text = GameData.diaoyutan[GameBean.diaoyutanLv].price.ToString();
			upButton.SetActive(true);
			manjiButton.SetActive(false);
			
			// xiaohaoType 0 prices the upgrade in gold and anything else in diamonds; the red dot
			// shows only when the player already holds the price.
			if(GameData.diaoyutan[GameBean.diaoyutanLv].xiaohaoType == 0){
				if(GameBean.gold >= GameData.diaoyutan[GameBean.diaoyutanLv].price){
					upHongdian.SetActive(true);
				}
			}else{
				if(GameBean.diamond >= GameData.diaoyutan[GameBean.diaoyutanLv].price){
					upHongdian.SetActive(true);
				}
			}
		}else{
			upButton.SetActive(false);
			manjiButton.SetActive(true);
		}
		
		if(GameBean.yuer > 0){
			diaoyuHongdian.SetActive(true);
		}
		
		duihuanHongdianUpdate();
		
		
		shengjiPanel.DOAnchorPosY(-229, 1).SetEase(Ease.OutBounce);
		shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().DOAnchorPosY(96, 1).SetEase(Ease.OutBounce);
		shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().DOAnchorPosY(83, 1).SetEase(Ease.OutBounce);
		top.GetComponent<RectTransform>().DOAnchorPosY(-20, 0.3f);
		left.GetComponent<RectTransform>().DOAnchorPosX(250, 1).SetEase(Ease.OutBounce);
		
		// diaoyutanLv is 0-based and is shown 1-based, so level 0 reads "等级1".
		lv.text = "等级"+(GameBean.diaoyutanLv+1);
		
		// Lights lvxx[0..diaoyutanLv], so there is one more indicator than the stored level; at
		// level 2 the first three are on.
		for(int i=0; i<5; i++){
			if(i <= GameBean.diaoyutanLv){
				lvxx[i].SetActive(true);
			}else{
				lvxx[i].SetActive(false);
			}
		}
		
		// Needs the level's info array to hold at least info.Length entries.
		for(int i=0; i<info.Length; i++){
			info[i].text = GameData.diaoyutan[GameBean.diaoyutanLv].info[i];
		}
		
		yield return new WaitForSeconds(1);
		bottom.GetComponent<RectTransform>().DOAnchorPosY(50, 1).SetEase(Ease.InCubic);
		
		// Guide step 413 advances to 414 and step 401 advances to 402, each after a 1s wait; every
		// branch hides the HUD close button.
		if(GameBean.ui_yindao == 413){
			yield return new WaitForSeconds(1);
			HUDControl.Instance.closeButton.SetActive(false);
			HUDControl.Instance.openYindao(414);
		}else if(GameBean.ui_yindao == 401){
			yield return new WaitForSeconds(1);
			HUDControl.Instance.closeButton.SetActive(false);
			HUDControl.Instance.openYindao(402);
		}else{
			yield return new WaitForSeconds(0.3f);
			HUDControl.Instance.closeButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the exchange red dot if at least one exchange entry can be paid from unused fish.
	/// Entries start at 0 and are marked -1 when any requirement falls short; with an empty
	/// exchange list the dot stays off.
	/// </summary>
	public void duihuanHongdianUpdate(){
		duihuanHongdian.SetActive(false);
		int[] canDuihuan = new int[(GameData.diaoyuDuihuan.Count)];	//每一类
		int x;
		diaoyuDuihuanData data;
		for(x=0; x<GameData.diaoyuDuihuan.Count; x++){
			data = GameData.diaoyuDuihuan[x];
			for(int i=0; i<data.xuqiuType.Length; i++){
				// Available stock is count minus shiyongNum; for example, 4 caught with 1 used
				// gives 3, which fails a requirement of 5.
				if((GameBean.yuBean[data.xuqiuType[i]].count-GameBean.yuBean[data.xuqiuType[i]].shiyongNum) < data.xuqiuNum[i]){
					canDuihuan[x] = -1;
					break;
				}
			}
		}
		for(int i=0; i<canDuihuan.Length; i++){
			if(canDuihuan[i] > -1){
				duihuanHongdian.SetActive(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Upgrades the fishing ground with gold or diamonds, by the same pricing rule init uses for
	/// the red dot.
	/// </summary>
	public void up(){
		if(GameBean.diaoyutanLv >= 4){
			// Clamps the level back to 4 before reporting max level.
			GameBean.diaoyutanLv = 4;
			close(false);
			MyTips.Instance.openTips("已满级");
			return;
		}
		Music.Instance().playSound("sg_click");
		if(GameData.diaoyutan[GameBean.diaoyutanLv].xiaohaoType == 0){
			if(GameBean.gold >= GameData.diaoyutan[GameBean.diaoyutanLv].price){
				// The price is deducted here; the panel then closes and HUDControl's openUp and
				// closeUp coroutines run with id 3, followed by a red-dot refresh.
				GameBean.gold -= GameData.diaoyutan[GameBean.diaoyutanLv].price;
				
				close(false);
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(3));
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(3));
				
				HUDControl.Instance.setHongdian();
			}else{
				// Not enough currency opens the matching top-up screen instead, and the panel
				// stays open.
				GameData.openGold(0);
			}
		}else{
			if(GameBean.diamond >= GameData.diaoyutan[GameBean.diaoyutanLv].price){
				GameBean.diamond -= GameData.diaoyutan[GameBean.diaoyutanLv].price;
				
				close(false);
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(3));
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(3));
				
				HUDControl.Instance.setHongdian();
			}else{
				GameData.openDiamond(0);
			}
		}
	}
	
	public void openDiaoyutanShop(){
		Music.Instance().playSound("sg_click");
		GameData.openHUD("Prefabs/UI/Lobby/diaoyutan/diaoyutanShop_panel", HUDControl.Instance.parent, 0);
	}
	
	/// <summary>
	/// Clears HUDControl's reopen flags so no task or achievement panel reopens, advances guide
	/// step 402 to 403, then loads the DiaoyuHUD scene.
	/// </summary>
	public void next(){
		Music.Instance().playSound("sg_click");
		HUDControl.isOpenRenwu = 0;
		HUDControl.isOpenChengjiu = 0;
		HUDControl.updateJubaopenInfo = false;
		if(GameBean.ui_yindao == 402){
			HUDControl.Instance.openYindao(403);
		}
		TalkingDataControl.OnEvent_Once(13);
		LoadLevel.loadLevel("DiaoyuHUD");//进入钓鱼地图
	}
	
	/// <summary>
	/// boo is true only for a player tap, which adds the click sound. The camera returns to
	/// cameraInitPos over 0.8s and its Animator is re-enabled when that tween completes.
	/// </summary>
	public void close(bool boo){
		if(boo)Music.Instance().playSound("sg_click");
		CameraMotion._instance.transform.DOLocalMove(CameraMotion._instance.cameraInitPos, 0.8f).OnComplete(openAnimator);
		StartCoroutine(close1());
		
	}
	/// <summary>
	/// Reverses init's layout with shorter 0.3s tweens, then waits 0.5s so they finish before the
	/// panel is destroyed.
	/// </summary>
	private IEnumerator close1(){
		bg.DOColor(new Color(1, 1, 1, 0), 1);
		shengjiPanel.GetComponent<RectTransform>().DOAnchorPosY(250, 0.3f).SetEase(Ease.OutSine);
		shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().DOAnchorPosY(575, 0.3f).SetEase(Ease.OutSine);
		shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().DOAnchorPosY(562, 0.3f).SetEase(Ease.OutSine);
		top.GetComponent<RectTransform>().DOAnchorPosY(30, 0.3f);
		left.GetComponent<RectTransform>().DOAnchorPosX(-250, 0.3f).SetEase(Ease.OutSine);
		bottom.GetComponent<RectTransform>().DOAnchorPosY(-50, 0.3f).SetEase(Ease.InCubic);
		yield return new WaitForSeconds(0.5f);
		// Destroy takes effect at the end of the frame, so the reopen checks below still run.
		Destroy(this.gameObject);
		if(HUDControl.isOpenRenwu == 1){
			HUDControl.Instance.openRenwu(false);
		}else if(HUDControl.isOpenChengjiu == 1){
			HUDControl.Instance.openChengjiu(false);
		}
	}
	
	private void openAnimator(){
		CameraMotion._instance.GetComponent<Animator>().enabled = true;
	}
	
	public static diaoyutan_panel_Script Instance{
		get{
			if(_instance == null){
				_instance = new diaoyutan_panel_Script();
			}
			return _instance;
		}
	}
	public void Awake(){
		_instance = this;
	}
	void Update () {
	
	}
	
	public void openBuyYuer(){
		HUDControl.Instance.openHuoqutujing(0);
	}
}

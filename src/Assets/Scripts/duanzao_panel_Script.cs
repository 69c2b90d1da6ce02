/*
 * Shows the forge upgrade panel: a power bar, four stats with the gain from the next level, and an
 * upgrade paid in gold or diamonds. Start hides the red dot and runs init, which fills everything
 * from GameBean.duanzaoLv and GameData.duanzao and then slides the top and bottom panels in. up
 * spends the price and hands off to HUDControl with id 1. close returns the camera and runs
 * close1, which slides the panels out, destroys the panel and may reopen a task or achievement
 * panel. close and close1 also advance the guide from step 104 to 105 and from 105 to 106.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class duanzao_panel_Script : MonoBehaviour {
	private static duanzao_panel_Script _instance;
	
	public Image bg;
	
	public Transform top;
	public Transform topPanel;
	public Transform bottomPanel;
	
	public Text lv;
	public Text[] infoText;
	
	public Image nenglitiao;
	public Text nengli;
	
	public Image upType;
	public Text upPriceText;
	public GameObject upButton;
	
	public GameObject upHongdian;
	
	public GameObject manjiButton;
	
	public Transform back;
	
	float[] w = new float[]{0.15f, 0.35f, 0.52f, 0.71f, 1.0f};
	
	private char fenge = '|';
	
	void Start () {
		upHongdian.SetActive(false);
		
		StartCoroutine(init());
	}
	
	private IEnumerator init(){
		bg.color = new Color(1, 1, 1, 0);
		
		// The bar fills in fifths of a 1500 cap, 300 per level; for example, level 2 gives
		// fillAmount 0.6 and "900/1500".
		nenglitiao.fillAmount = (GameBean.duanzaoLv+1)*1.0f/5.0f;
		nengli.text = ((GameBean.duanzaoLv+1)*300)+"/1500";
		
		lv.text = "等级"+(GameBean.duanzaoLv+1);
		// Levels are 0 to 4, so only levels below 4 show a price and can read the next level's
		// row.
		if(GameBean.duanzaoLv < 4){
			upType.sprite = GameData.duanzao[GameBean.duanzaoLv].xiaohaoType==0?GameData.Instance.iconGold:GameData.Instance.iconDiamond;
			upPriceText.text = GameData.duanzao[GameBean.duanzaoLv].price.ToString();
			upButton.SetActive(true);
			manjiButton.SetActive(false);
			
			// Price type 0 means gold and anything else means diamonds; the red dot shows only
			// when the player can already pay.
			if(GameData.duanzao[GameBean.duanzaoLv].xiaohaoType == 0){
				if(GameBean.gold >= GameData.duanzao[GameBean.duanzaoLv].price){
					upHongdian.SetActive(true);
				}
			}else{
				if(GameBean.diamond >= GameData.duanzao[GameBean.duanzaoLv].price){
					upHongdian.SetActive(true);
				}
			}
			
			// Each stat shows its current value plus, in green, the difference to level+1; for
			// example, 10 now and 15 next gives "攻击力 10+5".
			infoText[0].text = "攻击力 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[0]+"<color=#07ff18>+"+(GameData.duanzao[GameBean.duanzaoLv+1].shuxing[0]-GameData.duanzao[GameBean.duanzaoLv].shuxing[0])+"</color>";
			infoText[1].text = "飞越高度 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[1]+"<color=#07ff18>+"+(GameData.duanzao[GameBean.duanzaoLv+1].shuxing[1]-GameData.duanzao[GameBean.duanzaoLv].shuxing[1])+"</color>";
			infoText[2].text = "平台范围 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[2]+"<color=#07ff18>+"+(GameData.duanzao[GameBean.duanzaoLv+1].shuxing[2]-GameData.duanzao[GameBean.duanzaoLv].shuxing[2])+"</color>";
			infoText[3].text = "吸取范围 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[3]+"<color=#07ff18>+"+(GameData.duanzao[GameBean.duanzaoLv+1].shuxing[3]-GameData.duanzao[GameBean.duanzaoLv].shuxing[3])+"</color>";
		}else{
			upButton.SetActive(false);
			manjiButton.SetActive(true);
			
			// At max level only the current values are shown, because there is no next row to
			// compare.
			infoText[0].text = "攻击力 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[0];
			infoText[1].text = "飞越高度 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[1];
			infoText[2].text = "平台范围 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[2];
			infoText[3].text = "吸取范围 "+GameData.duanzao[GameBean.duanzaoLv].shuxing[3];
		}
		
		// Both panels start 480 units off-screen and bounce to 0; close1 sends them back to ±480.
		topPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(topPanel.GetComponent<RectTransform>().anchoredPosition.x, 480);
		bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(topPanel.GetComponent<RectTransform>().anchoredPosition.x, -480);
		top.GetComponent<RectTransform>().anchoredPosition = new Vector2(top.GetComponent<RectTransform>().anchoredPosition.x, 20);
		
		// Timeline: 0.3s pause, 0.3s background fade, another 0.3s pause, then a 1s bounce in.
		yield return new WaitForSeconds(0.3f);
		bg.DOColor(Color.white, 0.3f);
		
		yield return new WaitForSeconds(0.3f);
		
		topPanel.GetComponent<RectTransform>().DOAnchorPosY(0, 1).SetEase(Ease.OutBounce);
		bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(0, 1).SetEase(Ease.OutBounce);
		top.GetComponent<RectTransform>().DOAnchorPosY(-20, 0.3f);
		
		// Guide step 102 opens step 103 after 1s; every path hides the HUD close button.
		if(GameBean.ui_yindao == 102){
			yield return new WaitForSeconds(1);
			HUDControl.Instance.openYindao(103);
			HUDControl.Instance.closeButton.SetActive(false);
		}else{
			yield return new WaitForSeconds(0.3f);
			HUDControl.Instance.closeButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same flow as the fishing-ground upgrade: at level 4 or above it clamps to 4, closes and
	/// shows a max-level tip.
	/// </summary>
	public void up(){
		Music.Instance().playSound("sg_click");
		if(GameBean.duanzaoLv >= 4){
			GameBean.duanzaoLv = 4;
			close(false);
			MyTips.Instance.openTips("已满级");
			return;
		}
		
		if(GameData.duanzao[GameBean.duanzaoLv].xiaohaoType == 0){
			if(GameBean.gold >= GameData.duanzao[GameBean.duanzaoLv].price){
				// After paying, the panel closes and HUDControl's openUp and closeUp run with id
				// 1, then the red dots refresh.
				GameBean.gold -= GameData.duanzao[GameBean.duanzaoLv].price;
				
				close(false);
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(1));
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(1));
				
				HUDControl.Instance.setHongdian();
			}else{
				// Not enough currency opens the top-up screen and leaves the panel open.
				GameData.openGold(0);
			}
		}else{
			if(GameBean.diamond >= GameData.duanzao[GameBean.duanzaoLv].price){
				GameBean.diamond -= GameData.duanzao[GameBean.duanzaoLv].price;
				
				close(false);
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(1));
				HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(1));
				
				HUDControl.Instance.setHongdian();
			}else{
				GameData.openDiamond(0);
			}
		}
	}
	
	/// <summary>
	/// boo true adds the click sound for a player tap. The camera returns to cameraInitPos and its
	/// Animator is re-enabled on completion.
	/// </summary>
	public void close(bool boo){
		if(boo)Music.Instance().playSound("sg_click");
		CameraMotion._instance.transform.DOLocalMove(CameraMotion._instance.cameraInitPos, 0.8f).OnComplete(openAnimator);
		StartCoroutine(close1());
		if(GameBean.ui_yindao == 104){
			HUDControl.Instance.openYindao(105);
		}
	}
	private IEnumerator close1(){
		bg.DOColor(new Color(1, 1, 1, 0), 1);
		topPanel.GetComponent<RectTransform>().DOAnchorPosY(480, 0.3f).SetEase(Ease.OutSine);
		bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(-480, 0.3f).SetEase(Ease.OutSine);
		top.GetComponent<RectTransform>().DOAnchorPosY(30, 0.3f);
		yield return new WaitForSeconds(0.5f);
		// Destroy is deferred to the end of the frame, so the checks that follow still run in this
		// frame.
		Destroy(this.gameObject);
		if(HUDControl.isOpenRenwu == 1){
			HUDControl.Instance.openRenwu(false);
		}else if(HUDControl.isOpenChengjiu == 1){
			HUDControl.Instance.openChengjiu(false);
		}
		if(GameBean.ui_yindao == 105){
			HUDControl.Instance.openYindao(106);
		}
	}
	
	private void openAnimator(){
		CameraMotion._instance.GetComponent<Animator>().enabled = true;
	}
	
	public static duanzao_panel_Script Instance{
		get{
			if(_instance == null){
				_instance = new duanzao_panel_Script();
			}
			return _instance;
		}
	}
	public void Awake(){
		_instance = this;
	}
	void Update () {
	
	}
	
	public void openGuize(){
		GameData.openHUD("Prefabs/UI/Lobby/guize_panel", HUDControl.Instance.parent, 0);
	}
}

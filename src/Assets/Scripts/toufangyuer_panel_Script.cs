/*
 * Handles the bait-casting panel in the fishing scene: it lists the tiers unlocked by the
 * fishing-ground level and, on a cast, spends bait, throws the rod and rolls the fish. getYuID
 * picks the fish by weight up to the current level. It then picks a speed table and an HP table
 * from the player's success ratio and rolls each, writing the results into DiaoyuHUDControl. The
 * guide steps 403 to 406 are advanced from here.
 */
using UnityEngine;
using UnityEngine.UI;

public class toufangyuer_panel_Script : MonoBehaviour {
	
	private static toufangyuer_panel_Script _instance;
	public Text yuerNum;
	public Transform[] button;
	public Transform toufangButton;
	
	private int toufangID;
	
	public static toufangyuer_panel_Script Instance{
		get{
			if(_instance == null){
				// Falls back to a scene search when Awake has not run yet.
				_instance = FindObjectOfType<toufangyuer_panel_Script>();
			}
			return _instance;
		}
	}
	public void Awake(){
		_instance = this;
	}
	
	void Start () {
		yuerNum.text = GameBean.yuer.ToString();
		
		// Hides children 0 and 1 on every button whose tier is at most diaoyutanLv.
		for(int i=0; i<button.Length; i++){
			if(i <= GameBean.diaoyutanLv){
				button[i].GetChild(0).gameObject.SetActive(false);
				button[i].GetChild(1).gameObject.SetActive(false);
			}
		}
		if(GameBean.ui_yindao == 403){
			DiaoyuHUDControl.Instance.openYindao(404);
		}
	}
	
	void Update () {
	
	}
	
	public void toufang(int id){
		Music.Instance().playSound("sg_click");
		if(id <= GameBean.diaoyutanLv){
			// During guide step 405 the player is given one bait so the guided cast can go ahead.
			if(GameBean.ui_yindao == 405 && GameBean.yuer < 1){
				GameBean.yuer = 1;
			}
			if(GameBean.yuer >= GameData.diaoyutan[id].toufangNum){
				TalkingDataControl.OnEvent_other(7, string.Empty, string.Empty);
				GameBean.yuer -= GameData.diaoyutan[id].toufangNum;
				
				close(false);
				DiaoYuGan.Instance.ShuaiGan();
				
				// toufangID has to be set before getYuID, which reads it.
				toufangID = id;
				getYuID();
				
				// diaoyuNum counts attempts and feeds the success ratio on later casts.
				if(GameBean.ui_yindaoDiaoyu > 0){
					GameBean.diaoyuNum ++;//为了表现产生的正确钓鱼成功率
				}
				
				SaveData.save();
				
				if(GameBean.ui_yindao == 405){
					DiaoyuHUDControl.Instance.openYindao(406);
				}
			}else{
				// Without enough bait, the gift-pack screen opens with type 2.
				GameObject obj = GameData.openHUD("Prefabs/UI/Shop/Libao", DiaoyuHUDControl.Instance.parent, 0);
				obj.GetComponent<LibaoScript>().init(2);
			}
		}else{
			MyTips.Instance.openTips("请先升级钓鱼滩");
		}
	}
	
	public void close(bool boo){
		// Only a player tap (boo true) also leaves the fishing HUD.
		transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
		if(boo){
			Music.Instance().playSound("sg_click");
			DiaoyuHUDControl.Instance.exit(false);
		}
	}
	
	
	private void getYuID(){
		// The roll's upper bound is the cumulative weight at the current level, so the first index
		// whose weight exceeds x is never above diaoyutanLv. For example, weights {50,80,...} at
		// level 1 give x in 0..79, and 65 picks fish 1.
		int x = GameBean.rand.Next(0, GameData.chuyu[toufangID].jilv[GameBean.diaoyutanLv]);
		for(int i=0; i<GameData.chuyu[toufangID].jilv.Length; i++){
			if(x < GameData.chuyu[toufangID].jilv[i]){
				DiaoyuHUDControl.Instance.zhongyuID = i;
				DiaoYuGan.Instance.fishiId = i;
				break;
			}
		}
		
		
		// Before any attempt the ratio counts as all losses. Otherwise 3 losses in 10 give
		// loseRate 0.3, a success of 0.7, and the first table whose chenggonglv is at most 0.7 is
		// used.
		float loseRate = 1;//越来越高的成功率
		if(GameBean.diaoyuNum > 0){
			loseRate = (float)GameBean.diaoyuLoseNum/GameBean.diaoyuNum;
		}
		
		diaoyuSpdData spdData = null;
		for(int i=0; i<GameData.diaoyuSpd.Count; i++){
			if(1-loseRate >= GameData.diaoyuSpd[i].chenggonglv){
				spdData = GameData.diaoyuSpd[i];
				break;
			}
		}
		
		// A roll out of 100 against cumulative thresholds maps the index 0..4 to speeds 2, 4, 8,
		// 10 and 16.
		x = GameBean.rand.Next(0, 100);
		for(int i=0; i<spdData.jilv.Length; i++){
			if(x < spdData.jilv[i]){
				switch(i){
					case 0:DiaoyuHUDControl.Instance.spd = 2;break;
					case 1:DiaoyuHUDControl.Instance.spd = 4;break;
					case 2:DiaoyuHUDControl.Instance.spd = 8;break;
					case 3:DiaoyuHUDControl.Instance.spd = 10;break;
					case 4:DiaoyuHUDControl.Instance.spd = 16;break;
				}
				break;
			}
		}
		
		
		diaoyuHpData hpData = null;
		for(int i=0; i<GameData.diaoyuHp.Count; i++){
			if(1-loseRate >= GameData.diaoyuHp[i].chenggonglv){
				hpData = GameData.diaoyuHp[i];
				break;
			}
		}
		
		// The same scheme maps the index 0..4 to max HP 2 to 6.
		x = GameBean.rand.Next(0, 100);
		for(int i=0; i<hpData.jilv.Length; i++){
			if(x < hpData.jilv[i]){
				switch(i){
					case 0:DiaoyuHUDControl.Instance.yuHpMax = 2;break;
					case 1:DiaoyuHUDControl.Instance.yuHpMax = 3;break;
					case 2:DiaoyuHUDControl.Instance.yuHpMax = 4;break;
					case 3:DiaoyuHUDControl.Instance.yuHpMax = 5;break;
					case 4:DiaoyuHUDControl.Instance.yuHpMax = 6;break;
				}
				
				DiaoyuHUDControl.Instance.yuHp = DiaoyuHUDControl.Instance.yuHpMax;
				// Before guide step 499 every fish has 1 HP.
				if(GameBean.ui_yindao < 499){
					DiaoyuHUDControl.Instance.yuHpMax = 1;
					DiaoyuHUDControl.Instance.yuHp = 1;
				}
				
				
				// Shows the first yuHpMax of the six HP icons and hides the rest.
				for(int j=0; j<6; j++){
					if(j < DiaoyuHUDControl.Instance.yuHpMax){
						DiaoyuHUDControl.Instance.yuHpBgObj[j].SetActive(true);
						DiaoyuHUDControl.Instance.yuHpObj[j].SetActive(true);
					}else{
						DiaoyuHUDControl.Instance.yuHpBgObj[j].SetActive(false);
						DiaoyuHUDControl.Instance.yuHpObj[j].SetActive(false);
					}
				}
				break;
			}
		}
		
	}
	
}

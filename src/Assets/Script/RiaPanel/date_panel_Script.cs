/*
 * Fills a level-result panel once, on Start. It finds the current level by matching guan against
 * GameBean.guanID, then shows time, kills, items, three scores and two progress bars. The level
 * data and the saved progress are read at the same index j, so GameData.level and
 * GameBean.levelBean must list levels in the same order.
 */
using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;

	public class date_panel_Script : MonoBehaviour {

		public Text[] time;
		public Text[] defen;
		public Image[] jindutiao;
		public Text[] jindu;

		void Start () {
			levelData guankaData_dang = null;
			levelBean guankaBean_dang = null;
			for(int j=0;j<GameData.level.Count;j++){
				if(GameData.level[j].guan==GameBean.guanID){
					guankaData_dang = GameData.level[j];
					guankaBean_dang = GameBean.levelBean[j];
					break;
				}
			} 
			time[0].text = GameHUDControl.Instance.guanqiaTime.text;
			time[1].text = GameHUDControl.Instance.getKillEnemy()+"";
			time[2].text = GameHUDControl.Instance.getItemNum()+"";
			defen[0].text = "得分："+guankaBean_dang.getCount1();
			defen[1].text = "得分："+guankaBean_dang.getCount2();
			defen[2].text = "得分："+guankaBean_dang.getCount3();
			// Kills divided by the target in renwuXuqiu[1]: 3 kills of 12 gives 0.25. The *1f
			// makes this float division instead of integer division.
			jindutiao[0].fillAmount = guankaBean_dang.getKill()*1f/guankaData_dang.renwuXuqiu[1];
			jindutiao[1].fillAmount = guankaBean_dang.getBaoshi()*1f/guankaData_dang.renwuXuqiu[2];
			float a = guankaBean_dang.getKill()*100f/guankaData_dang.renwuXuqiu[1];
			float b = guankaBean_dang.getBaoshi()*100f/guankaData_dang.renwuXuqiu[2];
			// The cast truncates, so 2 of 3 (66.67) shows as 66%.
			jindu[0].text = (int)a+"%";
			jindu[1].text = (int)b+"%";
		}

		void Update () {
	
		}

		public void close(bool boo){
			if(boo){
				Music.Instance().playSound("sg_click");
			}
			transform.GetChild(0).GetComponent<openZijiemian>().closeObj ();
		}
	}

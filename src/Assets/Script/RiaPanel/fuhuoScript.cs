/*
 * Revive panel whose price grows with each revive: 20 + 5 × fuhuoNum, so the first costs 20 and
 * the third 30. Paying deducts diamonds, counts the revive, saves, closes the panel, restores the
 * player's life and unpauses. Declining opens either the gold-grab panel or the lose screen.
 */
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;

public class fuhuoScript : MonoBehaviour {

	private static fuhuoScript _instance;
	public Text fuhuoPrice;
	public Text yifuhuo;
	public Text zuanshiNum;
	private int price;
	public static fuhuoScript Instance
	{
		get{ 
			if (_instance == null) {
				_instance = new fuhuoScript();
			}
			return _instance;
		}
	}

		public void Awake(){
			_instance = this;
		}
	
		void Start () {
			TalkingDataControl.OnEvent_other(11,"","");
			zuanshiNum.text = GameBean.diamond+"";
			// The price is fixed when the panel starts; fuhuo compares the balance against this
			// value.
			price = 20+GameHUDControl.Instance.fuhuoNum*5;
			fuhuoPrice.text = price+"";
			yifuhuo.gameObject.SetActive(true);
			yifuhuo.text = GameHUDControl.Instance.fuhuoNum+"";
		}

		void Update () {
	
		}

		public void fuhuo(){
			// With too few diamonds, the diamond shop opens and this panel stays open.
			if(GameBean.diamond<price){
				GameData.openDiamond(0);
				return ;
			}
			TalkingDataControl.OnEvent_other(12,"","");
			// The cost is recomputed from fuhuoNum rather than read from price. The two agree as
			// long as fuhuoNum has not changed since Start.
			GameBean.diamond -= 20+GameHUDControl.Instance.fuhuoNum*5;
			GameHUDControl.Instance.fuhuoNum++; 
			SaveData.save();
			transform.GetChild(0).GetComponent<openZijiemian>().closeObj ();
			StageManager.Instance.GetPlayer().resetLife();
			GameHUDControl.Instance.pause = 0;
			Music.Instance().playSound("sg_blood");
		}

		public void close(){
			Music.Instance().playSound("sg_click"); 
			transform.GetChild(0).GetComponent<openZijiemian>().closeObj ();
		    // The gold-grab panel is opened with type 1, so that closing it afterwards leads to
		    // the lose screen.
		    if(GameData.kaiguan_qiangzuanshi>0){
				qiangjinbiScript.type = 1;
				GameData.openHUD("Prefabs/UI/GameHUD/qiangjinbiPanel",GameHUDControl.Instance.parent,0);
			}else{
				GameHUDControl.Instance.openLose();
			}
		}
}

/*
 * Shows one exchange entry in the pond shop. Its GameObject name, parsed as an index into
 * GameData.diaoyuDuihuan, selects the entry. init rebuilds one requirement row per needed fish
 * type and colours each count by whether the available amount, count minus shiyongNum, covers it.
 * It shows the exchange button only when every row is covered. duihuan checks the same rule again,
 * spends by raising shiyongNum, grants the reward and refreshes this entry, the shop totals and
 * the pond panel's red dot.
 */
using UnityEngine;
using UnityEngine.UI;

public class diaoyutanShopItemScript : MonoBehaviour {

	//兑换的id
	private int id;
	//兑换的数据
	private diaoyuDuihuanData data;

	//奖励物品
	public Text jiangliNum;
	//兑换按钮
	public GameObject duihuanButton;
	//去钓鱼按钮
	public GameObject qudiaoyuButton;

	public Transform listParent;

	// Use this for initialization
	void Start () {
		// The object name must be a plain integer, or int.Parse throws.
		id =int.Parse(name);
		data = GameData.diaoyuDuihuan [id];
		jiangliNum.text = data.duihuanNum.ToString ();
		init ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void init(){
		bool notEnough = false;
		// Old rows are destroyed first; Destroy takes effect at the end of the frame, so old and
		// new children share listParent until then.
		for(int i=0;i<listParent.childCount;i++){
			Destroy(listParent.GetChild(i).gameObject);
		}
		for (int i=0; i<data.xuqiuType.Length; i++) {

				GameObject obj = Instantiate (Resources.Load ("Prefabs/UI/Lobby/diaoyutan/duihuanxuyao")) as GameObject;
				obj.transform.SetParent (listParent);
				obj.transform.rectTransform ().localPosition = Vector3.zero;
				obj.transform.rectTransform ().localScale = Vector3.one;
				//对象名称序号
				obj.name = i.ToString ();
				//图标
				obj.GetComponent<Image> ().sprite = diaoyutanShop_panel_Script.Instance.duihuanxuyaoIcon [data.xuqiuType [i]];
				//数量
				obj.transform.GetChild (0).GetComponent<Text> ().text = data.xuqiuNum [i].ToString ();
				
				//兑换物品足够则字体为青色
				if (GameBean.yuBean[data.xuqiuType [i]].count-GameBean.yuBean[data.xuqiuType [i]].shiyongNum
				    >= data.xuqiuNum [i]) {
						// With 5 available and 3 needed the count is green; with 2 available and 3
						// needed it is red and marks the entry as short.
						obj.transform.GetChild (0).GetComponent<Text> ().color = new Color (12f / 255f, 244f / 255f, 127f / 255f);
						obj.transform.GetChild (0).GetComponent<Text> ().GetComponent<Outline> ().effectColor = new Color (10f / 255f, 115f / 255f, 116f / 255f);
				} else {
						obj.transform.GetChild (0).GetComponent<Text> ().color = new Color (1, 91f / 255f, 149f / 255f);
						obj.transform.GetChild (0).GetComponent<Text> ().GetComponent<Outline> ().effectColor = new Color (132f / 255f, 8f / 255f, 19f / 255f);

						notEnough=true;
				}
		}

		if(notEnough){
			qudiaoyuButton.SetActive(true);
			duihuanButton.SetActive(false);
		}else{
			qudiaoyuButton.SetActive(false);
			duihuanButton.SetActive(true);
		}
	}

	/// <summary>
	/// 去钓鱼
	/// </summary>
	public void qudiaoyu(){
		Music.Instance ().playSound ("sg_click");
		LoadLevel.loadLevel ("DiaoyuHUD");
	}

	/// <summary>
	/// 兑换
	/// </summary>
	public void duihuan(){

		//判断是否足够兑换
		bool notEnough = false;
		
		// Stock is checked again here because it may have changed since init; the loop stops at
		// the first shortfall.
		for (int i=0; i<data.xuqiuType.Length; i++) {
			if (GameBean.yuBean[data.xuqiuType [i]].count-GameBean.yuBean[data.xuqiuType [i]].shiyongNum<data.xuqiuNum [i]) {
				notEnough=true;
				break;
			}
		}

		if (notEnough) {
			//材料不足
			
			//播放音效
			Music.Instance().playSound("sg_click");
			
			MyTips.Instance.openTips("材料不足");
		} else {
			TalkingDataControl.OnEvent_other(10,id+string.Empty,string.Empty);
			for (int i=0; i<data.xuqiuType.Length; i++) {
				// Spending raises shiyongNum instead of lowering count, so available stock is
				// always read as count minus shiyongNum.
				GameBean.yuBean[data.xuqiuType [i]].shiyongNum+=data.xuqiuNum [i];
			}
			
			StartCoroutine(GameData.addItem(data.duihuanType,data.duihuanNum,0, true));
			
			//播放兑换音效
			Music.Instance().playSound("sg_get");
			
			// This entry and the shop totals are refreshed after spending, so colours and buttons
			// match the new stock.
			init();
			StartCoroutine(diaoyutanShop_panel_Script.Instance.init(false));
			
			diaoyutan_panel_Script.Instance.duihuanHongdianUpdate();
		}
	}
}

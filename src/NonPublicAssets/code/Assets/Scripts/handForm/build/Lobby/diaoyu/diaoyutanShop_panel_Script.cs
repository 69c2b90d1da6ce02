/*
 * Keeps a shared shop panel that writes each fish's available amount, count minus shiyongNum, into
 * yuNum, indexed alike with GameBean.yuBean. Start runs init with true, which after 0.1 s advances
 * tutorial step 414 to 415. Refreshes from shop items pass false, so they never advance the guide.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class diaoyutanShop_panel_Script : MonoBehaviour {
	
	// 全局对象
	private static diaoyutanShop_panel_Script _instance;

	//兑换需要的对象图集
	public Sprite[] duihuanxuyaoIcon;

	//鱼的数量
	public Text[] yuNum;

	
	public static diaoyutanShop_panel_Script Instance {
		get{
			if(_instance==null)_instance=new diaoyutanShop_panel_Script();
			return _instance;
		}
	}
	
	public void Awake ()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine (init (true));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// 数据初始化
	/// </summary>
	public IEnumerator init(bool boo){
		for (int i=0; i<yuNum.Length; i++) {
			yuNum[i].text =(GameBean.yuBean[i].count-GameBean.yuBean[i].shiyongNum)+string.Empty;
		}
		yield return new WaitForSeconds (0.1f);
		if (boo &&GameBean.ui_yindao == 414) {
				HUDControl.Instance.openYindao(415);
		}
	}

	/// <summary>
	/// 关闭
	/// </summary>
	public void close(bool boo){
		if (boo) {
						Music.Instance ().playSound ("sg_click");
				}
		// Destroys the whole panel object, with or without the click sound.
		Destroy (gameObject);
	}

}

/*
 * Builds and animates the world-rank panel. Start runs init, which fills the player's own row from
 * GameData.myWorldRank, or placeholders when offline. It then rebuilds the list with one rank_obj
 * per GameData.worldRank entry and fades and slides the panel in, in 0.3-second steps. Rows read
 * the rank and touxiang sprite arrays through the static Instance, so Awake must run before any
 * row is initialized. close tweens the camera back, re-enables its Animator when that tween ends,
 * fades the panel out and destroys it.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using DG.Tweening;
using UnityEngine.UI;

public class leyuan_panel_Script : MonoBehaviour {

	private static leyuan_panel_Script _instance;
	
	public static leyuan_panel_Script Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new leyuan_panel_Script();
			}
			return _instance;
		}
	}


	public void Awake()
	{
		_instance = this;
	}

	public Image bg;
	public GameObject info;
	
	public Transform top;

	public Transform listParent;
	
	/// <summary>
	/// Medal sprites for the top three places, indexed by the 0-based rank in rankObj_Script.
	/// </summary>
	public Sprite[] rank;
	
	public Text myRank;
	
	public GameObject weishangbang;
	
	public Text myName;
	
	public Text myCount;
	
	/// <summary>
	/// Portrait sprites, indexed by the hasBearID values of each rank entry.
	/// </summary>
	public Sprite[] touxiang;
	
	public GameObject hongdian;
	
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(init());
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	IEnumerator init()
	{
		// The red dot stays until ui_yindao reaches 800, which setName assigns.
		if(GameBean.ui_yindao < 800)
		{
			hongdian.SetActive(true);
		}else
		{
			hongdian.SetActive(false);
		}

		info.SetActive(false);
		
		if(HttpUtility.IsHttpConnection())
		{
			// 设置 dom
			if(GameData.myWorldRank.rank > -1)
			{
				weishangbang.SetActive(false);
				myRank.text = (GameData.myWorldRank.rank + 1).ToString();
			}else
			{
				myRank.gameObject.SetActive(false);
				weishangbang.SetActive(true);
			}
			myName.text = GameData.myWorldRank.name;
			
			myCount.text = GameData.myWorldRank.count.ToString();
		}else
		{
			myRank.gameObject.SetActive(false);
			myName.text = "未联网";
			
			myCount.text = "未联网";
			
			weishangbang.SetActive(true);
		}
		// 加载
		updata();
		
		
		
		// 动画
		bg.color = new Color(1,1,1,0);
		// Entry animation start state: the background is transparent and the top bar sits at y 20,
		// later tweened to -20.
		top.rectTransform().anchoredPosition = new Vector2( top.rectTransform().anchoredPosition.x,20);
		
		
		yield return new WaitForSeconds(0.3f);
		// bg
		bg.DOColor(Color.white,0.3f);
		yield return new WaitForSeconds(0.3f);
		info.SetActive(true);
		top.rectTransform().DOAnchorPosY(-20,0.3f,false);
		
		yield return new WaitForSeconds(0.3f);
		// Hides the close button that leyuanScript.openOK activated, once the panel has finished
		// appearing.
		HUDControl.Instance.closeButton.SetActive(false);
		if(GameBean.ui_yindaoLeyuan == 0)
		{
			HUDControl.Instance.openYindao(601);
		}
		
	}
	
	
	public void updata()
	{
		// Destroy defers removal to the end of the frame, so childCount stays the same while this
		// loop runs.
		for (int i = 0; i < listParent.childCount; i++)
		{
			Destroy(listParent.GetChild(i).gameObject);
		}
		
		for (int i = 0; i < GameData.worldRank.Count; i++) 
		{
			GameObject toObj = Instantiate(Resources.Load("Prefabs/UI/Lobby/rank/rank_obj")) as GameObject;
			toObj.transform.SetParent(listParent);
			
			toObj.transform.rectTransform().localPosition = Vector3.zero;
			toObj.transform.rectTransform().localScale = Vector3.one;
			
			// Each row is named by its index into GameData.worldRank, which is also the id passed
			// to init.
			toObj.name = i.ToString();
			
			toObj.GetComponent<rankObj_Script>().init(i);
		}
	}

	public void setName()
	{
		Music.Instance().playSound("sg_click");
		GameData.openHUD("Prefabs/UI/Lobby/rank/setName_panel",HUDControl.Instance.parent,0);
		GameBean.ui_yindao = 800;
		hongdian.SetActive(false);
		SaveData.save();
	}
	
	public void up()
	{
		Music.Instance().playSound("sg_click");
		// A leyuanLv of 4 counts as the top level, so no upgrade panel opens.
		if(GameBean.leyuanLv >= 4)
		{
			
			MyTips.Instance.openTips("已满级");
			return;
		}
		// Passes false because this method has already played the click sound.
		close(false);
		
		HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(2));
		HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(2));
	}
	
	public void close(bool boo)
	{
		if(boo)
		{
			Music.Instance().playSound("sg_click");
		}
		
		// OnComplete restores the camera Animator only after the 0.8-second return tween has
		// finished.
		CameraMotion._instance.transform.DOLocalMove(CameraMotion._instance.cameraInitPos , 0.8f, false).OnComplete(openAnimator);
		info.SetActive(false);
		StartCoroutine(close1());
	}
	IEnumerator close1()
	{
		
		bg.DOColor (new Color(1,1,1,0), 1.0f);
		top.rectTransform().DOAnchorPosY(30,0.3f,false);
		
		// Waits past the 0.3-second top-bar tween before the panel object is destroyed.
		yield return new WaitForSeconds(0.5f);
		Destroy (this.gameObject);
	}
	
	private void openAnimator()
	{
		CameraMotion._instance.GetComponent<Animator>().enabled = true;
	}

	public void openGuize()
	{
		GameData.openHUD("Prefabs/UI/Lobby/guize2_panel",HUDControl.Instance.parent,0);
	}
	
}

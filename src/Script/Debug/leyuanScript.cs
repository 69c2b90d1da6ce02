/*
 * Decides whether the world-rank panel may open. click requires at least one star on the first
 * challenge level. When online, it either sets chongshiScript.type to 4 and requests the world
 * ranking, or, once rank data has been fetched, calls openOK directly. openOK stops the camera
 * Animator, tweens the camera above this object and opens the panel prefab.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;

public class leyuanScript : MonoBehaviour {

	private static leyuanScript _instance;
	
	public static leyuanScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new leyuanScript();
			}
			return _instance;
		}
	}


	public void Awake()
	{
		_instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void click()
	{
		// A starTiaozhan below 1 on level 0 means the first challenge stage has not been cleared.
		if(GameBean.levelBean[0].starTiaozhan < 1)
		{
			MyTips.Instance.openTips("完成挑战第1关解锁");
			return;
		}
		if(HttpUtility.IsHttpConnection())
		{
			// 打开乐园界面
			if(GameBean.upDataRank == false)
			{
				chongshiScript.type = 4;
				MyHttp.Instance.GetWorldTop_new();
			}else
			{
				openOK();
			}			
		}else
		{
			MyTips.Instance.openTips("网络不可用，请联网后再试！");
			// Only the first offline click writes these guide values and saves them.
			if(GameBean.ui_yindaoLeyuan == 0)
			{
				GameBean.ui_yindaoLeyuan = 1;
				
					GameBean.ui_yindao = 699;
				SaveData.save();
			}
		}
	}
	
	public void openOK()
	{
		Debug.Log ("进入乐园");
		TalkingDataControl.OnEvent_Once (TalkingDataControl.Event.world_rank);
		
		GameBean.upDataRank = true;
		HUDControl.Instance.closeButton.SetActive(true);
		// 移动摄像头
		CameraMotion._instance.GetComponent<Animator>().enabled = false;
		CameraMotion._instance.transform.DOLocalMove(transform.localPosition + new Vector3(0,3,0) , 0.5f, false);
		GameData.openHUD("Prefabs/UI/Lobby/rank/leyuan_panel",HUDControl.Instance.parent,0);
	}
	
}

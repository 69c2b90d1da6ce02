/*
 * When click is called, it enters the fishing pond, provided level index 3 has at least one star.
 * It enables the HUD close button, stops the camera's Animator and moves the camera 3 units above
 * this object over 0.5 s. It then opens the pond panel and starts guide 401 when ui_yindaoDiaoyu
 * is 0.
 */
using UnityEngine;
using DG.Tweening;

public class diaoyutanScript : MonoBehaviour {

	private static diaoyutanScript _instance;

	public static diaoyutanScript Instance{
		get{
			if(_instance==null)_instance=new diaoyutanScript();
			return _instance;
		}
	}

	public void Awake (){
		_instance=this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void click(){
		if (GameBean.levelBean [3].star < 1) {
			MyTips.Instance.openTips("完成剧情第4关解锁");
			return;
		}
		Debug.Log ("进入钓鱼潭");
		//打开虚拟UI界面
		HUDControl.Instance.closeButton.SetActive (true);
		//关闭动画
		CameraMotion._instance.GetComponent<Animator> ().enabled = false;
		CameraMotion._instance.transform.DOLocalMove ( transform.localPosition + new Vector3(0, 3f, 0),0.5f);
		GameData.openHUD ("Prefabs/UI/Lobby/diaoyutan/diaoyutan_panel", HUDControl.Instance.parent, 0);

		if (GameBean.ui_yindaoDiaoyu == 0) {
			HUDControl.Instance.openYindao(401);
		}
	}
}

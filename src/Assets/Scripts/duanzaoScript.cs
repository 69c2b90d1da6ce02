/*
 * Clicking this lobby object opens the duanzao_panel prefab once level one has a star, moves the
 * camera above the object, and advances the guide from step 101 to 102.
 */
using UnityEngine;
using DG.Tweening;

public class duanzaoScript : MonoBehaviour {
	private static duanzaoScript _instance;
	public static duanzaoScript Instance{
		get{
			if(_instance == null){
				_instance = new duanzaoScript();
			}
			return _instance;
		}
	}
	public void Awake(){
		_instance = this;
	}
	
	public void click(){
		if(GameBean.levelBean[0].star < 1){
			MyTips.Instance.openTips("完成剧情第1关解锁");
			return;
		}
		
		TalkingDataControl.OnEvent_Once(5);
		
		HUDControl.Instance.closeButton.SetActive(true);
		
		// Disabling the Animator stops it from driving the camera transform while the tween moves
		// it.
		CameraMotion._instance.GetComponent<Animator>().enabled = false;
		CameraMotion._instance.transform.DOLocalMove(transform.localPosition+new Vector3(0,3,0), 0.5f);
		
		GameData.openHUD("Prefabs/UI/Lobby/duanzao_panel", HUDControl.Instance.parent, 0);
		
		if(GameBean.ui_yindao == 101){
			HUDControl.Instance.openYindao(102);
		}
	}
}

/*
 * Opens the upgrade panel on click. It shows the close button, stops the camera Animator, tweens
 * the camera 3 units above this object and opens GameData.Instance.updtePanel. At guide step 1 it
 * also closes the guide dialog, resets highlight layers and hides the pointer.
 */
using UnityEngine;
using DG.Tweening;

public class shengjiScript : MonoBehaviour {

	private static shengjiScript _instance;
	
	public static shengjiScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new shengjiScript();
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
		HUDControl.Instance.closeButton.SetActive(true);
		// 移动摄像头
		CameraMotion._instance.GetComponent<Animator>().enabled = false;
		CameraMotion._instance.transform.DOLocalMove(transform.localPosition + new Vector3(0,3,0) , 0.5f, false);
		
		GameData.openHUD(GameData.Instance.updtePanel, HUDControl.Instance.parent, 0);
		
		if(GameBean.ui_yindao == 1)
		{
			DialogManager2D.Instance.closeDialog();
			HighLightControl.Instance.setObjLayerReset();
			
			HUDControl.Instance.yd_shouzhi.gameObject.SetActive(false);
		}
	}
}

/*
 * Drives the level-select map: it keeps a story row and a challenge row of level buttons, shows
 * each button's lock or star state, places an arrow over the current level and swaps the two rows
 * when the player switches mode. Start fills the button lists from the two rows' children, paints
 * their states, sets the arrow, colliders, activity marker and camera, then decides whether the
 * arrow model is visible. SwitchLevel tweens the rows into each other's positions and uses
 * canClick to block input until the tween ends. btnID and currentBtnPointTo are shared between the
 * arrow, camera and new-level methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ButtonContol : MonoBehaviour {
	/// <summary>
	/// Set in Start, so it is null until this component has started.
	/// </summary>
	public static ButtonContol Instance;
	/// <summary>
	/// 剧情按钮
	/// </summary>
	public GameObject JuQingButton;			
	/// <summary>
	/// 挑战按钮
	/// </summary>
	public GameObject TiaoZhanButton;			
	/// <summary>
	/// 箭头
	/// </summary>
	public GameObject JianTou;				
	/// <summary>
	/// 关卡活动按钮
	/// </summary>
	public GameObject XuanGuanHuoDong;		
	/// <summary>
	/// 剧情按钮按钮列表
	/// </summary>
	private List<GameObject> levelJuQingObjects = new List<GameObject> ();
	/// <summary>
	/// 挑战按钮按钮列表
	/// </summary>
	private List<GameObject> levelTiaoZhanObjects = new List<GameObject> ();	
	/// <summary>
	/// 解锁新关卡特效
	/// </summary>
	public GameObject OpenNewLevelEffect;
	/// <summary>
	/// 按钮是否可用
	/// </summary>
	private bool canClick = true;
	/// <summary>
	/// 当前对应对应的按钮ID
	/// </summary>
	public int btnID;
	/// <summary>
	/// 旋转剧情挑战下上浮协程
	/// </summary>
	private Coroutine HuoDongBindWithJianTou;
	/// <summary>
	/// 当前活动对应的关卡ID
	/// </summary>
	private static int HuoDongID = -1;
	/// <summary>
	/// 当前箭头指向的按钮ID
	/// </summary>
	private int currentBtnPointTo;
	/// <summary>
	/// 关卡活动按钮ID
	/// </summary>
	private int currentActivityIndex = -1;
	/// <summary>
	/// 修改目标贴图
	/// </summary>
	public Texture targetTexture;
	/// <summary>
	/// 修改按钮贴图之前的贴图
	/// </summary>
	private Texture beforeChangeTexture;
	 

	void Start ()
	{
		// GetButtonObject must run before RefreshButtonState, because the state loop indexes the
		// lists it fills.
		Instance = this;
		//获取对应物体
		GetButtonObject ();	
		//刷新按钮贴图
		RefreshButtonState ();	
		// For challenge mode the two rows trade places so the challenge row sits where the story
		// row normally is.
		if (GameBean.levelType == 1) 
		{
			//当前为挑战关卡，交换按钮位置
			Vector3 temp = JuQingButton.transform.position;
			JuQingButton.transform.position = TiaoZhanButton.transform.position;
			TiaoZhanButton.transform.position = temp;
			//初始化按钮碰撞体状态
			InitBoxCollider(1);		
			for (int i = 0; i < GameBean.levelBean.Count; i++) 
			{
				SetArrowPosition(levelTiaoZhanObjects, HUDControl.arrowIndexT);
			}
			if (HuoDongID == -1)
			{
				StartCoroutine(CheckParty ());
			}
			else
			{
				SetXuanGuanHuoDongPosInStart (HuoDongID,levelTiaoZhanObjects);
			}
		}
		else 
		{
			InitBoxCollider(0);		
			for (int i = 0; i < GameBean.levelBean.Count; i++) 
			{
				SetArrowPosition(levelJuQingObjects, HUDControl.arrowIndex);
			}
			XuanGuanHuoDong.SetActive(false);
		}
		SetXuanGuanCameraPos ();
		InitButtonArrowChildrenState ();

		Debug.Log (JianTou.transform.position);
	}

	/// <summary>
	/// Waits one second before reading the activity, then places the marker over the challenge
	/// button for the activity's map and caches that ID in HuoDongID, so later Starts place it at
	/// once without waiting.
	/// </summary>
	private IEnumerator CheckParty()
	{
		yield return new WaitForSeconds(1f);
		if (ActivityManager.Instance.activity_WZDW != null) 
		{
			if (HuoDongID == -1)
			{
				SetXuanGuanHuoDongPosInStart (ActivityManager.Instance.activity_WZDW.getMapID(), levelTiaoZhanObjects);
				HuoDongID = ActivityManager.Instance.activity_WZDW.getMapID ();
			}
		}
		else
		{
			XuanGuanHuoDong.SetActive (false);
		}
	}

	/// <summary>
	/// During the guide (ui_yindao below 300) or right after a new level of the current mode was
	/// unlocked, a button the arrow points at that is still unopened shows as locked and the arrow
	/// model is hidden. In every other case the arrow model is shown.
	/// </summary>
	void InitButtonArrowChildrenState()
	{
		if(GameBean.ui_yindao < 300 || ( (GameBean.levelType == 0 && WinScript.isNewJuqing) || (GameBean.levelType == 1 && WinScript.isNewTiaozhan) ))
		{
			if(GameBean.levelType == 0)
			{
				if (GameBean.levelBean [btnID].open == 0) 
				{
					SetButtonArrowChildren (false);
					ChangeNewLevelBTNModelState (0, -1);
				}
				else 
				{
					SetButtonArrowChildren (true);
				}
			}
			else 
			{
				if (GameBean.levelBean [btnID].openTiaozhan == 0) 
				{
					SetButtonArrowChildren (false);
					ChangeNewLevelBTNModelState (1, -1);
				}
				else 
				{
					SetButtonArrowChildren (true);
				}
			}
		}
		else 
		{
			SetButtonArrowChildren (true);
		}
	}

	/// <summary>
	/// type 0 picks the story row and any other value the challenge row. The button at btnID is set
	/// with SetButtonState, so the default -1 shows its lock child.
	/// </summary>
	public void ChangeNewLevelBTNModelState(int type, int i = -1)
	{
		if (type == 0) 
		{
			SetButtonState (i, levelJuQingObjects [btnID]);
		}
		else 
		{
			SetButtonState (i, levelTiaoZhanObjects [btnID]);
		}
	}

	void Update ()
	{
		// Checked every frame so the B key can restore a changed challenge-button texture.
		BackToBeforeTexture ();
	}

	/// <summary>
	/// 向上查找最近的未完成关卡ID
	/// </summary>
	private int getID() 
	{
		// Returns the first level with zero stars in the current mode, or the last level if every
		// level has stars. For example, stars of 3, 2, 0, 0 give 2, and 3, 3, 3 give 2. An empty
		// level list gives -1.
		int id = -1;
		// 检测剧情
		if(GameBean.levelType == 0) 
		{
			for (int i = 0; i < GameBean.levelBean.Count; i++) 
			{
				if(GameBean.levelBean[i].star == 0) 
				{
					id = i;
					break;
				}	
			}
		} 
		else 
		{
			// 检测挑战
			for (int i = 0; i < GameBean.levelBean.Count; i++) 
			{
				if(GameBean.levelBean[i].starTiaozhan == 0) 
				{
					id = i;
					break;
				}	
			}
		}
		
		if(id == -1) 
		{
			id = GameBean.levelBean.Count - 1;
		}
		return id;
	}

	/// <summary>
	/// 获取剧情挑战关卡按钮对象
	/// </summary>
	void GetButtonObject()
	{
		// Child order in each row is the level order, so list index i must match levelBean[i].
		for (int i = 0; i < JuQingButton.transform.childCount; i++) 
		{
			levelJuQingObjects.Add (JuQingButton.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < TiaoZhanButton.transform.childCount; i++) 
		{
			levelTiaoZhanObjects.Add (TiaoZhanButton.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// 设置关卡按钮地图的相机默认位置
	/// </summary>
	public void SetXuanGuanCameraPos()
	{
		{
			if (JianTou != null)
			{
				// Arrow targets below index 12 use the camera's initial position; higher ones make
				// the camera follow the arrow.
				if (currentBtnPointTo < 12) 
				{
					CameraInertiaMove.Instance.SetInitPos ();
				}
				else
				{
					CameraInertiaMove.Instance.FollowArrow (JianTou.transform);
				}
			}
		}
	}

	/// <summary>
	/// 刷新关卡按钮界面UI
	/// </summary>
	private void RefreshButtonState() 
	{
		Debug.Log (GameBean.levelBean.Count + "                        " + levelJuQingObjects.Count);
		// Both rows need at least as many children as there are levels, or the index goes out of
		// range.
		for (int i = 0; i < GameBean.levelBean.Count; i++) 
		{
			if(GameBean.ui_yindao < 300 || ( (GameBean.levelType == 0 && WinScript.isNewJuqing) || (GameBean.levelType == 1 && WinScript.isNewTiaozhan) ))
			{
				SetButtonState(GameBean.levelBean[i].star, levelJuQingObjects[i]);
				SetButtonState(GameBean.levelBean[i].starTiaozhan, levelTiaoZhanObjects[i]);
			}
			else 
			{
				// Outside the guide and new-unlock case, the button stored under buttonIndex or
				// buttonIndexT is forced to state 1 and shows its completed child, whatever its
				// stars are.
				SetButtonState(PlayerPrefs.GetInt("buttonIndex",0) == i ? 1 : GameBean.levelBean[i].star, levelJuQingObjects[i]);
				SetButtonState(PlayerPrefs.GetInt("buttonIndexT",0) == i ? 1 : GameBean.levelBean[i].starTiaozhan, levelTiaoZhanObjects[i]);
			}
		}
	}

	/// <summary>
	/// 设置箭头位置，参数为：（具体的按钮列表，具体的每个关卡的key）
	/// </summary>
	void SetArrowPosition(List<GameObject> buttonList, int key) 
	{
		// Under the guide or new-unlock condition, or when key is 0, the target is the first level
		// without stars. Otherwise the stored key is used and the arrow model is shown.
		int i;
		if(GameBean.ui_yindao < 300 || ( (GameBean.levelType == 0 && WinScript.isNewJuqing) || (GameBean.levelType == 1 && WinScript.isNewTiaozhan) || key == 0) )
		{
			i = getID();
		}
		else
		{
			i = key;
			SetButtonArrowChildren (true);
		}
		// The arrow floats 0.65 units above the chosen button. btnID and currentBtnPointTo are
		// updated together for the camera and new-level logic.
		JianTou.transform.position = new Vector3(buttonList[i].transform.position.x, 
		buttonList[i].transform.position.y + 0.65f, buttonList[i].transform.position.z); 
		btnID = i;
		currentBtnPointTo = i;
	}
	/// <summary>
	/// 设置箭头位置，参数为：（箭头指向的某个关卡的位置， 具体的当前按钮属于剧情按钮还是挑战按钮）
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetArrowPosition(int index, int level) 
	{
		// level 0 means the story row and anything else the challenge row. Unlike the list
		// overload, this one leaves btnID unchanged.
		if (level == 0) 
		{
			JianTou.transform.position = new Vector3(levelJuQingObjects[index].transform.position.x,
				levelJuQingObjects[index].transform.position.y + 0.65f, levelJuQingObjects[index].transform.position.z);
		}
		else 
		{
			JianTou.transform.position = new Vector3(levelTiaoZhanObjects[index].transform.position.x, 
				levelTiaoZhanObjects[index].transform.position.y + 0.65f, levelTiaoZhanObjects[index].transform.position.z);
		}
		Debug.Log ("<color=yellow>" + JianTou.transform.position + "</color>");
		currentBtnPointTo = index;
	}
	/// <summary>
	/// 设置单个关卡按钮的状态
	/// 索引0锁，1对应未完成1星，2对应除了当前关卡之外已完成的关卡
	/// </summary>
	private void SetButtonState(int activedIndex, GameObject button)
	{
		// Expects at least three children: 0, 1 and 2. A negative value shows child 0, zero shows
		// child 1 and any positive value shows child 2. For example, a level with 0 stars shows
		// child 1.
		for (int i = 0; i < 3; i++) 
		{
			button.transform.GetChild (i).gameObject.SetActive (false);
		}
		if(activedIndex < 0) 
		{
			button.transform.GetChild (0).gameObject.SetActive(true);
		}
		else if(activedIndex == 0) 
		{
			button.transform.GetChild (1).gameObject.SetActive(true);
		}
		else 
		{
			button.transform.GetChild (2).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// 切换关卡按钮
	/// </summary>
	public void SwitchLevel(int time = 1)
	{
		// canClick blocks re-entry while the rows are moving, and the arrow is hidden during the
		// move.
		if(canClick)
		{
			canClick = false;
			JianTou.gameObject.SetActive(false);
			if (GameBean.levelType == 0) 
			{
				SetArrowPosition(levelTiaoZhanObjects, HUDControl.arrowIndex);
				XuanGuanHuoDong.SetActive(false);
			}
			else 
			{
				SetArrowPosition(levelJuQingObjects, HUDControl.arrowIndexT);
				if (ActivityManager.Instance.activity_WZDW != null) 
				{
					SetXuanGuanHuoDongPos (ActivityManager.Instance.activity_WZDW.getMapID (), levelJuQingObjects);
				} 
			}

			for (int i = 0; i < JuQingButton.transform.childCount; i++) 
			{
				// After the story collider is flipped, the challenge collider gets the opposite of
				// the story collider's new value, so only one row stays clickable. This assumes
				// both rows have the same child count.
				JuQingButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = ! JuQingButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled;
				TiaoZhanButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = ! JuQingButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled;
			}

			// Both end positions are read when the tweens are created, before either row moves, so
			// the rows swap places over time seconds. Only this tween re-shows the arrow.
			DOTween.To (() => JuQingButton.transform.position, x => JuQingButton.transform.position = x, 
				TiaoZhanButton.transform.position, time).OnComplete (() => {
					canClick = true;
					JianTou.gameObject.SetActive (true);
				});
			
			DOTween.To (() => TiaoZhanButton.transform.position, x => TiaoZhanButton.transform.position = x,
				JuQingButton.transform.position, time).OnComplete (() =>{
					canClick = true;
				});
		}
	}

	/// <summary>
	/// 是否允许点击按钮
	/// </summary>
	public bool CanClickButton()
	{
		return canClick;
	}

	/// <summary>
	/// 初始化按钮碰撞体，仅提供给箭头所指向的按钮进行碰撞检测
	/// </summary>
	void InitBoxCollider(int levelType) 
	{
		// Activates colliders on one row only, so taps reach just the row currently in front.
		if (levelType == 0) 
		{
			for (int i = 0; i < JuQingButton.transform.childCount; i++) 
			{
				JuQingButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = true;
				TiaoZhanButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
			}
		}
		else 
		{
			for (int i = 0; i < JuQingButton.transform.childCount; i++)
			{
				JuQingButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
				TiaoZhanButton.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = true;
			}
		}
	}

	/// <summary>
	/// 设置关卡活动UI的坐标
	/// </summary>
	void SetXuanGuanHuoDongPos(int index, List<GameObject> buttonList)
	{
		// A map ID of -1 hides the activity marker. Otherwise the marker moves above the button at
		// index, and MonitorHuoDongObj reveals it once the arrow reappears.
		if (ActivityManager.Instance.activity_WZDW.getMapID () == -1) 
		{
			XuanGuanHuoDong.SetActive (false);
			return;
		}	
		HuoDongBindWithJianTou = StartCoroutine (MonitorHuoDongObj ());
		currentActivityIndex = index;
		XuanGuanHuoDong.transform.position = new Vector3 (buttonList [index].transform.position.x,
			buttonList [index].transform.position.y + 0.65f, buttonList [index].transform.position.z);
	}

	/// <summary>
	/// 初始化关卡活动按钮的坐标
	/// </summary>
	void SetXuanGuanHuoDongPosInStart(int index, List<GameObject> buttonList)
	{
		// Same placement as SetXuanGuanHuoDongPos, but without waiting for the arrow, for use
		// during start-up.
		if (ActivityManager.Instance.activity_WZDW.getMapID () == -1) 
		{
			XuanGuanHuoDong.SetActive (false);
			return;
		}	
		currentActivityIndex = index;
		XuanGuanHuoDong.transform.position = new Vector3 (buttonList [index].transform.position.x,
			buttonList [index].transform.position.y + 0.65f, buttonList [index].transform.position.z);
	}

	/// <summary>
	/// 旋转剧情挑战按钮时，关卡活动按钮跟随箭头浮动
	/// </summary>
	private IEnumerator MonitorHuoDongObj()
	{
		while (true) 
		{
			// Polls each frame until the arrow is active again, which happens when the SwitchLevel
			// tween completes.
			if (JianTou.activeSelf) 
			{
				XuanGuanHuoDong.SetActive (true);
				break;
			}
			yield return null;
		}
		StopCoroutine (HuoDongBindWithJianTou);
	}

	/// <summary>
	/// 修改关卡挑战按钮贴图
	/// </summary>
	private void ChangeButtonTexture(int index)
	{
		// Swaps the texture only on the first active state child of the challenge button, and
		// remembers the old texture so BackToBeforeTexture can restore it.
		for (int i = 0; i < 3; i++) 
		{
			if(levelTiaoZhanObjects[index].transform.GetChild(i).gameObject.activeInHierarchy == true) 
			{
				beforeChangeTexture = levelTiaoZhanObjects [index].transform.GetChild (i).GetComponent<MeshRenderer> ().material.mainTexture;
				levelTiaoZhanObjects [index].transform.GetChild (i).GetComponent<MeshRenderer> ().material.mainTexture = targetTexture;
				break;
			}
		}
	}

	/// <summary>
	/// 按钮材质复原
	/// </summary>
	private void BackToBeforeTexture()
	{
		// Restores the remembered texture on the activity's challenge button, only once an
		// activity index has been set.
		if(Input.GetKeyDown(KeyCode.B) && currentActivityIndex >= 0)
		{
			for (int i = 0; i < 3; i++) 
			{
				if(levelTiaoZhanObjects[currentActivityIndex].transform.GetChild(i).gameObject.activeInHierarchy == true) 
				{
					levelTiaoZhanObjects [currentActivityIndex].transform.GetChild (i).GetComponent<MeshRenderer> ().material.mainTexture = beforeChangeTexture;
					break;
				}
			}
		}
	}

	/// <summary>
	/// 播放解锁新关卡特效
	/// </summary>
	public void PlayOpenNewLevelEffect(int ID, int type)
	{
		switch (type) 
		{
		case 0:
			// Plays only while the level is still unopened. It spawns the effect at the button,
			// destroys it after three seconds, marks the level as opened and saves, so repeated
			// calls do nothing.
			if (GameBean.levelBean [ID].open == 0) 
			{
				GameObject OpenNewLevelEffectInstance = Instantiate (OpenNewLevelEffect, 
					levelJuQingObjects [ID].transform.position, Quaternion.identity);
				Destroy (OpenNewLevelEffectInstance, 3);
				GameBean.levelBean [ID].open = 1;
				SaveData.save ();
			}
			break;
		case 1:
			if (GameBean.levelBean [ID].openTiaozhan == 0) 
			{
				GameObject OpenNewLevelEffectInstance = Instantiate (OpenNewLevelEffect, 
					levelTiaoZhanObjects [ID].transform.position, Quaternion.identity);
				Destroy (OpenNewLevelEffectInstance, 3);
				GameBean.levelBean [ID].openTiaozhan = 1;
				SaveData.save ();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 根据新手进度修改箭头模型状态
	/// </summary>
	private void SetButtonArrowChildren(bool _bool)
	{
		for (int i = 0; i < JianTou.transform.childCount; i++) 
		{
			JianTou.transform.GetChild (i).gameObject.SetActive (_bool);
		}
	}

	/// <summary>
	/// 显示箭头模型
	/// </summary>
	public IEnumerator ShowArrowModel()
	{
		// The 0.9 second delay comes before the arrow model appears; then the button at btnID is
		// set to state 0 and shows its one-star child.
		yield return new WaitForSeconds (0.9f);
		for (int i = 0; i < JianTou.transform.childCount; i++) 
		{
			JianTou.transform.GetChild (i).gameObject.SetActive (true);
		}
		ChangeNewLevelBTNModelState (GameBean.levelType, 0);
	}
}

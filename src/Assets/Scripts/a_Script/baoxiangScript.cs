/*
 * Handles a click that opens a panel. If the third entry of GameBean.levelBean has no star, it
 * shows a tip and stops; otherwise it logs an event, shows the close button, halts the camera
 * Animator, tweens the camera toward this object, opens the panel prefab and moves guide step 301
 * on to 302.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class baoxiangScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance returns the scene object once it has woken.
    /// </summary>
    private static	baoxiangScript	_instance;
	
    public static	baoxiangScript	Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new baoxiangScript();
            }
            return _instance;
        }
    }
    
    public		void		Awake()
    {
        _instance = this;
    }
    
    //Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
        
    }
    
    public void click()
    {
        // Index 2 is the third entry; a star count of zero blocks entry.
        if(GameBean.levelBean[2].star < 1)
        {
            MyTips.Instance.openTips("完成剧情第3关解锁");
            return;
        }
        Debug.Log("进入宝箱");
        TalkingDataControl.OnEvent_Once(10);
        HUDControl.Instance.closeButton.SetActive(true);
        CameraMotion._instance.GetComponent<Animator>().enabled = false;
        // Over 1 second, the camera moves 3 units above this object's local position, so (2,0,5)
        // gives (2,3,5).
        CameraMotion._instance.transform.DOLocalMove(transform.localPosition+new Vector3(0,3,0),1f);
        GameData.openHUD("Prefabs/UI/Lobby/baowuku/baoxiang_panel",HUDControl.Instance.parent,0);
        // The guide advances only from step 301.
        if(GameBean.ui_yindao == 301)
        {
            HUDControl.Instance.openYindao(302);
        }
    }
}

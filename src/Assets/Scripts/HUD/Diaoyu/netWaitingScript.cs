/*
 * Waiting overlay timed against the shared counter SaveData.miao. openWaiting shows obj, hides the
 * spinner and records the counter. While obj is active and the counter is more than 3 past that
 * mark, the spinner shows and turns. Once the counter is more than 10 past, the overlay closes
 * and, if chongshiScript.type is above -1, the chongshiPanel prefab opens under this transform.
 */
using UnityEngine;

public class netWaitingScript : MonoBehaviour {
	
	private static netWaitingScript _instance;
	
	
	public GameObject obj;
	public GameObject dengdai;
	
	private int id;
	
	private int time;
	
	private int miao;
	
	public static netWaitingScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new netWaitingScript();
			}
			return _instance;
		}
	}
	
	
	public void Awake()
	{
		_instance = this;
		
		
	}
	
	
	// Use this for initialization
	void Start () {
		miao=SaveData.miao;
	}
	
	// Update is called once per frame
	void Update () {
		if(obj.activeSelf){
			if(miao<SaveData.miao-3){
			dengdai.SetActive(true);
			
			
			
			time++;
			
			if(time%6==0){
				
				id++;
				
				if(id>=9){
					// id cycles 0 to 8, so the angle steps from 0 to -360 by -45, one step every 6
					// frames.
					id=0;
				}
				dengdai.transform.GetChild(0).GetComponent<RectTransform>().rotation=Quaternion.Euler(0,0,-id*45);
			}
			}
			
			if(miao<SaveData.miao-10){
				miao=SaveData.miao;
				dengdai.SetActive(false);
				
				closeWaiting();
				if(chongshiScript.type>-1){
					
					openChongshi();
					
				}
				
			}
		}	
	}
	
	public void openWaiting(){
		
		obj.SetActive(true);
		dengdai.SetActive(false);
		miao=SaveData.miao;
		
	}
	public void closeWaiting(){
		obj.SetActive(false);
		
	}
	
	public void openChongshi(){
		GameData.openHUD("Prefabs/UI/Public/chongshiPanel", transform, 0);
	}
}

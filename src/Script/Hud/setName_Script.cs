/*
 * Edits the player's rank nickname. Start preloads the current name. queding rejects names that
 * are empty, unchanged or contain sensitive words, and when online it sets chongshiScript.type to
 * 5 and sends the new name. setNameOK closes the dialog and copies GameData.myWorldRank.name into
 * the rank panel. suiji builds a random name.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;
using UnityEngine.UI;

public class setName_Script : MonoBehaviour {


	private static setName_Script _instance;
	
	public static setName_Script Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new setName_Script();
			}
			return _instance;
		}
	}
	
	public void Awake()
	{
		_instance = this;
	}
	
	public InputField myName;

	// Use this for initialization
	void Start () 
	{
		myName.text = GameData.myWorldRank.name;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void close(bool boo)
	{
		if(boo)
		{
			Music.Instance().playSound("sg_click");
		}
		
		
		// Closing is handed to the openZijiemian component on the first child rather than
		// destroying this object here.
		transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
	}
	
	public void queding()
	{
		Music.Instance().playSound("sg_click");
		// Stops on a null or empty field before any comparison or network call.
		if(myName.text == null || myName.text.Length < 1)
		{
			
			MyTips.Instance.openTips("请输入昵称");
			return;
		}
		
		if(myName.text.Equals(GameData.myWorldRank.name))
		{
			MyTips.Instance.openTips("昵称相同");
			return;
		}
		
		if(MinGanCi.Instant.isMinGan(myName.text))
		{
			MyTips.Instance.openTips("昵称包含敏感字，无法使用！");
			return;
		}
		if(HttpUtility.IsHttpConnection())
		{
			
			chongshiScript.type = 5;
			
			MyHttp.Instance.GetUpName_new(myName.text);
		}else
		{
			MyTips.Instance.openTips("网络不可用，请联网后再试！");
		}
	}

	public void setNameOK()
	{
		close(false);
		leyuan_panel_Script.Instance.myName.text = GameData.myWorldRank.name;
	}
		
	public void suiji()
	{
		// Joins element 0 of one random suijiName entry with element 1 of a separately drawn
		// entry. Next excludes its upper bound, so every index is valid.
		myName.text = GameData.suijiName[GameBean.rand.Next(0,GameData.suijiName.Count)][0] + GameData.suijiName[GameBean.rand.Next(0,GameData.suijiName.Count)][1];
	}
	
}

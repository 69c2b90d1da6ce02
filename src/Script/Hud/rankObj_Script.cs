/*
 * Fills one row of the world-rank list from GameData.worldRank[id]. Places 0 to 2 get a medal
 * sprite from the panel's rank array at its native size, and lower places show the 1-based rank as
 * text. The row also shows name, score and level progress. It then lays out one to three portrait
 * images, whose first slot moves further left as more portraits are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class rankObj_Script : MonoBehaviour {

	public Image rankNum;
	
	
	public Text rankNum1;
	
	public Text rankName;
	
	public Text jifen;
	
	public Text guan;
	
	/// <summary>
	/// Three portrait slots. init hides slots 1 and 2 and enables them according to the length of
	/// hasBearID.
	/// </summary>
	public Image[] touxiang;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void init(int id)
	{
		// Rank 2 uses the rank[2] sprite, while rank 3 falls through and shows the text "4".
		if(GameData.worldRank[id].rank < 3)
		{
			rankNum.gameObject.SetActive(true);
			rankNum1.gameObject.SetActive(false);
			
			rankNum.sprite = leyuan_panel_Script.Instance.rank[GameData.worldRank[id].rank];
			
			rankNum.SetNativeSize();
		}else
		{
			rankNum.gameObject.SetActive(false);
			rankNum1.gameObject.SetActive(true);
			
			rankNum1.text = (GameData.worldRank[id].rank + 1).ToString();
		}
		
		rankName.text = GameData.worldRank[id].name;
		
		jifen.text = GameData.worldRank[id].count.ToString();
		
		guan.text = GameData.worldRank[id].levelJindu.ToString ();
		// Resetting the extra slots first means only the slots enabled by the count below stay
		// visible.
		touxiang[1].gameObject.SetActive(false);
		touxiang[2].gameObject.SetActive(false);
		
		// Slot 0's x moves from 105 to 86 to 64 for one, two or three portraits. Any other count
		// leaves slot 0 at its prefab position and sprite.
		if(GameData.worldRank[id].hasBearID.Count == 1)
		{
			touxiang[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(105,touxiang[0].GetComponent<RectTransform>().anchoredPosition.y);
			touxiang[0].sprite = leyuan_panel_Script.Instance.touxiang[GameData.worldRank[id].hasBearID[0]];
			
		}else if(GameData.worldRank[id].hasBearID.Count == 2)
		{
			touxiang[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(86,touxiang[0].GetComponent<RectTransform>().anchoredPosition.y);
			touxiang[1].gameObject.SetActive(true);
			touxiang[0].sprite = leyuan_panel_Script.Instance.touxiang[GameData.worldRank[id].hasBearID[0]];
			touxiang[1].sprite = leyuan_panel_Script.Instance.touxiang[GameData.worldRank[id].hasBearID[1]];
		}else if(GameData.worldRank[id].hasBearID.Count == 3)
		{
			touxiang[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(64,touxiang[0].GetComponent<RectTransform>().anchoredPosition.y);
			touxiang[1].gameObject.SetActive(true);
			touxiang[2].gameObject.SetActive(true);
			touxiang[0].sprite = leyuan_panel_Script.Instance.touxiang[GameData.worldRank[id].hasBearID[0]];
			touxiang[1].sprite = leyuan_panel_Script.Instance.touxiang[GameData.worldRank[id].hasBearID[1]];
			touxiang[2].sprite = leyuan_panel_Script.Instance.touxiang[GameData.worldRank[id].hasBearID[2]];
		}
		
		
	}
	
	public void openGuize()
	{
		GameData.openHUD("Prefabs/UI/Lobby/guize2_panel",HUDControl.Instance.parent,0);
	}
	
}

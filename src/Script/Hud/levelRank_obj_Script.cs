/*
 * Fills one ranking row from GameData.levelRank[id]: ranks 0 to 2 show a sprite from
 * levelInfo_Script.Instance.rank, and later ranks show a number, along with the name, score and
 * hero portrait.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelRank_obj_Script : MonoBehaviour {

	public Image rankNum;

	public Text rankNum1;

	public Text rankName;

	public Text jifen;

	public Image touxiang;

	public void init(int id)
	{
		if(GameData.levelRank[id].rank < 3)
		{
			rankNum.gameObject.SetActive(true);
			rankNum1.gameObject.SetActive(false);
			rankNum.sprite = levelInfo_Script.Instance.rank[GameData.levelRank[id].rank];
			rankNum.SetNativeSize();
		}else
		{
			rankNum.gameObject.SetActive(false);
			rankNum1.gameObject.SetActive(true);
			// Ranks are zero-based, so rank 3 is shown as 4.
			rankNum1.text = (GameData.levelRank[id].rank + 1).ToString();
		}
		rankName.text = GameData.levelRank[id].name;
		jifen.text = GameData.levelRank[id].count.ToString();
		touxiang.sprite = levelInfo_Script.Instance.heroSprite[GameData.levelRank[id].mapBearID];
	}
}

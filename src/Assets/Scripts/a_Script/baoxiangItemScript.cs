/*
 * Sets one reward's icon by type index into iconSprite and shows the count as x followed by n.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开宝箱获得的物品 图标和数量
/// </summary>
public class baoxiangItemScript : MonoBehaviour {

	public Sprite[] iconSprite;
	public Image icon;
	public Text num;

	public void init(int type, int n)
	{
		icon.sprite = iconSprite[type];
		num.text = "x" + n;
	}
}

/*
 * Fills the lose panel for the fish in DiaoyuHUDControl.Instance.zhongyuID: its icon, scale and
 * name, plus the price and currency that GameData.diaoyuLose lists for it. It then counts the loss
 * and saves. The buttons start a new round, open the win panel directly, or leave the pond with
 * the rod upgrade flag set.
 */
using UnityEngine;
using UnityEngine.UI;

public class diaoyutanLose_Script : MonoBehaviour {

	public Sprite[] nameSprite;

	public Image yuIcon;
	public Image yuName;
	public Image huodeType;
	public Text huodePrice;

	//鱼的缩放值
	private float[] size={1.2f,0.96f,0.96f,0.9f,0.6f};

	// Use this for initialization
	void Start () {
		init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void init(){
		yuIcon.sprite = DiaoyuHUDControl.Instance.yuSprite [DiaoyuHUDControl.Instance.zhongyuID];
		yuIcon.SetNativeSize ();
		// The fish id indexes yuSprite, nameSprite, size and diaoyuLose alike; size has five
		// entries, so ids run from 0 to 4.
		yuIcon.rectTransform.localScale = new Vector2 (size [DiaoyuHUDControl.Instance.zhongyuID], size [DiaoyuHUDControl.Instance.zhongyuID]);
		
		yuName.sprite =nameSprite[DiaoyuHUDControl.Instance.zhongyuID];
		yuName.SetNativeSize ();

		// Type 0 shows the gold icon and any other type shows the diamond icon.
		if (GameData.diaoyuLose [DiaoyuHUDControl.Instance.zhongyuID].type == 0) {
			huodeType.sprite= GameData.Instance.iconGold;
		} else {
			huodeType.sprite= GameData.Instance.iconDiamond;
		}

		huodePrice.text = GameData.diaoyuLose[DiaoyuHUDControl.Instance.zhongyuID].price.ToString();

		GameBean.diaoyuLoseNum ++;
		SaveData.save ();
	}

	/// <summary>
	/// 继续
	/// </summary>
	public void jixu(){
		Music.Instance().playSound("sg_click");
		close (false);
		DiaoyuHUDControl.Instance.init ();
	}
	
	
	/// <summary>
	/// 直接获得
	/// </summary>
	public void zhijiehuode(){
		Debug.Log ("直接获得");
		//获得并关闭
		Music.Instance().playSound("sg_click");
		close (false);
		// The win panel's Start adds the fish to the owned count, so this path also grants the
		// fish.
		GameData.openHUD ("Prefabs/UI/Lobby/diaoyutan/diaoyutanWin_panel", DiaoyuHUDControl.Instance.parent, 0);
	}

	/// <summary>
	/// 强化钓竿
	/// </summary>
	public void up(){
		Music.Instance().playSound("sg_click");
		// At rod level 4 or higher the upgrade is refused with a tip; otherwise the upgrade flag
		// is set and the pond is left.
		if (GameBean.diaoyutanLv >= 4) {
			MyTips.Instance.openTips ("已满级");
		} else {
			HUDControl.upDiaoyutan=true;
			DiaoyuHUDControl.Instance.exit(false);
		}
	}
	
	/// <summary>
	/// 关闭
	/// </summary>
	public void close(bool boo){
		transform.GetChild (0).GetComponent <openZijiemian>().closeObj (); ;
		// Passing true also leaves the pond after closing.
		if (boo) {
						Music.Instance ().playSound ("sg_click");
						DiaoyuHUDControl.Instance.exit (false);
				}
	}
}

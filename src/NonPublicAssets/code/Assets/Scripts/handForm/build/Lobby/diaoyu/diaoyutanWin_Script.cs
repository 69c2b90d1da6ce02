/*
 * Shows the catch result. Its Start adds the current fish to the owned count and records task and
 * achievement progress. It then animates the icon from y -1000 at scale 3.6 down to the fish's
 * size before showing the name and fireworks. The upgrade button appears only below rod level 4,
 * with price and currency from GameData.diaoyutan at that level. Continue and upgrade need
 * tutorial step 499, and close needs 412.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class diaoyutanWin_Script : MonoBehaviour {

	//全局对象
	private static diaoyutanWin_Script _instance;

	public static diaoyutanWin_Script Instance{
		get{
			if(_instance==null){
				_instance=new diaoyutanWin_Script();
			}
			return _instance;
		}
	}

		//鱼的图片名称
		public Sprite[] nameSprite;
	
		public Image yuIcon;
		public Image yuName;
		public Image upType;
	
		public Text upPrice;
		
		public RectTransform jixuButton;
		//强化钓竿按钮
		public GameObject upButton;


	//爆炸烟花效果
	public GameObject texiao;
	//关闭按钮
	public Transform closeButton;
	
		//鱼的缩放值
		private float[] size={1.2f,0.96f,0.96f,0.9f,0.6f};

	public void Awake(){

		_instance = this;
		
	}

	

	// Use this for initialization
	void Start () {
		texiao.SetActive (false);
		StartCoroutine (init());
	}
	
	// Update is called once per frame
	void Update () {
	}

	public IEnumerator init(){
		//设置获得
		GameBean.yuBean [DiaoyuHUDControl.Instance.zhongyuID].count++;
		GameData.Instance.setRenwu(2,1);
		GameData.Instance.setChengjiu (4,1);
		// Fish ids 0 and 4 each also count toward an achievement of their own.
		if(DiaoyuHUDControl.Instance.zhongyuID==0){
						GameData.Instance.setChengjiu (6,1);
				}else if(DiaoyuHUDControl.Instance.zhongyuID==4){
						GameData.Instance.setChengjiu (7,1);
				}

				yuName.sprite =nameSprite[DiaoyuHUDControl.Instance.zhongyuID];
				yuName.SetNativeSize ();
				yuName.gameObject.SetActive (false);
		
				yuIcon.sprite = DiaoyuHUDControl.Instance.yuSprite [DiaoyuHUDControl.Instance.zhongyuID];
				yuIcon.SetNativeSize ();
				yuIcon.rectTransform.anchoredPosition = new Vector2 (yuIcon.rectTransform.anchoredPosition.x, -1000);
				yuIcon.rectTransform.localScale = new Vector2 (3.6f, 3.6f);

				// At rod level 4 the upgrade button hides and the continue button moves to x 0 to
				// take its place.
				if (GameBean.diaoyutanLv < 4) {
						upButton.SetActive (true);
						if (GameData.diaoyutan [GameBean.diaoyutanLv].xiaohaoType == 0) {
								upType.sprite = GameData.Instance.iconGold;
						} else {
								upType.sprite = GameData.Instance.iconDiamond;
						}
						upPrice.text = GameData.diaoyutan [GameBean.diaoyutanLv].price.ToString ();
				} else {
						upButton.SetActive (false);
						jixuButton.anchoredPosition = new Vector2 (0, jixuButton.anchoredPosition.y);
				}
				// Timing: 0.3 s wait, 0.5 s rise to y 31, then 0.5 s shrink with InCubic easing;
				// the name and fireworks appear 1.3 s after Start.
				yield return new WaitForSeconds (0.3f);

				yuIcon.rectTransform.DOAnchorPosY (31, 0.5f);
		yield return new WaitForSeconds(0.5f);
		yuIcon.rectTransform.DOScale (size[DiaoyuHUDControl.Instance.zhongyuID], 0.5f).SetEase (Ease.InCubic);
		Music.Instance().playSound("sg_fish_up");
		yield return new WaitForSeconds(0.5f);

		yuName.gameObject.SetActive (true);
				//爆炸烟花特效
				texiao.SetActive (true);
		// At step 411 the guide moves on to the close button.
		if (GameBean.ui_yindao == 411) {
			DiaoyuHUDControl.Instance.openYindao(412);
		}

	}

	/// <summary>
	/// 继续钓鱼
	/// </summary>
	public void jixu(){
		// Continue and upgrade do nothing until the tutorial step reaches 499.
		if (GameBean.ui_yindao < 499)
			return;

		Music.Instance().playSound("sg_click");
		close (false);
		DiaoyuHUDControl.Instance.init ();
	}
	
	/// <summary>
	/// 强化钓竿
	/// </summary>
	public void up(){
		if (GameBean.ui_yindao < 499)
			return;

		Music.Instance().playSound("sg_click");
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
		// Close works from step 412 on; at 412 it advances the guide to 413 before closing, which
		// also unlocks exit.
		if (GameBean.ui_yindao < 412)
			return;
		if (GameBean.ui_yindao == 412) {
			DiaoyuHUDControl.Instance.openYindao(413);
		}
		transform.GetChild (0).GetComponent <openZijiemian>().closeObj ();
		// Passing true also leaves the pond after closing.
		if (boo) {
			Music.Instance ().playSound ("sg_click");
			DiaoyuHUDControl.Instance.exit (false);
		}
	}
}

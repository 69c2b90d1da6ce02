/*
 * Share panel. init either fills in the player's avatar, name, level number, score and rank, or
 * hides them and shows the not-connected markers when no rank is given. Either way it then starts
 * an upload coroutine. move plays the entry animation, the two share buttons call
 * SdkControl.showWX with false or true, and close destroys the panel outright instead of animating
 * it away.
 */
using UnityEngine;
using System.Collections; 
using UnityEngine.UI;
using DG.Tweening;

public class fenxiangScript : MonoBehaviour {
	private static fenxiangScript _instance;
	public Sprite[] touxiangSprite;
	public Image touxiang;
	public Image image;
	public Text myName;
	public Text levelID;
	public Text count;
	public Text rank;
	public GameObject[] weilianwang;
	public RectTransform[] fenxiangButton;
	public static fenxiangScript Instance
	{
		get{ 
			if (_instance == null) {
				_instance = new fenxiangScript();
			}
			return _instance;
		}
	}

		/// <summary>
		/// Registers this panel as the shared instance, so Instance returns whichever panel woke
		/// last.
		/// </summary>
		public void Awake(){
			_instance = this;
		}
	
		/// <summary>
		/// Every time the panel is enabled, the not-connected markers are hidden again; init shows
		/// them only for a negative rank.
		/// </summary>
		void OnEnable () {
			for(int i=0;i<weilianwang.Length;i++){
				weilianwang[i].SetActive(false);
			}
		}
		
		void Update () {
			
		}

		/// <summary>
		/// A paiming of -1 or less means there is no rank: all player fields are hidden and the
		/// weilianwang objects are shown instead.
		/// </summary>
		public void init(int paiming,int defen){
		if(paiming>-1){
			touxiang.gameObject.SetActive(true);
			touxiang.sprite = touxiangSprite[GameRunSetting.getBearID()];
			myName.text = GameData.myWorldRank.name;
			// The level number shown is the one-based list position, so index 0 shows "1". The
			// loop has no break, so if guan repeats, the last match wins.
			for(int i=0;i<GameData.level.Count;i++){
				if(GameBean.guanID == GameData.level[i].guan){
					levelID.text = (i+1)+"";
				} 
			}
			count.text = defen+"";
			rank.text = paiming+"";
		}else{
			touxiang.gameObject.SetActive(false);
			myName.gameObject.SetActive(false);
			levelID.gameObject.SetActive(false);
			count.gameObject.SetActive(false);
			rank.gameObject.SetActive(false);
			for(int i=0;i<weilianwang.Length;i++){
				weilianwang[i].SetActive(true);
			}
		}
		Debug.Log("分享界面打开");
		StartCoroutine(FrameworkInit.Instance.UploadPNG());
		}

		public void move(){
			StartCoroutine(move1());
		}
		/// <summary>
		/// The buttons drop to y -100 while the image scales to one and moves to y 33 over one
		/// second. After that second, the buttons rise to y 40 over half a second.
		/// </summary>
		IEnumerator move1(){
			fenxiangButton[0].anchoredPosition = new Vector2(fenxiangButton[0].anchoredPosition.x,-100);
			fenxiangButton[1].anchoredPosition = new Vector2(fenxiangButton[1].anchoredPosition.x,-100);
			image.transform.DOScale(Vector2.one,1);
			image.rectTransform().DOAnchorPosY (33,1);
			yield return new WaitForSeconds(1);
			fenxiangButton[0].DOAnchorPosY(40,0.5f);
			fenxiangButton[1].DOAnchorPosY(40,0.5f);
		}

		public void fenxiang1(){
			Music.Instance().playSound("sg_click");
			SdkControl._Instance.showWX(false);
		}
		
		public void fenxiang2(){
			Music.Instance().playSound("sg_click");
			SdkControl._Instance.showWX(true);
		}

		public void close(bool boo){
			if(boo){
				Music.Instance().playSound("sg_click");
			}
			Destroy(gameObject);
		}
}

/*
 * New-weapon panel. It pauses the HUD on Start, and init marks weapon id as owned, saves, and
 * shows its images at native size. close unpauses and starts the HUD's unlock coroutine for the
 * same id.
 */
using UnityEngine;
using UnityEngine.UI;

	public class xinwuqiScript : MonoBehaviour {
		public Sprite[] wuqiSprite;
		public Sprite[] infoSprite;
		public Image wuqi;
		public Image info;
		private int id;
		
		void Start () {
			GameHUDControl.Instance.pause = 1;
		}
		
		void Update () {
			
		}

		public void init(int id){
			this.id = id;
			// The unlock is saved right away in init, before the panel is closed.
			GameBean.wuqi[id] = 1;
			SaveData.save();
			wuqi.sprite = wuqiSprite[id];
			info.sprite = infoSprite[id];
			wuqi.SetNativeSize();
			info.SetNativeSize();
		}

		public void close(){
			Music.Instance().playSound("sg_click");
			transform.GetChild(0).GetComponent<openZijiemian>().closeObj ();
			GameHUDControl.Instance.pause = 0;
			GameHUDControl.Instance.StartCoroutine(GameHUDControl.Instance.jiesuowuqi(id));
		}
}

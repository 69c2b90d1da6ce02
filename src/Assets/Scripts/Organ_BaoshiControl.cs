/*
 * Three-slot gem socket. Each child socket reports a placed gem through mouseTouch, which records
 * the slot, checks whether all three are filled and refreshes the hand hints. When the third gem
 * goes in, the display mesh switches to the bright material, the camera turns to obj_LookAt and
 * the HUD button resets. Trigger enter and exit tell the player and the HUD whether it stands at
 * this organ.
 */
using UnityEngine;

public class Organ_BaoshiControl : OrganBase
{
		public enum BaoShi_Type : int
		{
				type_LingXing = 0,
				type_SanJiao = 1,
				type_Yuan = 2,
		}
		[Header ("相机最终看到的点")]
		public GameObject obj_cameraLookAt;
		[Header ("熊最终站的点")]
		public Transform tra_bearPoint;
		[Header ("宝石镶嵌完毕后去看对应联动的开关")]
		public GameObject obj_LookAt;
		/// <summary>
		/// Once true, entering the trigger no longer offers the HUD button and leaving no longer
		/// resets it.
		/// </summary>
		private bool isSetAll;
		public Flyitem flyitem;
		/// //每个宝石的状态
		private bool[] isPutIn = new bool[3];
		/// //暗的材质
		public Material nolight;
		/// //亮的材质
		public Material bright;
		/// //区域上的鼠标控制脚本
		private Organ_BaoShi_mouseBox[] obm;

		// Use this for initialization
		void Start ()
		{

		
			// Child 0 is the display mesh. setShowHand treats child 1+i as the socket for gem type
			// i, so the child order must match the enum values.
			transform.GetChild (0).GetComponent<Renderer> ().material = this.nolight;
			obm = new Organ_BaoShi_mouseBox[3];
		
				for (int i = 0; i < 3; i++) {
						obm [i] = transform.GetChild (1 + i).gameObject.GetComponent<Organ_BaoShi_mouseBox> ();
						obm [i].transform.GetChild (1).gameObject.SetActive (false);
				}

				Init ();
		}

		public override void Init ()
		{
				base.Init ();
		
				// Evaluates to 34. Both materials get the texture for matID 0.
				this.ID = 4 * 8 + 2;
				nolight.mainTexture = LoadTexture (GameBean.guanID, this.ID, 0);
				bright.mainTexture = LoadTexture (GameBean.guanID, this.ID, 0);
		}
	
		//打开手势 根据角色身上有的宝石 显示手势
		public void setShowHand ()
		{
		
				for (int i = 0; i < 3; i++) {

						// A hint shows only when the player carries gem i and slot i is still
						// empty. Carrying an already placed gem hides it.
						obm [i].transform.GetChild (1).gameObject.SetActive (GameRunSetting.IsDanBaoShi (i) && !isPutIn [i]);

				}
		}
	
	
		public void setCloseHand ()
		{

				for (int i = 0; i < 3; i++) {
						obm [i].transform.GetChild (1).gameObject.SetActive (false);
				}

		}

		public void OnTriggerEnter (Collider other)
		{

				// Offers HUD button 4 and registers this organ with the player, but only until all
				// gems are set.
				if (other.tag == MyData.Tag.Player.ToString () && !isSetAll) {
						BattlePlayer player = other.GetComponent<BattlePlayer> ();
						GameHUDControl.Instance.setDuogongnengButton (4);
						player.SetInBaoShi (true, this);
				}
		
		}

		public void OnTriggerExit ( Collider other)
		{
				if (other.tag == MyData.Tag.Player.ToString ()) {
						BattlePlayer player = other.GetComponent<BattlePlayer> ();
						
						if (!isSetAll) {
								GameHUDControl.Instance.setDuogongnengButton (0);
						}
					
						player.SetInBaoShi (false, this);
				}
		}
		
		public void mouseTouch (Organ_BaoshiControl.BaoShi_Type type)
		{
		
				// Sockets turn off their colliders after reporting, so each type arrives once and
				// DoPutInAll runs on the third distinct gem.
				this.isPutIn [(int)type] = true;

				//判断是否成功带了三个宝石
				if (putInAll ()) {
						DoPutInAll ();
				}
				//刷新手
				setShowHand ();
		}

		private void DoPutInAll ()
		{
				Debug.Log ("宝石全部镶嵌---");
				isSetAll = true;
				transform.GetChild (0).GetComponent<Renderer> ().material = bright;
				setLookAtOrgan ();
				GameHUDControl.Instance.setDuogongnengButton (0);
		}

		void test ()
		{
				StageManager.Instance.GetPlayer ().DoInBaoShiOrgan (false);
		}

		public void setBoxC (bool isEn)
		{
				GetComponent<BoxCollider> ().enabled = isEn;
		
		}
		/// <summary>
		/// 是否镶嵌完毕
		/// </summary>
		/// <returns><c>true</c>, if in all was putted, <c>false</c> otherwise.</returns>
		public bool putInAll ()
		{
				// Stops at the first empty slot.
				for (int i = 0; i < isPutIn.Length; i++) {
						if (!isPutIn [i]) {
								return false;
						}
				
				}
				return true;
		}
	
	
	
		public void setLookAtOrgan ()
		{
		
				if (this.obj_LookAt == null) {
						Debug.LogError (name + "=>setLookAtOrgan()=>没有观看的陷阱目标");
						return;
				}
		
		
				// Without a LookOrganControl on the target, the camera does not move and nothing
				// is logged.
				if (this.obj_LookAt.GetComponent<LookOrganControl> () != null) {
			
						CameraControl.Instance.setCameraType (CameraLookType.Type_LookAtOrgan, obj_LookAt.transform, obj_LookAt.gameObject);
			
				}

		
		}
}

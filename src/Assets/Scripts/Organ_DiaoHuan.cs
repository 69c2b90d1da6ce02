/*
 * Swinging hanging ring. A hidden marker, traR, sits on a circle of radius r_range around the
 * organ and is rotated back and forth around 270 degrees with DOTween; the swing width comes from
 * the player's weapon at index 1. Update reinitialises while the texture is missing and otherwise
 * moves the marker every frame. setLockOnDiaoHuan hands the ring to the current skin's hook, and
 * setDiaoHuanRestForBearPosition restarts the swing from a given angle. Both take part in the
 * guide steps in GameBean.game_yindao, which move from 200 to 201 to 202.
 */
using UnityEngine;
using DG.Tweening;

public class Organ_DiaoHuan : OrganBase
{
		public float r_range = 4.0f;
		private float angle_MaxRange = 139.0f;
		public Transform point;
		public Transform traR;	

		[HideInInspector]
		public bool uistudyPlay;
		private Vector3 v3;
		private float time = 2.0f;
		private float tarAngle = 270.0f;
		private bool isTrunLeft = true;
		private bool isDo = false;
	

		public override void Init ()
		{
				base.Init ();
				this.ID = 4 * 0 + 0;

				transform.GetChild (0).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);		
				if (transform.GetChild (0).GetComponent<Renderer> ().material.mainTexture != null)
					Debug.Log ("俩张贴图的名称是否一样：" + (transform.GetChild (0).GetComponent<Renderer> ().material.mainTexture.name == LoadTexture (GameBean.guanID, ID, 0).name)
							+ "贴图的名称是：" + LoadTexture (GameBean.guanID, ID, 0).name); 
		}

		void Start ()
		{
	
				Init ();

				BattlePlayer player = StageManager.Instance.GetPlayer ();
				Debug.Log ("摆动幅度：" + player.weapons [1].weaponData.power);
				// Replaces the default 139 with the power of weapons[1], so the player needs at
				// least two weapons.
				this.angle_MaxRange = player.weapons [1].weaponData.power;
		
				// Only the mesh is hidden; the transform still marks the swing position.
				this.traR.GetComponent<MeshRenderer> ().enabled = false;
		}

		float getNewRange ()
		{
				switch (StageManager.Instance.GetPlayer ().roleInfo.weaponLevel) {
				case 0:
				case 1:
						this.angle_MaxRange = 139f;
						break;
				case 2:
				case 3:
						this.angle_MaxRange = 142f;
						break;
				case 4:
						this.angle_MaxRange = 145f;
						break;
				default:
						break;
				}
		
				return this.angle_MaxRange;
		}
		void Update ()
		{
				// Until a texture loads, Init runs again each frame and the swing does not start.
				if (transform.GetChild (0).GetComponent<Renderer> ().material.mainTexture == null) {

						Init ();
						return;
				}
				Debug.DrawLine (transform.position, traR.position, Color.red);
				updataTraR ();
		}
	
		void updataTraR ()
		{
				// While the guide is at step 202, the marker is neither moved nor tweened.
				if (GameBean.game_yindao == 202) {
						return;
				}
				float x = UtilityManager.getX_ (tarAngle, r_range);
				float y = UtilityManager.getY_ (tarAngle, r_range);
				v3.Set (x, y, 0);
				this.traR.transform.position = v3 + transform.position;

				// With r_range 4 this gives π·√0.4, about 1.99 seconds per half swing.
				time = Mathf.PI * Mathf.Sqrt (2.0f * r_range / 20.0f);

				// isDo lets only one tween run at a time. Each OnComplete flips the direction and
				// clears isDo, so the next frame starts the opposite swing. With a range of 139,
				// the targets are 200.5 and 339.5 degrees.
				if (isTrunLeft) {
						if (!isDo) {
								isDo = true;
								this.traR.transform.DORotate (new Vector3 (0.0f, 0.0f, 270.0f - angle_MaxRange / 2), time, RotateMode.Fast).SetEase (Ease.InOutCubic).OnComplete (() => {
										isTrunLeft = false;
										isDo = false;			
								});
						}
				} else {
						if (!isDo) {
								isDo = true;
								this.traR.transform.DORotate (new Vector3 (0.0f, 0.0f, 270.0f + angle_MaxRange / 2), time, RotateMode.Fast).SetEase (Ease.InOutCubic).OnComplete (() => {
										isTrunLeft = true;
										isDo = false;
					
										// The first swing to finish at guide step 201 with the
										// flag set moves the guide to 202 and highlights the jump
										// button.
										if (this.uistudyPlay && GameBean.game_yindao == 201) {
											
												this.uistudyPlay = false;
												GameBean.game_yindao = 202;
												GameHUDControl.Instance.objGaoliang (0, GameHUDControl.Instance.jump.transform);
										}
								});
						}
				}
				// Reading back the tweened angle makes the next frame's circle position follow the
				// rotation.
				tarAngle = traR.transform.eulerAngles.z;
		}
	
	
		public void setLockOnDiaoHuan ()
		{
		
				// The hook is used only if the current skin can use the current weapon.
				if (StageManager.Instance.GetPlayer ().GetCurrentSkin ().IsUseWeapon (StageManager.Instance.GetPlayer ().curWeapon)) {
						StageManager.Instance.GetPlayer ().GetCurrentSkin ().OnGouZhuaMouseColl (this);
				} else {
						Debug.Log ("需要钩爪");		
				}
		
		}
		/// <summary>
		/// 当熊第一次到这个点睛释放角度
		/// </summary>
		/// <param name="angle">Angle.</param>
		public void setDiaoHuanRestForBearPosition (float angle, bool isLeft)
		{
				Debug.Log ("摆动角度：" + angle + "isLeft:" + isLeft);
				// Killing without completing skips OnComplete, so isDo is cleared by hand below.
				this.traR.transform.DOKill (false);
				this.tarAngle = angle;
				// Wraps angles of −360 and up into 0 to 360; for example, −30 becomes 330 and 400
				// becomes 40.
				this.tarAngle += 360.0f;
				this.tarAngle %= 360.0f;

				this.traR.transform.rotation=Quaternion.Euler(0.0f,0.0f,this.tarAngle);
				this.isTrunLeft = isLeft;	
				this.isDo = false;
				Debug.Log ("tarAngle=" + tarAngle + "   isTrunLeft=" + isTrunLeft);
		
				// The first call at guide step 200 advances the guide to 201 and arms uistudyPlay
				// for the swing callback.
				if (GameBean.game_yindao == 200) {
						GameBean.game_yindao = 201;
						this.uistudyPlay = true;
				}
		}
}

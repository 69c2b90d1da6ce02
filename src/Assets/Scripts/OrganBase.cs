/*
 * Base class for level mechanisms. Subclasses override the empty virtual hooks for activation,
 * camera viewing, play/pause, attacks and their own action. The class itself supplies animation
 * crossfading, a one-time physics drop, and texture and material loading chosen by level id. Drop
 * hands the Rigidbody to physics with the configured force and gravity, then freezes it ten
 * seconds later.
 */
using UnityEngine;

public class OrganBase : MonoBehaviour
{
		[HideInInspector]
		public bool isActivation;
		public  static AssetBundle textureCach;
		[HideInInspector]
		public Animation animation;
		public Vector3 OrganDropForce;//掉下的力度
		protected int ID;

		/// <summary>
		/// Clears the drop flag so Drop can run again. Init does not call this, so subclasses must
		/// call it themselves to reset a dropped organ.
		/// </summary>
		public virtual void InitBase ()
		{
				isDropDown = false;
		}

		public virtual void Init ()
		{
		}

		/// <summary>
		/// 激活
		/// </summary>
		public virtual void setActivation ()
		{
		}

		public virtual void OrganActivationPlay ()
		{

		}

		public virtual void OrganActivationStop ()
		{

		}

		/// <summary>
		/// 关闭
		/// </summary>
		public virtual void setDeactivation ()
		{

		}

	
		public virtual void Dakai ()
		{

		}

		#region 摄像机观看关闭时候的动作	
		/// <summary>
		/// 激活
		/// </summary>
		public virtual void activation ()
		{

		}
	
		/// <summary>
		/// 关闭
		/// </summary>
		public virtual void deactivation ()
		{
	
		}
		#endregion
		/// <summary>
		/// 观看时候的播放和暂停
		/// </summary>
		public virtual void setPlay ()
		{
	
		}

		public virtual void setPause ()
		{
	
		}

		public virtual void UnderAttack (int att, float dis, Vector2 attPower, bool isDir)
		{
	
		}

		/// <summary>
		/// 自身的器官动作
		/// </summary>
		public virtual void act ()
		{
	
		}

		/// <summary>
		/// Checks that the named clip exists before crossfading over 0.1 seconds. An unknown name
		/// is only logged, and the current animation keeps playing.
		/// </summary>
		public virtual void setAnimation (string actionName)
		{
			if (this.animation [actionName] == null) {
				   
				Debug.Log (actionName + "=>animation 没有当前动作");
				return;
			}
			this.animation.CrossFade (actionName, 0.1f);   
		}

		public virtual void Drop ()
		{
			// The flag lets Drop take effect only once until InitBase clears it, so repeated calls
			// add no extra force.
			if (isDropDown) {
				return;
			}
			// Turning off every box collider lets the falling organ stop blocking or hitting
			// things through them.
			organBaseBoxColliders = GetComponents<BoxCollider> ();
			for (int i = 0; i < organBaseBoxColliders.Length; i++) {
				organBaseBoxColliders [i].enabled = false;
			}
			isDropDown = true;
			OrganDropForce.Set (OrganDropForce.x * 1.0f, OrganDropForce.y, OrganDropForce.z);
			// A Rigidbody on the same object is required. The reference is kept so FreezeRigibody
			// can lock it later.
			body = GetComponent<Rigidbody> ();
			body.AddForce (OrganDropForce);
			body.useGravity = true;
			body.isKinematic = false;
			body.constraints = RigidbodyConstraints.None;
			// Ten seconds later all axes are frozen, leaving the body wherever it came to rest.
			// The method is invoked by name, so this string must match it exactly.
			Invoke ("FreezeRigibody", 10);
		}

		private void FreezeRigibody ()
		{
			body.constraints = RigidbodyConstraints.FreezeAll;
		}
		/// <summary>
		/// 加载贴图
		/// </summary>
		/// <returns>The texture.</returns>
		/// <param name="levelId">Level identifier.</param>
		/// <param name="jgId">Jg identifier.</param>
		/// <param name="matID">Mat I.</param>
		protected Texture LoadTexture (int levelId, int jgId, int matID)
		{
			
			string _tName = GameData.Instance.GetTextureName (levelId, jgId, matID);
			
			// Ids below 12 always load from Jiguan1. With the resources path on, 12 to 23 use
			// Jiguan2 and 24 and up use Jiguan3, so levelId 15 loads "Jiguan2/" plus the name.
			// Otherwise the common asset bundle is used.
			if (levelId < 12) {               
				return Resources.Load<Texture> ("Jiguan1/" + _tName);
			}

			
			if (FrameworkInit.Instance.isResourcesPath) {               
				if (levelId >= 12 && levelId < 24) {                   
					return Resources.Load<Texture> ("Jiguan2/" + _tName);
				}
				return Resources.Load<Texture> ("Jiguan3/" + _tName);
			}
			
			
			Texture target = AssetBundleManage.Instant.CommonBundle.LoadAsset<Texture> (_tName);
			if (target == null) {         
				Debug.Log ("Can't find target texture!" + _tName + "::" + levelId + "::" + jgId + "::" + matID);
				return null;
			}
			
			// Only the bundle branch returns a copy; the Resources branches return the loaded
			// asset itself.
			return Object.Instantiate (target);

		}
		/// <summary>
		/// 加载材质
		/// </summary>
		/// <returns>The material.</returns>
		/// <param name="levelId">Level identifier.</param>
		/// <param name="name">Name.</param>
		protected Material LoadMaterial (int levelId, string name)
		{
			// Picks the folder or bundle by level id in the same way as LoadTexture.
			if (levelId < 12) {
				return Resources.Load<Material> ("Jiguan1/" + name);
			}
			
			if (FrameworkInit.Instance.isResourcesPath) {
				if (levelId >= 12 && levelId < 24) {
					return Resources.Load<Material> ("Jiguan2/" + name);
				}
				return Resources.Load<Material> ("Jiguan3/" + name);
			}
			
			Material target = AssetBundleManage.Instant.CommonBundle.LoadAsset<Material> (name);
			return Object.Instantiate (target);
		}

		#region Properties
		/// <summary>
		/// Set by Drop and read by FreezeRigibody.
		/// </summary>
		private Rigidbody body;
		private bool isDropDown;
		private BoxCollider[] organBaseBoxColliders;

		#endregion
}

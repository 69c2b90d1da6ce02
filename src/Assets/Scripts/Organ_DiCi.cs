/*
 * Ground spikes on child 0 that rise and sink by tweening its local Y; the collider is turned on
 * as they rise and off as they sink. setState is the single entry for state changes and ignores
 * repeats. guanbi sinks to -2.5 and ends in jingzhi, and dakaiguocheng rises to 0 and ends in
 * dakaihou, each after a time_on delay unless isActivation is set. When isAutoUpData is on, act
 * counts time_on in each resting state and then starts the opposite move, but Update calls it only
 * while the player is within 6 units on z.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Organ_DiCi : OrganBase
{
		public enum ActionType
		{
				none,
				jingzhi,		//静止
				guanbi,			//关闭
				dakaihou,		//打开
				dakaiguocheng			//打开过程
				
		}
		[Header ("是否根据周期自动弹出缩放")]
		public bool isAutoUpData=false;
	
		private ActionType type;
		private GameObject obj_Ci;
		private BoxCollider boxCollider_ci;
		[Header ("地面停留时间")]
		public float time_on = 3.0f;
		public ActionType firstType = ActionType.dakaiguocheng;
		private int atk=10;
		private BattlePlayer battlePlayer;
		private float time_offset=0.0f;
		#region implemented abstract members of OrganBase
	
		public override void Init ()
		{
				base.Init ();
		
				// Evaluates to 5; both children then get the same texture for this ID.
				this.ID = 4 * 1 + 1;
		
				transform.GetChild (0).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
				transform.GetChild (1).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
		}

		#endregion
		public override void InitBase ()
		{
				base.InitBase ();
				obj_Ci = transform.GetChild (0).gameObject;
				boxCollider_ci = obj_Ci.GetComponent<BoxCollider> ();
				if (boxCollider_ci == null) {
						Debug.LogError (this.name + "=>InitBase() boxCollider没有获取到");
				}
				// type starts as none, so firstType (dakaiguocheng by default) is applied rather
				// than ignored as a repeat, unless firstType is itself none.
				setState (firstType);
		
		}

		public void Start ()
		{
	
				Init ();
				battlePlayer = StageManager.Instance.GetPlayer ();	
				InitBase ();
		}

		public void Update ()
		{
				if (Mathf.Abs (battlePlayer.transform.position.z - transform.position.z) > 6.0f) {
			return;
				}
				act ();
		}

		/// <summary>
		/// This, activation and deactivation all sink the spikes; only OrganActivationStop raises
		/// them.
		/// </summary>
		public override void OrganActivationPlay ()
		{
				setState (ActionType.guanbi);
		}

		public override void OrganActivationStop ()
		{
				setState (ActionType.dakaiguocheng);
		}

		public void setState (ActionType aType)
		{
				if (type == aType) {
						return;
				}
				type = aType;
				switch (this.type) {
				case ActionType.jingzhi:

						break;
				case ActionType.guanbi:
						this.boxCollider_ci.enabled = false;
						this.obj_Ci.transform.DOLocalMoveY (-2.5f, 0.5f).SetEase (Ease.InCubic).OnComplete (() => {
								if (this.isActivation) {
										setState (ActionType.jingzhi);
								} else {
										// Without isActivation the resting state comes time_on
										// after the tween ends, so with time_on 3 jingzhi starts
										// about 3.5 s after this state was set.
										StartCoroutine (Wait (ActionType.jingzhi));	
								}
				
						});
			
				
						break;
				case ActionType.dakaihou:

						break;
				case ActionType.dakaiguocheng:
						this.boxCollider_ci.enabled = true;
						this.obj_Ci.transform.DOLocalMoveY (0.0f, 0.5f).SetEase (Ease.InCubic).OnComplete (() => {
								
								if (this.isActivation) {
										setState (ActionType.dakaihou);
								} else {
										StartCoroutine (Wait (ActionType.dakaihou));	
								}
								
								
						});	
				
				
						break;
				
				default:
						break;
				}
		}
	
		IEnumerator Wait (ActionType type)
		{
				yield return new WaitForSeconds (this.time_on);
				setState (type);
		}
	
		/// <summary>
		/// 激活
		/// </summary>
		public override void activation ()
		{
				
				setState (ActionType.guanbi);
				
		}
		
		/// <summary>
		/// 关闭
		/// </summary>
		public override void deactivation ()
		{
				Debug.Log (this.name + "=>deactivation()");
				setState (ActionType.guanbi);
				
		}
	
		public override void act ()
		{
				
				if (!isAutoUpData) {
						return;
				}
				
				switch (this.type) {
				case ActionType.jingzhi:
						// time_offset is shared by both resting states and reset on each switch.
						// Counting starts only once the resting state is set, so without
						// isActivation and with time_on 3 the spikes stay down about 6 s.
						time_offset += Time.deltaTime;
						if (time_offset > time_on) {
								time_offset = 0;
								setState (ActionType.dakaiguocheng);
						}
			
						break;
				case ActionType.guanbi:

						break;
				case ActionType.dakaihou:
						time_offset += Time.deltaTime;
						if (time_offset > time_on) {
								time_offset = 0;
								setState (ActionType.guanbi);
						}
				
						break;
				case ActionType.dakaiguocheng:
			
			
						break;
				
				default:
						break;
				}
	
		}	
	
		public override void Drop ()
		{
				base.Drop ();
		}
}

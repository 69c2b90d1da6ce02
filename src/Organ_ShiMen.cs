/*
 * Runs a door-like organ as a four-state cycle driven by its animation. From jingzhi, activation
 * plays dakaiguocheng; when that clip ends act moves to dakaihou and turns the collider off.
 * Activating again plays guanbi, which returns to jingzhi and turns the collider back on once its
 * clip ends. Start must call Init before InitBase, because InitBase looks up the Animation and
 * BoxCollider that setState uses later.
 */
using UnityEngine;

public class Organ_ShiMen : OrganBase
{
	public enum ActionType
	{
		jingzhi,
		guanbi,
		dakaihou,
		dakaiguocheng
	}

	private ActionType type = ActionType.jingzhi;

	private BoxCollider boxCollider;
	/// <summary>
	/// 子类需要作者在资源上添加的
	/// </summary>
	public override void InitBase ()
	{
		base.InitBase ();
		animation = GetComponentInChildren<Animation> ();
		if (animation == null) {
			Debug.LogError (name + "=>InitBase() animation没有获取到");
		}

		setAnimation (ActionType.jingzhi.ToString ());


		boxCollider = GetComponent<BoxCollider> ();
		if (boxCollider == null) {
			Debug.LogError (name + "=>InitBase() boxCollider没有获取到");
		}
	}

	public override void Init ()
	{
		base.Init ();
		ID = 18;
		// Puts the texture for this stage and organ ID 18 on the renderer of the third child.
		transform.GetChild (2).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
	}

	public void Start ()
	{
		Init ();

		InitBase ();
	}

	public void Update ()
	{
		act ();
	}

	public void setState (ActionType aType)
	{
		// Asking for the current state does nothing, so a clip is never restarted by a repeat
		// request.
		if (type == aType)
			return;

		type = aType;
		setAnimation (aType.ToString ());
		switch (type) {
		case ActionType.jingzhi:
			boxCollider.enabled = true;
			break;
		case ActionType.guanbi:
			break;
		case ActionType.dakaihou:
			boxCollider.enabled = false;
			break;
		case ActionType.dakaiguocheng:
			break;
		default:
			break;
		}
	}

	public override void activation ()
	{
		// Requests during dakaiguocheng or guanbi are ignored; the running clip must finish first.
		if (type == ActionType.dakaihou) {
			setState (ActionType.guanbi);
		} else if (type == ActionType.jingzhi) {
			setState (ActionType.dakaiguocheng);
		}
	}

	public override void OrganActivationPlay ()
	{
		if (type == ActionType.dakaihou) {
			setState (ActionType.guanbi);
		} else if (type == ActionType.jingzhi) {
			setState (ActionType.dakaiguocheng);
		}
	}

	public override void deactivation ()
	{
		Debug.Log (name + "=>deactivation()");
		// Forces closing from any state except guanbi, including jingzhi, where the closing clip
		// then plays before it settles back.
		setState (ActionType.guanbi);
	}

	public override void Dakai ()
	{
		base.Dakai ();
		// Starts the opening clip from any state except dakaiguocheng, even from an already open
		// door.
		setState (ActionType.dakaiguocheng);
	}

	public override void act ()
	{
		switch (type) {
		case ActionType.jingzhi:
			break;
		case ActionType.guanbi:
			// Polled every frame from Update; the state moves on in the first frame after the clip
			// stops playing.
			if (!animation.isPlaying) {
				setState (ActionType.jingzhi);
			}
			break;
		case ActionType.dakaihou:
			break;
		case ActionType.dakaiguocheng:
			if (!animation.isPlaying) {
				setState (ActionType.dakaihou);
			}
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

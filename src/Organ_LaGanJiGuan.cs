/*
 * Implements a lever organ that a player attack flips once. After the flip, the camera turns to a
 * linked organ and, once that organ's wait and move times pass, every organ in jg is activated.
 * State goes from kaiqiqian to kaiqi on a hit from the correct side, and act moves it on to
 * kaiqihou when the kaiqi animation ends.
 */
using UnityEngine;
using System.Collections;

public class Organ_LaGanJiGuan : OrganBase
{
	public enum ActionType
	{
		kaiqi,
		kaiqiqian,
		kaiqihou
	}

	public OrganBase obj_LookAt;

	BattlePlayer battlePlayer;

	public GameObject[] jg;

	int first = 0;

	private ActionType type = ActionType.kaiqiqian;

	[Header("是否复位")]
	public bool isReset = true;

	public override void Init ()
	{
		base.Init ();
		ID = 33;
		transform.GetChild (2).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
	}

	public override void InitBase ()
	{
		base.InitBase ();
		animation = GetComponent<Animation> ();
		if (animation == null) {
			Debug.LogError (name + "=>InitBase() animation没有获取到");
		}

		setAnimation (ActionType.kaiqiqian.ToString ());
	}

	public void Start ()
	{
		Init ();

		battlePlayer = StageManager.Instance.GetPlayer ();

		InitBase ();
	}

	public void Update ()
	{
		act ();
	}

	public void setState (ActionType aType)
	{
		// A call with the current state does nothing, so the animation is not restarted.
		if (type == aType)
			return;

		type = aType;
		setAnimation (aType.ToString ());
		switch (type) {
		case ActionType.kaiqi:
			break;
		case ActionType.kaiqiqian:
			
			break;
		case ActionType.kaiqihou:
			break;
		default:
			break;
		}
	}

	public virtual void act ()
	{
		switch (type) {
		case ActionType.kaiqi:
			// Waits for the kaiqi animation to finish before turning to the linked organs.
			if (!animation.isPlaying) {
				setLookAtOrgan ();
				setState (ActionType.kaiqihou);
			}
			break;
		case ActionType.kaiqiqian:
			break;
		case ActionType.kaiqihou:
			break;
		default:
			break;
		}
	}

	public virtual void Drop ()
	{
		base.Drop ();
	}

	//设置要观看的机关
	public void setLookAtOrgan ()
	{
		if (obj_LookAt == null) {
			Debug.LogError (name + "=>setLookAtOrgan()" + "=>没有观看的陷阱目标");
			return;
		}

		// first keeps the camera move and the activation from happening more than once.
		if (obj_LookAt.GetComponent<LookOrganControl> () != null && first == 0) {
			first = 1;
			Debug.Log ("观看机关");
			CameraControl.Instance.setCameraType (CameraLookType.Type_LookAtOrgan, obj_LookAt.transform, obj_LookAt.gameObject);
			StartCoroutine (doActionAll ());
		}
	}

	IEnumerator doActionAll ()
	{
		LookOrganControl loc = obj_LookAt.GetComponent<LookOrganControl> ();

		// Delays activation until both the player wait time and the camera move time of the
		// LookOrganControl have passed.
		float time = loc.waitPlayerTimeMax + loc.moveToOrganTimeMax;
		yield return new WaitForSeconds (time);
		if (obj_LookAt.GetComponent<OrganBase> () != null) {
			for (int i = 0; i < jg.Length; i++) {
				jg [i].GetComponent<OrganBase> ().OrganActivationPlay ();
			}

		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == MyData.Tag.PlayerAttack.ToString ()) {
			// The lever flips only when the player's side, as CheckHorizontal reports it, matches
			// the lever's facing: side -1 needs a y rotation of 90 degrees, side 1 needs 270.
			if (type == ActionType.kaiqiqian && battlePlayer.CheckHorizontal (transform) == -1) {
				if (Mathf.RoundToInt (transform.rotation.eulerAngles.y) == 90) {
					setState (ActionType.kaiqi);
				}
			}

			if (type == ActionType.kaiqiqian && battlePlayer.CheckHorizontal (transform) == 1) {
				if (Mathf.RoundToInt (transform.rotation.eulerAngles.y) == 270) {
					setState (ActionType.kaiqi);
				}
			}
		}

		// Runs after the state change above, so with isReset false the same hit that flips the
		// lever also disables its collider.
		if (isReset) {
			GetComponent<Collider> ().enabled = true;
		} else if (type == ActionType.kaiqi) {
			GetComponent<Collider> ().enabled = false;
		}

	}



}

/*
 * Teleports the player: entering the trigger hands this object to the player and sets HUD button
 * 3, and leaving sets it back to 0. Init(Transform) runs the walk-in, jump-to-exit and walk-out
 * sequence. Start must have run first, since it caches the entry, exit and destination points that
 * sequence uses.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class Jg_ChuanSongMen : OrganBase
{
	public GameObject effect;

	private Vector3 entry;

	private Vector3 entryRotate;

	public Transform exitTrans;

	private Vector3 exit;

	private Vector3 exitRotate;

	private Vector3 destination;

	public Transform tra_cameraLook;

	public bool isJgControl;

	public override void Init ()
	{
		base.Init ();
		ID = 2;
		transform.GetChild (0).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
	}

	private void Start ()
	{
		Init ();
		entry = base.transform.position;
		exit = exitTrans.position;
		// The stop point is 2 units along -z from the exit; for example, exit (3, 0, 10) gives (3,
		// 0, 8).
		destination = exit + new Vector3 (0, 0, -2);
		entryRotate = Vector3.zero;
		exitRotate = new Vector3 (0, 180, 0);
	}

	public void Init (Transform player)
	{
		player.transform.eulerAngles = entryRotate;
		player.GetComponent<BattlePlayer> ().SetPlayerAnimation (ActionState.run01);
		CameraControl.Instance.setCameraType (CameraLookType.Type_Fixed, tra_cameraLook, null);
		CameraControl.Instance.setCameraEff (true, 1f);
		// Both legs take 1 s; the camera stays fixed on tra_cameraLook until the player is snapped
		// to the exit, then goes back to normal following.
		player.transform.DOMove (entry, 1f).OnComplete (delegate {
			GameObject entryEffect = UnityEngine.Object.Instantiate (effect);
			entryEffect.transform.position = entry;
			UnityEngine.Object.Destroy (entryEffect, 1.5f);
			player.transform.position = exit;
			player.transform.eulerAngles = exitRotate;
			CameraControl.Instance.transform.position = exit;
			CameraControl.Instance.setCameraType (CameraLookType.Type_Normal, null, null);
			GameObject exitEffect = UnityEngine.Object.Instantiate (effect);
			exitEffect.transform.position = exit + new Vector3 (0f, 0f, -0.1f);
			UnityEngine.Object.Destroy (exitEffect, 1.5f);
			CameraControl.Instance.setCameraEff (false, 1f);
			player.transform.DOMove (destination, 1f).OnComplete (delegate {
				// On arrival the player faces 90° about y, plays idle, and its state machine
				// returns to IDLE.
				player.transform.eulerAngles = new Vector3 (0, 90, 0);
				player.GetComponent<BattlePlayer> ().SetPlayerAnimation (ActionState.idle01);
				player.GetComponent<BattlePlayer> ().GetCurrentSkin ().FSM.ChangeState (U_STATE.IDLE);
			});
		});
	}

	public override void OrganActivationPlay ()
	{
		activation ();
	}

	/// <summary>
	/// isJgControl is true only after a stop; OrganActivationPlay and activation both clear it.
	/// </summary>
	public override void OrganActivationStop ()
	{
		isJgControl = true;
	}

	public override void activation ()
	{
		isJgControl = false;
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == MyData.Tag.Player.ToString ()) {
			BattlePlayer bear = other.GetComponent<BattlePlayer> ();
			bear.ChuanSongMen (this);
			bear.triggerData.insideChuanSongMen = true;
			GameHUDControl.Instance.setDuogongnengButton (3);
		}
	}

	public void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == MyData.Tag.Player.ToString ()) {
			BattlePlayer bear = other.GetComponent<BattlePlayer> ();
			bear.triggerData.insideChuanSongMen = false;
			GameHUDControl.Instance.setDuogongnengButton (0);
		}
	}
}

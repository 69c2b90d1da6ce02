/*
 * Plays the path tween only while the player is within 1 unit along z, and pauses it otherwise. It
 * spins the object about z every frame and hurts the player on touch with organ attack 0.
 */
using UnityEngine;
using DG.Tweening;

public class Jg_DaiciGunlun_path : MonoBehaviour
{

	public DOTweenPath tween;

	BattlePlayer battlePlayer;

	public void Start ()
	{
		battlePlayer = StageManager.Instance.GetPlayer ();
	}

	void Update ()
	{
		if (Mathf.Abs (battlePlayer.transform.position.z - transform.position.z) > 1f) {
			tween.DOPause ();
		} else {
			tween.DOPlay ();
		}
		// This is 20 degrees per frame, not scaled by time, so the spin speed follows the frame
		// rate.
		transform.Rotate (new Vector3 (0, 0, 20));
	}

	void OnTriggerEnter (Collider collider)
	{
		if (collider.tag == MyData.Tag.Player.ToString ()) {
			BattlePlayer at = collider.GetComponent<BattlePlayer> ();
			if (at == null) {
				return;
			}
			at.UnAttack (DataOrgan.Instant.getAtk (0), BattlePlayer.HitType.none);
		}
	}
}

/*
 * When the player enters this trigger it sets isGo, passes itself to the player's Cengji method
 * and plays every effect. On exit it passes null to Cengji and stops the effects, but isGo stays
 * true. Start runs Init, which textures the parent's first two children for the current level, and
 * fetches the player.
 */
using UnityEngine;
using DG.Tweening;

public class Jg_CengjiControl : OrganBase
{
	private BattlePlayer battlePlayer;

	[HideInInspector]
	public bool isGo = false;

	public ParticleSystem[] eff;

	public override void Init ()
	{
		base.Init ();
		ID = 16;
		if (transform.parent.GetChild (0).GetComponent<Renderer> () != null) {
			transform.parent.GetChild (0).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
			transform.parent.GetChild (1).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
		}
	}

	void Start ()
	{
		Init ();
		battlePlayer = StageManager.Instance.GetPlayer ();
		// The effects start stopped, so they play only while the player stands inside.
		for (int i = 0; i < eff.Length; i++) {
			eff [i].Stop ();
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString ()) {
			isGo = true;
			battlePlayer.Cengji (this);
			for (int i = 0; i < eff.Length; i++) {
				eff [i].Play ();
			}
		}
	}

	public void OnTriggerExit (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString ()) {
			battlePlayer.Cengji (null);
			for (int i = 0; i < eff.Length; i++) {
				eff [i].Stop ();
			}
		}
	}
}

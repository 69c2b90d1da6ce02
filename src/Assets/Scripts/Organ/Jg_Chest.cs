/*
 * Picks at scene start which of the first three children to show, from level data or a random
 * roll, and hides all other children; Init gives those three textures in reverse array order.
 */
using UnityEngine;
using DG.Tweening;

public class Jg_Chest : OrganBase
{
	[HideInInspector]
	public int chest;

	public Texture[] tex;

	void Start ()
	{
		Init ();
		if (GameBean.guanID == 2 && GameBean.levelType == 0) {
			chest = 2;
		} else {
			// Roll in [0, 10): below 0.5 gives 2 (5%), below 1.5 gives 1 (10%), below 3 gives 0
			// (15%), else 4 (70%), which shows nothing.
			float result = Random.Range (0f, 10f);
			if (result < 0.5f) {
				chest = 2;
			} else if (result < 1.5f) {
				chest = 1;
			} else if (result < 3f) {
				chest = 0;
			} else {
				chest = 4;
			}
			// Except for guanID 2, levelType 0 always ends at 4, discarding the roll.
			if (GameBean.levelType == 0) {
				chest = 4;
			}
		}
		for (int i = 0; i < transform.childCount; i++) {
			if (chest == 0 || chest == 1 || chest == 2) {
				if (i == chest) {
					transform.GetChild (i).gameObject.SetActive (true);
				} else {
					transform.GetChild (i).gameObject.SetActive (false);
				}
			} else {
				transform.GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	public override void Init ()
	{
		base.Init ();
		transform.GetChild (0).GetComponent<Renderer> ().material.mainTexture = tex [2];
		transform.GetChild (1).GetComponent<Renderer> ().material.mainTexture = tex [1];
		transform.GetChild (2).GetComponent<Renderer> ().material.mainTexture = tex [0];
	}
}

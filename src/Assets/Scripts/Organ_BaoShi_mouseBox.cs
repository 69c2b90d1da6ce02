/*
 * Clickable socket for one gem type under an Organ_BaoshiControl parent. If the player owns that
 * gem, a click reports it to the parent, shows the placed gem, plays a sound and a 1.5-second
 * effect, and turns its own collider off so it fires once; otherwise it plays a refusal sound.
 */
using UnityEngine;

public class Organ_BaoShi_mouseBox : MonoBehaviour
{

		private Organ_BaoshiControl o_bs;
		public Organ_BaoshiControl.BaoShi_Type type;
		private BoxCollider boxC;
		private Transform obj;
		private Transform obj_shou;

		void Start ()
		{
				// Requires a controller on the parent, the placed-gem visual as child 0 and the
				// hand hint as child 1.
				o_bs = transform.parent.GetComponent<Organ_BaoshiControl> ();
				boxC = GetComponent<BoxCollider> ();
				obj = transform.GetChild (0);
				obj_shou = transform.GetChild (1);
		}

		public void OnMouseUpAsButton ()
		{
				if (GameRunSetting.IsDanBaoShi ((int)type)) {
						o_bs.mouseTouch (type);
						boxC.enabled = false;
						obj.gameObject.SetActive (true);
						Music.Instance ().playSound ("sg_bs_ok");
						GameObject effect = Instantiate (Resources.Load ("Prefabs/Effect/TX_wuqiqiehuan")) as GameObject;
						
						effect.transform.parent = transform;
						effect.transform.localPosition = Vector3.zero;
						
						Destroy (effect, 1.5f);
				} else {
						Music.Instance ().playSound ("sg_bs_no");
				}
		}
}

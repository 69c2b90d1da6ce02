/*
 * Each frame, it snaps the parent's z to any of the first three StageManager layer depths within 3
 * units. islimit is true while the player is inside this trigger.
 */
using UnityEngine;

public class Jg_Limit_GunQiu : MonoBehaviour
{
	[HideInInspector]
	public bool islimit;

	BattlePlayer battlePlayer;

	void Start ()
	{
		battlePlayer = StageManager.Instance.GetPlayer ();
	}

	void Update ()
	{
		for (int i = 0; i < 3; i++) {
			// For example, a parent at z 4.2 near a layer at 2 moves to 2. A later layer that also
			// matches overrides it.
			if (Mathf.Abs (transform.parent.position.z - StageManager.Instance.Layer_Z [i]) < 3f) {
				transform.parent.position = new Vector3 (transform.parent.position.x, transform.parent.position.y, StageManager.Instance.Layer_Z [i]);
			}
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString ()) {
			islimit = true;
		}
	}

	public void OnTriggerExit (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString ()) {
			islimit = false;
		}
	}
}

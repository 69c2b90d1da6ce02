/*
 * While the player touches this ball with its current skin in RUN, a coroutine waits one frame.
 * Then it sets the player's triggerCase flag and passes this ball to OnNearGunqiu.
 */
using UnityEngine;
using System.Collections;

public class Jg_Gunqiu_xin : MonoBehaviour
{
	[HideInInspector]
	public CharacterController xiangzicharactercontrol;

	private BattlePlayer bear;

	private Vector3 xiangzidirection_gravity = Vector3.zero;

	private Vector3 xiangzidirection_move = Vector3.zero;

	void Start ()
	{
		xiangzicharactercontrol = GetComponent<CharacterController> ();
		bear = StageManager.Instance.GetPlayer ();
	}

	public void OnTriggerStay (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString () && bear.GetCurrentSkin ().FSM.CurrentStateName == U_STATE.RUN) {
			// Each qualifying stay frame starts another coroutine, so several can be pending at
			// once.
			StartCoroutine (Tuixiangzi ());
		}
	}

	IEnumerator Tuixiangzi ()
	{
		yield return 0;
		bear.triggerData.triggerCase = true;
		bear.OnNearGunqiu (this);
	}
}

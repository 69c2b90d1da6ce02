/*
 * On contact with an enemy, calls HitByRock with -1 when this object has the greater x, and with 1
 * otherwise.
 */
using UnityEngine;

public class Jg_GQ_attack : MonoBehaviour
{
	void Start ()
	{
	
	}

	public void OnTriggerEnter (Collider other)
	{
		EnemyBase enemy = other.gameObject.GetComponent<EnemyBase> ();
		if (enemy == null) {
			return;
		}
		if (base.transform.position.x > other.transform.position.x) {
			enemy.HitByRock (-1);
		} else {
			enemy.HitByRock (1);
		}
	}
}

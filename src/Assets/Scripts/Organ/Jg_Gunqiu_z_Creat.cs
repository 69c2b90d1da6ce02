/*
 * Keeps one pooled ball at this position. It takes one at Start and a new one whenever the current
 * one is inactive, with its velocity reset to zero.
 */
using UnityEngine;

public class Jg_Gunqiu_z_Creat : MonoBehaviour
{
	private GameObject gunqiu;

	void Start ()
	{
		AddGunqiu ();
	}

	void Update ()
	{
		if (!gunqiu.gameObject.activeSelf) {
			AddGunqiu ();
		}
	}

	void AddGunqiu ()
	{
		gunqiu = BulletPoolMananger.instance.addEnemyBullet (transform.position, BulletType.Jg_gunqiu_z_Pre, 999);
		gunqiu.GetComponent<Jg_gunqiu_z> ().rig.velocity = new Vector3 (0, 0, 0);
	}
}

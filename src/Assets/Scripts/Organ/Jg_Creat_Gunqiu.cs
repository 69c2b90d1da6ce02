/*
 * While the player stays in the trigger, it takes a rolling ball from the enemy bullet pool at
 * creat_Position. It spawns again each time the stay timer passes 2 seconds and resets to zero.
 */
using UnityEngine;

public class Jg_Creat_Gunqiu : OrganBase
{
	[Header ("滚球生成的位置")]
	public Transform creat_Position;

	float creat_time;

	public void OnTriggerStay (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString ()) {
			// Zero means a spawn is due, so the first stay frame spawns at once.
			if (creat_time == 0) {
				AddGunqiu ();
			}
			creat_time += Time.deltaTime;
			if (creat_time > 2) {
				creat_time = 0;
			}
		}
	}

	void AddGunqiu ()
	{
		GameObject go = BulletPoolMananger.instance.addEnemyBullet (creat_Position.position, BulletType.Jg_gunqiu_Pre, 999);

	}
}

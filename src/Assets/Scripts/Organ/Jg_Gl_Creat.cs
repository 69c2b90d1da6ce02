/*
 * One spiked roller is made at pos in Start and hidden. When the player enters while it is hidden,
 * it is moved back to pos, shown and pushed down. Update hides it again once its velocity is
 * exactly zero.
 */
using UnityEngine;

public class Jg_Gl_Creat : MonoBehaviour
{
	public Rigidbody DaiciGunLun;

	[Header ("带刺滚轮出现的位置")]
	public GameObject pos;

	private bool istrigger;

	[Header ("弹力系数0~1")]
	public float bounciness;

	private Rigidbody daicigunlun;

	void Start ()
	{
		daicigunlun = Instantiate (DaiciGunLun, pos.transform.position, Quaternion.identity);
		daicigunlun.gameObject.SetActive (false);
		// Sets the roller collider's bounciness from the inspector value.
		daicigunlun.GetComponent<SphereCollider> ().material.bounciness = bounciness;
	}

	void Update ()
	{
		if (daicigunlun.velocity == Vector3.zero) {
			daicigunlun.gameObject.SetActive (false);
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString () && !daicigunlun.gameObject.activeSelf) {
			daicigunlun.transform.position = new Vector3 (pos.transform.position.x, pos.transform.position.y, pos.transform.position.z);
			daicigunlun.gameObject.SetActive (true);
			// The nonzero push keeps Update from hiding the roller before physics moves it.
			daicigunlun.velocity = new Vector3 (0f, -0.1f, 0f);
		}
	}
}

/*
 * Spins this object about Y at speed degrees per second until speed reaches zero. On hitting
 * anything not tagged Player, it pushes its own and the other body apart along the contact normal.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;
public class tuoluoTest : MonoBehaviour {
	//滑行的速度
	public float speed=3000f;
	//状态
	float angleX;

	float angleY;

	public Transform tf_tl;
	//当前状态
	bool isStop =false;

	private Rigidbody rDoby; 
	// Use this for initialization
	void Start () {
		characterController=GetComponent<CharacterController>();
		this.t2=tf_tl.gameObject.GetComponent<tuoluo2Test>();
		rDoby=GetComponent<Rigidbody>();
	}
	tuoluo2Test t2;

		CharacterController characterController;
	Vector3 velocity=new Vector3();
	// Update is called once per frame
	void Update () {
		// Speed drops by one per frame rather than per second, so the default 3000 stops after
		// 3000 frames whatever the frame rate.
		speed--;

		if (speed <0) {
			speed=0;

		}
		


		
		this.transform.Rotate(Vector3.up * speed * Time.deltaTime);
       }

	void OnCollisionEnter(Collision collision){
		// Only the first contact point is used for the push direction.
		ContactPoint contactPoint=collision.contacts[0];
		if(contactPoint.otherCollider.tag!="Player")
		{
		
				velocity.Set(velocity.x,velocity.y,-10);
				//碰撞碰撞处理 反方向 给物理碰撞 
			contactPoint.thisCollider.gameObject.GetComponent<Rigidbody>().AddForce(contactPoint.normal  *500);
			
			// The other body is pushed only if it has a Rigidbody, with 400 against the normal
			// versus 500 for itself.
			if (contactPoint.otherCollider.gameObject.GetComponent<Rigidbody>() != null)
				contactPoint.otherCollider.gameObject.GetComponent<Rigidbody>().AddForce (-contactPoint.normal  *400);	
			Debug.Log("自身碰撞器"+contactPoint.thisCollider.name);
			Debug.Log("对方碰撞器"+contactPoint.otherCollider.name);
		}
	}
}

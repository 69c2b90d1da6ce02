/*
 * Start spins rig with a relative torque of 1000 about its local Y axis. Idle runs a spin-down
 * step on the transform. It clamps playerInfo.rotateVelocity.z at 0, rotates by rotateVelocity,
 * then orbits about taget offset 0.2 on X by ro degrees around world up. Finally it calls Stop to
 * ease the tilt and adjust ro.
 */
using UnityEngine;

[System.Serializable]
public class playerPhysicsInfo
{
	public Vector3 velocity;
	public Vector3 force;
	public Vector3 rotateVelocity;
	public float mass=1;
}

public class TestPlayer  : MonoBehaviour {
	public playerPhysicsInfo playerInfo;
	public Rigidbody rig;
	// Use this for initialization
	void Start () {



		rig.AddRelativeTorque (new Vector3 (0, 1000, 0));
	}

	void Show(){
		Debug.Log ("DiaoYong");
	}
	// Update is called once per frame
	void Update () {
	
	}
	void Rotate(Vector3 rotate){
		transform.Rotate (rotate);
	}

	public Vector3 taget;
	public float r=0.5f;
	public float ro=2;
	void Move(Vector3 taget){
			transform.RotateAround (taget+new Vector3(0.2f,0,0), Vector3.up, ro);
	}

	Show show;
	void Idle(){

		if (playerInfo.rotateVelocity.z < 0) {
			playerInfo.rotateVelocity.z = 0;
				}
		Rotate (playerInfo.rotateVelocity);

		Move (taget);

		Stop ();
	}
	void Stop(){
		if (playerInfo.rotateVelocity.z > 20) {
			return;
				}
		playerInfo.rotateVelocity.z -= 0.1f;

		// The target X tilt is 40 + z; with z = 5 the tilt eases toward 45 degrees by a fraction
		// of Time.deltaTime per call.
		transform.rotation =Quaternion. Euler (Vector3.Lerp(transform.eulerAngles,new Vector3(80-(40-playerInfo.rotateVelocity.z),transform.eulerAngles.y,transform.eulerAngles.z),Time.deltaTime));
		if (playerInfo.rotateVelocity.z > 0 && playerInfo.rotateVelocity.z < 10) {
			// With z = 5, ro grows by 0.35 per call; once above 3 it jumps to 5.
			ro += (40 - playerInfo.rotateVelocity.z) / 100;
			if (ro > 3) {
				ro = 5;
			}
				} else {
			ro -= 0.02f;
				}
		if (ro < 0) {
			ro = 0;
				}

	}
}

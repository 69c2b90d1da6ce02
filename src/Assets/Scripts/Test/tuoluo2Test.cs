using UnityEngine;
using DG.Tweening;
using LitJson;
public class tuoluo2Test : MonoBehaviour {
	
	
	//各个角度
	[HideInInspector]
	public float angle= 100.0f;


	//为了延长陀螺的旋转时间而设置的角度
	float offSet = -0.1f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Spin slows by 0.1 degree per frame; from 100 it stops after about 990 frames.
		angle += offSet;
		if(angle<1)
		{
			angle = 0;
		}else{
			float yy=this.transform.eulerAngles.y+angle;
			this.transform.localRotation = Quaternion.Euler(0, yy, 0);
		}
	}
}

/*
 * Destroys this panel's game object when closed, first playing a click sound if requested.
 */
using UnityEngine;
using UnityEngine.UI;

public class xieyi_panel_Script : MonoBehaviour {

	
	void Start () {
		
	}
	void Update () {
		
	}
	public void close(bool boo)
	{
		if (boo) 
		{
		Music.Instance().playSound("sg_click");
		}
		Destroy (gameObject);
	}
}

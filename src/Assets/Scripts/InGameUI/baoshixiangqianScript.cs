using UnityEngine;

public class baoshixiangqianScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void close (bool boo)
	{
		transform.GetChild(0).GetComponent<openZijiemian> ().closeObj ();
	}
}

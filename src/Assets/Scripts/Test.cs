using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Debug.Log (Application.dataPath);

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}

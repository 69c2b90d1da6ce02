using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class gonggao_panel_Script : MonoBehaviour {
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }
}

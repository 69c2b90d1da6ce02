/*
 * Shows every line of GameData.noitce joined with newlines, and closes through the first child's
 * openZijiemian, optionally with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class gonggao_panel_Script : MonoBehaviour {
	public Text info;
	
	void Start () {
		info.text = string.Join("\n", GameData.noitce.ToArray());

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

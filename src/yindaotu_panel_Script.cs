/*
 * Shows the sprite chosen by id in one image. Closing is handed to the openZijiemian component on
 * the first child, then InputManager.joystickPlay is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class yindaotu_panel_Script : MonoBehaviour {
	public Sprite[] sprite;
	public Image image;

    void Start () {
		
	}
	void Update () {
		
	}
	public void init(int id)
    {
		image.sprite = sprite[id];
	}

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();

        InputManager.joystickPlay();
    }
}

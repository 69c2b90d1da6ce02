/*
 * Confirms deleting all mail. queding plays a click and sets chongshiScript.type to 11 before
 * sending the delete-all request. shanchuOK closes the panel without a sound, refreshes the mail
 * list and updates the red-dot state through HUDControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class shanchuMail_panel_Script : MonoBehaviour
{
    private static shanchuMail_panel_Script _instance;

    public static shanchuMail_panel_Script Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new shanchuMail_panel_Script();
            }
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
    public void queding()
    {
        Music.Instance().playSound("sg_click");
        chongshiScript.type = 11;
        MyHttp.Instance.GetDeleAllMail_new();
    }

    public void shanchuOK()
    {
        close(false);
        shezhi_panel_Script.Instance.updateMail();
        HUDControl.Instance.setHongdian();
    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        // Closing goes through the openZijiemian component on the panel's first child rather than
        // destroying this object.
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }
}

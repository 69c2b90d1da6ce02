/*
 * Shows one of four fixed captions chosen by an index. Only entry 0 keeps its second child
 * visible, and only entry 0 reacts to the go action, by opening a panel through HUDControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class huoqutujingItemScript : MonoBehaviour
{
    public Text info;
    private int type;
    // Use this for initialization
    void Start ()
    {

    }
	
    // Update is called once per frame
    void Update ()
    {
	
    }

    public void init(int type)
    {
        // Indices outside 0 to 3 leave the caption unchanged, but the index is still stored and
        // still decides the visibility and the go action.
        switch (type)
        {
            case 0:
                info.text = "道具礼包";
                break;
            case 1:
                info.text = "闯关";
                break;
            case 2:
                info.text = "宝物库";
                break;
            case 3:
                info.text = "兑换";
                break;
        }
        this.type = type;
        if (type > 0)
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void qianwang()
    {
        if (type == 0)
        {
            HUDControl.Instance.openDaoju(false);
        }
    }
}

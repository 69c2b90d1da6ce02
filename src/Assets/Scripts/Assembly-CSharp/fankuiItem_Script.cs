/*
 * Fills one feedback row with its message, time and number, fitting the row's height to the
 * message text.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fankuiItem_Script : MonoBehaviour {
    private RectTransform rt;
    private Text txt;

    void Start()
    {
    }

    void Update()
    {

    }
    public void init(string str, string time,int id)
    {
        rt = gameObject.GetComponent<RectTransform>();
        txt = gameObject.GetComponent<Text>();
        txt.text = str;
        // Keeps the current width, and reads preferredHeight only after the new text is set.
        rt.sizeDelta = new Vector2 (rt.rect.width, txt.preferredHeight);
        transform.GetChild(0).GetComponent<Text>().text = time;
        transform.GetChild(1).GetComponent<Text>().text = id+".";

    }
}

/*
 * Shows one row of the mail list and opens the detail panel for it. Rows with adjunctType 0 get
 * the first icon and a red-dot object; other rows get the second icon and no dot.
 */
using UnityEngine;
using UnityEngine.UI;

public class mail_obj_Script : MonoBehaviour
{
    private EmailData data;
    public Image icon;
    public GameObject hongdian;
    public Text mailName;
    public Text time;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(EmailData data)
    {
        this.data = data;
        if (data.adjunctType == 0)
        {
            icon.sprite = shezhi_panel_Script.Instance.mailIcon[0];
            hongdian.SetActive(true);
        }
        else
        {
            icon.sprite = shezhi_panel_Script.Instance.mailIcon[1];
            hongdian.SetActive(false);
        }
        mailName.text = data.account;
        time.text = data.getEmailTime();
    }

    public void open()
    {
        Music.Instance().playSound("sg_click");
        // The row's GameObject name must parse as an int, because int.Parse throws on anything
        // else.
        shezhi_panel_Script.Instance.mailID = int.Parse(name);
        GameObject panel = GameData.openHUD("Prefabs/UI/Lobby/shezhi/mailInfo_panel", HUDControl.Instance.parent1, 0);
        panel.GetComponent<mailInfo_Script>().init(data);
    }
}

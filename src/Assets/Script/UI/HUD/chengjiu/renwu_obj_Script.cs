/*
 * Shows one daily task row and handles its go and claim buttons, reading task definitions from
 * GameData.renwu and progress from GameBean.renwuBean. Claiming marks the task and grants its
 * activity reward. It also sends a particle effect to the panel's activity counter and asks
 * renwu_panel_Script to rebuild the list, refill the activity bar and later destroy the effect.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using UnityEngine.UI;

public class renwu_obj_Script : MonoBehaviour {

    private int index;
    public Image icon;//类型图标
    public Image renwuName;//类型名称
    public Text info;//描述文字
    public Image jindutiao;//进度条
    public Text jindu;//进度值
    public GameObject huoyue;//活跃度
    public Text huoyueNum;//活跃度值
    public GameObject qianwangButton;//前往按钮
    public GameObject lingquButton;//领取按钮
    public GameObject yilingqu;//已领取
    public Transform texiao;//获得后的特效

    private bool lingquBusy = false;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    /// <summary>
    /// Only the first xuqiu entry is used as the goal. An unclaimed task below the goal shows go,
    /// one at or above it shows claim, and a claimed task shows the received marker.
    /// </summary>
    public void init(int index)
    {
        texiao.gameObject.SetActive(false);
        this.index = index;
        qianwangButton.SetActive(false);
        lingquButton.SetActive(false);
        yilingqu.SetActive(false);
        icon.sprite = renwu_panel_Script.Instance.renwuIcon[GameData.renwu[index].type];
        renwuName.sprite = renwu_panel_Script.Instance.renwuName[GameData.renwu[index].type];
        renwuName.SetNativeSize();
        info.text = GameData.renwu[index].info;
        jindutiao.fillAmount = GameBean.renwuBean[index].jindu * 1.0f / GameData.renwu[index].xuqiu[0];
        jindu.text = GameBean.renwuBean[index].jindu + "/" + GameData.renwu[index].xuqiu[0];
        huoyue.SetActive(true);
        huoyueNum.text = GameData.renwu[index].jiangliNum + "";
        if (GameBean.renwuBean[index].lingqu <= 0)
        {
            if (GameBean.renwuBean[index].jindu < GameData.renwu[index].xuqiu[0])
            {
                qianwangButton.SetActive(true);
            }
            else
            {
                lingquButton.SetActive(true);
            }
        }
        else
        {
            yilingqu.SetActive(true);
        }
    }

    //前往
    public void qianwang()
    {
        Music.Instance().playSound("sg_click");
        renwu_panel_Script.Instance.renwuQianwang(GameData.renwu[index].type);
    }

    public void lingqu()
    {
        // Ignores the call while another claim on this row is still in progress.
        if (lingquBusy)
        {
            return;
        }
        //TalkingData -- HD系统领取奖励
        TalkingDataControl.OnEvent_other(24, "" + index, "");
        lingquBusy = true;
        // The panel's closeTexiao destroys whatever object is stored here, so this must be set
        // before that coroutine is started below.
        renwu_panel_Script.Instance.texiao = texiao.gameObject;
        texiao.gameObject.SetActive(true);
        // Moving the effect under the activity counter's parent takes it out of this row's
        // hierarchy, so it outlives the row when the list is rebuilt. The effect then slides to
        // (-265, 0) over 2 s.
        texiao.SetParent(renwu_panel_Script.Instance.huoyueNum.transform.parent);
        texiao.localPosition = new Vector2(texiao.localPosition.x, texiao.localPosition.y);
        texiao.DOLocalMove(new Vector2(-265, 0), 2.0f).SetEase(Ease.OutCubic);

        GameBean.renwuBean[index].lingqu = 1;
        
        HUDControl.Instance.StartCoroutine(GameData.addItem(GameData.renwu[index].jiangliType, GameData.renwu[index].jiangliNum, 
            0, true));
        
        lingquBusy = false;
        qianwangButton.SetActive(false);
        lingquButton.SetActive(false);
        yilingqu.SetActive(true);
        SaveData.save();
        // Passing false skips the immediate bar refresh; setHuoyuetiao1 refreshes the bar after 2
        // s instead.
        renwu_panel_Script.Instance.updataRenwu(false);
        renwu_panel_Script.Instance.StartCoroutine(renwu_panel_Script.Instance.setHuoyuetiao1());
        HUDControl.Instance.setHongdian();
        Music.Instance().playSound("sg_get");
        renwu_panel_Script.Instance.StartCoroutine(renwu_panel_Script.Instance.closeTexiao());
    }
}

/*
 * Drives the lobby panel that lists stored treasure boxes, unlocks them on a timer and upgrades
 * the box level. init slides the panel parts in and fills the upgrade cost and level info from
 * GameData.baowuku[GameBean.baoxiangLv]; updateBaoxiang then rebuilds the list from
 * GameBean.baoxiangBean and selects entry 0. openBaoxiang starts an entry's timer, and updete runs
 * every frame to show the countdown and derive a diamond price. lijiOpenBaoxiang then opens
 * baoxiangOpen_panel, which reads baoxiangID from this panel and calls openOK back to delete the
 * entry. up and close reverse the intro animation and destroy the panel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class baoxiang_panel_Script : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; baoxiangOpen_panel_Script reaches this panel through Instance.
    /// </summary>
    private static	baoxiang_panel_Script	_instance;
	
    public static	baoxiang_panel_Script	Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new baoxiang_panel_Script();
            }
            return _instance;
        }
    }
    
    public Image bg;
    public Transform top;
    public Transform left;
    public GameObject[] baoxiang;
    public Transform shengjiPanel;
    
    public Transform baoxiangListParent;
    public GameObject baoxiangInfo;
    public GameObject upButton;
    public GameObject manjiButton;
    
    public Text baoxiangInfoTime;
    public GameObject baoxiangInfoOpen;
    public GameObject baoxiangInfoLijiOpen;
    public GameObject baoxiangInfoLijiOpen1;
    public Text openPrice;
    /// <summary>
    /// Diamond cost of an instant open. It is recomputed each frame by updete while a timer runs
    /// and charged by lijiOpenBaoxiang.
    /// </summary>
    int price;
    
    public Image upType;
    public Text upPriceText;
    
    public Text lv;
    public GameObject[] lvxx;
    
    public Text[] info;
    
    /// <summary>
    /// Dial hand turned 2 degrees per frame while a countdown is shown. rotation keeps its angle
    /// between frames and wraps from -360 back to 0.
    /// </summary>
    public Transform zhen;
    int rotation;
    
    public GameObject upHongdian;
    public Transform back;
    
    DateTime time;
    
    int shi;
    int fen;
    int miao;
    
    /// <summary>
    /// Index of the selected entry in GameBean.baoxiangBean, not a box type. The box type is looked
    /// up through that list.
    /// </summary>
    public int baoxiangID;
    
    /// <summary>
    /// True while the info view is open. It gates the per-frame countdown in updete.
    /// </summary>
    bool showBaoxiangInfo;
    
    public		void		Awake()
    {
        _instance = this;
    }
    
    //Use this for initialization
    void Start ()
    {
        upHongdian.SetActive(false);
        baoxiangInfo.SetActive(false);
        baoxiangInfoOpen.SetActive(false);
        baoxiangInfoLijiOpen.SetActive(false);
        baoxiangInfoLijiOpen1.SetActive(false);
        StartCoroutine(init());
    }
    
    // Update is called once per frame
    void Update ()
    {
        updete();
    }
    
    /// <summary>
    /// Places the upgrade panel, its parent's children 1 and 2, top and left at off-screen start
    /// values. It then fades the background in, fills the data and tweens the parts in; close1
    /// tweens them back to the same off-screen values.
    /// </summary>
    IEnumerator init()
    {
        for(int i=0;i<baoxiang.Length;i++)
        {
            baoxiang[i].SetActive(false);
        }
        bg.color = new Color(1,1,1,0);
        shengjiPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(shengjiPanel.GetComponent<RectTransform>().anchoredPosition.x, 250);
        shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().anchoredPosition.x, 575);
        shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().anchoredPosition.x, 562);
        top.GetComponent<RectTransform>().anchoredPosition = new Vector2(top.GetComponent<RectTransform>().anchoredPosition.x, 20);
        left.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, left.GetComponent<RectTransform>().anchoredPosition.y);
        
        yield return new WaitForSeconds(0.3f);
        bg.DOColor(Color.white,0.3f);
        yield return new WaitForSeconds(0.3f);
        
        // Levels 0 to 3 can still be upgraded. xiaohaoType 0 prices the upgrade in gold and any
        // other value in diamonds. The red dot appears only when the matching balance covers the
        // price.
        if(GameBean.baoxiangLv < 4)
        {
            if(GameData.baowuku[GameBean.baoxiangLv].xiaohaoType == 0)
            {
                upType.sprite = GameData.Instance.iconGold;
            }
            else
            {
                upType.sprite = GameData.Instance.iconDiamond;
            }
            upPriceText.text = GameData.baowuku[GameBean.baoxiangLv].price+string.Empty;
            upButton.SetActive(true);
            manjiButton.SetActive(false);
            
            if((GameData.baowuku[GameBean.baoxiangLv].xiaohaoType == 0 && GameBean.gold >= GameData.baowuku[GameBean.baoxiangLv].price) || (GameData.baowuku[GameBean.baoxiangLv].xiaohaoType != 0 && GameBean.diamond >= GameData.baowuku[GameBean.baoxiangLv].price))
            {
                upHongdian.SetActive(true);
            }
        }
        else
        {
            upButton.SetActive(false);
            manjiButton.SetActive(true);
        }
        
        shengjiPanel.GetComponent<RectTransform>().DOAnchorPosY(-229,1f).SetEase(Ease.OutBounce);
        shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().DOAnchorPosY(96,1f).SetEase(Ease.OutBounce);
        shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().DOAnchorPosY(83,1f).SetEase(Ease.OutBounce);
        top.GetComponent<RectTransform>().DOAnchorPosY(-20,0.3f);
        left.GetComponent<RectTransform>().DOAnchorPosX(250,1f).SetEase(Ease.OutBounce);
        
        // The label and stars show the stored level plus one. For example, level 2 shows 3 and
        // activates lvxx 0 to 2, so lvxx needs five entries.
        lv.text = "等级"+(GameBean.baoxiangLv+1);
        for(int i=0;i<5;i++)
        {
            if(i <= GameBean.baoxiangLv)
            {
                lvxx[i].SetActive(true);
            }
            else
            {
                lvxx[i].SetActive(false);
            }
        }
        
        // Requires baowuku[lv].info to hold at least info.Length entries.
        for(int i=0;i<info.Length;i++)
        {
            info[i].text = GameData.baowuku[GameBean.baoxiangLv].info[i];
        }
        
        openPrice.text = string.Empty;
        
        updateBaoxiang(true);
        // ui_yindao 302 waits 1 s and advances to 303. Either way the HUD close button is hidden
        // afterwards.
        if(GameBean.ui_yindao == 302)
        {
            yield return new WaitForSeconds(1f);
            HUDControl.Instance.openYindao(303);
            HUDControl.Instance.closeButton.SetActive(false);
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            HUDControl.Instance.closeButton.SetActive(false);
        }
    }
    
    /// <summary>
    /// Runs each frame while an opened entry is selected, comparing the saved end time plus
    /// GameBean.netMiao seconds with now. Any positive hour, minute or second component means time
    /// remains. Price = hours*10 + (minutes+5)/6 in integer math: 2 h 7 min gives 20 + 2 = 22, and
    /// 0 h 0 min gives 0. Once nothing remains, the unlocked text and the second instant-open
    /// button are shown.
    /// </summary>
    void updete()
    {
        if(showBaoxiangInfo && GameBean.baoxiangBean[baoxiangID].isOpen > 0)
        {
            // The time text is written by openBaoxiang with the default DateTime format and parsed
            // back here.
            time = DateTime.Parse(GameBean.baoxiangBean[baoxiangID].time).AddSeconds(GameBean.netMiao);
            shi = (time - DateTime.Now).Hours;//計算時差的方法
            fen = (time - DateTime.Now).Minutes;//計算時差的方法
            miao = (time - DateTime.Now).Seconds;//計算時差的方法
            if(shi > 0 || fen > 0 || miao > 0)
            {
                baoxiangInfoTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}",(time - DateTime.Now).Hours, (time - DateTime.Now).Minutes, (time - DateTime.Now).Seconds);
                baoxiangInfoOpen.SetActive(false);
                baoxiangInfoLijiOpen1.SetActive(false);
                baoxiangInfoLijiOpen.SetActive(true);
                
                rotation -= 2;
                if(rotation <= -360)
                {
                    rotation = 0;
                }
                zhen.rotation = Quaternion.Euler(new Vector3(0,0, rotation));
                
                price = shi*10+(fen+5)/6;
                openPrice.text = price+string.Empty;
            }
            else
            {
                baoxiangInfoTime.text = "已解锁宝箱";
                baoxiangInfoOpen.SetActive(false);
                baoxiangInfoLijiOpen.SetActive(false);
                baoxiangInfoLijiOpen1.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed while the old entries
    /// are removed. The new entries are added after them.
    /// </summary>
    void updateBaoxiang(bool boo)
    {
        for(int i=0;i<baoxiangListParent.childCount;i++)
        {
            Destroy(baoxiangListParent.GetChild(i).gameObject);
        }
        
        for(int i=0;i<GameBean.baoxiangBean.Count;i++)
        {
            GameObject bao = Instantiate(Resources.Load("Prefabs/UI/Lobby/baowuku/baowuku_baoxiang")) as GameObject;
            bao.transform.SetParent(baoxiangListParent);
            bao.transform.GetComponent<RectTransform>().localPosition = Vector3.zero;
            bao.transform.GetComponent<RectTransform>().localScale = Vector3.one;
            bao.name = i+string.Empty;
        }
        
        // Entry 0 is auto-selected only when it exists and its type is above 0. boo decides
        // whether its model is shown, and an entry whose timer has started is put in state -1.
        if(GameBean.baoxiangBean.Count > 0 && GameBean.baoxiangBean[0].type > 0)
        {
            if(boo)
            {
                baoxiang[GameBean.baoxiangBean[0].baoxiangID].SetActive(true);
                if(GameBean.baoxiangBean[0].isOpen > 0)
                {
                    baoxiang[GameBean.baoxiangBean[0].baoxiangID].GetComponent<UI_TreasureBox>().SetBoxState(-1);
                }
            }
            setBaoxiangInfo(true,0);
        }
    }
    
    /// <summary>
    /// Selecting resets the view to the locked text and the start button. If the entry is already
    /// open, updete replaces this on the next frame.
    /// </summary>
    public void setBaoxiangInfo(bool boo,int id = 0)
    {
        showBaoxiangInfo = boo;
        baoxiangInfo.SetActive(boo);
        if(boo)
        {
            baoxiangID = id;
            baoxiangInfoTime.text = "未解锁宝箱";
            baoxiangInfoOpen.SetActive(true);
            baoxiangInfoLijiOpen.SetActive(false);
            baoxiangInfoLijiOpen1.SetActive(false);
        }
    }
    
    /// <summary>
    /// Starts the selected entry's timer. It marks the entry open, stores now plus baowuku[lv].time
    /// hours as text, swaps to the instant-open button and saves. ui_yindao 304 advances to 305.
    /// </summary>
    public void openBaoxiang()
    {
        Music.Instance().playSound("sg_click");
        baoxiang[GameBean.baoxiangBean[baoxiangID].baoxiangID].GetComponent<UI_TreasureBox>().SetBoxState(-1);
        GameBean.baoxiangBean[baoxiangID].isOpen = 1;
        GameBean.baoxiangBean[baoxiangID].time = DateTime.Now.AddHours(GameData.baowuku[GameBean.baoxiangLv].time)+string.Empty;
        baoxiangInfoOpen.SetActive(false);
        baoxiangInfoLijiOpen.SetActive(true);
        baoxiangInfoLijiOpen1.SetActive(false);
        SaveData.save();
        HUDControl.Instance.setHongdian();
        if(GameBean.ui_yindao == 304)
        {
            HUDControl.Instance.openYindao(305);
        }
    }
    
    /// <summary>
    /// A type above 0 charges the diamond price from updete and logs event 5; if diamonds fall
    /// short, only GameData.openDiamond(0) runs. Type 0 charges nothing and logs event 4. Both
    /// paths call setRenwu(3,1) and setChengjiu(2,1), hide every model and open baoxiangOpen_panel
    /// under HUDControl.parent. That panel reads baoxiangID when it starts.
    /// </summary>
    public void lijiOpenBaoxiang(int type)
    {
        if(type > 0)
        {
            if(GameBean.diamond >= price)
            {
                GameBean.diamond -= price;
                TalkingDataControl.OnEvent_other(5,GameBean.baoxiangBean[baoxiangID].baoxiangID+string.Empty,string.Empty);
            }
            else
            {
                GameData.openDiamond(0);
                return;
            }
        }
        else
        {
            TalkingDataControl.OnEvent_other(4,GameBean.baoxiangBean[baoxiangID].baoxiangID+string.Empty,string.Empty); 
        }
        
        GameData.Instance.setRenwu(3,1);
        GameData.Instance.setChengjiu(2,1);
        
        for(int i=0;i<baoxiang.Length;i++)
        {
            baoxiang[i].SetActive(false);
        }
        GameData.openHUD("Prefabs/UI/Lobby/baowuku/baoxiangOpen_panel",HUDControl.Instance.parent,0);
        if(GameBean.ui_yindao == 305)
        {
            HUDControl.Instance.openYindao(306);
        }
    }
    
    /// <summary>
    /// Called by baoxiangOpen_panel_Script after the rewards are granted. It deletes the entry at
    /// baoxiangID, clears the info view, rebuilds the list without showing a model and saves; that
    /// panel's close shows the model again.
    /// </summary>
    public void openOK()
    {
        GameBean.deleteBaowuku_baoxiang(baoxiangID);
        HUDControl.Instance.setHongdian();
        showBaoxiangInfo = false;
        baoxiangInfo.SetActive(false);
        baoxiangInfoOpen.SetActive(false);
        baoxiangInfoLijiOpen.SetActive(false);
        baoxiangInfoLijiOpen1.SetActive(false);
        updateBaoxiang(false);
        SaveData.save();
    }
    
    /// <summary>
    /// At level 4 or above the level is clamped to 4 and the panel closes with a tip. Otherwise the
    /// cost is deducted in the currency set by xiaohaoType. On success the panel closes, and
    /// openUp(4) and closeUp(4) are started on HUDControl because close1 destroys this object and
    /// coroutines stop with their host. Short balances call openGold(0) or openDiamond(0).
    /// </summary>
    public void up()
    {
        if(GameBean.baoxiangLv >= 4)
        {
            GameBean.baoxiangLv = 4;
            close(false);
            MyTips.Instance.openTips("已满级");
            return;
        }
        
        Music.Instance().playSound("sg_click");
        if(GameData.baowuku[GameBean.baoxiangLv].xiaohaoType == 0)
        {
            if(GameBean.gold >= GameData.baowuku[GameBean.baoxiangLv].price)
            {
                GameBean.gold -= GameData.baowuku[GameBean.baoxiangLv].price;
                close(false);
                
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(4));
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(4));
                
                HUDControl.Instance.setHongdian();
            }
            else
            {
                GameData.openGold(0);
            }
        }
        else
        {
            if(GameBean.diamond >= GameData.baowuku[GameBean.baoxiangLv].price)
            {
                GameBean.diamond -= GameData.baowuku[GameBean.baoxiangLv].price;
                close(false);
                
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(4));
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(4));
                
                HUDControl.Instance.setHongdian();
            }
            else
            {
                GameData.openDiamond(0);
            }
        }
    }
    
    /// <summary>
    /// boo only controls the click sound; up passes false. The camera tweens back to cameraInitPos
    /// over 0.8 s and then re-enables its Animator. ui_yindao 308 advances to 309.
    /// </summary>
    public void close(bool boo)
    {
        if(boo)
        {
            Music.Instance().playSound("sg_click");
        }
        CameraMotion._instance.transform.DOLocalMove(CameraMotion._instance.cameraInitPos,0.8f).OnComplete(openAnimator);
        StartCoroutine(close1());
        if(GameBean.ui_yindao == 308)
        {
            HUDControl.Instance.openYindao(309);
        }
    }
    
    /// <summary>
    /// Tweens the parts back to their off-screen values and destroys the panel after 0.5 s. It then
    /// reopens the renwu panel or, failing that, the chengjiu panel when its flag is 1.
    /// </summary>
    IEnumerator close1()
    {
        bg.DOColor(new Color(1,1,1,0),1f);
        shengjiPanel.GetComponent<RectTransform>().DOAnchorPosY(250,0.3f).SetEase(Ease.InBack);
        shengjiPanel.parent.GetChild(1).GetComponent<RectTransform>().DOAnchorPosY(575,0.3f).SetEase(Ease.InBack);
        shengjiPanel.parent.GetChild(2).GetComponent<RectTransform>().DOAnchorPosY(562,0.3f).SetEase(Ease.InBack);
        top.GetComponent<RectTransform>().DOAnchorPosY(30,0.3f);
        left.GetComponent<RectTransform>().DOAnchorPosX(-250,0.3f).SetEase(Ease.InBack);
        
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
        if(HUDControl.isOpenRenwu == 1)
        {
            HUDControl.Instance.openRenwu(false);
        }
        else if(HUDControl.isOpenChengjiu == 1)
        {
            HUDControl.Instance.openChengjiu(false);
        }
    }
    
    void openAnimator()
    {
        CameraMotion._instance.GetComponent<Animator>().enabled = true;
    }
}

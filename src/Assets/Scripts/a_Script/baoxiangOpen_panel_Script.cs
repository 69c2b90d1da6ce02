/*
 * Plays the opening of one treasure box, then rolls, shows and grants its rewards. Start hides
 * every box model and the effect, then runs init with a box index. In the lobby (when HUDControl
 * exists) that index comes from the list panel's selected entry; otherwise it comes from
 * huodebaoxiangScript.baoxiangID. init animates the box and decides an item count and item types
 * from the GameData.baoxiangData weight tables through getType, and fuzhi rolls each amount, fills
 * the item view and starts GameData.addItem. The items are then tweened into a row laid out by
 * count, and in the lobby the list panel's openOK removes the opened entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class baoxiangOpen_panel_Script : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. The getter searches the scene with FindObjectOfType only when no instance
    /// has registered yet.
    /// </summary>
    private static	baoxiangOpen_panel_Script	_instance;
	
    public static	baoxiangOpen_panel_Script	Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<baoxiangOpen_panel_Script>();
            }
            return _instance;
        }
    }
    
    public Transform    parent;
    public Image bg;
    /// <summary>
    /// Hidden in Start and shown only at the end of init, after the rewards have been placed.
    /// </summary>
    public GameObject queding;
    /// <summary>
    /// Box models indexed by box type. The same index also selects the GameData.baoxiangData entry.
    /// </summary>
    public GameObject[] baoxiang;
    public GameObject texiao;

    /// <summary>
    /// Spawned reward items, sized to the rolled count in init. fuzhi also reads them through its
    /// id argument.
    /// </summary>
    GameObject[] item;
    
    /// <summary>
    /// Anchored target positions for one to four rewards, with one slot per item in each xN/yN
    /// pair. For example, with three items, item 1 goes to (0,157) and the two outer items sit
    /// lower at y 110.
    /// </summary>
    float x1=26;
    float y1=157;
    float[] x2 = {-100,100};
    float[] y2 = {157,157};
    float[] x3 = {-200,0,200};
    float[] y3 = {110,157,110};
    float[] x4 = {-300,-100,100,300};
    float[] y4 = {100,157,157,100};
    
    /// <summary>
    /// Registers this panel as the singleton before any Start runs.
    /// </summary>
    public		void		Awake()
    {
        _instance = this;
    }
    
    //Use this for initialization
    void Start ()
    {
        for(int i=0;i<baoxiang.Length;i++)
        {
            baoxiang[i].SetActive(false);
        }
        texiao.SetActive(false);
        queding.SetActive(false);
        // The background is transparent when GameHUDControl is present and opaque white otherwise.
        if(GameHUDControl.Instance != null)
        {
            bg.color = new Color(0,0,0,0);
        }
        else
        {
            bg.color = Color.white;
        }
        // In the lobby the box type is read from the GameBean.baoxiangBean entry selected in the
        // list panel; otherwise it is read from huodebaoxiangScript's static field.
        if(HUDControl.Instance != null)
        {
            StartCoroutine(init(GameBean.baoxiangBean[baoxiang_panel_Script.Instance.baoxiangID].baoxiangID));
        }
        else
        {
            StartCoroutine(init(huodebaoxiangScript.baoxiangID));
        }
    }
    
    /// <summary>
    /// Picks a reward type by cumulative weights. A draw in 0..99 is compared with typeJilv in
    /// order, and the first threshold above it selects type[j]. Example: with typeJilv {40,70,100},
    /// a draw of 55 fails at 40 and passes at 70, giving type[1]. If no threshold exceeds the draw,
    /// type 0 is returned.
    /// </summary>
    public int getType(int baoxiangType)
    {
        int type = 0;
        
        int jilv = GameBean.rand.Next(0,100);
        for(int j=0;j<GameData.baoxiangData[baoxiangType].typeJilv.Length;j++)
        {
            if(jilv < GameData.baoxiangData[baoxiangType].typeJilv[j])
            {
                type = GameData.baoxiangData[baoxiangType].type[j];
                break;
            }
        }
        
        return type;
    }
    
    /// <summary>
    /// Timeline: a 1 s slide of the box, then the open state and sound, 0.3 s, the effect, 0.3 s,
    /// and finally the rewards and their layout. The box index must be valid for both baoxiang and
    /// GameData.baoxiangData.
    /// </summary>
    public IEnumerator init(int baoxiangType)
    {
        baoxiang[baoxiangType].SetActive(true);
        if(HUDControl.Instance != null)
        {
            // The start point depends on the host: (-184,-88) in the lobby and (0,-50) elsewhere.
            // Both end at (0,-117).
            baoxiang[baoxiangType].transform.localPosition = new Vector2(-184,-88);
        }
        else
        {
            baoxiang[baoxiangType].transform.localPosition = new Vector2(0,-50);
        }
        baoxiang[baoxiangType].transform.DOLocalMove(new Vector2(0,-117),1f);
        yield return new WaitForSeconds(1f);
        
        // Leaves only the chosen model visible before switching it to state 1.
        for(int i=0;i<baoxiang.Length;i++)
        {
            if(baoxiangType == i)
            {
                baoxiang[i].SetActive(true);
                baoxiang[i].GetComponent<UI_TreasureBox>().SetBoxState(1);
            }
            else
            {
                baoxiang[i].SetActive(false);
            }
        }
        Music.Instance().playSound("sg_openbox");
        
        yield return new WaitForSeconds(0.3f);
        
        texiao.SetActive(true);
        
        yield return new WaitForSeconds(0.3f);
        
        // Stays 1 if no numMaxJilv threshold exceeds the roll.
        int itemNum = 1;
        
        // Above 398 the count and types are rolled. At 398 or below, the fixed four rewards in the
        // else branch are granted instead.
        if(GameBean.ui_yindao > 398)
        {
            // Uses the same cumulative scheme as getType: the first numMaxJilv entry greater than
            // the roll gives the count from numMax.
            int numJilv = GameBean.rand.Next(0,100);
            for(int j=0;j<GameData.baoxiangData[baoxiangType].numMaxJilv.Length;j++)
            {
                if(numJilv < GameData.baoxiangData[baoxiangType].numMaxJilv[j])
                {
                    itemNum = GameData.baoxiangData[baoxiangType].numMax[j];
                    break;
                }
            }
            
            item = new GameObject[itemNum];
            
            int[] typeCheck = new int[itemNum];
            int a=0;
            while(typeCheck.Length < itemNum)
            {
                typeCheck[a] = -1;
                a++;
            }
            bool duplicate = false;
            int itemType = -1;
            for(int i=0;i<itemNum;i++)
            {
                // Each item starts at local (0,0,-200) under parent and is tweened to its slot
                // only after all items are created.
                item[i] = Instantiate(Resources.Load("Prefabs/UI/Lobby/baowuku/item")) as GameObject;
                item[i].transform.SetParent(parent);
                item[i].GetComponent<RectTransform>().localPosition = new Vector3(0,0,-200);
                item[i].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
                item[i].name = i+string.Empty;
                typeCheck[i] = getType(baoxiangType);
                // The first item takes a type with no duplicate check.
                if(i==0)
                {
                    typeCheck[i] = getType(baoxiangType);
                    fuzhi(typeCheck[i],baoxiangType,i);
                }
                else
                {
                    // Later items redraw up to 100 times to find a type not used by any earlier
                    // item. On the 100th try (j = 99) the draw is accepted even if it is a
                    // duplicate, so the loop never leaves a slot without a type.
                    for(int j=0;j<100;j++)
                    {
                        itemType = getType(baoxiangType);
                        duplicate = false;
                        for(int k=0;k<i;k++)
                        {
                            if(itemType == typeCheck[k])
                            {
                                duplicate = true;
                                break;
                            }
                        }
                        if(j >=99)
                        {
                            duplicate = false;
                        }
                        if(!duplicate)
                        {
                            typeCheck[i] = itemType;
                            fuzhi(typeCheck[i],baoxiangType,i);
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            itemNum = 4;
            item = new GameObject[itemNum];
            // Parallel arrays: item i gets type[i] with amount num[i]. Each grant is delayed 0.2 s
            // more than the one before.
            int [] type = {1,0,8,7};
            int [] num = {10,450,8,10};
            for(int i=0;i<itemNum;i++)
            {
                item[i] = Instantiate(Resources.Load("Prefabs/UI/Lobby/baowuku/item")) as GameObject;
                item[i].transform.SetParent(parent);
                item[i].GetComponent<RectTransform>().localPosition = new Vector3(0,0,-200);
                item[i].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
                item[i].name = i+string.Empty;
                item[i].GetComponent<baoxiangItemScript>().init(type[i],num[i]);
                // Rewards are added as soon as their items are created, not when the player
                // confirms.
                StartCoroutine(GameData.addItem(type[i],num[i],i*0.2f,true));
            }
        }
        
        // Counts above four match no case, so those items keep their spawn position.
        switch(itemNum)
        {
        case 1:
            item[0].transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(x1,y1),0.3f);
            break;
        case 2:
            for(int i=0;i<item.Length;i++)
            {
                item[i].transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(x2[i],y2[i]),0.3f);
            }
            break;
        case 3:
            for(int i=0;i<item.Length;i++)
            {
                item[i].transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(x3[i],y3[i]),0.3f);
            }
            break;
        case 4:
            for(int i=0;i<item.Length;i++)
            {
                item[i].transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(x4[i],y4[i]),0.3f);
            }
            break;
        }
        queding.SetActive(true);
        // When ui_yindao is 306, step 307 is opened once the rewards are on screen.
        if(GameBean.ui_yindao == 306)
        {
            HUDControl.Instance.openYindao(307);
        }
        // In the lobby the opened entry is deleted and saved through the list panel, after the
        // rewards above were already granted.
        if(HUDControl.Instance != null)
        {
            baoxiang_panel_Script.Instance.openOK();
        }
    }
    
    /// <summary>
    /// Rolls an amount for one reward. A draw in 0..99 is matched against the type's cumulative
    /// NumJilv thresholds, and the first match supplies the amount from the parallel Num array.
    /// That amount both initializes item[id] and starts GameData.addItem with a delay of id*0.2 s,
    /// so item 2 waits 0.4 s. If no threshold exceeds the draw, nothing is set or granted.
    /// </summary>
    void fuzhi(int itemType,int baoxiangType ,int id)
    {
        int jilv = 0;
        switch(itemType)
        {
        case 0:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].jinbiNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].jinbiNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].jinbiNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].jinbiNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        case 1:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].zuanshiNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].zuanshiNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].zuanshiNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].zuanshiNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        case 2:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].tiliNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].tiliNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].tiliNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].tiliNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        case 3:
            break;
        case 4:
            break;
        case 5:
            break;
        case 6:
            break;
        case 7:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].yuerNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].yuerNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].yuerNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].yuerNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        case 8:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].choujiangjuanNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].choujiangjuanNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].choujiangjuanNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].choujiangjuanNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        case 9:
            break;
        case 10:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].tiliMaxNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].tiliMaxNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].tiliMaxNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].tiliMaxNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        case 11:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].yinlugeNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].yinlugeNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].yinlugeNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].yinlugeNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        case 12:
            jilv = GameBean.rand.Next(0,100);
            for(int a=0;a<GameData.baoxiangData[baoxiangType].tanceyiNumJilv.Length;a++)
            {
                if(jilv < GameData.baoxiangData[baoxiangType].tanceyiNumJilv[a])
                {
                    item[id].GetComponent<baoxiangItemScript>().init(itemType,GameData.baoxiangData[baoxiangType].tanceyiNum[a]);
                    StartCoroutine(GameData.addItem(itemType,GameData.baoxiangData[baoxiangType].tanceyiNum[a],id*0.2f,true));
                    break;
                }
            }
            break;
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
        
    }
    
    /// <summary>
    /// Destroy takes effect at the end of the frame, so the steps below still run. In the lobby the
    /// list panel's first box model is shown again, because lijiOpenBaoxiang hid every model and
    /// openOK rebuilt the list without showing one.
    /// </summary>
    public		void		close()
    {
        Music.Instance().playSound("sg_click");
        Destroy(gameObject);
        if(HUDControl.Instance != null && GameBean.baoxiangBean.Count > 0 && GameBean.baoxiangBean[0].type > 0)
        {
            baoxiang_panel_Script.Instance.baoxiang[GameBean.baoxiangBean[0].baoxiangID].SetActive(true);
        }
        if(GameHUDControl.Instance != null)
        {
            GameHUDControl.Instance.pause = 0;
        }
        // ui_yindao 307 advances to 308 when this panel closes.
        if(GameBean.ui_yindao == 307)
        {
            HUDControl.Instance.openYindao(308);
        }
    }
}

/*
 * Drives one achievement row in a scrollable list. init fills the header from the
 * GameData.chengjiu definition and the GameBean.chengjiuBean progress. Start builds a collapsed
 * detail panel that lists every achievement of the same type. The detail button expands this row
 * and collapses any other open sibling, then resizes the list container and scrolls it toward this
 * row. The go and claim buttons forward to chengjiu_panel_Script, which holds the icon sprites and
 * handles navigation and list refresh. Type 3 reads progress inverted: the goal is to stay at or
 * under xuqiu.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using UnityEngine.UI;

public class chengjiu_obj_Script : MonoBehaviour
{
    /// <summary>
    /// Index into GameData.chengjiu and GameBean.chengjiuBean. init sets it, and every other method
    /// reads it, including addChengjiu when Start calls it.
    /// </summary>
    private int chengjiuID;
    private int chengjiuType;

    public Sprite[] xiangqingSprite;//详情按钮图片
    public Image xiangqingButton;//详情按钮
    public Image icon;//类型图标
    public Image chengjiuName;//类型名称
    public Text info;//描述文字
    public Image jindutiao;//进度条
    public Text jindu;//进度值
    public Image[] jiangliType;//奖励按钮ICON
    public Text[] jiangliNum;//奖励值
    public GameObject qianwangButton;//前往按钮
    public GameObject lingquButton;//领取按钮
    public Image itemContent;//详情内容
    public Button btnDetail;//查看详情

    [HideInInspector]
    public bool open = false;
    /// <summary>
    /// Sibling index captured in Start. BtnDetailEvent uses it to skip itself when closing other
    /// rows, and ResetContentValue uses it as the row's position.
    /// </summary>
    private int id;
    // Use this for initialization

    RectTransform rect;
    void Start ()
    {
        addChengjiu();

        // The row starts collapsed at 74 high with its detail panel at zero height and hidden;
        // BtnDetailEvent later animates the row between 74 and 235.
        open = false;
        GetComponent<RectTransform>().sizeDelta = new Vector2(630, 74);
        itemContent.rectTransform.sizeDelta = new Vector2(630, 0);
        itemContent.gameObject.SetActive(false);

        btnDetail.onClick.AddListener(new UnityEngine.Events.UnityAction(BtnDetailEvent));
        id = transform.GetSiblingIndex();
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void init(int id,bool boo = false)
    {
        chengjiuID = id;
        // The type selects the icon and name sprites by index, so it must be within the bounds of
        // chengjiu_panel_Script's arrays.
        chengjiuType = GameData.chengjiu[chengjiuID].type;

        icon.sprite = chengjiu_panel_Script.Instance.chengjiuIcon[chengjiuType];
        chengjiuName.sprite = chengjiu_panel_Script.Instance.chengjiuName[chengjiuType];
        chengjiuName.SetNativeSize();

        qianwangButton.SetActive(false);
        lingquButton.SetActive(false);

        info.text = GameData.chengjiu[chengjiuID].info;
        // With boo set, the description fades from transparent to opaque over one second;
        // otherwise it appears at once.
        if (!boo)
        {
            info.color = new Color(info.color.r, info.color.g, info.color.b, 1);
        }
        else
        {
            info.color = new Color(info.color.r, info.color.g, info.color.b, 0);
            info.DOColor(new Color(info.color.r, info.color.g, info.color.b, 1), 1f);
        }

        if (chengjiuType != 3)
        {
            // Fill is progress over goal; for example, jindu 3 of xuqiu 12 gives 0.25.
            jindutiao.fillAmount = GameBean.chengjiuBean[chengjiuID].jindu * 1.0f / GameData.chengjiu[chengjiuID].xuqiu;
        }
        else
        {
            // Type 3 inverts the ratio: xuqiu 10 with jindu 20 fills 0.5, and jindu at or below
            // xuqiu gives 1 or more, which fillAmount clamps to full.
            jindutiao.fillAmount = GameData.chengjiu[chengjiuID].xuqiu * 1.0f / GameBean.chengjiuBean[chengjiuID].jindu;
        }

        jindu.text = GameBean.chengjiuBean[chengjiuID].jindu + "/" + GameData.chengjiu[chengjiuID].xuqiu;

        // Each reward entry needs a matching slot in jiangliType and jiangliNum. Reward types
        // other than 0 or 1 keep the slot's existing sprite.
        for (int i = 0; i < GameData.chengjiu[chengjiuID].jiangliType.Length; i++)
        {
            if (GameData.chengjiu[chengjiuID].jiangliType[i] == 0)
            {
                jiangliType[i].sprite = GameData.Instance.iconGold;
            }
            else if (GameData.chengjiu[chengjiuID].jiangliType[i] == 1)
            {
                jiangliType[i].sprite = GameData.Instance.iconDiamond;
            }
            jiangliNum[i].text = GameData.chengjiu[chengjiuID].jiangliNum[i] + "";
        }



        // Once lingqu is 1, neither button shows. For normal types, progress below the goal shows
        // go and reaching it shows claim; type 3 shows claim while jindu stays at or under xuqiu.
        if (GameBean.chengjiuBean[chengjiuID].lingqu < 1)
        {
            if (chengjiuType != 3)
            {
                if (GameBean.chengjiuBean[chengjiuID].jindu < GameData.chengjiu[chengjiuID].xuqiu)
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
                if (GameBean.chengjiuBean[chengjiuID].jindu <= GameData.chengjiu[chengjiuID].xuqiu)
                {
                    lingquButton.SetActive(true);
                }
                else
                {
                    qianwangButton.SetActive(true);
                }
            }

        }
    }

    //前往
    public void qianwang()
    {
        Music.Instance().playSound("sg_click");
        chengjiu_panel_Script.Instance.chengjiuQianwang(GameData.chengjiu[chengjiuID].type);
    }

    //领取
    public void lingqu()
    {
        Music.Instance().playSound("sg_get");
        // The claimed flag is set before the rewards start and before the save, so the saved state
        // already marks this achievement as claimed.
        GameBean.chengjiuBean[chengjiuID].lingqu = 1;
        for (int i = 0; i < GameData.chengjiu[chengjiuID].jiangliType.Length; i++)
        {
            // Rewards run on HUDControl's coroutine host, and each gets an offset of i*0.2 (0,
            // 0.2, 0.4 and so on).
            HUDControl.Instance.StartCoroutine(GameData.addItem(GameData.chengjiu[chengjiuID].jiangliType[i], GameData.chengjiu[chengjiuID].jiangliNum[i], i*0.2f, true));
        }

        SaveData.save();
        chengjiu_panel_Script.Instance.updataChengjiu1(chengjiuID);
        HUDControl.Instance.setHongdian();
    }

    //查看详情
    void BtnDetailEvent()
    {
        Music.Instance().playSound("sg_click");
        // Toggles between expanded and collapsed based on the current open flag.
        if(!open)
        {
            open = true;
            xiangqingButton.sprite = xiangqingSprite[1];

            // Closes any other open row by calling its own handler, which takes the close branch
            // because its open flag is true. Every sibling must carry this component, or
            // GetComponent returns null.
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                if (transform.parent.GetChild(i).GetComponent<chengjiu_obj_Script>().open && i != id)
                {
                    transform.parent.GetChild(i).GetComponent<chengjiu_obj_Script>().BtnDetailEvent();
                }
            }

            itemContent.rectTransform.sizeDelta = new Vector2(630, 170);
            itemContent.gameObject.SetActive(true);

            // Row heights are final only after the grow tween finishes, so the container height is
            // recomputed and the list is scrolled in the completion callback.
            GetComponent<RectTransform>().DOSizeDelta(new Vector2(630,235), 0.5f).OnComplete(()=> 
            {
                ResetContentHeight(transform.parent);
                transform.parent.DOLocalMoveY(ResetContentValue(transform.parent), 0.5f);
            });
        }
        else
        {
            open = false;
            xiangqingButton.sprite = xiangqingSprite[0];
            itemContent.gameObject.SetActive(false);
            GetComponent<RectTransform>().DOSizeDelta(new Vector2(630, 0), 0.5f);
            // When the 74-high tween completes, the detail panel is hidden again, and the
            // container is shrunk only if no row is still open.
            GetComponent<RectTransform>().DOSizeDelta(new Vector2(630, 74), 0.5f).OnComplete(() =>
            {
                itemContent.gameObject.SetActive(false);
                if (!HasOpen(transform.parent))
                {
                    ResetContentHeight(transform.parent);
                }
            });
        }
    }

    /// <summary>
    /// Returns a local Y for the content: the row's share of the list plus a small per-position
    /// term, multiplied by the content height. j is the position of the entry named after this
    /// chengjiuID in chengjiu_panel_Script's list, or 0 if there is none, and an open row counts as
    /// 3 extra rows. Example: 10 rows, one open, id 4 and j 2 give 4/13 + 0.0088 ≈ 0.316, so a
    /// 1000-high content moves to about 316.
    /// </summary>
    float ResetContentValue(Transform content)
    {
        int j = 0;
        for (int i = 0; i < chengjiu_panel_Script.Instance.chengjiuListParent.childCount; i++)
        {
            if (chengjiu_panel_Script.Instance.chengjiuListParent.GetChild(i).name.Equals(chengjiuID + ""))
            {
                j = i;
                break;
            }
        }
        float number = content.childCount;
        number += HasOpen(content) ? 3 : 0;
        float value = id / number + j * 0.0044f;
        Debug.Log("当前Value值：" + value);
        return transform.parent.GetComponent<RectTransform>().sizeDelta.y * value;
    }
    /// <summary>
    /// Sets the content's height to the sum of each child's Image height plus the layout spacing
    /// once per child; for example, ten 74-high rows with spacing 10 give 840. Every child needs an
    /// Image, and the content needs a VerticalLayoutGroup.
    /// </summary>
    private void ResetContentHeight(Transform content)
    {
        float height = 0;
        VerticalLayoutGroup group = content.GetComponent<VerticalLayoutGroup>();
        for (int i = 0; i < content.childCount; i++)
        {
            height += content.GetChild(i).GetComponent<Image>().rectTransform.sizeDelta.y + group.spacing;
        }
        RectTransform rect = content.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
    }
    /// <summary>
    /// Returns true if any child row is expanded; every child must have this component.
    /// </summary>
    private bool HasOpen(Transform content)
    {
        for (int i = 0; i < content.childCount; i++)
        {
            if (content.GetChild(i).GetComponent<chengjiu_obj_Script>().open)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Number of achievements that share this row's type, used to size the detail list.
    /// </summary>
    int sameTypeCount = 0;
    /// <summary>
    /// Instantiates one chengjiu_obj1 prefab for each achievement of this row's type, this one
    /// included, under the nested container inside itemContent. Each copy is named by its data id
    /// and filled with name, text, progress, rewards and status in the same way init fills the
    /// header.
    /// </summary>
    void addChengjiu()
    {
        sameTypeCount = 0;
        for (int i = 0; i < GameData.chengjiu.Count; i++)
        {
            if (GameData.chengjiu[i].type == GameData.chengjiu[chengjiuID].type)
            {
                sameTypeCount++;
                GameObject chengjiuObj = Instantiate(Resources.Load("Prefabs/UI/Lobby/chengjiu/chengjiu_obj1"))as GameObject;
                chengjiuObj.transform.SetParent(itemContent.transform.GetChild(0).GetChild(0).GetChild(0));
                chengjiuObj.transform.rectTransform().localPosition = Vector3.zero;
                chengjiuObj.transform.rectTransform().localScale = Vector3.one;
                chengjiuObj.name = GameData.chengjiu[i].id + "";
                chengjiuObj.transform.GetChild(0).GetComponent<Text>().text = GameData.chengjiu[i].name;
                chengjiuObj.transform.GetChild(1).GetComponent<Text>().text = GameData.chengjiu[i].info;
                if (GameData.chengjiu[i].type != 3)
                {
                    chengjiuObj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = GameBean.chengjiuBean[i].jindu * 1.0f / GameData.chengjiu[i].xuqiu;
                }
                else
                {
                    chengjiuObj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = GameData.chengjiu[i].xuqiu * 1.0f / GameBean.chengjiuBean[i].jindu;
                }
                chengjiuObj.transform.GetChild(2).GetChild(1).GetComponent<Text>().text = GameBean.chengjiuBean[i].jindu + "/" + GameData.chengjiu[i].xuqiu;

                for (int j = 0; j < GameData.chengjiu[i].jiangliType.Length; j++)
                {
                    if (GameData.chengjiu[i].jiangliType[j] == 0)
                    {
                        chengjiuObj.transform.GetChild(3).GetChild(j).GetComponent<Image>().sprite = GameData.Instance.iconGold;
                    }
                    else if (GameData.chengjiu[i].jiangliType[j] == 1)
                    {
                        chengjiuObj.transform.GetChild(3).GetChild(j).GetComponent<Image>().sprite = GameData.Instance.iconDiamond;
                    }
                    chengjiuObj.transform.GetChild(3).GetChild(j).GetChild(0).GetComponent<Text>().text = GameData.chengjiu[i].jiangliNum[j] + "";
                }



                // Child 4 is shown in the cases where init shows the go button, and child 5 where
                // init shows claim, including the type 3 inversion; unlike init, this code does
                // not check the claimed flag.
                if (GameData.chengjiu[i].type != 3)
                {
                    if (GameBean.chengjiuBean[i].jindu < GameData.chengjiu[i].xuqiu)
                    {
                        chengjiuObj.transform.GetChild(4).gameObject.SetActive(true);
                        chengjiuObj.transform.GetChild(5).gameObject.SetActive(false);
                    }
                    else
                    {
                        chengjiuObj.transform.GetChild(4).gameObject.SetActive(false);
                        chengjiuObj.transform.GetChild(5).gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (GameBean.chengjiuBean[i].jindu > GameData.chengjiu[i].xuqiu)
                    {
                        chengjiuObj.transform.GetChild(4).gameObject.SetActive(true);
                        chengjiuObj.transform.GetChild(5).gameObject.SetActive(false);
                    }
                    else
                    {
                        chengjiuObj.transform.GetChild(4).gameObject.SetActive(false);
                        chengjiuObj.transform.GetChild(5).gameObject.SetActive(true);
                    }
                }
            }
        }
        RectTransform rect = itemContent.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>();
        // Each sub-row is 66 high, so four matching achievements give a height of 264.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, 66 * sameTypeCount);
    }

    /// <summary>
    /// Destroys every generated sub-row. Unity's Destroy takes effect at the end of the frame, so
    /// childCount stays the same during the loop.
    /// </summary>
    public void delete()
    {
        for (int i = 0; i < itemContent.transform.GetChild(0).GetChild(0).GetChild(0).childCount; i++)
        {
            Destroy(itemContent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(i).gameObject);
        }
    }
}

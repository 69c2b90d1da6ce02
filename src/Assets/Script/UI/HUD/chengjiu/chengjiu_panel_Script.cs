/*
 * Builds the scrollable list of achievement rows, at most one row for each type 0 to 11, from
 * GameData.chengjiu (targets) and GameBean.chengjiuBean (progress and claim state), which are read
 * with the same index. Start clears HUDControl.isOpenChengjiu and fills the list. updataChengjiu1
 * later refreshes a single row, found by its GameObject name, which addObj sets to the entry
 * index. chengjiuQianwang closes the panel and opens a screen chosen by type, then sets the flag
 * to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG;
using DG.Tweening;
using UnityEngine.UI;

public class chengjiu_panel_Script : MonoBehaviour 
{
    public Sprite[] chengjiuIcon;//type图标
    public Sprite[] chengjiuName;//type名称

    private static chengjiu_panel_Script _instance;
    public static chengjiu_panel_Script Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new chengjiu_panel_Script();
            }
            return chengjiu_panel_Script._instance;
        }
    }

    public GameObject chengjiu;
    /// <summary>
    /// 成就成果显示obj父物体
    /// </summary>
    public Transform chengjiuListParent;
    public Scrollbar scrollbar;

    /// <summary>
    /// One flag for each type 0 to 11, set to 1 once the first or second pass of updataChengjiu
    /// adds a row for that type, so later passes skip that type.
    /// </summary>
    private int[] chengjiuwancheng;
    public void Awake()
    {
        // Assigned here so Instance returns the scene's own component.
        _instance = this;
    }

    // Use this for initialization
    void Start () 
    {
        HUDControl.isOpenChengjiu = 0;
        updataChengjiu();
    }

    // Update is called once per frame
    void Update () 
    {

    }

    IEnumerator setValue()
    {
        yield return new WaitForSeconds(0.3f);
        scrollbar.value = 1;
    }

    public void updataChengjiu()
    {
        // Destroy is deferred to the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for (int i = 0; i < chengjiuListParent.childCount; i++)
        {
            Destroy(chengjiuListParent.GetChild(i).gameObject);
        }
        chengjiuwancheng = new int[12];
        // First pass: for each type, show the first entry that has reached its target but is not
        // yet claimed (lingqu < 1). Type 3 counts as reached when jindu is at or below xuqiu, the
        // reverse of the other types.
        for (int i = 0; i < 12; i++)
        {
            for (int j = 0; j < GameData.chengjiu.Count; j++)
            {
                if (GameData.chengjiu[j].type == i)
                {
                    if (i != 3)
                    {
                        if (GameBean.chengjiuBean[j].jindu >= GameData.chengjiu[j].xuqiu && GameBean.chengjiuBean[j].lingqu < 1)
                        {
                            addObj(j);
                            chengjiuwancheng[i] = 1;
                            break;
                        }
                    }
                    else
                    {
                        if (GameBean.chengjiuBean[j].jindu <= GameData.chengjiu[j].xuqiu && GameBean.chengjiuBean[j].lingqu < 1)
                        {
                            addObj(j);
                            chengjiuwancheng[i] = 1;
                            break;
                        }
                    }
                }
            }
        }
        // Second pass, for types still without a row: show the first entry not yet reached.
        // Example: type 0 has entries with xuqiu 10, 20 and 30, jindu is 15 and the first entry is
        // claimed. Pass one finds nothing, so pass two shows the 20 entry.
        for (int i = 0; i < 12; i++)
        {
            for (int j = 0; j < GameData.chengjiu.Count; j++)
            {
                if (GameData.chengjiu[j].type == i)
                {
                    if (i != 3)
                    {
                        if (chengjiuwancheng[i] < 1 && GameBean.chengjiuBean[j].jindu < GameData.chengjiu[j].xuqiu)
                        {
                            addObj(j);
                            chengjiuwancheng[i] = 1;
                            break;
                        }
                    }
                    else
                    {
                        if (chengjiuwancheng[i] < 1 && GameBean.chengjiuBean[j].jindu > GameData.chengjiu[j].xuqiu)
                        {
                            addObj(j);
                            chengjiuwancheng[i] = 1;
                            break;
                        }
                    }
                }
            }
        }
        // Third pass: a type still without a row shows its first claimed entry. This pass does not
        // set the flag, but the break keeps it to one row per type.
        for (int i = 0; i < 12; i++)
        {
            for (int j = 0; j < GameData.chengjiu.Count; j++)
            {
                if (GameData.chengjiu[j].type == i && chengjiuwancheng[i] < 1 && GameBean.chengjiuBean[j].lingqu > 0)
                {
                    addObj(j);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Refreshes the row named id. If the next index has the same type, the row is renamed and
    /// moved on: row "4", with entries 4 and 5 both of type 2, becomes row "5" and gets init(5,
    /// true). Otherwise, or for the last index, the same entry is reinitialised.
    /// </summary>
    public void updataChengjiu1(int id)
    {
        for (int i = 0; i < chengjiuListParent.childCount; i++)
        {
            if (chengjiuListParent.GetChild(i).name.Equals(id+""))
            {
                // Checked first so that GameData.chengjiu[id + 1] is never read past the end.
                if (id >= GameData.chengjiu.Count - 1)
                {
                    chengjiuListParent.GetChild(i).GetComponent<chengjiu_obj_Script>().init(id);
                }
                else if (GameData.chengjiu[id + 1].type == GameData.chengjiu[id].type)
                {
                    chengjiuListParent.GetChild(i).name = (id + 1) + "";
                    chengjiuListParent.GetChild(i).GetComponent<chengjiu_obj_Script>().init(id + 1, true);
                }
                else
                {
                    chengjiuListParent.GetChild(i).GetComponent<chengjiu_obj_Script>().init(id);
                }
                break;
            }
        }
    }
    void addObj(int id)
    {
        GameObject chengjiuObj = Instantiate(Resources.Load("Prefabs/UI/Lobby/chengjiu/chengjiu_obj"))as GameObject;
        // SetParent keeps the world transform by default, so local position and scale are reset
        // afterwards.
        chengjiuObj.transform.SetParent(chengjiuListParent);
        chengjiuObj.transform.rectTransform().localPosition = Vector3.zero;
        chengjiuObj.transform.rectTransform().localScale = Vector3.one;
        // The name holds the entry index, and updataChengjiu1 finds rows by this name.
        chengjiuObj.name = id + "";
        chengjiuObj.GetComponent<chengjiu_obj_Script>().init(id);
    }
    //关闭
    public void close(bool boo)
    {
        // The click sound plays only when boo is true; chengjiuQianwang passes false.
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }

    public void chengjiuQianwang(int type)
    {
        // A type with no case skips closing the panel and only sets the flag below.
        switch (type)
        {
            case 0:
            case 1:
            case 3:
            case 5:
                close(false);
                CameraMotion._instance.CameraMoveToXuanGuan();
                break;
            case 2:
            case 11:
                close(false);
                baoxiangScript.Instance.click();
                break;
            case 4:
            case 6:
            case 7:
            case 10:
                close(false);
                diaoyutanScript.Instance.click();
                break;
            case 8:
                close(false);
                shengjiScript.Instance.click();
                break;
            case 9:
                close(false);
                duanzaoScript.Instance.click();
                break;
        }
        HUDControl.isOpenChengjiu = 1;
    }
}

/*
 * init shows one of four pack panels, fills reward icons from a fixed reward string, and picks the
 * claim or buy button. buy bills the pack's pay point, claims the first-charge pack, or opens the
 * diamond top-up. buyOK grants rewards with staggered delays, updates pack flags and saves.
 * Closing a startup pack opens another random item or diamond pack until a GameData limit is
 * reached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LibaoScript : MonoBehaviour
{
    //0启动礼包，关闭后接着弹下一个 1钻石不足时打开
    public static int closeType;
    //礼包：0限时 1首充 2道具 3钻石
    public GameObject[] libao;
    //奖励图标，子物体0为数量
    public Image[] jiangli;
    public GameObject goumai;
    public GameObject lingqu;

    //奖励 "类型:0:数量"
    private string[] jiangliStr = { "1:0:200,0:0:20000,11:0:3,12:0:3", "1:0:50,0:0:10000,13:0:1", "11:0:5,12:0:5,7:0:10", "1:0:300,8:0:16" };
    //计费点，首充礼包不计费
    private int[] payID = { 7, -1, 8, 9 };
    private int type;

    public void init(int type)
    {
        this.type = type;
        for (int i = 0; i < libao.Length; i++)
        {
            libao[i].SetActive(i == type);
        }
        List<int[]> list = MyTools.getAwards(jiangliStr[type]);
        for (int i = 0; i < jiangli.Length; i++)
        {
            jiangli[i].gameObject.SetActive(i < list.Count);
            if (i < list.Count)
            {
                switch (list[i][0])
                {
                    case 0:
                        jiangli[i].sprite = GameData.Instance.iconGold;
                        break;
                    case 1:
                        jiangli[i].sprite = GameData.Instance.iconDiamond;
                        break;
                    default:
                        // Other reward types index baoxiangIcon directly by type, so type 11 needs
                        // at least 12 icons.
                        jiangli[i].sprite = GameData.Instance.baoxiangIcon[list[i][0]];
                        break;
                }
                // Field 2 of each parsed reward is the amount, so "0:0:20000" shows 20000.
                jiangli[i].transform.GetChild(0).GetComponent<Text>().text = list[i][2] + "";
            }
        }
        // Claim shows only for the first-charge pack after at least 5 recharged and before it is
        // claimed; otherwise the buy button shows.
        lingqu.SetActive(type == 1 && GameBean.chongzhiNum >= 5 && GameBean.shouchonglibaoLingqu < 1);
        goumai.SetActive(!lingqu.activeSelf);
    }

    //购买：首充礼包充值满5元后领取，未满则去充值
    public void buy()
    {
        Music.Instance().playSound("sg_click");
        if (type != 1)
        {
            // Pack 1's pay point of -1 is never billed, since that pack goes through claim or
            // top-up.
            SdkControl.onBilling(payID[type]);
        }
        else if (lingqu.activeSelf)
        {
            buyOK();
        }
        else
        {
            close(false);
            GameData.openDiamond(1);
        }
    }

    //计费成功或首充领取
    public void buyOK()
    {
        List<int[]> list = MyTools.getAwards(jiangliStr[type]);
        for (int i = 0; i < list.Count; i++)
        {
            GameData.Instance.StartCoroutine(GameData.addItem(list[i][0], list[i][2], i * 0.2f, true));
        }
        if (type == 0)
        {
            GameBean.xianshilibao = 1;
            GameBean.xianshilibaoTime = string.Empty;
        }
        else if (type == 1)
        {
            GameBean.shouchonglibaoLingqu = 1;
            if (HUDControl.Instance != null)
            {
                HUDControl.Instance.shouchong.SetActive(false);
                HUDControl.Instance.setHongdian();
            }
        }
        SaveData.save();
        close(false);
    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
        // Only startup-mode closes chain, and the counter ends the chain at kaiguan_qidonglibao.
        if (closeType == 0 && GameData.qidonglibaoNum < GameData.kaiguan_qidonglibao)
        {
            GameObject obj = GameData.openHUD("Prefabs/UI/Shop/Libao", transform.parent, 0);
            // Next(0, 2) returns 0 or 1, so the follow-up is pack 2 or 3.
            obj.GetComponent<LibaoScript>().init(2 + GameBean.rand.Next(0, 2));
            GameData.qidonglibaoNum++;
        }
    }
}

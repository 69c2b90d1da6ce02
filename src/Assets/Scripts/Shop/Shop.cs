/*
 * open switches tabs and sets the visible items with their counts, prices and hot flags; gold and
 * diamond use GameData lists, while the other three tabs use fixed tables. buy bills diamond
 * items; otherwise it checks the daily limits for gold and energy and the diamond balance, spends
 * diamonds and grants the item. Update refreshes balances and remaining purchases every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    //标签：0金币 1钻石 2体力 3鱼饵 4抽奖卷
    public GameObject[] biaoqian;
    //商品：子物体0数量 1价格 2热销
    public Transform[] item;
    public Text goldNum;
    public Text diamondNum;
    //今日剩余购买次数
    public Text goumaiNum;

    //各标签获得的物品类型
    private int[] itemType = { 0, 1, 2, 7, 8 };
    //体力、鱼饵、抽奖卷的数量和钻石价格
    private int[][] num = { new int[] { 30, 60, 120 }, new int[] { 5, 10, 20 }, new int[] { 8, 16, 40 } };
    /// <summary>
    /// Row index is tab minus 2, so tab 3 item 1 gives 10 bait for 18 diamonds.
    /// </summary>
    private int[][] price = { new int[] { 10, 18, 32 }, new int[] { 10, 18, 32 }, new int[] { 20, 36, 80 } };
    private int type;

    void Update()
    {
        goldNum.text = GameBean.gold + "";
        diamondNum.text = GameBean.diamond + "";
        goumaiNum.gameObject.SetActive(type == 0 || type == 2);
        // On tabs other than 0 this holds the energy count, but it is visible only on tab 2.
        goumaiNum.text = "今日剩余购买次数：" + (type == 0 ? GameBean.buyGoldMax - GameBean.buyGoldNum : GameBean.buyPowerMax - GameBean.buyPowerNum);
    }

    public void openGold()
    {
        open(0);
    }

    public void openDiamond()
    {
        open(1);
    }

    public void openPower()
    {
        open(2);
    }

    public void openYuer()
    {
        open(3);
    }

    public void openChoujiangjuan()
    {
        open(4);
    }

    //切换标签
    public void open(int type)
    {
        this.type = type;
        for (int i = 0; i < biaoqian.Length; i++)
        {
            biaoqian[i].SetActive(i == type);
        }
        // Tabs 2 to 4 always list three items; slots beyond the count are hidden.
        int count = type == 0 ? GameData.gold.Count : type == 1 ? GameData.diamond.Count : num[type - 2].Length;
        for (int i = 0; i < item.Length; i++)
        {
            item[i].gameObject.SetActive(i < count);
            if (i < count)
            {
                item[i].GetChild(0).GetComponent<Text>().text = getNum(i) + "";
                // Diamond items show no price, since buy sends them to billing.
                item[i].GetChild(1).gameObject.SetActive(type != 1);
                if (type != 1)
                {
                    item[i].GetChild(1).GetComponent<Text>().text = getPrice(i) + "";
                }
                // && binds tighter than ||, so the hot badge needs tab 0 with a hot gold item or
                // tab 1 with a hot diamond item.
                item[i].GetChild(2).gameObject.SetActive(type == 0 && GameData.gold[i].rexiao > 0 || type == 1 && GameData.diamond[i].rexiao > 0);
            }
        }
    }

    int getNum(int id)
    {
        if (type == 0)
        {
            return GameData.gold[id].num;
        }
        if (type == 1)
        {
            return GameData.diamond[id].num;
        }
        return num[type - 2][id];
    }

    int getPrice(int id)
    {
        // Only gold reads GameData prices; tabs 2 to 4 read the fixed table, and open and buy
        // never call this on tab 1.
        return type == 0 ? GameData.gold[id].price : price[type - 2][id];
    }

    //购买：钻石走计费，其他用钻石购买
    public void buy(int id)
    {
        Music.Instance().playSound("sg_click");
        if (type == 1)
        {
            SdkControl.onBilling(id);
            return;
        }
        if (type == 0 && GameBean.buyGoldNum >= GameBean.buyGoldMax || type == 2 && GameBean.buyPowerNum >= GameBean.buyPowerMax)
        {
            MyTips.Instance.openTips("今日购买次数已用完");
            return;
        }
        // Gold is also bought with diamonds; a shortfall switches to the diamond tab.
        if (GameBean.diamond < getPrice(id))
        {
            MyTips.Instance.openTips("钻石不足！");
            open(1);
            return;
        }
        GameBean.diamond -= getPrice(id);
        if (type == 0)
        {
            GameBean.buyGoldNum++;
            GameData.Instance.setRenwu(7, 1);
        }
        else if (type == 2)
        {
            GameBean.buyPowerNum++;
        }
        // itemType maps the tab to the granted item type, so tab 3 grants type 7.
        GameData.Instance.StartCoroutine(GameData.addItem(itemType[type], getNum(id), 0, true));
        Music.Instance().playSound("sg_get");
    }

    //计费成功
    public void buyOK(int id)
    {
        // Grants the num of diamond pack id as item type 1.
        GameData.Instance.StartCoroutine(GameData.addItem(1, GameData.diamond[id].num, 0, true));
    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }
}

/*
 * Static settings for the current level, shared between scenes. It holds the chosen bear id, a
 * hero/map power pair and a queue of story-given items. reset clears all of them. setMapPower
 * feeds both powerState and enemyHP_AttPower. addItem queues items that upDataGameItem later puts
 * into the bag and then clears.
 */
using System.Collections.Generic;

/// <summary>
/// 本次关卡的设置: 出战的熊, 战力对比, 剧情给的道具
/// </summary>
public static class GameRunSetting
{
    private static int bearID;
    private static int heroPower;
    private static int mapPower;
    private static List<GiveItem> items = new List<GiveItem>();

    public static void reset()
    {
        bearID = 0;
        heroPower = 0;
        mapPower = 0;
        items.Clear();
    }

    /// <summary>
    /// isShiyong:体验
    /// </summary>
    public static void setBearID(int id, bool isShiyong)
    {
        // Only the id is stored; BattlePlayer.Awake and BearSkin.Awake read it, so it must be set
        // before the player spawns.
        bearID = id;
    }

    public static int getBearID()
    {
        return bearID;
    }

    public static void setMapPower(int hero, int map)
    {
        heroPower = hero;
        mapPower = map;
    }

    /// <summary>
    /// 1:熊的战力低于关卡战力
    /// </summary>
    public static int powerState()
    {
        // An unset hero power (0) never counts as weaker, even when mapPower is higher.
        return heroPower > 0 && heroPower < mapPower ? 1 : 0;
    }

    /// <summary>
    /// 怪物血量攻击倍数 = 关卡战力/熊的战力 熊更强时只在衰减开关打开时变弱
    /// </summary>
    public static float enemyHP_AttPower()
    {
        // Unset or non-positive powers give the neutral multiplier 1, which also avoids dividing
        // by zero.
        if (heroPower <= 0 || mapPower <= 0)
        {
            return 1;
        }
        float p = (float)mapPower / heroPower;
        // Example: map 150 and hero 100 give 1.5. Map 80 and hero 100 give 0.8 only when
        // GameData.kaiguan_game_ShuaiJian is nonzero; otherwise the result is 1.
        return p < 1 && GameData.kaiguan_game_ShuaiJian == 0 ? 1 : p;
    }

    /// <summary>
    /// 身上是否带着这个宝石 (界面上亮着的宝石)
    /// </summary>
    public static bool IsDanBaoShi(int type)
    {
        return GameHUDControl.Instance.baoshi[type].activeSelf;
    }

    /// <summary>
    /// 本关的开场剧情
    /// </summary>
    public static string getStoryName()
    {
        // Example: guanID 12 gives "s_12_0".
        return "s_" + GameBean.guanID + "_0";
    }

    public static void addItem(GiveItem item)
    {
        items.Add(item);
    }

    /// <summary>
    /// 过关后把剧情给的道具加到背包
    /// </summary>
    public static void upDataGameItem()
    {
        foreach (GiveItem item in items)
        {
            GameData.addItem_noTips(item.type, item.num);
        }
        // The list is cleared after granting, so a second call grants nothing more.
        items.Clear();
    }
}

/*
 * Shows one tip for each redeem result and, on success, starts one GameData.addItem coroutine for
 * each reward parsed by MyTools.getAwards.
 */
using System.Collections.Generic;

/// <summary>
/// CDK兑换结果
/// </summary>
public class CDKManage
{
    public static CDKManage Instant = new CDKManage();

    /// <summary>
    /// code 0成功 data为奖励"类型:0:数量,..." 3网络错误 其他为兑换码无效
    /// </summary>
    public void setCdkData(int code, string data)
    {
        if (code == 0)
        {
            List<int[]> list = MyTools.getAwards(data);
            for (int i = 0; i < list.Count; i++)
            {
                // Each reward gets i * 0.2 as its third argument, so the third reward gets 0.4;
                // element [1] of each entry is not used.
                FrameworkInit.Instance.StartCoroutine(GameData.addItem(list[i][0], list[i][2], i * 0.2f, true));
            }
            MyTips.Instance.openTips("兑换成功");
        }
        else if (code == 3)
        {
            MyTips.Instance.openTips("网络不可用，请联网后再试！");
        }
        else
        {
            MyTips.Instance.openTips("兑换码无效或已使用");
        }
    }
}

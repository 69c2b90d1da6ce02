/// <summary>
/// 活动内容 由服务器json映射
/// </summary>
public class ActivityDetails
{
    public int id;
    /// <summary>
    /// 王者段位 每项[关卡, 名次]
    /// </summary>
    public int[][] num;
    /// <summary>
    /// 每档奖励 每项[类型, 0, 数量]
    /// </summary>
    public int[][][] award_haoyou;

    /// <summary>
    /// 还未领取奖励的活动关卡 没有为-1
    /// </summary>
    public int getMapID()
    {
        for (int i = 0; num != null && i < num.Length && i < GameBean.wangzheduanweiLingqu.Length; i++)
        {
            if (GameBean.wangzheduanweiLingqu[i] < 1)
            {
                return num[i][0];
            }
        }
        return -1;
    }
}

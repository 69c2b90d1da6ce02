/// <summary>
/// 剧情给的道具
/// </summary>
public class GiveItem
{
    /// <summary>
    /// Item type code given by a story line; num is the count.
    /// </summary>
    public int type;
    public int num;

    public GiveItem(int type, int num)
    {
        this.type = type;
        this.num = num;
    }
}

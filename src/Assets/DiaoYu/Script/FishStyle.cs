/// <summary>
/// Picks a catch from a bait value: the index is the bait itself, the wait time is always 30, and
/// construction clears the HUD's doudong flag.
/// </summary>
public class FishStyle
{
    int fishIndex;
    float fishTime;
    public FishStyle(int bait)
    {
        fishIndex=InitFishStyle(bait);
        fishTime=InitGetFishTime(bait);
        DiaoyuHUDControl.Instance.doudong = false;
    }
    public float GetFishTime
    {
        get { return fishTime; }
    }
    public int GetFishIndex
    {
        get { return fishIndex; }
    }
    private int InitFishStyle(int n)
    {
        return n;
    }
    private int InitGetFishTime(int n)
    {
        return 30;
    }
}

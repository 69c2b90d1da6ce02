/// <summary>
/// 熊的编号 玛丽熊带伞
/// </summary>
public enum BearType
{
    umbrella = 5,
}

/// <summary>
/// 木棍熊
/// </summary>
public class StickBear : BearSkin
{
}

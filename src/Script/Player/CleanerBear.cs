/// <summary>
/// 吸尘器熊
/// </summary>
public class CleanerBear : BearSkin
{
}

/// <summary>
/// 爪子熊
/// </summary>
public class FalculaBear : BearSkin
{
}

/// <summary>
/// 雨伞熊
/// </summary>
public class UmbrellaBear : BearSkin
{
}

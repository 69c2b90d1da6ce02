/// <summary>
/// 调试用的参数
/// </summary>
public class DebugVariable
{
    //打开伞后下落的重力比例
    public static float umbrellaLaySpeed = 0.2f;
    //扔出的伞升起的高度
    public static float height = 1f;
}

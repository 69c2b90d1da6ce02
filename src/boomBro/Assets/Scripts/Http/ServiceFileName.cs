/// <summary>
/// 需要更新的资源文件 由服务器json映射
/// </summary>
public class ServiceFileName
{
    public int id;
    public string name;
    public string ver;
}

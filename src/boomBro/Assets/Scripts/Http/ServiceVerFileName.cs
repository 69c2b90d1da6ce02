/// <summary>
/// 新版本的文件 由服务器json映射
/// </summary>
public class ServiceVerFileName
{
    public int id;
    public string name;
    public string ver;
}

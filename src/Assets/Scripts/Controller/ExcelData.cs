/// <summary>
/// heroData文件
/// </summary>
public class HeroData
{
}
/// <summary>
/// texture文件：机关贴图，按关卡段取名
/// </summary>
public class TextureData
{
    public int id;
    public int num;
    public string section1;
    public string section2;
    public string section3;
}
/// <summary>
/// asset文件：场景所在的AssetBundle
/// </summary>
public class AssetData
{
    public string sceneName;
    public string fileName;
    public string common;
    public int id;
}
/// <summary>
/// boss文件
/// </summary>
public class BossData
{
    public int hp;
    public int attack;
}

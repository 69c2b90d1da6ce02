/// <summary>
/// Boss 3 attack, reread from config for GameBean.levelType on every access, plus a laser rate.
/// </summary>
public static class Boss03Attributes
{
    //大激光伤害 = boss攻击力 * 倍率
    public static int atk { get { return ConfigManage.Instant.excelManage.ReadBossData(3, GameBean.levelType).attack; } }
    public static float rateBigLazer = 1f;
}

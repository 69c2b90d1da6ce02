/// <summary>
/// 爪子熊
/// </summary>
public class FalculaBear : BearSkin
{
    public override bool IsUseWeapon(int id)
    {
        return id == 1;
    }

    public override void OnGouZhuaMouseColl(Organ_DiaoHuan d)
    {
        battlePlayer.diaoHuan = d;
        // StateDiaoHuan.EnterState reads diaoHuan and lowers triggerRings again.
        battlePlayer.triggerData.triggerRings = true;
    }

    //被弹出时收起爪子
    public void closeGZ_Hit()
    {
        attackBox.SetActive(false);
    }
}

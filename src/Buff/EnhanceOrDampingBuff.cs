/*
 * Buff whose EnterBuff keeps its owning Buff and a TestPlayer target, leaving the target null for
 * any other type. OnUpdate is empty; BuffEnd unsubscribes OnUpdate and removes this buff from the
 * owner's buffList.
 */
using UnityEngine;

/// <summary>
/// 增减益类buff
/// </summary>
public class EnhanceOrDampingBuff : BuffBase
{
    TestPlayer taget;
    public EnhanceOrDampingBuff(BuffInfo buffInfo)
    {
        this.buffInfo = buffInfo;
        this.buffName = buffInfo.buffName;
    }

    public override void EnterBuff(object taget, Buff buff)
    {
        this.buff = buff;

        if (taget is TestPlayer)
        {
            this.taget = taget as TestPlayer;
        }//将BUFF作用对象转换成需要的类型
    }

    public override void OnUpdate()
    {
    }

    public override void BuffEnd()
    {
        buff.buffOnUpdateEvent -= OnUpdate;
        buff.buffList.Remove(this);
        Debug.Log("BUFF消失");
    }
}

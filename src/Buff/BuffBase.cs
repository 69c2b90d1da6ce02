/*
 * Base for buffs that stores BuffInfo and the owning Buff; EnterBuff, OnUpdate and BuffEnd are
 * empty hooks that subclasses override.
 */
using UnityEngine;


/// <summary>
/// buff基类
/// 负责buff的创建，buff的干预
/// </summary>
public class BuffBase
{
    public BuffInfo buffInfo = null;//buff配置表，以能影响buff的数值
    protected Buff buff = null;
    object taget;

    public string buffName;

    public virtual void EnterBuff(object taget, Buff buff)
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void BuffEnd()
    {
    }
}

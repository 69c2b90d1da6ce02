/*
 * Plain data for a buff. BuffInfo carries id, name, stacking counts and a BuffEffect. BuffEffect
 * holds the tick interval, the remaining tick count and the countdown timer that HarmBuff.OnUpdate
 * changes, plus a BuffScope of stat amounts.
 */
using UnityEngine;

public class BuffInfo
{
    public int id;
    public string buffName;
    public int superpositionMax;//可以叠加的最大值
    public int superposition;//当前叠加的状态，根据此值执行对应的叠加效果
    public BuffEffect Scope;
}


public class BuffEffect
{
    public BuffEffectEnum buffEffect;//BUFF效果
    public float intervalTimer = 0;//生效时间间隔
    public float intervalCount = 0;//生效次数
    public float timer;

    public BuffScope buffScope = new BuffScope();
}

/// <summary>
/// buff影响范围
/// </summary>
public class BuffScope
{
    public float hp;
    public float mp;
    public float atk;
    public float def;

    public void DeBuff(TestPlayer tp)
    {
        if (hp > 0)
        {
        }
        if(mp > 0)
        {
        }
        if(atk > 0)
        {
        }
    }
}

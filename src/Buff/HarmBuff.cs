/*
 * Buff that ticks while BuffInfo.Scope.intervalCount is above 0 and ends itself once it is not.
 */
using UnityEngine;

public class HarmBuff: BuffBase
{
    object taget;

    public HarmBuff(BuffInfo buffInfo)
    {
        this.buffInfo = buffInfo;
        this.buffName = buffInfo.buffName;
    }

    public override void EnterBuff(object taget, Buff buff)
    {
        this.buff = buff;

        if (taget is TestPlayer)
        {
            this.taget = taget;
        }//将BUFF作用对象转换成需要的类型
    }

    public override void OnUpdate()
    {
        //time运算来执行BUFF，执行次数影响BUFF持续生效
        bool Issuccess = true;
        // Tick state lives in the BuffInfo.Scope object. Example with intervalCount 3,
        // intervalTimer 1 and timer 0: the first frame drives timer below 0, ticks and sets count
        // to 2. Ticks then follow about every second, and the frame after count reaches 0 calls
        // BuffEnd.
        if (buffInfo.Scope.intervalCount > 0)
        {
            Issuccess = false;
            buffInfo.Scope.timer -= Time.deltaTime;
            if (buffInfo.Scope.timer < 0)
            {
                buffInfo.Scope.intervalCount--;
                buffInfo.Scope.timer = buffInfo.Scope.intervalTimer;
                // The target is cast back from object and is null when EnterBuff got something
                // other than a TestPlayer.
                buffInfo.Scope.buffScope.DeBuff(taget as TestPlayer);
            }
        }
        if (Issuccess)
        {
            BuffEnd();
        }
    }

    /// <summary>
    /// buff执行结束
    /// </summary>
    public override void BuffEnd()
    {
        buff.buffOnUpdateEvent -= OnUpdate;
        buff.buffList.Remove(this);
        Debug.Log("BUFF消失");
    }
}

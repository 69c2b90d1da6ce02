/*
 * Attaches buffs to objects and, on Start, runs a test. AddBuff reuses the target's Buff component
 * or adds one, then hands the buff to it. RepeatTest calls Test five times, one second apart. Each
 * call builds a new HarmBuff with a stack cap of 3 and applies it to taget, so from the fourth
 * call on the cap is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuffManager : MonoBehaviour
{

    public static BuffManager instance;

    public GameObject taget;

    void Start()
    {
        // instance is assigned here in Start, so it stays null until this object's Start has run.
        instance = this;
        StartCoroutine(RepeatTest());
    }

    /// <summary>
    /// 创建一个buff
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="buff"></param>
    public void AddBuff(GameObject obj, BuffBase buff)
    {
        Buff buffMgr = obj.GetComponent<Buff>();
        if (buffMgr != null)
        {
            buffMgr.AddBuff(obj, buff);
        }else
        {
            Buff nBuff = obj.AddComponent<Buff>();
            nBuff.AddBuff(obj, buff);
        }
    }

    IEnumerator RepeatTest()
    {
        for (int i = 0; i < 5;i++)
        {
            Test();
            yield return new WaitForSeconds(1);
        }
    }

    private void Test()
    {
        BuffInfo buffInfo = new BuffInfo();
        buffInfo.id = 0;
        buffInfo.buffName = "毒气";
        buffInfo.superpositionMax = 3;//最大叠加效果

        BuffEffect buffEffect = new BuffEffect();
        buffEffect.intervalTimer = 1;
        buffEffect.timer = buffEffect.intervalTimer;
        buffEffect.intervalCount = 10; // 总DEBUFF有效次数
        buffEffect.buffScope.hp = 10; // 影响自身血量
        buffEffect.buffScope.mp = 5; // 影响自身法力
        buffInfo.Scope = buffEffect; // 影响数值
        BuffBase hb = new HarmBuff(buffInfo); // 挂载BUFF功能实例

        AddBuff(taget, hb);
    }
}

/*
 * Keeps the buffs applied to one GameObject and runs them every frame. AddBuff runs the stacking
 * check, stores the buff, calls its EnterBuff with the object's TestPlayer and this component, and
 * subscribes its OnUpdate to an event that Update raises each frame. IsBuff counts buffs sharing
 * the new buff's name against that buff's superpositionMax.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// buff
/// </summary>
public class Buff : MonoBehaviour
{

    public delegate void BuffOnUpdate();//执行方法
    public event BuffOnUpdate buffOnUpdateEvent;

    public List<BuffBase> buffList = new List<BuffBase>();

    void Update()
    {
        if(buffOnUpdateEvent!=null)
           buffOnUpdateEvent();
    }

    /// <summary>
    /// 增加buff
    /// </summary>
    /// <param name="obj">游戏对象</param>
    /// <param name="buffBase">buff对象</param>
    public void AddBuff(GameObject obj, BuffBase buffBase)
    {
        // Runs the stacking check; when the cap is already reached, it ends the first same-name
        // buff in the list.
        IsBuff(buffBase);//是否可以
        buffList.Add(buffBase);
        buffBase.EnterBuff(obj.GetComponent<TestPlayer>(), this);//执行BUFF数值影响
        buffOnUpdateEvent += buffBase.OnUpdate;

        Debug.Log("增加了buff" + buffBase.buffName);
    }

    /// <summary>
    /// 是否成功增加buff
    /// </summary>
    /// <param name="buffBase"></param>
    /// <returns></returns>
    public bool IsBuff(BuffBase buffBase)
    {
        int sameNameCount = 0;
        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].buffName == buffBase.buffName)
                sameNameCount++;
        }

        // With superpositionMax 3: two same-name buffs give a count of 2 and return true, while
        // three give a count of 3 and fall to the else branch.
        if (sameNameCount < buffBase.buffInfo.superpositionMax)
        {
            return true;;
        }else
        {
            for (int i = 0; i < buffList.Count; i++)
            {
                if(buffList[i].buffName == buffBase.buffName)
                {
                    buffList[i].BuffEnd();//执行BUFF结束
                    return false;
                }
            }
        }

        return false;
    }
}

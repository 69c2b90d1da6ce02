/*
 * Lazily created singleton holding per-enemy hp and attack arrays from the enemyTxt table.
 * loadData must run before the getters; it clears and refills both lists, so row order gives the
 * enemy id, column 1 holds hp, column 2 holds attack, and each array is indexed by level type.
 */
using System.Collections.Generic;

public class DataEnemy
{
    private static DataEnemy _instant;

    public static DataEnemy Instant
    {
        get
        {
            if (_instant == null)
            {
                _instant = new DataEnemy();
            }
            return _instant;
        }
    }

    //按敌人id，每项为[剧情,挑战]
    private List<int[]> hp = new List<int[]>();
    private List<int[]> atk = new List<int[]>();

    public void loadData()
    {
        hp.Clear();
        atk.Clear();
        string[][] datas = MyTools.splitToArrayString(MyTools.loadTxt("enemyTxt"));
        for (int i = 0; i < datas.Length; i++)
        {
            hp.Add(MyTools.getArrayInt(datas[i][1]));
            atk.Add(MyTools.getArrayInt(datas[i][2]));
        }
    }

    public int getHp(int id, int levelType)
    {
        return hp[id][levelType];
    }

    public int getAtk(int id, int levelType)
    {
        return atk[id][levelType];
    }
}

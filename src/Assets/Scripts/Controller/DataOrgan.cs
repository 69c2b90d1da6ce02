/*
 * Lazily created singleton that loads one attack value per trap kind from column 1 of organTxt;
 * row order is the kind index, so loadData must run before getAtk, and an unknown kind throws.
 */
using System.Collections.Generic;

public class DataOrgan
{
    private static DataOrgan _instant;

    public static DataOrgan Instant
    {
        get
        {
            if (_instant == null)
            {
                _instant = new DataOrgan();
            }
            return _instant;
        }
    }

    //0带刺滚轮 1落刺 2滚球 3炮弹 4喷火 5长矛
    private List<int> atk = new List<int>();

    public void loadData()
    {
        atk.Clear();
        string[][] datas = MyTools.splitToArrayString(MyTools.loadTxt("organTxt"));
        for (int i = 0; i < datas.Length; i++)
        {
            atk.Add(int.Parse(datas[i][1]));
        }
    }

    public int getAtk(int kind)
    {
        return atk[kind];
    }
}

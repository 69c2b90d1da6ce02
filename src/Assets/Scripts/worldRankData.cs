/*
 * Parses one '|'-separated ranking record into player id, rank, name, star count and level
 * progress. The sixth field is a '~'-separated flag array that is reduced to a short list of owned
 * bear indices.
 */
using System.Collections.Generic;
using UnityEngine;


public class worldRankData
{
    public string name = "无";//名字
    public string suid;
    public int rank;//排名
    public double count;//星星数量
    public int levelJindu;//关卡进度
    public List<int> hasBearID;
    public worldRankData()
    {

    }
    public void init(string stData)
    {
        string[] parts = stData.Split('|');
        //0玩家id/1排名/2名字/3星星/4通关关卡/5公仔
        suid = parts[0];
        rank = int.Parse( parts[1]);
        name = parts[2];
        count = double.Parse( parts[3]);
        levelJindu = int.Parse(parts[4]);
        int[] hasBears = MyTools.getArrayInt(parts[5], '~');
        hasBearID = newBearIDs(hasBears); ;
    }
    /// <summary>
    /// Scans the flags from the highest index down and collects each index whose flag is 1. It
    /// stops at the first hit below 5 or once three hits are held, so flags [1,0,0,0,0,0,1,1] give
    /// [7,6,0].
    /// </summary>
    private List<int> newBearIDs(int[] old)
    {
        List<int> nlist = new List<int>();
        for (int i = old.Length - 1; i >= 0; i--)
        {
            if (old[i] == 1)
            {
                nlist.Add(i);
              if(i<5)
                {
                    break;
                }
              else
                {
                    if (nlist.Count >= 3)
                    {
                        break;
                    }
                }
            }
        }
        return nlist;
    }
}

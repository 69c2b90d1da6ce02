/*
 * Turns one story command line into a StoryScript and holds plain data rows for tables, rankings
 * and saved progress. A StoryScript splits "type:arg1,arg2" into a ScritType and a string array,
 * which StoryRunScript later reads by index. The Bean and Data classes mostly carry fields.
 * levelBean computes a level score from its current-run values, and the rank classes fill
 * themselves from one '|'-separated string.
 */
using UnityEngine;

public class StoryScript {

    public string st_script;
    public ScritType scriptType;
    public string [] value;
    public float[] f_value;

    public StoryScript(string st)
    {
        st_script = st;
        // Only the first two ':'-separated pieces are used, so text after a second ':' is dropped.
        // A line with no ':' still builds a script with empty arguments after logging an error.
        string[] sa_qingqiu = st.Trim().Split(':');
        if (sa_qingqiu.Length != 2)
        {
            UnityEngine.Debug.LogError(st + "=>当前脚本错误,请检查");
        }
        scriptType = getType(sa_qingqiu[0].Trim());
        // A missing argument part gives value = {""}, one empty string rather than an empty array.
        // Single values are not trimmed, so "move:Bear, 0" keeps " 0" as value[1].
        value = (sa_qingqiu.Length > 1 ? sa_qingqiu[1] : string.Empty).Trim().Split(',');
    }

    //获取脚本类型
    private ScritType getType(string stType)
    {
        // The match is by exact enum member name and is case-sensitive; "Wait" or an unknown word
        // becomes ScritType.empty.
        if (System.Enum.IsDefined(typeof(ScritType), stType))
        {
            return (ScritType)(System.Enum.Parse(typeof(ScritType), stType));
        }else
        {
            return ScritType.empty;
        }
    }

}
/// <summary>
/// baowuku_baoxiang表
/// </summary>
public class baowuku_baoxiangBean
{
	public int isOpen;
	public string time;
	public int baoxiangID;
    public int type = -1;
}
/// <summary>
/// table表
/// </summary>
public class chengjiuBean
{
    public int type;
    public int id;
    public int jindu;
    public int lingqu;
}
/// <summary>
/// table表
/// </summary>
public class heroBean
{
    public int lv;

    public int getHp()
    {
        return 10;
    }
}
/// <summary>
/// jubaopen表
/// </summary>
public class jubaopenBean
{
    public string time;
	public int type;
	public int num;
}
/// <summary>
/// table表
/// </summary>
public class levelBean
{
    public int zhang;//章
    public int guan;//关
    public int open;//开启
    public int openTiaozhan;
    public int count;
    /// <summary>
    /// 每个关卡的星星数
    /// </summary>
    public int star = -1;
    public int starTiaozhan = -1;
    //    以下详细说明：
    //数组第0个：当前努力成就状态,保存在本地，上一场状态，在服务器，
    //第1个是是否可以领取该关卡的成就
    public int[] renwu = new int[3];

    /// <summary>
    /// For tiaozhanTime, kill and baoshi, index 1 holds the current run and index 0 the value
    /// copied at the last setCount.
    /// </summary>
    public int[] tiaozhanTime = new int[2];
    public int[] kill = new int[2];
    public int[] baoshi = new int[2];
    private int count1;
    private int count2;//50*kill[1]
    private int count3;//20*baoshi[1]

    /// <summary>
    /// 初始化（本次使用次数、 击杀数、抓宝石数）
    /// </summary>
    public void init()
    {
        // Clears only the current-run slots; the values kept in index 0 stay.
        tiaozhanTime[1] = kill[1] = baoshi[1] = 0;
    }
    public void setCount(int a)
    {
        // Copies the current values into the previous slots before storing a.
        tiaozhanTime[0] = tiaozhanTime[1];
        kill[0] = kill[1];
        baoshi[0] = baoshi[1];
        count = a;
    }
    public int getCount()
    {
        // Looks up the levelData with the same zhang and guan. If none exists, the score is 0 and
        // count1..count3 keep their old values.
        levelData data=null;
        //获取该关卡的内容
        for (int i = 0; i < GameData.level.Count; i++)
        {
            if (GameData.level[i].zhang == zhang && GameData.level[i].guan == guan)
            {
                data = GameData.level[i];
                break;
            }
        }
        int score = 0;
        if (data != null)
        { 
            //基础分
            score += 1000;
            //击杀挑战分
            if (kill[1] >= data.renwuXuqiu[1] && baoshi[1] >= data.renwuXuqiu[2] && tiaozhanTime[1] < data.renwuXuqiu[0])
            {
                      score += (data.renwuXuqiu[0] - tiaozhanTime[1]) * 10;
            }
            count1 = score;
            //击杀分
            score += kill[1] * 50;
            count2 = kill[1] * 50;
            //抓宝石分
            score += baoshi[1] * 20;
            count3 = baoshi[1] * 20;
        }
        return score;
    }
    /// <summary>
    /// getCount1..3 return the parts stored by the last getCount call, so getCount must run first.
    /// </summary>
    public int getCount1()
    {
        return count1;
    }
    public int getCount2()
    {
        return count2;
    }
    public int getCount3()
    {
        return count3;
    }
    public int getKill()
    {
        return kill[1];
    }
    public int getBaoshi()
    {
        return baoshi[1];
    }
}
/// <summary>
/// renwu表
/// </summary>
public class renwuBean
{
    public int jindu;
    public int lingqu;
}
/// <summary>
/// table表
/// </summary>
public class yuBean
{
    public int count;
    public int shiyongNum;
}
/// <summary>
/// baowuku文件
/// </summary>
public class baowukuData
{
	public int xiaohaoType;
	public int price;
	public string[] info;
    public float time;
}
/// <summary>
/// baowuku_baoxiang文件
/// </summary>
public class baowuku_baoxiangData
{
	public int isOpen;
    public string time;
}
/// <summary>
/// baoxiang文件
/// </summary>
public class baoxiangData
{
    /// <summary>
    /// 0锁链1铁墩2巡逻3护盾
    /// </summary>
    public int[] type = { 1, 0, 10,2,7,8,11,12 };

    public int[] numMax;
    public int[] numMaxJilv;
    public int[] typeJilv;
    public int[] zuanshiNum;
    public int[] zuanshiNumJilv;
    public int[] jinbiNum;
    public int[] jinbiNumJilv;
    public int[] tiliMaxNum;
    public int[] tiliMaxNumJilv;
    public int[] tiliNum;
    public int[] tiliNumJilv;
    public int[] yuerNum;
    public int[] yuerNumJilv;
    public int[] choujiangjuanNum;
    public int[] choujiangjuanNumJilv;
    public int[] yinlugeNum;
    public int[] yinlugeNumJilv;
    public int[] tanceyiNum;
    public int[] tanceyiNumJilv;
}
/// <summary>
/// table文件
/// </summary>
public class chengjiuData
{
    public int type;
    public int id;
    public string name;
    public string info;
    public int xuqiu;
    public int[] jiangliType;
    public int[] jiangliNum;
}
/// <summary>
/// choujiang文件
/// </summary>
public class choujiangData
{
    public int jiangliType;
    public int[] jiangliNum;
    public int chuxianjilv;//5为总和,共有0~4五种数值代表概率
    public int fanpaijilv;//5为总和,共有0~4五种数值代表概率
}
/// <summary>
/// chuyu文件
/// </summary>
public class chuyuData
{
    public int yuerNum;
    public int[] jilv = new int[5];
}
/// <summary>
/// dialog文件
/// </summary>
public class dialogData
{
    public int[] type;
    public string [] info;
}
/// <summary>
/// diamond文件
/// </summary>
public class diamondData
{
    public int num;
    public int rexiao;
}
/// <summary>
/// diaoyuDuihuan文件
/// </summary>
public class diaoyuDuihuanData
{
    public int duihuanType;
    public int duihuanNum;
    public int[] xuqiuType ;
    public int[] xuqiuNum;
}
/// <summary>
/// diaoyuHp文件
/// </summary>
public class diaoyuHpData
{
    public float chenggonglv;
    public int[] jilv = new int[5];
}
/// <summary>
/// diaoyuLose文件
/// </summary>
public class diaoyuLoseData
{
    public string name;
    public int type;
    public int price;
}
/// <summary>
/// diaoyuSpd文件
/// </summary>
public class diaoyuSpdData
{
    public float chenggonglv;
    public int[] jilv = new int[5];
}
/// <summary>
/// diaoyutan文件
/// </summary>
public class diaoyutanData
{
    public int xiaohaoType;
    public int price;
    public string[] info;
    public int toufangNum;
}
/// <summary>
/// duanzao文件
/// </summary>
public class duanzaoData
{
    public int xiaohaoType;
    public int price;
    public int[] shuxing = new int[4];
}
/// <summary>
/// gold文件
/// </summary>
public class goldData
{
    public int num;
    public int price;
    public int rexiao;
}
/// <summary>
/// hero文件
/// </summary>
public class heroData
{
    public int[] hp;
    public int[] hpUpType;
    public int[] hpUpPrice;
    public int[] att;
    public int[] attUpType;
    public int[] attUpPrice;
    public int[] defen;
    public int[] defenUpType;
    public int[] defenUpPrice;
    public int cd;
    public string info;
}
/// <summary>
/// huoyuejiangli文件
/// </summary>
public class huoyuejiangliData
{
    public int[] jiangliType;
    public int[] jiangliNum;
}
/// <summary>
/// jianzhuUp文件
/// </summary>
public class jianzhuUpData
{
    public int[] shengjiUpType = new int[4];
    public int[] shengjiUpPrice = new int[4];
}
/// <summary>
/// jubaopen文件
/// </summary>
public class jubaopenData
{
    public int zhongjiType;
    public int zhongjiNum;
    public int zhongjiJilv;
    public string name;
}
/// <summary>
/// level文件
/// </summary>
public class levelData
{
    public int zhang;
    public int guan;
    public string name;
    public string info;
    public int[] jiangliType;
    public int[] jiangliNum;
    public int[] renwuType;
    public int[] renwuXuqiu;
    public int levelType;
    public int juqingBaoshi;
    public int tiaozhanBaoshi;

    public int power;//每关消耗体力
    public int type;

}
/// <summary>
/// 排行榜
/// </summary>
public class levelRankData
{
    public string suid;
    public int rank;
    public string name;
    public int count;
    public int time;
    public int killNum;
    public int itemNum;
    public int mapBearID;

    public void init(string stData)
    {
        // Expects at least eight '|' fields; int.Parse throws on a field that is not numeric.
        string[] stArray = stData.Split('|');
        suid = stArray[0];
        rank = int.Parse(stArray[1]);
        name = stArray[2];
        count = int.Parse(stArray[3]);
        time = int.Parse(stArray[4]);
        killNum = int.Parse(stArray[5]);
        itemNum = int.Parse(stArray[6]);
        // A field 7 longer than one character is replaced by "0", so "12" gives mapBearID 0 while
        // "3" gives 3.
        if (stArray[7].Length > 1) {
            stArray[7]="0";
        }
        mapBearID = int.Parse(stArray[7]);
    }
}
/// <summary>
/// 我的排行榜
/// </summary>
public class myLevelRankData
{
    public string suid;
    public int rank;
    public string name="昵称";
    public int count;
    public int time;
    public int killNum;
    public int itemNum;
    public int mapBearID;

    public void init(string stData)
    {
        string[] stArray = stData.Split('|');
        suid = stArray[0];
        rank = int.Parse(stArray[1]);
        name = stArray[2];
        count = int.Parse(stArray[3]);
        time = int.Parse(stArray[4]);
        killNum = int.Parse(stArray[5]);
        itemNum = int.Parse(stArray[6]);
        // Unlike levelRankData, field 7 is parsed without the length check.
        mapBearID = int.Parse(stArray[7]);
    }
}
/// <summary>
/// 我的世界排行榜
/// </summary>
public class myWorldRankData
{
    public string suid;
    /// <summary>
    /// Stays -2 until init reads a rank.
    /// </summary>
    public int rank = -2;
    public string name = string.Empty;
    public double count;
    public int levelJindu;//gameBean.jindu[gameLevel]
    public System.Collections.Generic.List<int> hasBearID;

    public void init(string stData)
    {
        string[] stArray = stData.Split('|');
        suid = stArray[0];
        rank = int.Parse(stArray[1]);
        name = stArray[2];
        count = double.Parse(stArray[3]);
        levelJindu = int.Parse(stArray[4]);
        // Field 5 holds the bear flags, separated by '~'.
        int[] bearIDArray = MyTools.getArrayInt(stArray[5],'~');
        hasBearID=newBearIDs(bearIDArray);
    }

    System.Collections.Generic.List<int> newBearIDs(int[] old)
    {
        System.Collections.Generic.List<int> newArray = new System.Collections.Generic.List<int>();
        //从后向前遍历
        for (int i = old.Length - 1; i >= 0; i--)
        {
            if (old[i] == 1)
            {
                newArray.Add(i);
                if (i < 5)
                {
                    break;
                }
                if(newArray.Count>=3){
                    break;
                }
            }
        }
        // Indexes come out in descending order; flags that are all zero give an empty list.
        return newArray;
    }

}
/// <summary>
/// qiandao文件
/// </summary>
public class qiandaoData
{
    public int type;
    public int num;
}
/// <summary>
/// renwu文件
/// </summary>
public class renwuData
{
    public int type;
    public int id;
    public string name;
    public string info;
    public int[] xuqiu;
    public int jiangliType;
    public int jiangliNum;
}
/// <summary>
/// tips
/// </summary>

public class tipsData
{
    public string[] info;
}

/*
 * Reads game tables through MyTools on every call without caching, so each method reloads and
 * reparses its whole file. Lookups return the first matching row, or null when none matches.
 */
using System.Collections.Generic;

public class ExcelManage
{
    public List<HeroData> ReadHeroDatas()
    {
        List<HeroData> list = new List<HeroData>();
        string[][] datas = MyTools.splitToArrayString(MyTools.loadTxt("heroDataTxt"));
        for (int i = 0; i < datas.Length; i++)
        {
            // Creates one empty HeroData per row; no columns are read.
            list.Add(new HeroData());
        }
        return list;
    }

    public List<TextureData> ReadTextureData()
    {
        List<TextureData> list = new List<TextureData>();
        string[][] datas = MyTools.splitToArrayString(MyTools.loadTxt("textureTxt"));
        for (int i = 0; i < datas.Length; i++)
        {
            TextureData d = new TextureData();
            // Expects at least five columns per row; a short row or a non-numeric id or num
            // throws.
            d.id = int.Parse(datas[i][0]);
            d.num = int.Parse(datas[i][1]);
            d.section1 = datas[i][2];
            d.section2 = datas[i][3];
            d.section3 = datas[i][4];
            list.Add(d);
        }
        return list;
    }

    public AssetData ReadAssetData(string sceneName)
    {
        string[][] datas = MyTools.splitToArrayString(MyTools.loadTxt("assetTxt"));
        for (int i = 0; i < datas.Length; i++)
        {
            // Compares with Equals, so the scene name must match exactly, including case.
            if (datas[i][0].Equals(sceneName))
            {
                AssetData d = new AssetData();
                d.sceneName = datas[i][0];
                d.fileName = datas[i][1];
                d.common = datas[i][2];
                d.id = int.Parse(datas[i][3]);
                return d;
            }
        }
        return null;
    }

    public BossData ReadBossData(int bossId, int levelType)
    {
        string[][] datas = MyTools.splitToArrayString(MyTools.loadTxt("bossTxt"));
        for (int i = 0; i < datas.Length; i++)
        {
            // Column 0 is parsed for every row checked, so a non-numeric id before the match
            // throws.
            if (int.Parse(datas[i][0]) == bossId)
            {
                BossData d = new BossData();
                // levelType picks one entry from each array column and must be within that array's
                // length.
                d.hp = MyTools.getArrayInt(datas[i][1])[levelType];
                d.attack = MyTools.getArrayInt(datas[i][2])[levelType];
                return d;
            }
        }
        return null;
    }
}

// The host's part for the server jobs: what the lobby holds besides PanelLobby's (the honour stone with the world-rank digits, the
// rank building, the CDK button of the settings panel) and the rank, rename and level-info panels the server's replies land in.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The lobby as PanelLobby builds it, with the honour stone, the rank building and the rank and level panels.</summary>
    public static HUDControl RankLobby()
    {
        GameObject stone = Inactive("HonorStone");
        HonorStoneRank hs = stone.AddComponent<HonorStoneRank>();
        hs.ParentNum = Inactive("Num", stone.transform).transform;
        hs.ScoreNumbers = new SpriteRenderer[6];
        for (int i = 0; i < 7; i++)
        {
            SpriteRenderer sr = Inactive("n" + i, hs.ParentNum).AddComponent<SpriteRenderer>();
            sr.gameObject.SetActive(true);
            if (i > 0) hs.ScoreNumbers[i - 1] = sr;
        }
        hs.ParentNum.gameObject.SetActive(true);
        hs.weiShangBang = Inactive("weiShangBang", stone.transform, typeof(SpriteRenderer));
        Fill(hs, stone.transform);
        stone.SetActive(true);
        Panel<leyuan_panel_Script>("Prefabs/UI/Lobby/rank/leyuan_panel", (p, bg) => Wired(Ui("setName", bg), p, "setName"));
        Prefab<rankObj_Script>("Prefabs/UI/Lobby/rank/rank_obj", null);
        Panel<setName_Script>("Prefabs/UI/Lobby/rank/setName_panel", (p, bg) => Wired(Ui("queding", bg), p, "queding"));
        Panel<levelInfo_Script>("Prefabs/UI/Map/levelInfo_panel", null);
        Prefab<levelRank_obj_Script>("Prefabs/UI/Map/levelRank_obj", null);
        HUDControl h = HUDControl.Instance != null ? HUDControl.Instance : PanelLobby();
        shezhi_panel_Script s = Resources.Load<GameObject>("Prefabs/UI/Lobby/shezhi/shezhi_panel").GetComponent<shezhi_panel_Script>();
        Wired(Ui("duihuan", s.duihuanObj.transform), s, "duihuan");
        Inactive("leyuan", CameraMotion._instance.transform).AddComponent<leyuanScript>().gameObject.SetActive(true);
        return h;
    }
}

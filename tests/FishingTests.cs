/*
 * Scene tests for the fishing feature, driven by taps and frame steps through Host. Each test
 * resets the lobby statics with Lobby, writes a profile with Player, then enters the pond panel or
 * the DiaoyuHUD scene and checks GameBean, panels and scene changes. Every wait is a bounded Run,
 * RunSeconds or RunUntil call, with the asserts made between those steps. The power bar is read
 * through Dian and Xian: the tests tap when the two x values are under 20 apart for a hit and over
 * 100 apart for a miss.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FishingTests : SceneTest
{
    /// <summary>
    /// Puts the HUDControl static flags back to false and huodongIndex to 99 before booting,
    /// because statics outlive a scene and an earlier test may have left them set.
    /// </summary>
    static void Lobby()
    {
        HUDControl.gameBack = HUDControl.upHero = HUDControl.upWuqi = HUDControl.upDiaoyutan = HUDControl.isOpenDiaoyu = false;
        HUDControl.huodongIndex = 99;
        Boot();
    }

    /// <summary>
    /// ui_yindaoDiaoyu becomes 1 only when yindao is above 403 (499 gives 1, 401 gives 0).
    /// levelBean[3].star is set to 1 because the pond test shows the pond refusing to open while it
    /// is 0.
    /// </summary>
    static void Player(int yindao, int lv = 0, int yuer = 3)
    {
        GameBean.ui_yindao = yindao;
        GameBean.ui_yindaoDiaoyu = yindao > 403 ? 1 : 0;
        GameBean.levelBean[3].star = 1;
        GameBean.diaoyutanLv = lv;
        GameBean.yuer = yuer;
    }

    /// <summary>
    /// Checks for at most 500 frames; callers assert on the result.
    /// </summary>
    static bool In(string scene) { return Host.RunUntil(() => SceneManager.GetActiveScene().name == scene, 500); }

    // Waits for the fishing scene, as LoadLevel reaches it through the loading scene.
    static DiaoyuHUDControl Fishing()
    {
        Assert.True(In("DiaoyuHUD"));
        Host.Run(2);
        return DiaoyuHUDControl.Instance;
    }

    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>
    /// Exact match only, so a tip with any extra characters does not count.
    /// </summary>
    static bool Tip(string s) { return Object.FindObjectsOfType<Text>().Any(t => t.text == s); }

    // Taps the speech bubble until its dialog is said.
    static void SayAll()
    {
        // Looks the canvas up again on every pass because a tap may replace or destroy it; after
        // nine taps the assert below fails.
        for (int i = 0; i < 9 && Find<DialogCanvas>() != null; i++) { Tap.Click(Find<DialogCanvas>().gameObject); Host.Run(1); }
        Assert.Null(Find<DialogCanvas>());
    }

    /// <summary>
    /// Dian is the part that moves over time, as the first test shows; Xian is the one it is
    /// compared with.
    /// </summary>
    static float Dian(DiaoyuHUDControl hud) { return ((RectTransform)hud.xulitiaoDian).anchoredPosition.x; }

    static float Xian(DiaoyuHUDControl hud) { return ((RectTransform)hud.xulitiaoXian).anchoredPosition.x; }

    [Fact]
    public void FishingSceneCastsBitesTakesHitsPullsTheFishOutAndCreditsTheCatch()
    {
        Lobby();
        Player(499);
        int count = GameBean.yuBean.Sum(y => y.count);
        LoadLevel.loadLevel("DiaoyuHUD");
        DiaoyuHUDControl hud = Fishing();
        DiaoYuGan gan = DiaoYuGan.Instance;
        Camera cam = Find<Camera>();
        toufangyuer_panel_Script bait = hud.parent.GetComponentInChildren<toufangyuer_panel_Script>();
        // The bait label shows the yuer set by Player, here 3, and the top panel sits at y 120
        // until a fish bites.
        Assert.Equal("3", bait.yuerNum.text);
        Assert.Equal(120, hud.topPanel.rectTransform().anchoredPosition.y);
        // The marker already moves before any cast: three frames change its x.
        float x0 = Dian(hud);
        Host.Run(3);
        Assert.NotEqual(x0, Dian(hud));

        // At pond level 0, button[1] is refused with an upgrade tip (the miss test, at level 1,
        // sees it spend two bait). button[0] spends one, 3 to 2, and starts the cast.
        Tap.Click(bait.button[1].gameObject);
        Assert.True(Tip("请先升级钓鱼滩"));
        Tap.Click(bait.button[0].gameObject);
        Assert.Equal(2, GameBean.yuer);
        Assert.Equal(DiaoYuGan.YuGanState.shuaiGan, gan.state);
        // The fish gets 2 to 6 hit points, and the indicator for the last point is shown.
        Assert.InRange(hud.yuHp, 2, 6);
        Assert.True(hud.yuHpObj[hud.yuHp - 1].activeSelf);
        Assert.True(Host.RunUntil(() => gan.state == DiaoYuGan.YuGanState.yuYaoGan, 300));
        Assert.True(gan.startCountTime);
        Assert.True(Find<DiaoYuEff>().EffObj_FaXian.isPlaying);
        // 0.6 s after the bite the top panel is at y -120, the timer reads 29 to 30, and the bait
        // panel is destroyed, so it compares false.
        Host.RunSeconds(0.6f);
        Assert.Equal(-120, hud.topPanel.rectTransform().anchoredPosition.y);
        Assert.InRange(gan.FishTime, 29, 30);
        Assert.False(bait);

        int hp = hud.yuHp;
        // Each round lets 0.6 s pass, waits for the gap to drop under 20 and taps; each such tap
        // must take exactly one point off yuHp.
        while (hud.yuHp > 0)
        {
            Host.RunSeconds(0.6f);
            Assert.True(Host.RunUntil(() => Mathf.Abs(Dian(hud) - Xian(hud)) < 20, 500));
            Tap.Click(hud.diaoyuButton.gameObject);
            Assert.Equal(--hp, hud.yuHp);
        }
        // At zero points the rod is in yuLaChu and the camera's BleedBehavior turns on within 100
        // frames.
        Assert.Equal(DiaoYuGan.YuGanState.yuLaChu, gan.state);
        Assert.True(Host.RunUntil(() => cam.GetComponent<BleedBehavior>().enabled, 100));
        Host.RunSeconds(0.5f);
        // localEulerAngles returns 0 to 360, so 348 is a pitch of -12 degrees; 1.5 s later the
        // pitch is back at 20.
        Assert.Equal(348, cam.transform.localEulerAngles.x, 0);
        Host.RunSeconds(0.6f);
        // The caught fish is the Fish child at index zhongyuID.
        GameObject fish = GameObject.Find("Fish").transform.GetChild(hud.zhongyuID).gameObject;
        Assert.True(fish.activeSelf);
        Assert.Equal(0.35f, cam.GetComponent<BleedBehavior>().minAlpha, 3);
        Assert.Equal(0.78f, cam.GetComponent<BleedBehavior>().distortion, 3);
        Assert.True(Find<DiaoYuEff>().EffObj_DiaoQi.gameObject.activeSelf);
        Assert.False(gan.transform.GetChild(0).gameObject.activeSelf);
        Host.RunSeconds(1.5f);
        Assert.Equal(20, cam.transform.localEulerAngles.x, 0);
        Assert.True(cam.GetComponent<BleedBehavior>().minAlpha < 0.35f);

        Assert.True(Host.RunUntil(() => Find<diaoyutanWin_Script>() != null, 50));
        diaoyutanWin_Script win = Find<diaoyutanWin_Script>();
        Host.RunSeconds(1.5f);
        // The catch is credited: the summed fish counts are one more than before loading.
        Assert.Equal(count + 1, GameBean.yuBean.Sum(y => y.count));
        Assert.True(win.texiao.activeSelf);
        // 2000 is the level 0 upgrade price, the same amount the upgrade test takes.
        Assert.Equal("2000", win.upPrice.text);
        // Closing returns to Ui_HUD with isOpenDiaoyu cleared and the pond panel open again.
        Tap.Click(win.closeButton.gameObject);
        Assert.True(In("Ui_HUD"));
        Host.RunSeconds(1);
        Assert.False(HUDControl.isOpenDiaoyu);
        Assert.NotNull(Find<diaoyutan_panel_Script>());
    }

    [Fact]
    public void PondOpensFromTheLobbyBuildingShowsThePondAndClosesBackToTheCamera()
    {
        Lobby();
        diaoyutanScript pond = diaoyutanScript.Instance;
        CameraMotion cm = CameraMotion._instance;
        Host.Run(1);
        // While levelBean[3].star is 0, the pond only shows the unlock tip.
        GameBean.levelBean[3].star = 0;
        Tap.Click(pond.gameObject);
        Assert.True(Tip("完成剧情第4关解锁"));
        Assert.Null(Find<diaoyutan_panel_Script>());

        Player(499, 1);
        // 7 caught with 2 used leaves 5 usable, which the label shows next to the count of 7.
        GameBean.yuBean[0].count = 7;
        GameBean.yuBean[0].shiyongNum = 2;
        GameBean.gold = 5000;
        Tap.Click(pond.gameObject);
        // The tap turns off the camera Animator and shows the close button at once; after 3 s the
        // camera is at (-10, 3, 4).
        Assert.False(cm.GetComponent<Animator>().enabled);
        Assert.True(HUDControl.Instance.closeButton.activeSelf);
        Host.RunSeconds(3);
        diaoyutan_panel_Script p = Find<diaoyutan_panel_Script>();
        Assert.Equal(new Vector3(-10, 3, 4), cm.transform.localPosition);
        Assert.Equal("3", p.yuerNum.text);
        Assert.Equal("X7<color=#19fb14ff>（可用5）</color>", p.yuObj[0].transform.GetChild(2).GetComponent<Text>().text);
        Assert.True(p.yuObj[1].transform.GetChild(2).gameObject.activeSelf);
        Assert.True(p.yuObj[2].transform.GetChild(3).gameObject.activeSelf);
        // Pond level 1 is labelled one higher, its upgrade costs 6000, and with 5000 gold the
        // upgrade dot stays off.
        Assert.Equal("等级2", p.lv.text);
        Assert.Equal("可投放2级鱼饵", p.info[1].text);
        Assert.Equal("6000", p.upPriceText.text);
        Assert.False(p.upHongdian.activeSelf);
        Assert.True(p.diaoyuHongdian.activeSelf && p.duihuanHongdian.activeSelf);
        Assert.Equal(-229, p.shengjiPanel.rectTransform().anchoredPosition.y, 1);
        Assert.Equal(new Vector2(200, 83), p.shengjiPanel.parent.GetChild(2).rectTransform().anchoredPosition);
        Assert.False(HUDControl.Instance.closeButton.activeSelf);
        Tap.Click(p.bottom.Find("goumai").gameObject);
        Assert.True(HUDControl.Instance.parent1.GetComponentInChildren<LibaoScript>().libao[2].activeSelf);

        // Closing destroys the panel within 1 s, puts the camera back at cameraInitPos and turns
        // its Animator back on.
        Tap.Click(p.top.Find("close").gameObject);
        Host.RunSeconds(1);
        Assert.False(p);
        Assert.Equal(cm.cameraInitPos, cm.transform.localPosition);
        Assert.True(cm.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void PondUpgradeOpensTheShopWhenGoldIsShortAndOtherwiseTakesThePriceAndRaisesThePond()
    {
        Lobby();
        diaoyutanScript pond = diaoyutanScript.Instance;
        Host.Run(1);
        Player(499);
        // 1500 is below the level 0 price of 2000, so the tap opens shop tab 0 and leaves the gold
        // and the panel as they were.
        GameBean.gold = 1500;
        Tap.Click(pond.gameObject);
        Host.RunSeconds(3);
        diaoyutan_panel_Script p = Find<diaoyutan_panel_Script>();
        Tap.Click(p.upButton);
        Shop shop = HUDControl.Instance.parent1.GetComponentInChildren<Shop>();
        Assert.True(shop.biaoqian[0].activeSelf);
        Assert.Equal(1500, GameBean.gold);
        Assert.True(p);

        // With 2500 gold the price is taken, leaving 500. The panel closes after 1.6 s and
        // diaoyutanUp shows while the level is still 0.
        GameBean.gold = 2500;
        Tap.Click(p.upButton);
        Assert.Equal(500, GameBean.gold);
        Host.RunSeconds(1.6f);
        Assert.False(p);
        Assert.True(HUDControl.Instance.diaoyutanUp.activeSelf);
        Assert.Equal(0, GameBean.diaoyutanLv);
        // 3 s later the level is 1, the level 1 model replaces level 0, and the GameBean JSON in
        // PlayerPrefs holds the new level.
        Host.RunSeconds(3);
        Assert.Equal(1, GameBean.diaoyutanLv);
        Assert.False(HUDControl.Instance.diaoyutanUp.activeSelf);
        Assert.True(HUDControl.Instance.diaoyutanLv[1].activeSelf && !HUDControl.Instance.diaoyutanLv[0].activeSelf);
        Assert.Contains("\"diaoyutanLv\":1", PlayerPrefs.GetString("GameBean"));
    }

    [Fact]
    public void FishShopExchangesUsableFishForTheRewardOrSaysMaterialsAreShort()
    {
        Lobby();
        diaoyutanScript pond = diaoyutanScript.Instance;
        Host.Run(1);
        Player(499);
        // Type 0 has 5 usable fish (7 caught, 2 used); type 1 has 3 caught.
        GameBean.yuBean[0].count = 7;
        GameBean.yuBean[0].shiyongNum = 2;
        GameBean.yuBean[1].count = 3;
        int gold = GameBean.gold;
        Tap.Click(pond.gameObject);
        Host.RunSeconds(3);
        diaoyutan_panel_Script p = Find<diaoyutan_panel_Script>();
        Tap.Click(p.shop.gameObject);
        Host.Run(2);
        diaoyutanShop_panel_Script shop = Find<diaoyutanShop_panel_Script>();
        diaoyutanShopItemScript[] items = shop.GetComponentsInChildren<diaoyutanShopItemScript>();
        // Item 0 trades 5 type-0 fish for 2000 gold; its need count shows in green (12, 244, 127)
        // while there are enough.
        Assert.Equal("5", shop.yuNum[0].text);
        Assert.Equal("2000", items[0].jiangliNum.text);
        Text need = items[0].listParent.GetChild(0).GetChild(0).GetComponent<Text>();
        Assert.Equal("5", need.text);
        Assert.Equal(new Color(12f / 255f, 244f / 255f, 127f / 255f), need.color);
        Assert.Same(shop.duihuanxuyaoIcon[0], items[0].listParent.GetChild(0).GetComponent<Image>().sprite);
        Assert.True(items[0].duihuanButton.activeSelf);
        // Item 1 needs two kinds of fish; item 2 offers the go-fishing button instead of an
        // exchange.
        Assert.Equal(2, items[1].listParent.childCount);
        Assert.True(items[2].qudiaoyuButton.activeSelf && !items[2].duihuanButton.activeSelf);

        // The exchange uses all 5 usable fish, so shiyongNum goes from 2 to 7. Gold rises by 2000,
        // the count reads 0 and the need text turns (255, 91, 149).
        Tap.Click(items[0].duihuanButton);
        Host.Run(2);
        Assert.Equal(7, GameBean.yuBean[0].shiyongNum);
        Assert.Equal(gold + 2000, GameBean.gold);
        Assert.Equal("0", shop.yuNum[0].text);
        Assert.True(items[0].qudiaoyuButton.activeSelf);
        Assert.Equal(new Color(1, 91f / 255f, 149f / 255f), items[0].listParent.GetChild(0).GetChild(0).GetComponent<Text>().color);
        Assert.False(p.duihuanHongdian.activeSelf);

        // Item 1 fails with the short-materials tip and changes neither the type 1 fish nor the
        // gold.
        Tap.Click(items[1].duihuanButton);
        Assert.True(Tip("材料不足"));
        Assert.Equal(0, GameBean.yuBean[1].shiyongNum);
        Assert.Equal(gold + 2000, GameBean.gold);

        Tap.Click(items[0].qudiaoyuButton);
        Fishing();
        Assert.NotNull(Find<toufangyuer_panel_Script>());
    }

    [Fact]
    public void AMissCostsFiveSecondsAndWhenTimeRunsOutTheLosePanelCountsTheLossAndAsksForThePondUpgrade()
    {
        Lobby();
        // At pond level 1, button[1] spends two bait, 3 to 1.
        Player(499, 1);
        int lost = GameBean.diaoyuLoseNum;
        LoadLevel.loadLevel("DiaoyuHUD");
        DiaoyuHUDControl hud = Fishing();
        DiaoYuGan gan = DiaoYuGan.Instance;
        Tap.Click(Find<toufangyuer_panel_Script>().button[1].gameObject);
        Assert.Equal(1, GameBean.yuer);
        Assert.True(Host.RunUntil(() => gan.state == DiaoYuGan.YuGanState.yuYaoGan, 300));
        int hp = hud.yuHp;
        // A gap over 100 makes the tap a miss: shiwu shows, FishTime drops by 5 and yuHp is
        // unchanged.
        Assert.True(Host.RunUntil(() => Mathf.Abs(Dian(hud) - Xian(hud)) > 100, 400));
        float time = gan.FishTime;
        Tap.Click(hud.diaoyuButton.gameObject);
        Assert.True(hud.shiwu.gameObject.activeSelf);
        Assert.Equal(time - 5, gan.FishTime, 3);
        Assert.Equal(hp, hud.yuHp);
        // 16 s later doudong is set and shiwu is hidden. The lose panel then comes within 600
        // frames, with the timer stopped.
        Host.RunSeconds(16);
        Assert.True(hud.doudong);
        Assert.False(hud.shiwu.gameObject.activeSelf);
        Assert.True(Host.RunUntil(() => Find<diaoyutanLose_Script>() != null, 600));
        diaoyutanLose_Script lose = Find<diaoyutanLose_Script>();
        Host.Run(1);
        Assert.False(gan.startCountTime);
        // The panel takes its price and name sprite from fish zhongyuID.
        Assert.Equal(lost + 1, GameBean.diaoyuLoseNum);
        Assert.Equal(GameData.diaoyuLose[hud.zhongyuID].price.ToString(), lose.huodePrice.text);
        Assert.Same(lose.nameSprite[hud.zhongyuID], lose.yuName.sprite);

        // The up button goes back to the lobby and opens the pond panel at the level 1 price of
        // 6000.
        Tap.Click(lose.transform.Find("bg/up").gameObject);
        Assert.True(In("Ui_HUD"));
        Host.RunSeconds(5);
        Assert.Equal("6000", Find<diaoyutan_panel_Script>().upPriceText.text);
        // A full reload through Loading keeps pond level 1.
        LoadLevel.loadLevel("Ui_HUD");
        Assert.True(In("Loading") && In("Ui_HUD"));
        Host.RunSeconds(5);
        Assert.Equal(1, GameBean.diaoyutanLv);
    }

    [Fact]
    public void ANewPlayerIsLedThroughFishingAsEachTutorialDialogIsTappedAway()
    {
        Lobby();
        diaoyutanScript pond = diaoyutanScript.Instance;
        Host.Run(1);
        // Tutorial step 401 with no bait: ui_yindaoDiaoyu stays 0 because 401 is not above 403.
        Player(401, 0, 0);
        Tap.Click(pond.gameObject);
        Host.RunSeconds(4);
        Assert.Equal(402, GameBean.ui_yindao);
        Assert.Equal(GameData.dialog[12].info[0], Find<DialogCanvas>().GetComponentInChildren<Text>().text);
        // qudiaoyu sets ui_yindaoDiaoyu to 1 before the scene loads.
        Tap.Click(Find<diaoyutan_panel_Script>().qudiaoyu.gameObject);
        Assert.Equal(1, GameBean.ui_yindaoDiaoyu);
        DiaoyuHUDControl hud = Fishing();
        Host.RunSeconds(0.7f);
        // Inside the scene the step reaches 404 within 0.7 s, with biao hidden.
        Assert.Equal(404, GameBean.ui_yindao);
        Assert.False(hud.biao.gameObject.activeSelf);
        Assert.Equal(GameData.dialog[17].info[0], Find<DialogCanvas>().GetComponentInChildren<Text>().text);
        SayAll();
        Assert.Equal(405, GameBean.ui_yindao);
        // At step 405 the cast button has been moved under gaoloangBg.
        Assert.Same(hud.gaoloangBg.transform, Find<toufangyuer_panel_Script>().toufangButton.parent);

        // Casting at zero bait leaves yuer at 0.
        Tap.Click(Find<toufangyuer_panel_Script>().toufangButton.gameObject);
        Assert.Equal(406, GameBean.ui_yindao);
        Assert.Equal(0, GameBean.yuer);
        Assert.True(Host.RunUntil(() => GameBean.ui_yindao == 407, 300));
        Host.Run(1);
        // At step 407 the marker stands still; at 409 it rests between x -10 and 10.
        float x = Dian(hud);
        Host.Run(3);
        Assert.Equal(x, Dian(hud));
        SayAll();
        Assert.Equal(408, GameBean.ui_yindao);
        Assert.True(Host.RunUntil(() => GameBean.ui_yindao == 409, 300));
        Assert.InRange(Dian(hud), -10, 10);
        SayAll();
        Assert.Equal(410, GameBean.ui_yindao);
        // At step 410 the finger is on the fishing button, and one tap empties yuHp.
        Assert.Same(hud.diaoyuButton, hud.yd_shouzhi.parent);

        Tap.Click(hud.diaoyuButton.gameObject);
        Assert.Equal(411, GameBean.ui_yindao);
        Assert.Equal(0, hud.yuHp);
        Assert.True(Host.RunUntil(() => GameBean.ui_yindao == 412, 500));
        // Closing the win panel moves the step to 413; the lobby, the shop and the last dialog
        // then take it to 499.
        Tap.Click(Find<diaoyutanWin_Script>().closeButton.gameObject);
        Assert.Equal(413, GameBean.ui_yindao);
        Assert.True(In("Ui_HUD"));
        Host.RunSeconds(4);
        Assert.Equal(414, GameBean.ui_yindao);
        Tap.Click(Find<diaoyutan_panel_Script>().shop.gameObject);
        Host.Run(10);
        Assert.Equal(415, GameBean.ui_yindao);
        SayAll();
        Assert.Equal(499, GameBean.ui_yindao);
    }
}

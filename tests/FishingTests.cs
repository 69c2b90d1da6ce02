using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FishingTests : SceneTest
{
    static void Boot()
    {
        Scenes.Hook(LoadLevel.SceneName.Ui_HUD);
        Scenes.Resident(LoadLevel.SceneName.Ui_HUD);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
    }

    static void Player(int yindao, int lv = 0, int yuer = 3)
    {
        GameBean.ui_yindao = yindao;
        GameBean.ui_yindaoDiaoyu = yindao > 403 ? 1 : 0;
        GameBean.levelBean[3].star = 1;
        GameBean.diaoyutanLv = lv;
        GameBean.yuer = yuer;
    }

    static bool Scene(string name) { return Host.RunUntil(() => SceneManager.GetActiveScene().name == name && Object.FindObjectOfType<Camera>() != null, 500); }

    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    static GameObject Child(Component c, string path) { return c.transform.Find(path).gameObject; }

    static bool Tip(string s) { return Object.FindObjectsOfType<Text>().Any(t => t.text == s); }

    // Taps the speech bubble until its dialog is said.
    static void SayAll()
    {
        for (int i = 0; i < 9 && Find<DialogCanvas>() != null; i++) { Tap.Click(Find<DialogCanvas>().gameObject); Host.Run(1); }
        Assert.Null(Find<DialogCanvas>());
    }

    static float Dian(DiaoyuHUDControl hud) { return ((RectTransform)hud.xulitiaoDian).anchoredPosition.x; }

    static float Xian(DiaoyuHUDControl hud) { return ((RectTransform)hud.xulitiaoXian).anchoredPosition.x; }

    [Fact]
    public void FishingSceneCastsBitesTakesHitsPullsTheFishOutAndCreditsTheCatch()
    {
        Boot();
        Player(499);
        int count = GameBean.yuBean.Sum(y => y.count);
        LoadLevel.loadLevel("DiaoyuHUD");
        Assert.True(Scene("DiaoyuHUD"));
        Host.Run(2);
        DiaoyuHUDControl hud = DiaoyuHUDControl.Instance;
        DiaoYuGan gan = DiaoYuGan.Instance;
        Camera cam = Find<Camera>();
        toufangyuer_panel_Script bait = hud.parent.GetComponentInChildren<toufangyuer_panel_Script>();
        Assert.Equal("3", bait.yuerNum.text);
        Assert.Equal(120, hud.topPanel.rectTransform().anchoredPosition.y);
        float x0 = Dian(hud);
        Host.Run(3);
        Assert.NotEqual(x0, Dian(hud));

        Tap.Click(bait.button[0].gameObject);
        Assert.Equal(2, GameBean.yuer);
        Assert.Equal(DiaoYuGan.YuGanState.shuaiGan, gan.state);
        Assert.InRange(hud.yuHp, 2, 6);
        Assert.True(hud.yuHpObj[hud.yuHp - 1].activeSelf);
        Assert.True(Host.RunUntil(() => gan.state == DiaoYuGan.YuGanState.yuYaoGan, 300));
        Assert.True(gan.startCountTime);
        Assert.True(Find<DiaoYuEff>().EffObj_FaXian.isPlaying);
        Host.RunSeconds(0.6f);
        Assert.Equal(-120, hud.topPanel.rectTransform().anchoredPosition.y);
        Assert.InRange(gan.FishTime, 29, 30);
        Assert.False(bait);

        int hp = hud.yuHp;
        while (hud.yuHp > 0)
        {
            Host.RunSeconds(0.6f);
            Assert.True(Host.RunUntil(() => Mathf.Abs(Dian(hud) - Xian(hud)) < 20, 200));
            Tap.Click(hud.diaoyuButton.gameObject);
            Assert.Equal(--hp, hud.yuHp);
        }
        Assert.Equal(DiaoYuGan.YuGanState.yuLaChu, gan.state);
        Assert.True(Host.RunUntil(() => cam.GetComponent<BleedBehavior>().enabled, 100));
        Host.RunSeconds(0.5f);
        Assert.Equal(348, cam.transform.localEulerAngles.x, 0);
        Host.RunSeconds(0.6f);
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
        Assert.Equal(count + 1, GameBean.yuBean.Sum(y => y.count));
        Assert.True(win.texiao.activeSelf);
        Assert.Equal("2000", win.upPrice.text);
        Tap.Click(win.closeButton.gameObject);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        Assert.True(HUDControl.isOpenDiaoyu);
    }
}

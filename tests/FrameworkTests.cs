/*
 * Tests of the shared framework: booting through the resident FrameworkInit and the Loading scene,
 * reading config tables, saving the profile, granting rewards, task and achievement progress, the
 * audio toggles, toasts and screenshots. Each test boots with the local Boot, which starts from
 * the first scene's resident object, then calls game statics and reads GameBean, GameData,
 * PlayerPrefs or the files written. Culture and platform changes are put back in finally blocks,
 * so the next tests see the defaults.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FrameworkTests : SceneTest
{
    // The first scene's resident object, as the game starts it, run until it has reached the start scene.
    static FrameworkInit Boot(LoadLevel.SceneName start = LoadLevel.SceneName.Ui_HUD)
    {
        // Hooks the start scene, creates the resident object and waits at most 500 frames for that
        // scene to become active.
        Scenes.Hook(start);
        FrameworkInit fi = Scenes.Resident(start);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == start.ToString(), 500));
        return fi;
    }

    [Fact]
    public void BootKeepsTheResidentObjectAndGoesThroughLoadingToTheStartScene()
    {
        string seen = "";
        // Records each scene load in order, so the assert also shows that no other scene was
        // loaded.
        SceneManager.sceneLoaded += (s, m) => seen += s.name + ";";
        FrameworkInit fi = Boot();
        Assert.Equal("Loading;Ui_HUD;", seen);
        Assert.True(fi);
        Assert.Same(fi, FrameworkInit.Instance);
        Assert.Equal(35, Application.targetFrameRate);
    }

    [Fact]
    public void LoadingScreenShowsATipFillsTheBarAndActivatesTheScene()
    {
        Boot();
        // shibai is set to true first, so the assert below can show that the loading screen clears
        // it.
        LoadingHUDControl.shibai = true;
        LoadLevel.sceneName = "Level0_3";
        LoadingHUDControl lh = Scenes.Loading();
        Host.Run(2);
        Assert.StartsWith("温馨提示：", lh.Tips.text);
        // Substring(5) drops the five-character prefix checked just above; the rest must be one of
        // the tips[2] lines.
        Assert.Contains(lh.Tips.text.Substring(5), GameData.tips[2].info);
        Assert.False(LoadingHUDControl.shibai);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_3", 100));
        Assert.Equal(1, lh.jindutiao.fillAmount);
        Assert.True(LoadLevel.isNextGameScene);
    }

    // The tables read alike on a device whose locale writes a decimal comma.
    [Fact]
    public void ConfigTablesFillGameDatasLists()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The comma-decimal culture is in force only during boot, and finally restores it even if
        // boot throws. The tables are read by then, and the fractions 2.5, 0.8 and 0.6 show they
        // came through intact.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Boot();
        }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(36, GameData.level.Count);
        Assert.Equal(3, GameData.tips.Count);
        Assert.All(GameData.tips, t => Assert.NotEmpty(t.info));
        Assert.Equal(GameData.renwu.Count, GameBean.renwuBean.Count);
        Assert.Equal(GameData.chengjiu.Count, GameBean.chengjiuBean.Count);
        Assert.Equal(new[] { 2.5f, 0.8f, 0.6f }, new[] { GameData.baowuku[1].time, GameData.diaoyuHp[0].chenggonglv, GameData.diaoyuSpd[1].chenggonglv });
    }

    [Fact]
    public void ProfileRoundTripsThroughPlayerPrefsAcrossARestart()
    {
        Boot();
        GameBean.gold = 1234;
        GameBean.levelBean[2].star = 3;
        SaveData.save();
        string root = Application.RootFolder;

        FreshProcess();
        Application.RootFolder = root + "-other";
        Application.RootFolder = root;
        // Gold is zeroed before the second boot, so 1234 can only come from the saved profile.
        GameBean.gold = 0;
        Boot();
        Assert.Equal(1234, GameBean.gold);
        Assert.Equal(3, GameBean.levelBean[2].star);
    }

    [Fact]
    public void GrantRewardChangesTheCounterShowsAToastAndSaves()
    {
        FrameworkInit fi = Boot();
        int gold = GameBean.gold;
        // Because of the 0.5 s delay, gold is unchanged one frame later. After 0.6 s more it has
        // risen by 50, the toast shows, and the saved JSON holds the new total.
        fi.StartCoroutine(GameData.addItem(0, 50, 0.5f, true));
        Host.Run(1);
        Assert.Equal(gold, GameBean.gold);
        Host.RunSeconds(0.6f);
        Assert.Equal(gold + 50, GameBean.gold);
        Text toast = Object.FindObjectsOfType<Text>().Single(t => t.text.Contains("+50"));
        Assert.Contains("金币", toast.text);
        Assert.Contains("\"gold\":" + (gold + 50), PlayerPrefs.GetString("GameBean"));
        // The toast is destroyed within a further 3.1 s.
        Host.RunSeconds(3.1f);
        Assert.False(toast);
    }

    [Fact]
    public void GrantRewardCapsPowerAndActivity()
    {
        FrameworkInit fi = Boot();
        GameBean.power = 0;
        GameBean.huoyuedu = 90;
        // 1000 power added to 0 stops at powerMax * 2, and 50 activity added to 90 stops at 100.
        fi.StartCoroutine(GameData.addItem(2, 1000, 0, false));
        fi.StartCoroutine(GameData.addItem(9, 50, 0, false));
        Host.Run(1);
        Assert.Equal(GameBean.powerMax * 2, GameBean.power);
        Assert.Equal(100, GameBean.huoyuedu);
    }

    [Fact]
    public void TaskProgressAddsAndAchievementProgressTakesTheValueBothUpToTheGoal()
    {
        Boot();
        int r = GameData.renwu.FindIndex(x => x.type == 4), c = GameData.chengjiu.FindIndex(x => x.type == 8);
        // r and c are the entries for task type 4 and achievement type 8. Two task calls of 15
        // each stop at xuqiu[0], and the achievement value of 100000 stops at its xuqiu.
        GameData.Instance.setRenwu(4, 15);
        GameData.Instance.setChengjiu(8, 1);
        Assert.Equal(15, GameBean.renwuBean[r].jindu);
        Assert.Equal(1, GameBean.chengjiuBean[c].jindu);
        GameData.Instance.setRenwu(4, 15);
        GameData.Instance.setChengjiu(8, 100000);
        Assert.Equal(GameData.renwu[r].xuqiu[0], GameBean.renwuBean[r].jindu);
        Assert.Equal(GameData.chengjiu[c].xuqiu, GameBean.chengjiuBean[c].jindu);
    }

    [Fact]
    public void MusicAndSoundFollowTheToggles()
    {
        Boot();
        Music music = Music.Instance();
        // Both toggles are turned on so the clips play. Music off stops the track and stores 0;
        // with sound off, no AudioSource is left on sg_gold.
        GameData.setYinyue(true);
        GameData.setYinxiao(true);
        music.playMusic("bg_boss");
        Assert.Same(music.bg_boss, music.MusicSource.clip);
        Assert.True(music.MusicSource.isPlaying && music.MusicSource.loop);

        music.playSound("sg_click");
        Assert.Contains(music.GetComponents<AudioSource>(), a => a.clip == music.sg_click && a.isPlaying);

        GameData.setYinyue(false);
        Assert.False(music.MusicSource.isPlaying);
        Assert.Equal(0, GameBean.yinyue);
        GameData.setYinxiao(false);
        music.playSound("sg_gold");
        Assert.DoesNotContain(music.GetComponents<AudioSource>(), a => a.clip == music.sg_gold);
    }

    [Fact]
    public void ToastRisesAndGoesAway()
    {
        Boot();
        MyTips.Instance.openTips("体力不足！");
        Text t = Object.FindObjectsOfType<Text>().Single(x => x.text == "体力不足！");
        // After 1.6 s the toast's parent sits at y -20, and 1.5 s later the toast is destroyed.
        Host.RunSeconds(1.6f);
        Assert.Equal(-20f, ((RectTransform)t.transform.parent).anchoredPosition.y, 3);
        Host.RunSeconds(1.5f);
        Assert.False(t);
    }

    [Fact]
    public void ScreenshotIsWrittenUnderDownPath()
    {
        FrameworkInit fi = Boot();
        Assert.StartsWith(Application.RootFolder, FrameworkInit.downPath);
        // One frame after UploadPNG, the file under downPath starts with the PNG signature bytes.
        fi.StartCoroutine(fi.UploadPNG());
        Host.Run(1);
        byte[] png = File.ReadAllBytes(FrameworkInit.downPath + "/WXGame.png");
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
    }

    // On Android, neither the Windows editor nor the iPhone, the screenshot goes to the persistent folder.
    [Fact]
    public void ScreenshotIsWrittenUnderThePersistentFolderOnAndroid()
    {
        // finally sets the platform back to WindowsEditor whatever happens.
        Application.platform = RuntimePlatform.Android;
        try
        {
            FrameworkInit fi = Boot();
            fi.StartCoroutine(fi.UploadPNG());
            Host.Run(1);
            Assert.True(File.Exists(Application.persistentDataPath + "/WXGame.png"));
        }
        finally { Application.platform = RuntimePlatform.WindowsEditor; }
    }
}

/*
 * Drives the pause menu. Start hides replay and exit while ui_yindao is below 100, shows the retry
 * cost, sets both sound toggles and calls AlterBattleData(true) on the battle manager. closePause
 * undoes that with false, clears GameHUDControl.pause and restores timeScale. chongxinkaishi pays
 * 6 power, or 12 when levelType is 1, before reloading the level. tuichu leaves through
 * GameHUDControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScript : MonoBehaviour {
    public GameObject[] yinyue;
    public GameObject[] yinxiao;
    public Text powerNum;
    public GameObject jixu;
    public GameObject replay;
    public GameObject exit;
    BattleManage battleManage;

    void Start()
    {
        if (GameBean.ui_yindao < 100)
        {
            replay.SetActive(false);
            exit.SetActive(false);
            // Keeps the y position and moves continue to x 0 while the other two buttons are
            // hidden.
            jixu.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,  jixu.GetComponent<RectTransform>().anchoredPosition.y);
        }

        powerNum.text = "6";
        if (GameBean.levelType == 1)
        {
            powerNum.text = (12 + 0 * GameBean.tiaozhanNum).ToString();
        }
        // Index 0 is shown when the setting is on (>0) and index 1 when off; both arrays need two
        // entries.
        if (GameBean.yinyue > 0)
        {
            yinyue[0].SetActive(true);
            yinyue[1].SetActive(false);
        }
        else
        {
            yinyue[1].SetActive(true);
            yinyue[0].SetActive(false);
        }
        if (GameBean.yinxiao > 0)
        {
            yinxiao[0].SetActive(true);
            yinxiao[1].SetActive(false);
        }
        else
        {
            yinxiao[1].SetActive(true);
            yinxiao[0].SetActive(false);
        }
        // Cached here; closePause and chongxinkaishi depend on Start having run.
        battleManage = BattleManage.Instant;
        battleManage.AlterBattleData(true);
    }

    void Update()
    {

    }

    public void setYinyue()
    {
        Music.Instance().playSound("sg_click");
        // Branches on the value before toggling, so the icons flip to the new state passed to
        // GameData.setYinyue.
        if (GameBean.yinyue > 0)
        {
            yinyue[0].SetActive(false);
            yinyue[1].SetActive(true);
            GameData.setYinyue(false);
        }
        else
        {
            yinyue[0].SetActive(true);
            yinyue[1].SetActive(false);
            GameData.setYinyue(true);
        }
    }

    public void setYinxiao()
    {
        Music.Instance().playSound("sg_click");
        if (GameBean.yinxiao > 0)
        {
            yinxiao[0].SetActive(false);
            yinxiao[1].SetActive(true);
            GameData.setYinxiao(false);
        }
        else
        {
            yinxiao[0].SetActive(true);
            yinxiao[1].SetActive(false);
            GameData.setYinxiao(true);
        }
    }

    public void closePause()
    {
        Music.Instance().playSound("sg_click");
        battleManage.AlterBattleData(false);
        // Child 0 must carry openZijiemian.
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
        GameHUDControl.Instance.pause = 0;
        Time.timeScale = 1;
    }

    public void chongxinkaishi()
    {
        Music.Instance().playSound("sg_click");

        int powerMaxNum = 6;
        if (GameBean.levelType == 1)
        {
            powerMaxNum = 12 + 0 * GameBean.tiaozhanNum;
        }
        // Short on power opens the power panel and returns before any restart work.
        if (GameBean.power >= powerMaxNum)
        {
            GameBean.power -= powerMaxNum;
            SaveData.save();
        }
        else
        {
            GameData.openPower(0);
            return;
        }

        if(GameBean.guanID == 2 && GameBean.ui_yindao == 299)
        {
            GameBean.deleteBaowuku_baoxiang(0);
        }

        GameHUDControl.Instance.initBaoshi();

        // Time.timeScale is global and survives scene loads, so it is reset before reloading.
        Time.timeScale = 1;
        battleManage.AlterBattleData(false);

        Destroy(gameObject);
        
        LoadLevel.LoadScene("Level0_" + GameBean.guanID);
    }

    public void tuichu()
    {
        Music.Instance().playSound("sg_click");

        if (GameBean.guanID == 2 && GameBean.ui_yindao == 299)
        {
            GameBean.deleteBaowuku_baoxiang(0);
        }

        // Resets timeScale before leaving, for the same reason as a restart.
        Time.timeScale = 1;
        GameHUDControl.Instance.tuichu();
    }

}

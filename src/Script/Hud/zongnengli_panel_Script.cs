/*
 * Fills a total-power panel for the active hero, using the trial hero when its index is above 0.
 * It shows the hero's total power against a recommended power, the hero-only power, weapon power
 * taken from duanzaoLv, an upgrade or max-level marker, and a red dot when an owned hero can still
 * level. The recommended power is the larger of two values: the first uncleared normal level's
 * power, and twice the first uncleared challenge level's power. up and close both close the panel
 * through the first child's openZijiemian; up then hands off to the upgrade or forge script.
 */
using UnityEngine;
using UnityEngine.UI;

public class zongnengli_panel_Script : MonoBehaviour
{
    public Text zongnengli;
    public Text tuijiannengli;
    public Text juesenengli;
    public Text wuqinengli;
    public Sprite[] xiongSprite;
    public Image xiong;
    public GameObject shengji;
    public GameObject yimanji;
    public GameObject nenglibuzu;
    public GameObject shengjiHongdian;//锻造和升级红点
    // Use this for initialization
    void Start()
    {
        shengji.SetActive(false);
        yimanji.SetActive(false);
        nenglibuzu.SetActive(false);
        shengjiHongdian.SetActive(false);
        
        levelData levelBuju = null;
        levelData boss = null;

        // If every normal level has a star, the last level is used as the target.
        levelBuju = GameData.level[GameData.level.Count - 1];
        for (int i = 0; i < GameData.level.Count; i++)
        {
            if (GameBean.levelBean[i].star == 0)
            {
                levelBuju = GameData.level[i];
                break;
            }
        }
        // boss stays null when every challenge level has a starTiaozhan.
        for (int i = 0; i < GameData.level.Count; i++)
        {
            if (GameBean.levelBean[i].starTiaozhan == 0)
            {
                boss = GameData.level[i];
                break;
            }
        }

        int id = GameBean.bearCurrentIndex;
        if (GameBean.bearCurrentIndexShiyong > 0)
        {
            id = GameBean.bearCurrentIndexShiyong;
        }
        xiong.sprite = xiongSprite[id];

        zongnengli.text = GameBean.getHeroNengli(1, id) + "";

        if (boss != null)
        {
            // The comparison is strict, so ties use the challenge value. Example: a normal power
            // of 900 against a challenge of 400 × 2 = 800 shows 900.
            if (levelBuju.power > boss.power * 2)
            {
                tuijiannengli.text = levelBuju.power + "";

                if (GameBean.getHeroNengli(1, id) < levelBuju.power)
                {
                    nenglibuzu.SetActive(true);
                }
            }
            else
            {
                tuijiannengli.text = (boss.power * 2) + "";

                if (GameBean.getHeroNengli(1, id) < boss.power * 2)
                {
                    nenglibuzu.SetActive(true);
                }
            }
        }
        else 
        {
            tuijiannengli.text = levelBuju.power + "";

            if (GameBean.getHeroNengli(1, id) < levelBuju.power)
            {
                nenglibuzu.SetActive(true);
            }
        }
        juesenengli.text = GameBean.getHeroNengli(0,id) + "";
        // Weapon power is (duanzaoLv + 1) × 300: level 0 gives 300 and level 4 gives 1500.
        wuqinengli.text = ((GameBean.duanzaoLv + 1) * 300) + "";

        if (GameBean.duanzaoLv < 4)
        {
            shengji.SetActive(true);
        }
        else
        {
            yimanji.SetActive(true);
        }

        //检查角色是否可以升级
        for (int i = 0; i < GameBean.hero.Length; i++)
        {
            if (GameBean.hero[i] > 0)
            {
                // For each owned hero, its hp, att and defen levels are compared with the second
                // entry of GameData.hero[i]'s matching array. The first hero found below any of
                // them lights the dot and ends the loop.
                if (GameBean.heroHpLv[i] < GameData.hero[i].hp[1] ||
                    GameBean.heroAttLv[i] < GameData.hero[i].att[1] ||
                    GameBean.heroDefenLv[i] < GameData.hero[i].defen[1])
                {
                    shengjiHongdian.SetActive(true);
                    break;
                }
            }
        }

    }
    void Update()
    {

    }

    /// <summary>
    /// id 0 opens the upgrade flow and any other id opens the forge. The panel is closed first,
    /// without the click sound.
    /// </summary>
    public void up(int id)
    {
        Debug.Log("升级");
        close(false);
        if (id == 0)//升级
        {
            shengjiScript.Instance.click();
        }
        else//锻造
        {
            duanzaoScript.Instance.click();
        }
    }
    public void close(bool boo)
    {
        if (boo)
            Music.Instance().playSound("sg_click");

        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }
}

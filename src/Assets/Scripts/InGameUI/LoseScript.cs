/*
 * Runs the lose screen. Start logs the loss and sets the retry cost label to 6, or 12 when
 * levelType is 1. It shows the yijianmanji button only for an owned bear that is below its
 * GameData level caps. It may also grant a hero (juseNum), chosen by the grant counter
 * GameBean.geiyuNum, the level's type and random rolls, and saves. chongxinkaishi pays the cost
 * and reloads the level scene. The other handlers set HUDControl flags and leave through
 * GameHUDControl.Instance.tuichu(). buyOK raises the bear's hp, att and defen levels to the
 * index-1 caps, which is the same threshold that Start checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoseScript : MonoBehaviour {
    public Text powerNum;
    public GameObject yijianmanji;
    public Sprite[] xiongSprite;

	private static LoseScript _instance;
	public void Awake()
	{
		_instance = this;
	}
	public static LoseScript Instance
	{
		get
		{
            if (_instance == null)
            {
                // Falls back to a scene search when Awake has not run yet, and caches the result.
                _instance = FindObjectOfType<LoseScript>();
            }
            return _instance;
		}
	}


    void Start()
    {
        TalkingDataControl.OnEvent_other(13, string.Empty, string.Empty);
        TalkingDataControl.onGameOver(false, StageManager.Instance.GetPlayer());

        Music.Instance().playSound("sg_gamelose");
        LoadingHUDControl.shibai = true;
        powerNum.text = "6";

        if (GameBean.levelType == 1) {
            // 0*tiaozhanNum contributes nothing, so this is always 12.
            powerNum.text = (12 + 0*GameBean.tiaozhanNum).ToString();
        }

        // The button appears when any of hp, att or defen is below index 1 of the bear's GameData
        // entry, and GameBean.hero for that bear is above 0.
        if (GameBean.heroHpLv[GameRunSetting.getBearID()] < GameData.hero[GameRunSetting.getBearID()].hp[1]
         || GameBean.heroAttLv[GameRunSetting.getBearID()] < GameData.hero[GameRunSetting.getBearID()].att[1]
         || GameBean.heroDefenLv[GameRunSetting.getBearID()] < GameData.hero[GameRunSetting.getBearID()].defen[1]
            )
        {
                if(GameBean.hero[GameRunSetting.getBearID()] > 0) { 
                yijianmanji.SetActive(true);
                // xiongSprite is indexed by bear ID, so it needs an entry for every ID that can
                // reach here.
                yijianmanji.GetComponent<Image>().sprite = xiongSprite[GameRunSetting.getBearID()];
                }else
                {
                    yijianmanji.SetActive(false);
                }
        }else
        {
            yijianmanji.SetActive(false);
        }

        if (GameBean.guanID == 2 && GameBean.ui_yindao == 299) {
            GameBean.deleteBaowuku_baoxiang(0);
        }

        {
            levelData shuju = null;
            int baofa = 1;
            int juseNum = 0;

            // Takes the first level entry whose guan matches. GameData.level must contain one,
            // because shuju.type is read without a null check.
            for (int i = 0; i < GameData.level.Count; i++)
            {
                if (GameData.level[i].guan == GameBean.guanID)
                {
                    shuju = GameData.level[i];
                    break;
                }
            }

            // First grant (geiyuNum 0) depends on level type: type 0 gives hero 3, type 1 gives
            // hero 2, type 2 gives hero 4. Nothing is granted when that hero is the current bear.
            if (GameBean.geiyuNum < 1)
            {
                if(shuju.type == 0)
                {
                    if (GameRunSetting.getBearID() != 3)
                    {
                        juseNum = 3;
                    }
                }else if(shuju.type == 1)
                {
                    if (GameRunSetting.getBearID() != 2)
                    {
                        juseNum = 2;
                    }
                }else if(shuju.type == 2)
                {
                    if (GameRunSetting.getBearID() != 4)
                    {
                        juseNum = 4;
                    }
                }
            }else if(GameBean.geiyuNum < 2)
            {
                // Second grant: heroes 5 and 6 are eligible when not owned and not the current
                // bear. If both qualify, Next(0,2)+5 picks 5 or 6 evenly.
                if (GameBean.hero[5] < 1 && GameRunSetting.getBearID() != 5 && GameBean.hero[6] < 1 && GameRunSetting.getBearID() != 6)
                {
                    juseNum = GameBean.rand.Next(0, 2) + 5;
                }else if (GameBean.hero[5] < 1 && GameRunSetting.getBearID() != 5)
                {
                    juseNum = 5;
                }else if (GameBean.hero[6] < 1 && GameRunSetting.getBearID() != 6)
                {
                    juseNum = 6;
                }
            }else
            {
                // From the third grant on, d < 80 (80% of rolls) tries heroes 5/6 and marks baofa
                // 2. Otherwise the level-type hero is tried with baofa 1.
                int d = GameBean.rand.Next(0, 100);
                
                if(d < 80)
                {
                    if (GameBean.hero[5] < 1 && GameRunSetting.getBearID() != 5 && GameBean.hero[6] < 1 && GameRunSetting.getBearID() != 6)
                    {
                        juseNum = GameBean.rand.Next(0, 2) + 5;
                        baofa = 2;
                    }
                    else if (GameBean.hero[5] < 1 && GameRunSetting.getBearID() != 5)
                    {
                        juseNum = 5;
                        baofa = 2;
                    }
                    else if (GameBean.hero[6] < 1 && GameRunSetting.getBearID() != 6)
                    {
                        juseNum = 6;
                        baofa = 2;
                    }
                }else
                {
                    if (shuju.type == 0)
                    {
                        if (GameRunSetting.getBearID() != 3)
                        {
                            juseNum = 3;
                        }
                    }
                    else if (shuju.type == 1)
                    {
                        if (GameRunSetting.getBearID() != 2)
                        {
                            juseNum = 2;
                        }
                    }
                    else if (shuju.type == 2)
                    {
                        if (GameRunSetting.getBearID() != 4)
                        {
                            juseNum = 4;
                        }
                    }
                }
            }

            // juseNum 0 means nothing was chosen, so the counter and save are skipped. Example:
            // geiyuNum 3, d 42, hero[5] 0, hero[6] 1, bear 1 gives juseNum 5, baofa 2, and
            // geiyuNum becomes 4.
            if(juseNum > 0)
            {
                GameBean.geiyuNum++;
                // Only baofa 1 grants increment heroShiyongNum. baofa 2 grants instead open the
                // recommendation panel below, when both switches are 0.
                if (baofa == 1)
                {
                    GameBean.heroShiyongNum[juseNum]++;
                }
                SaveData.save();

                if (GameData.kaiguan_qiangzuanshi == 0 && GameData.kaiguan_loseTuijian == 0 && baofa == 2)
                {
                    GameObject obj = GameData.openHUD("Prefabs/UI/Lobby/juesetuijian_panel", GameHUDControl.Instance.parent, 0);
                    obj.GetComponent<juesetuijian_panel_Script>().init(baofa, juseNum);
                }
            }
        }
    }

    void Update()
    {

    }

    public void chongxinkaishi()
    {
        int powerMaxNum = 6;
        if (GameBean.levelType == 1)
        {
            powerMaxNum = 12 + 0 * GameBean.tiaozhanNum;
        }
        // The cost matches the label from Start. With power 8 and levelType 0, 6 is paid and 2
        // remains; with power 5, the power panel opens and no scene loads.
        if (GameBean.power >= powerMaxNum)
        {
            GameBean.power -= powerMaxNum;
            SaveData.save();
            TalkingDataControl.onBegin(GameBean.levelType + "_" + GameBean.guanID);
            TalkingDataControl.OnEvent_other(15, string.Empty, string.Empty);
            Music.Instance().playSound("sg_click");
            Music.Instance().PauseMusic();

            LoadLevel.LoadScene("Level0_" + GameBean.guanID);
        }
        else
        {
            GameData.openPower(0);
        }
    }

    public void tuichu()
    {
        TalkingDataControl.OnEvent_other(16, string.Empty, string.Empty);
        Music.Instance().playSound("sg_click");
        Music.Instance().PauseMusic();
        GameHUDControl.Instance.tuichu();
    }

    public void up()
    {
        Music.Instance().PauseMusic();
        HUDControl.upHero = true;
        // Destroy takes effect at the end of the frame, so tuichu() below still runs.
        Destroy(gameObject);
        GameHUDControl.Instance.tuichu();
    }

    /// <summary>
    /// Identical in effect to up().
    /// </summary>
    public void jiesuo()
    {
        Music.Instance().PauseMusic();
        HUDControl.upHero = true;
        Destroy(gameObject);
        GameHUDControl.Instance.tuichu();
    }

    public void upWuqi()
    {
        Music.Instance().PauseMusic();
        HUDControl.upWuqi = true;
        Destroy(gameObject);
        GameHUDControl.Instance.tuichu();
    }

    public void buy()
    {
        SdkControl.onBilling(6);
    }

    public void buyOK()
    {
        TalkingDataControl.OnEvent_other(14, string.Empty, string.Empty);
        Music.Instance().PauseMusic();
        GameHUDControl.Instance.tuichu();

        // Sets levels equal to the thresholds tested in Start, so that condition no longer holds
        // for this bear.
        GameBean.heroHpLv[GameRunSetting.getBearID()] = GameData.hero[GameRunSetting.getBearID()].hp[1];
        GameBean.heroAttLv[GameRunSetting.getBearID()] = GameData.hero[GameRunSetting.getBearID()].att[1];
        GameBean.heroDefenLv[GameRunSetting.getBearID()] = GameData.hero[GameRunSetting.getBearID()].defen[1];
        SaveData.save();
    }
}

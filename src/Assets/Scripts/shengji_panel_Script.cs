/*
 * Drives a hero upgrade panel: it slides in, shows one hero's hp, att and defen level slots with
 * their next prices, and lets the player raise a stat, raise heroLv, buy, pick or trial a hero,
 * then slides out and destroys itself. Nearly all state lives in the static GameBean (ownership,
 * levels, gold, diamond, current and trial hero, trial timers), and prices come from GameData.
 * setShuxing reads both and rebuilds every per-hero widget; shuxingUp, buyOK and yijianmanjiOK
 * change GameBean and then call it, while chuzhan and shiyong toggle the selection widgets
 * directly. Start picks the hero id and runs init, Update drives the trial countdown, and close
 * restores the camera and ends the panel.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class shengji_panel_Script : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; Awake overwrites it, so the most recently awakened panel is the
    /// one returned.
    /// </summary>
    private static shengji_panel_Script _instance;
    public Image bg;
    public Transform top;
    public Transform left;
    public Text lv;
    public Transform shengjiPanel;
    public GameObject upButton;
    public GameObject upHongdian;
    public GameObject manjiButton;
    public Image upType;
    public Text upPriceText;
    /// <summary>
    /// Indexed by hero id in setHero, so it needs an entry for each id from 0 to 6;
    /// zhuangshi1Sprite, zhuangshi2Sprite and typeSprite are indexed the same way in setShuxing.
    /// </summary>
    public Sprite[] heroNameSprite;
    public Image heroName;
    public Image nengliTiao;
    public Text nengliNum;
    /// <summary>
    /// Per-slot objects for hp, att and defen: the Di arrays are slot backgrounds, the others are
    /// filled markers whose first child is the effect shuxingUp lights. init and setShuxing loop
    /// over indexes 0 to 9, so each array needs at least ten entries.
    /// </summary>
    public GameObject[] hpDi;
    public GameObject[] hp;
    public GameObject[] attDi;
    public GameObject[] att;
    public GameObject[] defenDi;
    public GameObject[] defen;
    /// <summary>
    /// These four arrays are indexed by stat: 0 for hp, 1 for att, 2 for defen.
    /// </summary>
    public GameObject[] upShuxingButton;
    public GameObject[] manji;
    public Image[] shuxingUpType;
    public Text[] shuxingUpPrice;
    public Text nengliText;
    public GameObject zhegai;
    public GameObject hpHongdian;
    public GameObject attHongdian;
    public GameObject defenHongdian;
    public Sprite[] zhuangshi1Sprite;
    public Sprite[] zhuangshi2Sprite;
    public Image zhuangshi1;
    public Image zhuangshi2;
    /// <summary>
    /// Index 0 is used for hero 5; for higher ids, index 1 or 2 is chosen by
    /// GameData.kaiguan_jifei30.
    /// </summary>
    public Sprite[] rmbSprite;
    public Sprite[] typeSprite;
    public Image type;
    public Text dengjijiesuo;
    public GameObject rmbjiesuo;
    public GameObject chuzhanButton;
    public GameObject yijianmanjiButton;
    public GameObject yixuanzhong;
    public GameObject yixuanzhongTexiao;
    public Text shiyongText;
    public Transform zhen;
    public GameObject texiao;
    public Transform back;
    /// <summary>
    /// Null until the left panel's slide-in tween in init completes; setHero calls it without a
    /// check.
    /// </summary>
    private UpdateBear updateBear;
    /// <summary>
    /// Hero shown by the panel; setHero keeps it within 0 to 6.
    /// </summary>
    public int id;
    private bool isFromXiangQing = false;
    /// <summary>
    /// Scratch values for Update's countdown, recomputed every frame.
    /// </summary>
    private DateTime time;
    private int shi, fen, miao;
    /// <summary>
    /// Z angle in degrees for zhen, lowered by 2 each frame and reset to 0 at -360.
    /// </summary>
    private int rotation = 0;
    /// <summary>
    /// Level caps cached by setShuxing for the shown id; shuxingUp and chuzhan compare against
    /// them, so they are only correct after setShuxing has run for that id.
    /// </summary>
    private int hpMax, attMax, defenMax;

    public static shengji_panel_Script Instance
    {
        get
        {
            // Lazy fallback for access before Awake has run.
            if (_instance == null)
            {
                _instance = FindObjectOfType<shengji_panel_Script>();
            }
            return _instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        // A bearCurrentIndexShiyong above 0 means a hero is on trial, and the panel opens on that
        // hero; otherwise it opens on bearCurrentIndex. A value of 0 is read as no trial.
        if (GameBean.bearCurrentIndexShiyong > 0)
        {
            id = GameBean.bearCurrentIndexShiyong;
        }
        else
        {
            id = GameBean.bearCurrentIndex;
        }
        // Red dots start hidden; init and setShuxing turn on only those whose price can be paid.
        upHongdian.SetActive(false);
        hpHongdian.SetActive(false);
        attHongdian.SetActive(false);
        defenHongdian.SetActive(false);
        StartCoroutine(init());
    }
    void Update()
    {
        // Only a hero that is not owned, has at least one trial left and has a stored end time
        // counts down.
        if (GameBean.hero[id] < 1 && GameBean.heroShiyongNum[id] > 0 && GameBean.heroShiyongTime[id].Length > 0)
        {
            // The end time is the string shiyong wrote with DateTime + "", parsed back every
            // frame; both directions use the current culture.
            time = DateTime.Parse(GameBean.heroShiyongTime[id]);
            shi = (time - DateTime.Now).Hours;
            fen = (time - DateTime.Now).Minutes;
            miao = (time - DateTime.Now).Seconds;
            // Once the end time has passed, all three parts are zero or negative, which sends
            // control to the else branch.
            if (shi > 0 || fen > 0 || miao > 0)
            {
                // Hours are left out of the label: 1 h 5 min 3 s remaining shows "05:03".
                shiyongText.text = String.Format("{0:D2}:{1:D2}", (time - DateTime.Now).Minutes, (time - DateTime.Now).Seconds);
                // zhen turns 2 degrees per frame, so its speed follows the frame rate.
                rotation -= 2;
                if (rotation <= -360)
                {
                    rotation = 0;
                }
                zhen.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));
            }
            else
            {
                // Clearing the string makes the outer condition fail from the next frame, which
                // stops the countdown; the save persists that, and the label switches back to the
                // remaining trial count.
                if (GameBean.heroShiyongTime[id].Length > 0)
                {
                    GameBean.heroShiyongTime[id] = string.Empty;
                    SaveData.save();
                    shiyongText.text = "剩余" + GameBean.heroShiyongNum[id] + "次";
                }
            }
        }
    }
    // Use this for initialization
    IEnumerator init()
    {
        // Puts every widget in its start pose before the first yield: bg transparent, every slot
        // and its effect child hidden, and the panels moved off-screen. The tweens further down
        // move them in from these positions.
        bg.color = new Color(1, 1, 1, 0);
        for (int a = 0; a < 10; a++)
        {
            hpDi[a].SetActive(false);
            hp[a].SetActive(false);
            // Child 0 is the effect that shuxingUp lights. setShuxing never touches it, so only
            // this loop hides it.
            hp[a].transform.GetChild(0).gameObject.SetActive(false);

            attDi[a].SetActive(false);
            att[a].SetActive(false);
            att[a].transform.GetChild(0).gameObject.SetActive(false);

            defenDi[a].SetActive(false);
            defen[a].SetActive(false);
            defen[a].transform.GetChild(0).gameObject.SetActive(false);
        }
        setShuxing(id);
        // These start positions match close1's exit targets (250, 575, 562 and x -250). The one
        // exception is top, which starts at 20 here and exits to 30.
        shengjiPanel.rectTransform().anchoredPosition = new Vector2(shengjiPanel.rectTransform().anchoredPosition.x, 250);
        shengjiPanel.transform.parent.GetChild(1).rectTransform().anchoredPosition = new Vector2(shengjiPanel.transform.parent.GetChild(1).rectTransform().anchoredPosition.x, 575);
        shengjiPanel.transform.parent.GetChild(2).rectTransform().anchoredPosition = new Vector2(shengjiPanel.transform.parent.GetChild(2).rectTransform().anchoredPosition.x, 562);
        top.rectTransform().anchoredPosition = new Vector2(top.rectTransform().anchoredPosition.x, 20);
        left.rectTransform().anchoredPosition = new Vector2(-250, left.rectTransform().anchoredPosition.y);

        // First wait, then bg fades in over 0.3 s; after the second wait the panels slide in.
        yield return new WaitForSeconds(0.3f);
        bg.DOColor(Color.white, 0.3f);

        yield return new WaitForSeconds(0.3f);
        // heroLv indexes the shengji price tables, and any value below 4 has a next level.
        // Example: heroLv 2 reads shengjiUpType[2] and shengjiUpPrice[2]; a type of 0 means gold,
        // and any other value means diamond.
        if (GameBean.heroLv < 4)
        {
            upType.sprite = GameData.jianzhuUp.shengjiUpType[GameBean.heroLv] == 0 ? GameData.Instance.iconGold : GameData.Instance.iconDiamond;
            upPriceText.text = GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv].ToString();
            upButton.SetActive(true);
            manjiButton.SetActive(false);
            if (GameData.jianzhuUp.shengjiUpType[GameBean.heroLv] == 0)
            {
                if (GameBean.gold >= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv])
                {
                    upHongdian.SetActive(true);
                }
            }
            else
            {
                if (GameBean.diamond >= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv])
                {
                    upHongdian.SetActive(true);
                }
            }
        }
        else
        {
            upButton.SetActive(false);
            manjiButton.SetActive(true);
        }
        // All slides use OutBounce over 1 s, except top, which eases to -20 in 0.3 s.
        shengjiPanel.rectTransform().DOAnchorPosY(-231, 1).SetEase(Ease.OutBounce);
        shengjiPanel.transform.parent.GetChild(1).rectTransform().DOAnchorPosY(95, 1).SetEase(Ease.OutBounce);
        shengjiPanel.transform.parent.GetChild(2).rectTransform().DOAnchorPosY(86, 1).SetEase(Ease.OutBounce);
        top.rectTransform().DOAnchorPosY(-20, 0.3f);
        // The bear model is spawned only when the left panel's slide ends, about 1.6 s after init
        // starts (0.3 + 0.3 + 1).
        left.rectTransform().DOAnchorPosX(250, 1).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            GameObject bear = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Lobby/UpdateBear"));
            // Parenting the model to left makes it move with that panel; the scale is reset to one
            // after reparenting.
            bear.transform.parent = left.transform;
            bear.transform.localPosition = new Vector3(-11, -112, -73);
            bear.transform.localScale = Vector3.one;
            updateBear = bear.GetComponent<UpdateBear>();
            updateBear.SwitchSkin(id);
            updateBear.PlayTrainPose(id);
        });
        // Shown level is heroLv + 1, so heroLv 0 shows 1 and the cap of 4 shows 5.
        lv.text = "等级" + (GameBean.heroLv + 1);
        yield return new WaitForSeconds(0.3f);
        HUDControl.Instance.closeButton.SetActive(false);
        // Guide hook: at ui_yindao 1 the panel opens guide step 2.
        if (GameBean.ui_yindao == 1)
        {
            HUDControl.Instance.openYindao(2);
        }
    }
    /// <summary>
    /// Rebuilds every per-hero widget for the given id and caches hpMax, attMax and defenMax. It is
    /// safe to repeat because it first hides every slot and red dot, then turns on only what
    /// applies. It uses its parameter throughout and never reads the id field.
    /// </summary>
    public void setShuxing(int id)
    {
        for (int a = 0; a < 10; a++)
        {
            hpDi[a].SetActive(false);
            hp[a].SetActive(false);

            attDi[a].SetActive(false);
            att[a].SetActive(false);

            defenDi[a].SetActive(false);
            defen[a].SetActive(false);
        }
        hpHongdian.SetActive(false);
        attHongdian.SetActive(false);
        defenHongdian.SetActive(false);

        zhuangshi1.sprite = zhuangshi1Sprite[id];
        zhuangshi2.sprite = zhuangshi2Sprite[id];
        type.sprite = typeSprite[id];
        nengliNum.text = GameBean.getHeroNengli(0, id) + "/" + GameBean.getHeroNengliMax(0, id);
        // The 1.0f forces float division; with int division 30/120 would give 0 instead of 0.25.
        nengliTiao.fillAmount = GameBean.getHeroNengli(0, id) * 1.0f / GameBean.getHeroNengliMax(0, id);
        // Index 1 of each GameData range is used as the cap and slot count. Index 0 is subtracted
        // from the current level to index the price tables.
        hpMax = GameData.hero[id].hp[1];
        attMax = GameData.hero[id].att[1];
        defenMax = GameData.hero[id].defen[1];
        // Slots 0 to hpMax-1 get a background, and the first heroHpLv of them are also filled.
        // Example: hpMax 6 with heroHpLv 3 shows six backgrounds, three of them filled.
        for (int a = 0; a < hpMax; a++)
        {
            hpDi[a].SetActive(true);
            if (a < GameBean.heroHpLv[id])
            {
                hp[a].SetActive(true);
            }
        }
        for (int a = 0; a < attMax; a++)
        {
            attDi[a].SetActive(true);
            if (a < GameBean.heroAttLv[id])
            {
                att[a].SetActive(true);
            }
        }
        for (int a = 0; a < defenMax; a++)
        {
            defenDi[a].SetActive(true);
            if (a < GameBean.heroDefenLv[id])
            {
                defen[a].SetActive(true);
            }
        }
        // At or above the cap, the upgrade button is swapped for the manji marker.
        if (GameBean.heroHpLv[id] >= hpMax)
        {
            upShuxingButton[0].SetActive(false);
            manji[0].SetActive(true);
        }
        else
        {
            upShuxingButton[0].SetActive(true);
            manji[0].SetActive(false);

            // Price index is current level minus base level. Example: hp = {2, 6} with heroHpLv 3
            // reads entry 1. An UpType of 0 shows the gold icon; any other value shows diamond.
            if (GameData.hero[id].hpUpType[GameBean.heroHpLv[id] - GameData.hero[id].hp[0]] == 0)
            {
                shuxingUpType[0].sprite = GameData.Instance.iconGold;
                // Red dot needs both ownership (hero[id] > 0) and enough of that currency. The
                // price is still shown for heroes that are not owned.
                if (GameBean.hero[id] > 0 && GameBean.gold >= GameData.hero[id].hpUpPrice[GameBean.heroHpLv[id] - GameData.hero[id].hp[0]])
                {
                    hpHongdian.SetActive(true);
                }
            }
            else
            {
                shuxingUpType[0].sprite = GameData.Instance.iconDiamond;
                if (GameBean.hero[id] > 0 && GameBean.diamond >= GameData.hero[id].hpUpPrice[GameBean.heroHpLv[id] - GameData.hero[id].hp[0]])
                {
                    hpHongdian.SetActive(true);
                }
            }
            shuxingUpPrice[0].text = GameData.hero[id].hpUpPrice[GameBean.heroHpLv[id] - GameData.hero[id].hp[0]] + "";
        }
        // The same steps as hp, using widget index 1 for att and, below, index 2 for defen.
        if (GameBean.heroAttLv[id] >= attMax)
        {
            upShuxingButton[1].SetActive(false);
            manji[1].SetActive(true);
        }
        else
        {
            upShuxingButton[1].SetActive(true);
            manji[1].SetActive(false);
            if (GameData.hero[id].attUpType[GameBean.heroAttLv[id] - GameData.hero[id].att[0]] == 0)
            {
                shuxingUpType[1].sprite = GameData.Instance.iconGold;
                if (GameBean.hero[id] > 0 && GameBean.gold >= GameData.hero[id].attUpPrice[GameBean.heroAttLv[id] - GameData.hero[id].att[0]])
                {
                    attHongdian.SetActive(true);
                }
            }
            else
            {
                shuxingUpType[1].sprite = GameData.Instance.iconDiamond;
                if (GameBean.hero[id] > 0 && GameBean.diamond >= GameData.hero[id].attUpPrice[GameBean.heroAttLv[id] - GameData.hero[id].att[0]])
                {
                    attHongdian.SetActive(true);
                }
            }
            shuxingUpPrice[1].text = GameData.hero[id].attUpPrice[GameBean.heroAttLv[id] - GameData.hero[id].att[0]] + "";
        }
        if (GameBean.heroDefenLv[id] >= defenMax)
        {
            upShuxingButton[2].SetActive(false);
            manji[2].SetActive(true);
        }
        else
        {
            upShuxingButton[2].SetActive(true);
            manji[2].SetActive(false);
            if (GameData.hero[id].defenUpType[GameBean.heroDefenLv[id] - GameData.hero[id].defen[0]] == 0)
            {
                shuxingUpType[2].sprite = GameData.Instance.iconGold;
                if (GameBean.hero[id] > 0 && GameBean.gold >= GameData.hero[id].defenUpPrice[GameBean.heroDefenLv[id] - GameData.hero[id].defen[0]])
                {
                    defenHongdian.SetActive(true);
                }
            }
            else
            {
                shuxingUpType[2].sprite = GameData.Instance.iconDiamond;
                if (GameBean.hero[id] > 0 && GameBean.diamond >= GameData.hero[id].defenUpPrice[GameBean.heroDefenLv[id] - GameData.hero[id].defen[0]])
                {
                    defenHongdian.SetActive(true);
                }
            }
            shuxingUpPrice[2].text = GameData.hero[id].defenUpPrice[GameBean.heroDefenLv[id] - GameData.hero[id].defen[0]] + "";
        }

        nengliText.text = GameData.hero[id].info;
        // zhegai is shown only while the hero is not owned.
        if (GameBean.hero[id] < 1)
        {
            zhegai.SetActive(true);
        }
        else
        {
            zhegai.SetActive(false);
        }
        // Every lock and selection widget is reset, and the trial label is returned to x 0, before
        // the branches reveal what applies. This is needed because the panel is reused across ids.
        shiyongText.transform.parent.gameObject.SetActive(false);
        dengjijiesuo.transform.parent.gameObject.SetActive(false);
        rmbjiesuo.SetActive(false);
        chuzhanButton.SetActive(false);
        yijianmanjiButton.SetActive(false);
        yixuanzhong.SetActive(false);
        shiyongText.transform.parent.rectTransform().anchoredPosition = new Vector2(0, shiyongText.transform.parent.rectTransform().anchoredPosition.y);
        if (GameBean.hero[id] < 1)
        {
            // Ids below 5 show dengjijiesuo built from id + 1 (id 2 gives "训练场3级解锁") and the trial
            // label centred.
            if (id < 5)
            {
                dengjijiesuo.transform.parent.gameObject.SetActive(true);
                dengjijiesuo.text = "训练场" + (id + 1) + "级解锁";
                shiyongText.transform.parent.gameObject.SetActive(true);
                shiyongText.transform.parent.rectTransform().anchoredPosition = new Vector2(0, shiyongText.transform.parent.rectTransform().anchoredPosition.y);
                shiyongText.text = "剩余" + GameBean.heroShiyongNum[id] + "次";
            }
            else
            {
                // Ids 5 and up show rmbjiesuo instead: id 5 uses rmbSprite[0], and id 6 uses [1]
                // when kaiguan_jifei30 is 0 and [2] otherwise.
                rmbjiesuo.SetActive(true);
                if (id == 5)
                {
                    rmbjiesuo.GetComponent<Image>().sprite = rmbSprite[0];
                }
                else
                {
                    if (GameData.kaiguan_jifei30 == 0)
                    {
                        rmbjiesuo.GetComponent<Image>().sprite = rmbSprite[1];
                    }
                    else
                    {
                        rmbjiesuo.GetComponent<Image>().sprite = rmbSprite[2];
                    }
                }
                shiyongText.transform.parent.gameObject.SetActive(true);
                shiyongText.text = "剩余" + GameBean.heroShiyongNum[id] + "次";
                // Trial label at x 95 and rmbjiesuo at x -95 sit side by side, and rmbjiesuo takes
                // its y from the label's parent.
                shiyongText.transform.parent.rectTransform().anchoredPosition = new Vector2(95, shiyongText.transform.parent.rectTransform().anchoredPosition.y);
                rmbjiesuo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-95, shiyongText.transform.parent.rectTransform().anchoredPosition.y);
            }
            // Switching the effect off and then on re-triggers its enable-time behaviour, so it
            // replays on every refresh.
            if (GameBean.bearCurrentIndexShiyong == id)
            {
                yixuanzhongTexiao.SetActive(false);
                yixuanzhongTexiao.SetActive(true);
                yixuanzhong.SetActive(true);
            }
        }
        else
        {
            // Owned hero: it is marked selected only when it is bearCurrentIndex and no trial is
            // running, and yijianmanji is offered only if a stat is below its cap. Any other owned
            // hero gets chuzhanButton.
            if (GameBean.bearCurrentIndex == id && GameBean.bearCurrentIndexShiyong < 1)
            {
                yixuanzhongTexiao.SetActive(false);
                yixuanzhongTexiao.SetActive(true);
                yixuanzhong.SetActive(true);
                if (GameBean.heroHpLv[id] < hpMax || GameBean.heroAttLv[id] < attMax || GameBean.heroDefenLv[id] < defenMax)
                {
                    yijianmanjiButton.SetActive(true);
                }
            }
            else
            {
                chuzhanButton.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Buys the next heroLv. At 4 or above it resets baoxiangLv, closes and shows a tip. Otherwise
    /// it charges shengjiUpPrice[heroLv] in gold (type 0) or diamond, closes the panel and starts
    /// HUDControl's openUp and closeUp; if funds are short, it opens the matching shop instead.
    /// </summary>
    public void up()
    {
        Music.Instance().playSound("sg_click");
        if (GameBean.heroLv >= 4)
        {
            GameBean.baoxiangLv = 0;
            close(false);
            MyTips.Instance.openTips("已满级");
            return;
        }
        if (GameData.jianzhuUp.shengjiUpType[GameBean.heroLv] == 0)
        {
            if (GameBean.gold >= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv])
            {
                GameBean.gold -= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv];
                close(false);
                // These coroutines run on HUDControl because close1 destroys this object 0.5 s
                // later, and Unity stops coroutines owned by a destroyed object.
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(0));
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(0));
                HUDControl.Instance.setHongdian();
            }
            else
            {
                GameData.openGold(0);
            }
        }
        else
        {
            if (GameBean.diamond >= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv])
            {
                GameBean.diamond -= GameData.jianzhuUp.shengjiUpPrice[GameBean.heroLv];
                close(false);
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.openUp(0));
                HUDControl.Instance.StartCoroutine(HUDControl.Instance.closeUp(0));
                HUDControl.Instance.setHongdian();
            }
            else
            {
                GameData.openDiamond(0);
            }
        }
    }
    /// <summary>
    /// Raises one stat by one level: type 0 is hp, 1 is att, 2 is defen, and any other value does
    /// nothing. The hero must be owned and the stat must be below the cap cached by setShuxing. If
    /// funds are short, nothing is charged and a shop opens.
    /// </summary>
    public void shuxingUp(int type)
    {
        if (GameBean.hero[id] < 1)
        {
            MyTips.Instance.openTips("请先购买");
            return;
        }
        if (type == 0)
        {
            // Base level that turns the current level into a price index, as in setShuxing.
            int baseLv = GameData.hero[id].hp[0];
            if (GameBean.heroHpLv[id] < hpMax)
            {
                if (GameData.hero[id].hpUpType[GameBean.heroHpLv[id] - baseLv] == 0)
                {
                    if (GameBean.gold >= GameData.hero[id].hpUpPrice[GameBean.heroHpLv[id] - baseLv])
                    {
                        // Order matters here. The price and the lit slot both use the level from
                        // before the increment, which is the slot about to be filled. Example:
                        // heroHpLv 3 lights hp[3]'s effect, the level becomes 4, and setShuxing
                        // then fills slots 0 to 3.
                        TalkingDataControl.OnEvent_other(1, id + "", "0");
                        GameBean.gold -= GameData.hero[id].hpUpPrice[GameBean.heroHpLv[id] - baseLv];
                        Music.Instance().playSound("sg_bearup");
                        hp[GameBean.heroHpLv[id]].transform.GetChild(0).gameObject.SetActive(true);
                        texiao.SetActive(false);
                        texiao.SetActive(true);
                        GameBean.heroHpLv[id] = GameBean.heroHpLv[id] + 1;
                        // The refresh after the increment recomputes the price, the red dots and
                        // the manji state; it leaves the lit effect child on.
                        setShuxing(id);
                        HUDControl.Instance.setHongdian();
                        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
                        // Save runs only after both the currency and the level have changed, so
                        // they are persisted together.
                        SaveData.save();
                    }
                    else
                    {
                        GameData.openGold(0);
                    }
                }
                else
                {
                    if (GameBean.diamond >= GameData.hero[id].hpUpPrice[GameBean.heroHpLv[id] - baseLv])
                    {
                        TalkingDataControl.OnEvent_other(1, id + "", "0");
                        GameBean.diamond -= GameData.hero[id].hpUpPrice[GameBean.heroHpLv[id] - baseLv];
                        Music.Instance().playSound("sg_bearup");
                        hp[GameBean.heroHpLv[id]].transform.GetChild(0).gameObject.SetActive(true);
                        texiao.SetActive(false);
                        texiao.SetActive(true);
                        GameBean.heroHpLv[id] = GameBean.heroHpLv[id] + 1;
                        setShuxing(id);
                        HUDControl.Instance.setHongdian();
                        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
                        SaveData.save();
                    }
                    else
                    {
                        GameData.openDiamond(0);
                    }
                }
            }
        }
        else if (type == 1)
        {
            // Mirrors the hp branch with the att tables and event argument "1"; the defen branch
            // below uses "2".
            int baseLv = GameData.hero[id].att[0];
            if (GameBean.heroAttLv[id] < attMax)
            {
                if (GameData.hero[id].attUpType[GameBean.heroAttLv[id] - baseLv] == 0)
                {
                    if (GameBean.gold >= GameData.hero[id].attUpPrice[GameBean.heroAttLv[id] - baseLv])
                    {
                        TalkingDataControl.OnEvent_other(1, id + "", "1");
                        GameBean.gold -= GameData.hero[id].attUpPrice[GameBean.heroAttLv[id] - baseLv];
                        Music.Instance().playSound("sg_bearup");
                        att[GameBean.heroAttLv[id]].transform.GetChild(0).gameObject.SetActive(true);
                        texiao.SetActive(false);
                        texiao.SetActive(true);
                        GameBean.heroAttLv[id] = GameBean.heroAttLv[id] + 1;
                        setShuxing(id);
                        HUDControl.Instance.setHongdian();
                        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
                        SaveData.save();
                    }
                    else
                    {
                        GameData.openGold(0);
                    }
                }
                else
                {
                    if (GameBean.diamond >= GameData.hero[id].attUpPrice[GameBean.heroAttLv[id] - baseLv])
                    {
                        TalkingDataControl.OnEvent_other(1, id + "", "1");
                        GameBean.diamond -= GameData.hero[id].attUpPrice[GameBean.heroAttLv[id] - baseLv];
                        Music.Instance().playSound("sg_bearup");
                        att[GameBean.heroAttLv[id]].transform.GetChild(0).gameObject.SetActive(true);
                        texiao.SetActive(false);
                        texiao.SetActive(true);
                        GameBean.heroAttLv[id] = GameBean.heroAttLv[id] + 1;
                        setShuxing(id);
                        HUDControl.Instance.setHongdian();
                        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
                        SaveData.save();
                    }
                    else
                    {
                        GameData.openDiamond(0);
                    }
                }
            }
        }
        else if (type == 2)
        {
            int baseLv = GameData.hero[id].defen[0];
            if (GameBean.heroDefenLv[id] < defenMax)
            {
                if (GameData.hero[id].defenUpType[GameBean.heroDefenLv[id] - baseLv] == 0)
                {
                    if (GameBean.gold >= GameData.hero[id].defenUpPrice[GameBean.heroDefenLv[id] - baseLv])
                    {
                        TalkingDataControl.OnEvent_other(1, id + "", "2");
                        GameBean.gold -= GameData.hero[id].defenUpPrice[GameBean.heroDefenLv[id] - baseLv];
                        Music.Instance().playSound("sg_bearup");
                        defen[GameBean.heroDefenLv[id]].transform.GetChild(0).gameObject.SetActive(true);
                        texiao.SetActive(false);
                        texiao.SetActive(true);
                        GameBean.heroDefenLv[id] = GameBean.heroDefenLv[id] + 1;
                        setShuxing(id);
                        HUDControl.Instance.setHongdian();
                        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
                        SaveData.save();
                    }
                    else
                    {
                        GameData.openGold(0);
                    }
                }
                else
                {
                    if (GameBean.diamond >= GameData.hero[id].defenUpPrice[GameBean.heroDefenLv[id] - baseLv])
                    {
                        TalkingDataControl.OnEvent_other(1, id + "", "2");
                        GameBean.diamond -= GameData.hero[id].defenUpPrice[GameBean.heroDefenLv[id] - baseLv];
                        Music.Instance().playSound("sg_bearup");
                        defen[GameBean.heroDefenLv[id]].transform.GetChild(0).gameObject.SetActive(true);
                        texiao.SetActive(false);
                        texiao.SetActive(true);
                        GameBean.heroDefenLv[id] = GameBean.heroDefenLv[id] + 1;
                        setShuxing(id);
                        HUDControl.Instance.setHongdian();
                        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
                        SaveData.save();
                    }
                    else
                    {
                        GameData.openDiamond(0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts a purchase for the two paid heroes: id 5 uses billing 4 and id 6 uses billing 5, each
    /// only while not owned. Any other id does nothing here; buyOK is what sets ownership.
    /// </summary>
    public void buy()
    {
        if (id == 5 && GameBean.hero[5] < 1)
        {
            SdkControl.onBilling(4);
        }
        if (id == 6 && GameBean.hero[6] < 1)
        {
            SdkControl.onBilling(5);
        }
    }
    /// <summary>
    /// If the bought hero was on trial, the trial ends: its timer is cleared and it becomes
    /// bearCurrentIndex before being marked owned. The save then stores all of this, and setShuxing
    /// redraws the owned layout.
    /// </summary>
    public void buyOK()
    {
        if (GameBean.bearCurrentIndexShiyong == id)
        {
            GameBean.bearCurrentIndexShiyong = 0;
            GameBean.heroShiyongTime[id] = string.Empty;
            GameBean.bearCurrentIndex = id;
            HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
        }
        GameBean.hero[id] = 1;
        SaveData.save();
        setShuxing(id);
    }
    /// <summary>
    /// Requests billing 6; the stats are raised by yijianmanjiOK.
    /// </summary>
    public void yijianmanji()
    {
        SdkControl.onBilling(6);
    }
    public void yijianmanjiOK()
    {
        TalkingDataControl.OnEvent_other(14, string.Empty, string.Empty);
        // Levels are set straight to the caps that setShuxing uses, so all three stats then show
        // manji and yijianmanjiButton stays hidden.
        GameBean.heroHpLv[id] = GameData.hero[id].hp[1];
        GameBean.heroAttLv[id] = GameData.hero[id].att[1];
        GameBean.heroDefenLv[id] = GameData.hero[id].defen[1];
        setShuxing(id);
        SaveData.save();
    }
    /// <summary>
    /// Makes id the current hero. It does not call setShuxing, so it sets the widgets itself, and
    /// it relies on the caps from the last setShuxing for this id.
    /// </summary>
    public void chuzhan()
    {
        Music.Instance().playSound("sg_menu_chuzhan");
        dengjijiesuo.transform.parent.gameObject.SetActive(false);
        rmbjiesuo.SetActive(false);
        chuzhanButton.SetActive(false);
        yixuanzhong.SetActive(true);
        if (GameBean.heroHpLv[id] < hpMax || GameBean.heroAttLv[id] < attMax || GameBean.heroDefenLv[id] < defenMax)
        {
            yijianmanjiButton.SetActive(true);
        }
        yixuanzhongTexiao.SetActive(false);
        yixuanzhongTexiao.SetActive(true);
        // Any running trial ends; the timer cleared is the trial hero's, which may differ from id.
        if (GameBean.bearCurrentIndexShiyong > 0)
        {
            GameBean.heroShiyongTime[GameBean.bearCurrentIndexShiyong] = string.Empty;
            GameBean.bearCurrentIndexShiyong = 0;
        }
        GameBean.bearCurrentIndex = id;
        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
        // The camera's model switches to the new current hero before the change is saved.
        CameraMotion._instance.SwitchSkin(GameBean.bearCurrentIndex);
        SaveData.save();
    }
    /// <summary>
    /// Starts a trial of id. It needs a trial count of at least 1 and no running timer for id. The
    /// previous trial hero's timer is cleared, and the end time is stored as a string that Update
    /// parses; a cd of 300 starts a countdown from "05:00".
    /// </summary>
    public void shiyong()
    {
        if (GameBean.heroShiyongNum[id] < 1)
        {
            MyTips.Instance.openTips("未拥有试用次数");
            return;
        }
        if (GameBean.heroShiyongTime[id].Length > 0)
        {
            MyTips.Instance.openTips("请先等待倒计时结束");
            return;
        }
        yixuanzhong.SetActive(true);
        yixuanzhongTexiao.SetActive(false);
        yixuanzhongTexiao.SetActive(true);
        if (GameBean.bearCurrentIndexShiyong > 0)
        {
            if (GameBean.heroShiyongTime[GameBean.bearCurrentIndexShiyong].Length > 0)
            {
                GameBean.heroShiyongTime[GameBean.bearCurrentIndexShiyong] = string.Empty;
            }
        }
        GameBean.bearCurrentIndexShiyong = id;
        GameBean.heroShiyongTime[id] = DateTime.Now.AddSeconds(GameData.hero[id].cd) + "";
        HUDControl.Instance.zongnengli.transform.GetChild(0).GetComponent<Text>().text = GameBean.getHeroNengli(1, id) + "";
        CameraMotion._instance.SwitchSkin(GameBean.bearCurrentIndexShiyong);
    }
    /// <summary>
    /// Type 0 steps to the previous hero and any other value to the next, wrapping within 0 to 6:
    /// id 0 stepping back gives 6, and id 6 stepping forward gives 0.
    /// </summary>
    public void setHero(int type)
    {
        if (type == 0)
        {
            id = id > 0 ? --id : 6;
        }
        else
        {
            id = id < 6 ? ++id : 0;
        }
        // The parent is reset to y -100 and its old tween is killed first, so a quick repeat press
        // restarts the slide instead of two tweens fighting over it.
        rmbjiesuo.transform.parent.rectTransform().anchoredPosition = new Vector2(rmbjiesuo.transform.parent.rectTransform().anchoredPosition.x, -100);
        rmbjiesuo.transform.parent.rectTransform().DOKill();
        rmbjiesuo.transform.parent.rectTransform().DOAnchorPosY(0, 1).SetEase(Ease.OutExpo);
        setShuxing(id);
        heroName.sprite = heroNameSprite[id];
        // Requires updateBear, which exists only after init's spawn callback has run.
        updateBear.SwitchSkin(id);
        updateBear.PlayTrainPose(id);
    }
    /// <summary>
    /// Delayed variant that must be started with StartCoroutine: after 0.3 s it shows the given id
    /// and stores it in the field, using this.id because the parameter shadows the field. It also
    /// sets isFromXiangQing. Unlike setHero, it leaves the bear model as it is.
    /// </summary>
    public IEnumerator setHero1(int id)
    {
        yield return new WaitForSeconds(0.3f);
        rmbjiesuo.transform.parent.rectTransform().anchoredPosition = new Vector2(rmbjiesuo.transform.parent.rectTransform().anchoredPosition.x, -100);
        rmbjiesuo.transform.parent.rectTransform().DOKill();
        rmbjiesuo.transform.parent.rectTransform().DOAnchorPosY(0, 1).SetEase(Ease.OutExpo);
        setShuxing(id);
        heroName.sprite = heroNameSprite[id];
        this.id = id;
        isFromXiangQing = true;
    }
    /// <summary>
    /// boo selects whether the click sound plays; up passes false. The camera eases back to
    /// cameraInitPos over 0.8 s, and openAnimator runs when that tween ends.
    /// </summary>
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        CameraMotion._instance.transform.DOLocalMove(CameraMotion._instance.cameraInitPos, 0.8f).OnComplete(openAnimator);
        StartCoroutine(close1());
        // Guide hook: step 3 advances to step 4 on close.
        if (GameBean.ui_yindao == 3)
        {
            HUDControl.Instance.openYindao(4);
        }
    }
    /// <summary>
    /// Exit tweens last 0.3 s (bg fades over 1 s), and the 0.5 s wait lets the slides finish before
    /// the object is destroyed.
    /// </summary>
    IEnumerator close1()
    {
        bg.DOColor(new Color(1, 1, 1, 0), 1);
        shengjiPanel.rectTransform().DOAnchorPosY(250, 0.3f).SetEase(Ease.InBack);
        shengjiPanel.transform.parent.GetChild(1).rectTransform().DOAnchorPosY(575, 0.3f).SetEase(Ease.InBack);
        shengjiPanel.transform.parent.GetChild(2).rectTransform().DOAnchorPosY(562, 0.3f).SetEase(Ease.InBack);
        top.rectTransform().DOAnchorPosY(30, 0.3f);
        left.rectTransform().DOAnchorPosX(-250, 0.3f).SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so these lines still run. They reopen
        // renwu if flagged, otherwise chengjiu, and advance guide step 4 to 5.
        if (HUDControl.isOpenRenwu == 1)
        {
            HUDControl.Instance.openRenwu(false);
        }
        else if (HUDControl.isOpenChengjiu == 1)
        {
            HUDControl.Instance.openChengjiu(false);
        }
        if (GameBean.ui_yindao == 4)
        {
            HUDControl.Instance.openYindao(5);
        }
    }
    void openAnimator()
    {
        // Runs only after the camera has reached its start position, so the Animator resumes from
        // there.
        CameraMotion._instance.GetComponent<Animator>().enabled = true;
    }
}

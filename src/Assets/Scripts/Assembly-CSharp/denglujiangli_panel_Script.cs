/*
 * Shows a seven-day login reward panel and handles claiming that day's reward. Start caches the UI
 * elements of each day slot under huodongObj. It then styles each slot from GameBean.qiandaoNum
 * (the current day index) and GameBean.jinriqiandao (whether today is already claimed). Only the
 * slot matching qiandaoNum can be claimed, and only once per day. After a claim, qiandao saves,
 * advances the day, closes the panel and may open a gift pack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class denglujiangli_panel_Script : MonoBehaviour {
	/// <summary>
	/// Its children 0 to 6 are the day slots. Slots 0-5 use a fixed child order: icon at 0 with
	/// count text under it, claimed marker at 1, day label at 2, effect at 3. Slot 6 has its marker
	/// at 0 and its effect at 1.
	/// </summary>
	public GameObject huodongObj;

	/// <summary>
	/// Indexed by slot state: 0 not reached, 1 claimable today, 2 claimed.
	/// </summary>
	public Sprite[] denglujiangliBgSprite;
	/// <summary>
	/// Icon sets 1, 2 and 3 match those same three states. Each set is indexed by reward type, and
	/// entries 13 and 14 hold the substitute rewards for days 2 and 6.
	/// </summary>
	public Sprite[] denglujiangliIconSprite1;
	public Sprite[] denglujiangliIconSprite2;
	public Sprite[] denglujiangliIconSprite3;
	Image[] denglujiangliBg;
	Image[] denglujiangliIcon;
	Text[] denglujiangliNum;
	GameObject[] denglujiangliYilingqu;
	Text[] denglujiangliDay;
	GameObject[] qiandaotexiao;

	void Start(){
		// Slot 6 has no icon, count or day label, so those three arrays keep a null last entry.
		// qiandao touches only slot 6's background, marker and effect.
		denglujiangliBg = new Image[7];
		denglujiangliIcon = new Image[7];
		denglujiangliNum = new Text[7];
		denglujiangliYilingqu = new GameObject[7];
		denglujiangliDay = new Text[7];
		qiandaotexiao = new GameObject[7];
		for (int i = 0; i<6; i++) {
			denglujiangliBg[i] = huodongObj.transform.GetChild(i).GetComponent<Image>();
			denglujiangliIcon[i] = huodongObj.transform.GetChild(i).GetChild(0).GetComponent<Image>();
			denglujiangliNum[i] = huodongObj.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>();
			denglujiangliYilingqu[i] = huodongObj.transform.GetChild(i).GetChild(1).gameObject;
			denglujiangliDay[i] = huodongObj.transform.GetChild(i).GetChild(2).GetComponent<Text>();
			qiandaotexiao[i] = huodongObj.transform.GetChild (i).GetChild (3).gameObject;
		}
        denglujiangliYilingqu[6] = huodongObj.transform.GetChild(6).GetChild(0).gameObject;
		denglujiangliYilingqu [6].SetActive (false);
        qiandaotexiao[6] = huodongObj.transform.GetChild(6).GetChild(1).gameObject;
        denglujiangliBg[6] = huodongObj.transform.GetChild(6).GetComponent<Image>();
		qiandaotexiao [6].SetActive (false);

        // On the last day, its effect shows only while today's claim is still open.
        if (GameBean.qiandaoNum == 6 )
        {
            if (GameBean.jinriqiandao > 0)
            {
                denglujiangliYilingqu[6].SetActive(false);
            }
            qiandaotexiao[6].SetActive(GameBean.jinriqiandao < 1);
        }
        {
            // This block runs whatever qiandaoNum is and lays out days 0-5. Example: with
            // qiandaoNum 2 and nothing claimed today, slots 0-1 look claimed, slot 2 is
            // highlighted with its effect, and slots 3-5 are plain.
            for (int i = 0; i < 6; i++)
            {
                denglujiangliYilingqu[i].SetActive(false);
                qiandaotexiao[i].SetActive(false);
                if (i < GameBean.qiandaoNum)
                {
                    denglujiangliBg[i].sprite = denglujiangliBgSprite[2];
                    // Day 2 and day 6 switch to reward 13 or 14 while hero[5] or hero[6] is below
                    // 1. The same test repeats for every state, for the count text and for the
                    // grant in qiandao, so icon, count and reward always agree.
                    if (i == 1 && GameBean.hero[5] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite3[13];
                    }
                    else if (i == 5 && GameBean.hero[6] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite3[14];
                    }
                    else
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite3[GameData.qiandao[i].type];
                    }
                    denglujiangliYilingqu[i].SetActive(true);
                }
                else if (i == GameBean.qiandaoNum && GameBean.jinriqiandao < 1)
                {
                    denglujiangliBg[i].sprite = denglujiangliBgSprite[1];
                    qiandaotexiao[i].SetActive(true);
                    if (i == 1 && GameBean.hero[5] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite2[13];
                    }
                    else if (i == 5 && GameBean.hero[6] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite2[14];
                    }
                    else
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite2[GameData.qiandao[i].type];
                    }
                }
                else
                {
                    denglujiangliBg[i].sprite = denglujiangliBgSprite[0];
                    if (i == 1 && GameBean.hero[5] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite1[13];
                    }
                    else if (i == 5 && GameBean.hero[6] < 1)
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite1[14];
                    }
                    else
                    {
                        denglujiangliIcon[i].sprite = denglujiangliIconSprite1[GameData.qiandao[i].type];
                    }

                }
                // A substitute reward always shows a count of 1.
                if (i == 1 && GameBean.hero[5] < 1)
                {
                    denglujiangliNum[i].text = "x" + 1;
                }
                else if (i == 5 && GameBean.hero[6] < 1)
                {
                    denglujiangliNum[i].text = "x" + 1;
                }
                else
                {
                    denglujiangliNum[i].text = "x" + GameData.qiandao[i].num;
                }
                // The label is 1-based, so slot 0 reads day 1.
                denglujiangliDay[i].text = "第" + (i + 1) + "天";
            }
        }

    }
	void Update(){
    }
	public void qiandao(int id){
		// Claims are limited to one per day through jinriqiandao.
		if (GameBean.jinriqiandao > 0) {
			return;
		}
		// Taps on any slot other than the current day do nothing.
		if (id == GameBean.qiandaoNum) {
            GameData.Instance.setRenwu(8, 1);
			GameBean.jinriqiandao = 1;
			SaveData.saveQiandaoTime ();
			qiandaotexiao[id].SetActive (false);
			denglujiangliBg [id].sprite = denglujiangliBgSprite [2];
			denglujiangliYilingqu[id].SetActive(true);
            if (id == 1 && GameBean.hero[5] < 1)
            {
                StartCoroutine(GameData.addItem(13, 1, 0f, true));
            }
            else if (id == 5 && GameBean.hero[6] < 1)
            {
                StartCoroutine(GameData.addItem(14, 1, 0f, true));
            }
            else {
                // The reward is read at qiandaoNum before it is incremented, which here equals id.
                StartCoroutine(GameData.addItem(GameData.qiandao[GameBean.qiandaoNum].type, GameData.qiandao[GameBean.qiandaoNum].num, 0f, true));
            }
            // The day wraps after the last slot. Example: claiming slot 6 makes qiandaoNum 7,
            // which is reset to 0 so the cycle starts over.
            GameBean.qiandaoNum++;
            if (GameBean.qiandaoNum > 6)
            {
                GameBean.qiandaoNum = 0;

            }
			Music.Instance ().playSound ("sg_get");
			SaveData.save ();
			// Passing false skips the click sound, since sg_get has just played.
			close (false);
			// When kaiguan_qidonglibao is positive, a gift pack opens after the panel closes. Its
			// init argument is 2 plus a value from GameBean.rand.Next(0,2), and qidonglibaoNum
			// counts each opening.
			if (GameData.kaiguan_qidonglibao > 0) {
				GameObject libao = GameData.openHUD ("Prefabs/UI/Shop/Libao", HUDControl.Instance.parent, 0);
				LibaoScript.closeType = 0;
				libao.GetComponent<LibaoScript> ().init (2 + GameBean.rand.Next(0,2));
				GameData.qidonglibaoNum++;
			}
		}
	}
	/// <summary>
	/// Plays the click sound only when boo is true. The actual closing is handed to the
	/// openZijiemian on the first child.
	/// </summary>
	public void close(bool boo){
		if (boo) {
			Music.Instance ().playSound ("sg_click");
		}
		transform.GetChild (0).GetComponent<openZijiemian> ().closeObj ();
	}

}

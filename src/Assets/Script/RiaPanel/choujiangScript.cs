/*
 * A card-flip lottery panel with six slots. openItem rolls a prize for the card the player picked,
 * grants it, and starts openItemAll. After two seconds, openItemAll rolls contents for the other
 * five cards. buyAllOK grants those five, then closes the panel. Start must allocate the arrays
 * before openItem is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class choujiangScript : MonoBehaviour {

    private int fanpaiID;
    private int[] itemType;
    private int[] itemNum; 

    void Start () {
        itemType = new int[6];
        itemNum = new int[6];
    }
	
	void Update () {
	
	}

    public void tuichu()
    {
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
        GameData.openHUD(GameHUDControl.Instance.winPanel, GameHUDControl.Instance.parent, 0);
    }

    public void openItem(int id)
    {
        fanpaiID = id;
        // Rolls 0–99 and takes the first list entry whose fanpaijilv is above the roll, so
        // thresholds act cumulatively. For example, with thresholds 30, 70, 100, a roll of 45
        // picks the second entry. If no threshold is above the roll, the slot keeps its old
        // values.
        int roll = GameBean.rand.Next(0, 100);
        for (int i = 0; i < GameData.choujiang.Count; i++)
        {
            if (roll < GameData.choujiang[i].fanpaijilv)
            {
                itemType[fanpaiID] = GameData.choujiang[i].jiangliType;
                // The prize amount is indexed by hero level.
                itemNum[fanpaiID] = GameData.choujiang[i].jiangliNum[GameBean.heroLv];
                break;
            }
        } 
        StartCoroutine(GameData.addItem(itemType[fanpaiID], itemNum[fanpaiID], 0, true));
        StartCoroutine(openItemAll());
    }

    IEnumerator openItemAll()
    {
        yield return new WaitForSeconds(2f);
        int roll = 0;
        for (int i = 0; i < 6; i++)
        {
            if (i != fanpaiID)
            {
                roll = GameBean.rand.Next(0, 100);
                for (int j = 0; j < GameData.choujiang.Count; j++)
                {
                    // The same first-match rule applies here, using chuxianjilv as the threshold.
                    if (roll < GameData.choujiang[j].chuxianjilv )
                    {
                        itemType[i] = GameData.choujiang[j].jiangliType;
                        itemNum[i] = GameData.choujiang[j].jiangliNum[GameBean.heroLv];
                        break;
                    }
                }
            }
        }
    }


    public void buyAll()
    {
        buyAllOK();
    }

    public void buyAllOK()
    {
        for (int i = 0; i < 6 ; i++ )
        {
            if (i != fanpaiID)
            {
                // Each grant is hosted on GameHUDControl.Instance and delayed by i*0.2 seconds, so
                // slot 5 waits 1.0 s.
                GameHUDControl.Instance.StartCoroutine(GameData.addItem(itemType[i], itemNum[i], i * 0.2f, true));
            }
        }
        tuichu();
    }
}

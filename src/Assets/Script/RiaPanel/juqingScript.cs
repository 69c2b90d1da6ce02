/*
 * Counts collected gold and defeated enemies, each in three tiers. The on-screen text shows plain
 * totals, while the getters weight the tiers: gold by 2, 3, 5 and enemies by 5, 10, 15. The type
 * argument indexes the tier arrays, so only 0, 1 or 2 are valid.
 */
using UnityEngine;
using System.Collections; 
using UnityEngine.UI;
using DG.Tweening;

public class juqingScript : MonoBehaviour {
    private static juqingScript _instance;
    public Text enemyText;
    public Text goldText;
	private int[] gold = new int[3];
	private int[] enemy = new int[3];
    public static juqingScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new juqingScript();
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
		// Start replaces the arrays, so counts begin at zero when the panel starts.
		gold = new int[3];
		enemy = new int[3];
        enemyText.text = "0";
        goldText.text = "0";
    }

    void Update()
    {
    }

    public void setGold(int type)
    {
		gold[type] ++;
        goldText.text = (gold[0]+gold[1]+gold[2]) + ""; 
    }

    IEnumerator setText1()
    {
        yield return new WaitForSeconds(2);
		goldText.text = (gold[0]+gold[1]+gold[2]) + "";
    }


    public void setEnemy(int type)
    {
		enemy[type] ++;
        enemyText.text = (enemy[0]+enemy[1]+enemy[2]) + ""; 
    }

    IEnumerator setText2()
    {
        yield return new WaitForSeconds(2);
		enemyText.text = (enemy[0]+enemy[1]+enemy[2]) + "";
    }

    /// <summary>
    /// One gold of each tier gives 2+3+5 = 10.
    /// </summary>
    public int getGoldCount()
    {
		return gold[0]*2+gold[1]*3+gold[2]*5;
    }
    /// <summary>
    /// Two tier-0 enemies and one tier-2 enemy give 10+15 = 25.
    /// </summary>
    public int getEnemyCount()
    {
		return enemy[0]*5+enemy[1]*10+enemy[2]*15;
    }
}

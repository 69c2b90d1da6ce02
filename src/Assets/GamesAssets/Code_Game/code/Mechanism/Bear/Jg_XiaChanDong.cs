/*
 * Tells the player when it can drill. While a Player-tagged collider stays inside, isDrill is true
 * and Drill receives this component. On exit, both are cleared with Drill(null).
 */
using UnityEngine;


/// <summary>
/// 是否使用钻地功能
/// </summary>
public class Jg_XiaChanDong : MonoBehaviour {
    [HideInInspector]
    public bool isDrill;

    BattlePlayer bear;
    void Start()
    {
        bear = StageManager.Instance.GetPlayer();
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
          
            isDrill = true;
            // Runs on every physics step the player stays inside, not only once.
            bear.Drill(this);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            isDrill = false;
            bear.Drill(null);
        }
    }
}

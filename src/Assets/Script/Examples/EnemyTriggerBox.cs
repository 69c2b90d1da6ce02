/*
 * Forwards the player's enter, stay and exit trigger events to the parent EnemyBase and keeps two
 * flags for other code to read: seePlayer while the player is inside, and StayAttack once a stay
 * event has fired.
 */
using UnityEngine;


public class EnemyTriggerBox : MonoBehaviour
{
    //是否发现角色
    [System.NonSerialized]
    public bool seePlayer = false;

    [HideInInspector]
    public bool StayAttack = false;   // 触发区域时是否进行攻击

    private EnemyBase enemy;
    private Animation animation;

    private FaXianBox faxianBox;
    //======================
    void Start()
    {
        // Searches this object first, then its parents.
        enemy = GetComponentInParent<EnemyBase>();
        animation = enemy.animation;
        faxianBox = GetComponentInParent<FaXianBox>();
        StayAttack = false;
        seePlayer = false;
    }

    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        // Matches the tag against the enum member's name as a string.
        if (other.tag == MyData.Tag.Player.ToString())
        {
            seePlayer = true;
            enemy.PlayerEnterTriggerBox();
        }

    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            seePlayer = false;
            // Cleared on exit, so a later entry reads false until a stay event fires.
            StayAttack = false;
            enemy.PlayerExitTriggerBox();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            enemy.PlayerStayTriggerBox();
            StayAttack = true;
        }

    }
}

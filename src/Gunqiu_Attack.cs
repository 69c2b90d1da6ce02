/*
 * Damage volume on a child of a pooled object. It hits the player for organ attack 2 pushed along
 * dir, and after time_Max seconds it returns the parent to the bullet pool.
 */
using UnityEngine;

public class Gunqiu_Attack : MonoBehaviour
{
    private float time;
    public float time_Max = 5;
    private int dir = 1;
    BattlePlayer battlePlayer;

    // Use this for initialization
    void Start()
    {
        battlePlayer = StageManager.Instance.GetPlayer();
        // dir is set once in Start from CheckHorizontal on the parent; any result other than 1 or
        // -1 leaves it at 1.
        if (battlePlayer.CheckHorizontal(transform.parent) == 1)
        {
            dir = 1;
        }
        else if (battlePlayer.CheckHorizontal(transform.parent) == -1)
        {
            dir = -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time > time_Max)
        {
            Remove();
        }
    }
    void Remove()
    {
        // Reset before pooling so a reused object gets a full time_Max again.
        time = 0;
        BulletPoolMananger.instance.remove(transform.parent);
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            other.GetComponent<BattlePlayer>().UnAttack(DataOrgan.Instant.getAtk(2), dir);
        }
    }
}

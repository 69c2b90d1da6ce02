/*
 * Player bullet that moves at a fixed velocity every frame and has no lifetime of its own. It
 * damages each EnemyBase it touches and returns to BulletPoolMananger on touching the map or,
 * unless isChuanTou is set, an enemy.
 */
using UnityEngine;

public class BulletBasePlayer : MonoBehaviour
{
    private int atk;
    private bool isChuanTou;
    public float speed;

    private Vector3 moveSpeed;

    private float angle;     //角度

    /// <summary>
    /// The shorter overloads leave atk and isChuanTou at whatever an earlier use of the pooled
    /// object set.
    /// </summary>
    public void init(float angle)
    {
        setAngle(angle);
    }

    public void init(float angle, int atk)
    {
        setAngle(angle);
        this.atk = atk;
    }

    public void init(float angle, int atk, bool isChuanTou)
    {
        setAngle(angle);
        this.atk = atk;
        this.isChuanTou = isChuanTou;
    }

    /// <summary>
    /// Uses the current speed field, so speed must be set before init or setAngle is called.
    /// </summary>
    public void setAngle(float angle)
    {
        this.angle = angle;
        moveSpeed.Set(UtilityManager.getX_(this.angle, speed), UtilityManager.getY_(this.angle, speed), 0);
    }

    void Update()
    {
        Move();
    }

    public virtual void Move()
    {
        transform.position += (moveSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 返回攻击力
    /// </summary>
    /// <returns></returns>
    public int getATK()
    {
        return atk;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Enemy.ToString())
        {
            EnemyBase sc = other.GetComponent<EnemyBase>();
            if (sc)
            {
                sc.UnAttack(getATK());
                if (!isChuanTou)
                {
                    remove();
                }
            }
        }

        if (other.tag == MyData.Tag.Map.ToString())
        {
            remove();
        }
    }





    public virtual void remove()
    {
        BulletPoolMananger.instance.remove(transform);
    }

}

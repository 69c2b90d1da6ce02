/*
 * Base for pooled enemy bullets that fly in a straight line until they touch the map or an Organ,
 * or their lifetime runs out. init sets attack, speed, angle and lifetime, turns isPlay on and
 * computes a constant velocity. Update then moves the bullet and counts down only while isPlay is
 * true. remove clears isPlay and returns the object to BulletPoolMananger. Subclasses override
 * Attack, move and Update for their own behaviour.
 */
using UnityEngine;


///<summary>
///野怪使用的子弹 暂时没有子弹的种类
///hurt1:受到玩家伤害后的效果
///attack1:攻击玩家后的效果
///</summary>
///
public class BulletBase : MonoBehaviour
{
    public enum BulletType
    {
        dahui,
        daxiao,
        wufanying
    }
    public BulletType bullettype;


    /// <summary>
    /// 子弹存活时间
    /// </summary>
    public float time_life;

    /// <summary>
    /// 子弹攻击力
    /// </summary>
    public int atk;

    /// <summary>
    /// 子弹速度
    /// </summary>
    public float speed;

    /// <summary>
    /// 设定发射角度
    /// </summary>
    public float angle;

    [HideInInspector]
    public bool isPlay = false;
    /// <summary>
    /// 初始化设置的值
    /// </summary>
    [HideInInspector]
    public Vector3 chushi;

    [HideInInspector]
    public Vector3 v3_speed;

    public virtual void init(int atk, float speed, float angle, float time_life)
    {
        this.atk = atk;
        this.speed = speed;
        this.angle = angle;
        this.time_life = time_life;

        isPlay = true;

        chushi = transform.position;
        // Velocity is computed once here from angle and speed, so changing either field later does
        // not affect move until init runs again.
        v3_speed.Set(UtilityManager.getX_(angle, speed), UtilityManager.getY_(angle, speed), 0);
    }

    public virtual void Update()
    {
        if (!isPlay)
            return;

        move();
        upDataTime();
    }

    /// <summary>
    /// 碰撞检测 子弹只需要检测 地图 自己的碰撞即可
    /// </summary>
    /// <param name="other"></param>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (!isPlay)
            return;

        if (other.tag == MyData.Tag.Map.ToString())
        {
            remove();
            return;
        }

        // Unlike the Map case there is no return here; the Player check below still runs but fails
        // on the tag.
        if (other.tag == MyData.Tag.Organ.ToString())
            remove();

        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer bp = other.GetComponent<BattlePlayer>();

            // Dead players are skipped. The base class does not remove the bullet on a player hit,
            // so whether it disappears is left to the subclass's Attack.
            if (bp && bp.roleInfo.roleState != RoleState.Death)
            {

                Attack(other.gameObject, getAtk());
            }
        }
    }

    /// <summary>
    /// 移动
    /// </summary>
    public virtual void move()
    {
        transform.position += v3_speed * Time.deltaTime;
    }

    /// <summary>
    /// 销毁 
    /// </summary>
    public void upDataTime()
    {
        time_life -= Time.deltaTime;

        if (time_life <= 0)
        {
            remove();
        }
    }

    public void Huishou()
    {
        // Hits the player when the bullet is within 1 world unit of it.
        if (Vector3.Distance(transform.position, StageManager.Instance.GetPlayer().transform.position) < 1)
        {
            Attack(StageManager.Instance.GetPlayer().gameObject, getAtk());
        }
    }

    /// <summary>
    /// 子弹攻击伤害
    /// </summary>
    public virtual void Attack(GameObject obj, int atk)
    {

    }

    /// <summary>
    /// 返回子弹的攻击力
    /// </summary>
    /// <returns></returns>
    public virtual int getAtk()
    {
        return atk;
    }

    //移除子弹
    public virtual void remove()
    {
        // Guard so repeated remove calls despawn the object only once per init.
        if (isPlay)
        {
            isPlay = false;
            BulletPoolMananger.instance.remove(transform);
        }
    }

    public virtual void playEff()
    {

    }

}

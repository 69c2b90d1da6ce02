/*
 * Bullet that rises along y while swaying in x around its spawn point. On touching an EnemyBoss it
 * hides its particle effect, calls Boss03.AttackBoss with its attack, spawns an effect and removes
 * itself.
 */
using UnityEngine;


///<summary>
///自定义多种子弹类型
///</summary>
///
public class Bullet_LazerBomb : BulletBase
{
    public ParticleSystem eff;
    private Vector3 startpoint;
    [Header("上升的高度")]
    public float hight = 1.0f;
    [Header("上升的速度")]
    public float hightspeed = 90f;
    private float m_angle  = 0;

    [Header("爆炸范围")]
    public float radius = 2f;

    [HideInInspector]
    public int dir = 1;

    float x;
    float y;

    float waitTime = 0.8f;
    bool attByStick = false;

    float startspeed;

    public override void init(int atk, float speed, float angle, float time_life)
    {
        base.init(atk, speed, angle, time_life);
        startpoint = transform.position;
        m_angle = 0;
        waitTime = 0.8f;
        attByStick = false;
    }

    /// <summary>
    /// When the base trigger check finds a living player, this sets speed to 0, so the bullet stops
    /// rising but keeps swaying.
    /// </summary>
    public override void Attack(GameObject obj, int atk)
    {
        x = 0;
        y = 0;
        startspeed = speed;
        speed = 0;
    }

    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
        if (other.tag == MyData.Tag.EnemyBoss.ToString())
        {
            eff.transform.gameObject.SetActive(false);
            Debug.Log("<color=green>攻击飞船</color>");
            other.GetComponent<Boss03>().AttackBoss(atk);
            EffectConsole.instance.addEff(this.transform.position, EffType.Eff_LazerBomb_Pre);
            remove();
        }
    }
    /// <summary>
    /// Replaces BulletBase.Update: move() is not called, and v3_speed is reused as the new
    /// position. With hightspeed 90, m_angle covers 360 degrees in 4 seconds, so x swings between
    /// startpoint.x - hight and startpoint.x + hight over that period while y climbs speed units
    /// per second.
    /// </summary>
    public override void Update()
    {
        m_angle += hightspeed * Time.deltaTime;
        m_angle = m_angle % 360.0f;
        y = speed;
        x = Mathf.Sin(m_angle * Mathf.PI / 180) * hight;
        v3_speed.Set(startpoint.x + x, this.transform.position.y + y * Time.deltaTime, startpoint.z);
        this.transform.position = v3_speed;
        upDataTime();
    }

    public override void remove()
    {
        base.remove();
    }
    public override void playEff()
    {
        base.playEff();
        EffectConsole.instance.addEff(transform.position, EffType.EFF_baozha01_duqipao_Pre);
    }
}

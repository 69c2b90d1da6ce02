/*
 * Bullet that travels along x in direction dir at speed, bobbing in y around its spawn height, and
 * damages the player on contact. It keeps BulletBase.Update, so isPlay and the lifetime still
 * apply; only move is replaced.
 */
using UnityEngine;

public class Bullet_LazerBombAttPlayer : BulletBase
{

    [Header("上升的高度")]
    public float hight = 1.0f;

    [Header("上升的速度")]
    public float hightspeed = 90f;

    private Vector3 startpoint;

    private float m_angle;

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
        m_angle = 0.0f;
        waitTime = 0.8f;
        attByStick = false;

    }

    public override void Attack(GameObject obj, int atk)
    {

        x = 0;
        y = 0;
        startspeed = speed;
        speed = 0;

    }

    public override void OnTriggerEnter(Collider other)
    {

        // The base call runs first: a Map hit removes the bullet, and a living player makes Attack
        // set speed to 0, before the checks below.
        base.OnTriggerEnter(other);

        if (other.tag == MyData.Tag.Player.ToString())
        {
            // Turns the player by side: a bullet at larger x sets direction 1, at smaller x sets
            // -1, and at equal x leaves it unchanged. This branch acts on StageManager's player
            // for any collider tagged Player, dead or alive.
            if (transform.position.x > other.transform.position.x)
            {
                StageManager.Instance.GetPlayer().SetDirection(1);
            }
            else if (transform.position.x < other.transform.position.x)
            {
                StageManager.Instance.GetPlayer().SetDirection(-1);
            }
            StageManager.Instance.GetPlayer().UnAttack(atk, BattlePlayer.HitType.none);
            EffectConsole.instance.addEff(transform.position, EffType.Eff_LazerBombAttPlayer_Pre);
            remove();
        }

        // A PlayerAttack collider cancels the bullet without dealing damage.
        if (other.tag == MyData.Tag.PlayerAttack.ToString())
        {
            attByStick = true;
            remove();
            return;
        }
    }


    public override void Update()
    {

        base.Update();

    }

    public override void move()
    {

        // With hightspeed 90 and hight 1, y goes from startpoint.y up by 1, down to 1 below and
        // back every 4 seconds, while x advances speed times dir units per second.
        m_angle += hightspeed * Time.deltaTime;
        m_angle = m_angle % 360.0f;

        x = speed;
        y = Mathf.Sin(m_angle * Mathf.PI / 180) * hight;

        v3_speed.Set(transform.position.x + x * dir * Time.deltaTime, startpoint.y + y, startpoint.z);

        this.transform.position = v3_speed;
    }

    public override void remove()
    {

        base.remove();
    }
}

using UnityEngine;

public class Bullet_bossBH_pugongdan : BulletBase
{
    private BattlePlayer bear;

    private Vector3 velocity = Vector3.zero;

    float i;
    public override void init(int atk, float speed, float angle, float time_life)
    {
        base.init(atk, speed, angle, time_life);
        bear = StageManager.Instance.GetPlayer();
    }

    public override void Attack(GameObject obj, int atk)
    {
        bear = obj.GetComponent<BattlePlayer>();
        if (bear)
        {
            bear.UnAttack(atk, BattlePlayer.HitType.none);
            playEff();
            remove();
        }
    }

    public override void Update()
    {
        if (i == 0)
        {
            Zhuizong();
            Debug.Log("追踪");
        }
        i += Time.deltaTime;
        if (i > 0.5f)
        {
            i = 0;
        }
        base.Update();
    }

    /// <summary>
    /// 子弹追踪
    /// </summary>
    private void Zhuizong()
    {
        float angle = UtilityManager.getAngle(transform.position.x, transform.position.y,
            bear.transform.position.x, bear.transform.position.y);

        float x = UtilityManager.getX_(angle, speed * 0.5f);
        float y = UtilityManager.getY_(angle, speed * 0.5f);
        v3_speed.Set(x, y, 0);
    }
}

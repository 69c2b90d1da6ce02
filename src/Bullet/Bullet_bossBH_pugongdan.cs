/*
 * Boss bullet that homes on the player. init fetches the player from StageManager, Update re-aims
 * about every half second, and Attack damages a BattlePlayer it hits, plays an effect and removes
 * the bullet.
 */
using UnityEngine;

public class Bullet_bossBH_pugongdan : BulletBase
{
    private BattlePlayer bear;

    private Vector3 velocity = Vector3.zero;

    float timer;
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
        // timer starts at 0, so the first frame aims at once. After it passes 0.5 it resets to 0,
        // and the next frame re-aims.
        if (timer == 0)
        {
            Zhuizong();
            Debug.Log("追踪");
        }
        timer += Time.deltaTime;
        if (timer > 0.5f)
        {
            timer = 0;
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

        // Points v3_speed at the player's current position, using half of speed.
        float x = UtilityManager.getX_(angle, speed * 0.5f);
        float y = UtilityManager.getY_(angle, speed * 0.5f);
        v3_speed.Set(x, y, 0);
    }
}

/*
 * Enemy projectile that slides sideways along dir at its speed while holding the height and depth
 * where it started, driven by a small state machine that move advances. init resets it, and move
 * turns the initial none state into run01 on the first call. While in run01, a player attack or
 * the hook removes it. Touching a live player plays the ice-burst effect, turns and damages that
 * player, then removes the bullet. Attack switches it to the explosion state, which plays the
 * effect.
 */
using UnityEngine;

public class Bullet_enemy_iceBomb : BulletBase {

    [Header ("上升的高度")]
    public float hight = 1;
    [Header ("上升的速度")]
    public float hightspeed = 90;
    public Animation bullet_animation;
    [Header("爆炸范围")]
    public float radius = 2;
    [HideInInspector]
    public int dir = 1;
    /// <summary>
    /// Only in run01 can a player attack or the hook destroy the bullet.
    /// </summary>
    private State state = State.none;
    public enum State{
        none,
        run01,
        die01,
        baozha01,
    }
    private float waitTime = 0.8f;
     /// <summary>
     /// Captured in init, this fixes the y and z of the whole flight.
     /// </summary>
     Vector3 startpoint;

     float time,x, y;
     int i;
    bool attByStick = false;//记录是否因为受到撞击而消失

     float startspeed;
    //初始化
     public override void init(int atk, float speed, float angle, float time_life)
     {
         // Every field the flight depends on is reset here, so a bullet that is initialised again
         // starts from none.
         base.init(atk, speed, angle, time_life);
         state = State.none;
         startpoint = this.transform.position;
         m_angle = 0;
         waitTime = 0.8f;
         attByStick = false;
     }
    //攻击
     public override void Attack(GameObject obj, int atk)
     {
         x = 0;
         y = 0;
         // Speed is parked and zeroed, and setState puts it back when it enters baozha01. If the
         // state is already baozha01, setState returns early and speed stays 0.
         startspeed = speed;
         speed = 0;
         setState(State.baozha01);
     }

    public override void OnTriggerEnter(Collider other)
    {
        // These early returns skip base.OnTriggerEnter. Every other path reaches it.
        if (state == State.run01)
        {
            if (other.tag == MyData.Tag.PlayerAttack.ToString())
            {
                attByStick = true;
                remove();
                return;
            }
            else if (other.tag == MyData.Tag.weaponGouZhua.ToString())//被钩子钩到，消失
            {
                remove();
                return;
            }
        }
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer player = other.GetComponent<BattlePlayer>();
            if (player.isDead() == false)//范围检测判断
            {
                // Damage applies only while the player's skin animation is playing something other
                // than chuchang01.
                if (player.GetCurrentSkin().animation.IsPlaying(ActionState.chuchang01.ToString()) == false && player.GetCurrentSkin().animation.isPlaying == true)
                {
                    playEff();

					// The player is turned to face the bomb. A bomb at a greater x sets direction
					// 1 and a smaller x sets -1. An equal x leaves the direction unchanged.
					if (this.transform.position.x > player.transform.position.x)
					{
						player.SetDirection(1);
					} else if (this.transform.position.x < player.transform.position.x) {
						player.SetDirection(-1);
					}
					player.UnAttack(atk, BattlePlayer.HitType.none);
					player.setUnAttackCount();
                }
            }
            // The bullet is removed on any player contact, even when the player is dead or takes
            // no damage.
            remove();
            
        }
        base.OnTriggerEnter(other);
    }

    float m_angle = 0;
    //移动
    public override void move()
    {
        switch (state)
        {
            case State.none:
                {
                    setState(State.run01);
                    break;
                }
            case State.run01:
                {
                    m_angle += hightspeed * Time.deltaTime;
                    m_angle %= 360;
                    // Only x advances. With speed 5, dir -1 and a 0.02 s frame, x drops by 0.1
                    // each frame, while y stays at startpoint.y + y and z stays at startpoint.z.
                    x = speed;
			v3_speed.Set(transform.position.x + x * dir * Time.deltaTime, startpoint.y + y, startpoint.z);
			this.transform.position = v3_speed;
                    return;
                }
            case State.baozha01://爆炸
                {
                    break;
                }
        }

    }

    public override void Update()
    {
        base.Update();
        switch (state)
        {
            case State.none:
                {
                    break;
                }
            case State.run01:
                {
                    break;
                }
            case State.die01:
                {
                    break;
                }
            case State.baozha01://爆炸
                {
                    break;
                }
        }
    }

    //移除物体
   public override  void remove()
    {
        base.remove();
        // The state goes back to none after the base removal runs.
        state = State.none;
    }
    //播放爆炸特效
   public override void playEff()
    {
        base.playEff();
        EffectConsole.instance.addEff(this.transform.position, EffType.Eff_iceBomb_Pre,1.5f);
    }
    //状态切换
    void setState(State newState)
    {
        // A repeated state is ignored, so the explosion effect cannot play twice for one entry.
        if (state == newState)
        {
            return;
        }

        state = newState;

        switch (state)
        {
            case State.run01://跑动
                break;
            case State.baozha01://播放爆炸物
                playEff();
                // This restores the speed that Attack saved in startspeed.
                speed = startspeed;
                break;
        }


    }
}

/*
 * Boss controller run by a per-frame state machine with idle, attack and die states. After nine
 * idle seconds it plays attackread, and partway through that clip it enters attack. In attack, one
 * random roll picks an attack coroutine by hp band: the three-hit normal attack, the roller
 * summon, or the six-hit combo. randomTime stops further picks until the chosen coroutine ends in
 * AttackBack, which sets the state back to idle. When hp reaches zero, all coroutines stop, die
 * plays, and the object is destroyed once no animation is playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Boss_1 : EnemyBossBase
{
    /// <summary>
    /// Starts as idle because that is the enum's first value.
    /// </summary>
    ActionBehaviorState state;
    /// <summary>
    /// zuo, you and zui are the spawn points for normal-attack bullets; only their x and y are
    /// used, and z comes from the player.
    /// </summary>
    public GameObject zuo;
    public GameObject you;
    public GameObject zui;
    public GameObject DaiCiGunLun;
    /// <summary>
    /// Seconds spent in idle; the attack state resets it to zero.
    /// </summary>
    private float idletime;
    /// <summary>
    /// 0 while an attack may be chosen, 1 once one has started; without it the attack state would
    /// launch a new coroutine every frame.
    /// </summary>
    private int randomTime;
    /// <summary>
    /// Set to 1 on the first frame with hp at or below zero, so the death sequence starts only
    /// once.
    /// </summary>
    private int dietime;
    /// <summary>
    /// References to the most recent roller and bullet; each spawn overwrites the previous one.
    /// </summary>
    private GameObject daicigunlun, bullet;

    // Use this for initialization
    void Awake()
    {
        // Cached in Awake so the Animation is set before Start or any setEnemyAnimation call.
        animation = GetComponentInChildren<Animation>();
    }

    void Start()
    {
        hp = hpMax;
        // The player is cached here; both spawn helpers read its z, so they need Start to have
        // run.
        bear = StageManager.Instance.GetPlayer();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("当前怪物的hp为：" + hp);

        // Runs before the switch so the die branch executes on the same frame. StopAllCoroutines
        // keeps a running attack sequence from setting the state back to idle or attack.
        if (hp <= 0 && dietime == 0)
        {
            dietime = 1;
            StopAllCoroutines();
            setEnemyAnimation(Boss1AnimationState.die);
            state = ActionBehaviorState.die;
        }
        switch (state)
        {
            case ActionBehaviorState.idle:
                randomTime = 0;
                idletime += Time.deltaTime;
                // After 9 seconds attackread is cross-faded each frame. Its normalizedTime times
                // 26 is truncated, so at 0.80 it gives 20 and stays idle, while at 0.81 it gives
                // 21 and the state becomes attack.
                if (idletime > 9)
                {
                    setEnemyAnimation(Boss1AnimationState.attackread);
                    if ((int)(animation[Boss1AnimationState.attackread.ToString()].normalizedTime * 26) > 20)
                    {
                        state = ActionBehaviorState.attack;
                    }
                }
                else
                {
                    setEnemyAnimation(Boss1AnimationState.idle);
                }
                break;
            case ActionBehaviorState.attack:
                idletime = 0;
                // The float Range covers 0 to 99; a new roll is made every attack frame, but it
                // only matters while randomTime is 0.
                float suiji = Random.Range(0f, 99f);
                // Above 70% hp, a roll over 50 starts Jineng1 and anything else starts Pugong;
                // e.g. with hpMax 100, hp 80 and a roll of 62, the roller skill fires.
                if (hp > 0.7f * hpMax && randomTime == 0)
                {
                    if (suiji > 50)
                    {
                        Debug.Log("释放技能1");
                        Jineng1();
                    }
                    else
                    {
                        Debug.Log("释放普通攻击");
                        Pugong();
                    }
                    randomTime = 1;
                }
                // Between 30% and 70% hp, a roll under 30 starts Jineng1, over 79 starts Jineng2,
                // and the rest start Pugong. The three hp bands do not overlap.
                if (hp <= 0.7f * hpMax && hp > 0.3f * hpMax && randomTime == 0)
                {
                    if (suiji < 30)
                    {
                        Debug.Log("释放技能1");
                        Jineng1();
                    }
                    else if (suiji > 79)
                    {
                        Debug.Log("释放技能2");
                        Jineng2();
                    }
                    else
                    {
                        Debug.Log("释放普通攻击");
                        Pugong();
                    }
                    randomTime = 1;
                }
                // At or below 30% hp, a roll under 40 starts Jineng1 and every other roll starts
                // Jineng2.
                if (hp <= 0.3f * hpMax && randomTime == 0)
                {
                    if (suiji < 40)
                    {
                        Debug.Log("释放技能1");
                        Jineng1();
                    }
                    else if (suiji < 79)
                    {
                        Debug.Log("释放技能2");
                        Jineng2();
                    }
                    else
                    {
                        Debug.Log("释放普通攻击");
                        Jineng2();
                    }
                    randomTime = 1;
                }
                break;

            case ActionBehaviorState.die:
                // isPlaying covers every clip, so the object is removed only after die and any
                // blend have ended.
                if (!animation.isPlaying)
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// Waits until no clip is playing, then switches the state to attack.
    /// </summary>
    IEnumerator AttackChu()
    {
        while (true)
        {
            if (!animation.isPlaying)
            {
                break;
            }
            yield return null;
        }
        state = ActionBehaviorState.attack;
    }

    /// <summary>
    /// Every attack coroutine ends here: it plays attackback, waits for it to finish, and then
    /// returns to idle, where randomTime is cleared for the next cycle.
    /// </summary>
    IEnumerator AttackBack()
    {
        setEnemyAnimation(Boss1AnimationState.attackback);
        while (true)
        {
            if (!animation.isPlaying)
            {
                break;
            }
            yield return null;
        }
        state = ActionBehaviorState.idle;
    }

    /// <summary>
    /// 真正的攻击逻辑
    /// </summary>
    void Pugong()
    {
        StartCoroutine(AttackPugong());
    }

    /// <summary>
    /// Hits from zuo, you and zui in turn. Each hit starts its clip and spawns a bullet at that
    /// point at the player's depth. The first two hits are followed by attackidle and a 2-second
    /// pause.
    /// </summary>
    IEnumerator AttackPugong()
    {
        //从左往右依次攻击
        setEnemyAnimation(Boss1AnimationState.attack01);
        AddPuGongBullet(new Vector3(zuo.transform.position.x, zuo.transform.position.y, bear.transform.position.z));
        // isPlaying checks the whole component, so this wait ends only when no clip at all is
        // playing.
        while (true)
        {
            if (!animation.isPlaying)
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.attackidle);

        yield return new WaitForSeconds(2);

        setEnemyAnimation(Boss1AnimationState.attack02);
        AddPuGongBullet(new Vector3(you.transform.position.x, you.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.isPlaying)
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.attackidle);

        yield return new WaitForSeconds(2);

        setEnemyAnimation(Boss1AnimationState.attack03);
        AddPuGongBullet(new Vector3(zui.transform.position.x, zui.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.isPlaying)
            {
                break;
            }
            yield return null;
        }
        StartCoroutine(AttackBack());
    }
    void Jineng1()
    {
        // Roller sequence with a 3-second gap between its two roller spawns.
        StartCoroutine(Gunlun(3));
    }

    /// <summary>
    /// Disables the first three BoxColliders in this object and its children while the rollers are
    /// summoned, and re-enables them after attackread stops. The object needs at least three. If
    /// death stops this coroutine early, they stay disabled.
    /// </summary>
    IEnumerator Gunlun(float time)
    {
        setEnemyAnimation(Boss1AnimationState.attackback);
        gameObject.GetComponentsInChildren<BoxCollider>()[0].enabled = false;
        gameObject.GetComponentsInChildren<BoxCollider>()[1].enabled = false;
        gameObject.GetComponentsInChildren<BoxCollider>()[2].enabled = false;
        while (true)
        {
            if (!animation.isPlaying)
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.idle);
        // One roller now, then another after time seconds.
        AddDaiCiGunLun();

        yield return new WaitForSeconds(time);
        AddDaiCiGunLun();

        setEnemyAnimation(Boss1AnimationState.attackread);

        // Checks only the attackread clip, so the wait ends as soon as that clip stops, unlike the
        // whole-component waits used elsewhere.
        while (true)
        {
            if (!animation.IsPlaying(Boss1AnimationState.attackread.ToString()))
            {
                break;
            }
            yield return null;
        }
        gameObject.GetComponentsInChildren<BoxCollider>()[0].enabled = true;
        gameObject.GetComponentsInChildren<BoxCollider>()[1].enabled = true;
        gameObject.GetComponentsInChildren<BoxCollider>()[2].enabled = true;
        StartCoroutine(AttackBack());
    }

    void Jineng2()
    {
        StartCoroutine(Jn2());
    }

    /// <summary>
    /// Six hits in pairs from zuo, you and zui, with no pause between them. Each wait watches only
    /// its own named clip.
    /// </summary>
    IEnumerator Jn2()
    {
        //从左打两次，从右打两次，最后一次动画挺长
        setEnemyAnimation(Boss1AnimationState.attack01);
        AddPuGongBullet(new Vector3(zuo.transform.position.x, zuo.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.IsPlaying(Boss1AnimationState.attack01.ToString()))
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.attack01);
        AddPuGongBullet(new Vector3(zuo.transform.position.x, zuo.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.IsPlaying(Boss1AnimationState.attack01.ToString()))
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.attack02);
        AddPuGongBullet(new Vector3(you.transform.position.x, you.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.IsPlaying(Boss1AnimationState.attack02.ToString()))
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.attack02);
        AddPuGongBullet(new Vector3(you.transform.position.x, you.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.IsPlaying(Boss1AnimationState.attack02.ToString()))
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.attack03);
        AddPuGongBullet(new Vector3(zui.transform.position.x, zui.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.IsPlaying(Boss1AnimationState.attack03.ToString()))
            {
                break;
            }
            yield return null;
        }
        setEnemyAnimation(Boss1AnimationState.attack03);
        AddPuGongBullet(new Vector3(zui.transform.position.x, zui.transform.position.y, bear.transform.position.z));
        while (true)
        {
            if (!animation.IsPlaying(Boss1AnimationState.attack03.ToString()))
            {
                break;
            }
            yield return null;
        }


        StartCoroutine(AttackBack());
    }
    /// <summary>
    /// 添加代次滚轮
    /// </summary>
    public void AddDaiCiGunLun()
    {
        // The roller spawns 6 units right of and 2 below the boss at the player's z; with the boss
        // at (10, 5, 0) and the player at z 3 it lands at (16, 3, 3). Its control's time is then
        // set to 3.
        daicigunlun = GameObject.Instantiate(DaiCiGunLun, new Vector3(transform.position.x + 6, transform.position.y - 2, bear.transform.position.z), Quaternion.identity);
        DaiciGunlunControl control = daicigunlun.GetComponent<DaiciGunlunControl>();
        control.time = 3f;
    }

    public void AddPuGongBullet(Vector3 position)
    {
        // Takes an enemy bullet from the pool at the given point. The 999 and the init values 10,
        // 4, 0, 4 are passed through unchanged.
        bullet = BulletPoolMananger.instance.addEnemyBullet(position, BulletType.bullet_bossBH_pugongdan_Pre, 999);
        Bullet_bossBH_pugongdan data = bullet.GetComponent<Bullet_bossBH_pugongdan>();
        data.init(10, 4, 0, 4);
    }

    /// <summary>
    /// 设置动画
    /// </summary>
    /// <param name="state"></param>
    public void setEnemyAnimation(Boss1AnimationState state)
    {
        // state + string.Empty gives the enum name, the same key ToString produces. A missing clip
        // is logged and skipped, so CrossFade only receives existing names.
        if (animation[state + string.Empty] == null)
        {
            Debug.Log(state + "=>animation not exist");
            return;
        }

        animation.CrossFade(state.ToString(), 0.3f);

    }

    private enum ActionBehaviorState
    {
        idle,
        attack,
        die,
    }

}

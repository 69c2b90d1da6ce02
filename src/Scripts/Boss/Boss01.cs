/*
 * Runs a boss fight from the Animator's current state. Start loads hp and attack from boss data,
 * registers with the stage manager and adds events to clips by name. Update then picks a new
 * attack whenever the base layer sits in Idle and a countdown has run out. Attacks begin by
 * setting animator triggers, and clip events call the public methods here to spawn shells, spikes,
 * sweep effects and the death rewards. The boss sleeps until the first hit, and its arm hitbox
 * hurts only after the intro clip's event switches it to Fight. At zero hp it plays its death,
 * notifies the HUD, player and level loader, then spawns gems and destroys itself and its live
 * shells.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss01 : BossBase
{
    public Transform hurtPos;
    public Transform collectEnergyPos;

    public GameObject paodanShoot; //炮弹发射效果
    public GameObject paodanCollect;
    public GameObject paodanSpike;
    public GameObject sight;
    /// <summary>
    /// Shells fired by ShootShell, kept so CreatThreeGem can remove those still alive at death;
    /// destroyed entries remain and compare equal to null.
    /// </summary>
    private List<GameObject> shootList;

    public GameObject aim;
    public GameObject rightArmyCollider;

    private GameObject paodan;

    private Animator animator;
    private AnimatorStateInfo stateInfo;
    private StageManager stageManager;

    /// <summary>
    /// Seconds of Idle before the next SwitchBossState; it starts at 0, so the first Idle frame
    /// with isFight set picks an attack at once.
    /// </summary>
    private float timer;
    /// <summary>
    /// Counts ShootShell calls since the last SwitchAttack03 and decides how force changes.
    /// </summary>
    private int shootCount;
    /// <summary>
    /// World x that the current shell and its sight marker aim at.
    /// </summary>
    private float force;

    /// <summary>
    /// Colling is the default value; Fight comes only from the SetBossState clip event and Death
    /// from SwitchDeath.
    /// </summary>
    private enum BossState
    {
        Colling,//冷却阶段，什么也不做，播放旁白，触发剧情时处于冷却阶段
        Fight,//作战阶段，boss开始进行作战
        Death,//死亡阶段，boss死亡，boss死亡后，玩家才可以结束游戏
    }


    public GameObject hengsao;//横扫效果
    public GameObject zuhe;//组合效果
    public GameObject xuli;//蓄力效果
    public GameObject zadi;//砸地效果
    public GameObject xuanyun;//眩晕效果
    public GameObject shouji;//受击效果
    public GameObject posui;
    public GameObject dici;
    public GameObject dead;
    public GameObject gem01Prefab;
    public GameObject gem02Prefab;
    public GameObject gem03Prefab;

    public Canvas canvas;

    /// <summary>
    /// Init replaces both with the configured hp before any damage is taken.
    /// </summary>
    private float hp = 200;//boss总体力
    private float hpMax = 200;
   
    [HideInInspector]
    public bool bossSleep = true;
    /// <summary>
    /// SetFight(false) stops Update from picking new attacks while the animator rests in Idle.
    /// </summary>
    bool isFight = true;
    /// <summary>
    /// Attacks chosen since the last LowerAttack01; once it passes 5, the next choice is forced to
    /// LowerAttack01.
    /// </summary>
    int attackCount = 0;
    protected override void Init()
    {
        bossId = 1;
        // Stats are keyed by bossId and the current GameBean.levelType; shells, spikes and
        // BossAttack all scale from attack.
        BossData bossData = ConfigManage.Instant.excelManage.ReadBossData(bossId, GameBean.levelType);
        hpMax = bossData.hp;
        hp = hpMax;
        attack = bossData.attack;
        stageManager = StageManager.Instance;

        animator = GetComponent<Animator>();
        // The intro, attack and death clips reach this class only through these events, so they
        // must be added before the clips play.
        RegisteredAnimationEvents();

        shootList = new List<GameObject>();

        // The arm hitbox's first child holds a BossAttack, which needs this boss to read attack
        // and check Fighting.
        rightArmyCollider.transform.GetChild(0).GetComponent<BossAttack>().SetBoss(this);
    }




    void Start()
    {


        // Init runs first because it assigns stageManager, which the next lines use.
        Init();
        stageManager.boss = this;
        target = stageManager.GetPlayer().gameObject.transform;
        // Player depth at start, reapplied every frame in Update so the player stays on one z
        // plane.
        z = stageManager.GetPlayer().gameObject.transform.position.z;
    }

    private float z;
    void Update()
    {
        stageManager.GetPlayer().gameObject.transform.position = new Vector3(stageManager.GetPlayer().gameObject.transform.position.x, stageManager.GetPlayer().gameObject.transform.position.y, z);
        // Cached once per frame; the Switch methods compare against this value rather than
        // querying the animator again.
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("Base Layer.Idle") && isFight)
        {
            timer -= Time.deltaTime;
            if (timer > 0)
            {
                // While waiting, the return also skips the collider and aim toggles below for this
                // frame.
                return;
            }
            SwitchBossState();
        }

        if (stateInfo.IsName("Base Layer.Attack01") || stateInfo.IsName("Base Layer.Attack02"))
        {
            // The arm hitbox is live only in the sweep and thrust states, so BossAttack can only
            // touch the player then.
            rightArmyCollider.SetActive(true);
        }
        else
        {
            rightArmyCollider.SetActive(false);
        }

        if (stateInfo.IsName("Base Layer.LowerAttack01") || stateInfo.IsName("Base Layer.LowerIdle") || stateInfo.IsName("Base Layer.LowerIdle0") || stateInfo.IsName("Base Layer.LowerIdle1"))
        {
            aim.SetActive(true);
        }
        else
        {
            aim.SetActive(false);
        }        
    }

    public void SetFight(bool value)
    {
        isFight = value;
    }

    void OnGUI()
    {

    }

    private Transform target;
    private BossState bossState;
    /// <summary>
    /// 产生不同状态
    /// </summary>
    private void SwitchBossState()
    {
        Debug.Log("切换一次行为！");
        Vector3 vec = Camera.main.WorldToScreenPoint(stageManager.battleBear.transform.position);
        
        // After six attacks with no LowerAttack01 in between, the boss is forced into
        // LowerAttack01 with a one second wait.
        if (attackCount > 5)
        {
            attackCount = 0;
            SwitchLowerAttack01();
            timer = 1;
        }
        else
        {
            // Beyond 4 units of horizontal distance: 50% barrage, 20% LowerAttack01, 30% split
            // evenly between sweep and thrust.
            if (Mathf.Abs(this.transform.position.x - target.position.x) > 4)
            {
                Debug.Log("在1,3区域");
                float a = UnityEngine.Random.Range(0, 1f);
                if (a < 0.5)
                {
                    SwitchAttack03();
                    // 3 seconds at or above half hp, otherwise 2; with hpMax 200, hp 100 gives 3
                    // and hp 99 gives 2.
                    timer = hp >= hpMax * 0.5 ? 3 : 2;
                    attackCount++;
                }
                else if (a >= 0.5 && a < 0.7)
                {
                    SwitchLowerAttack01();
                    timer = 1;
                    attackCount = 0;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 1f) < 0.5)
                    {
                        SwitchAttack01();
                    }
                    else
                    {
                        SwitchAttack02();
                    }
                    attackCount++;
                    timer = hp >= hpMax * 0.5 ? 3 : 2;
                }

            }
            else
            {
                Debug.Log("在2区域");
                // Within 4 units the odds change to 30% barrage, 40% LowerAttack01 and 30% sweep
                // or thrust.
                float a = UnityEngine.Random.Range(0, 1f);
                if (a < 0.3)
                {
                    SwitchAttack03();
                    timer = hp >= hpMax * 0.5 ? 3 : 2;
                    attackCount++;
                }
                else if (a >= 0.3 && a < 0.7)
                {
                    SwitchLowerAttack01();
                    timer = 1;
                    attackCount = 0;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 1f) < 0.5)
                    {
                        SwitchAttack01();
                    }
                    else
                    {
                        SwitchAttack02();
                    }
                    attackCount++;
                    timer = hp >= hpMax * 0.5 ? 3 : 2;
                }
            }
        }
        
    }

    /// <summary>
    /// Boss01Trigger calls this with the player's attack value.
    /// </summary>
    public void UnderAttack(int hurt)
    {
        if (bossSleep)
        {
            // The first hit only moves the animator out of Pose and opens the hp bar; no damage is
            // applied.
            SwichIdle();
            bossSleep = false;
            GameHUDControl.Instance.openBossHp(0);
        }
        else if (hp > 0)
        {
            Debug.Log("收到攻击");
            hp -= hurt;
            //作战状态受伤效果
            CreatHitText(canvas, hurt);
            // The HUD bar gets the hp ratio, e.g. hpMax 200 and a 30 point hit from full gives 170
            // / 200 = 0.85.
            GameHUDControl.Instance.setBossHp(hp / hpMax);
            if (hp <= 0)
            {
                // Once hp is 0 the hp > 0 check ignores later hits, so this death path runs once.
                hp = 0;
                CreatPosuiEffect();
                SwitchDeath();
                GameHUDControl.Instance.openBossHp(1);
                stageManager.GetPlayer().OnBossEnd();
                LevelDownLoadManager.Instance.DownLoadNextPage((GameBean.guanID));
            }
            else
            {
                CreatShoujiEffect();
            }
        }
    }

    public bool Fighting()
    {
        // In this class Fight is set only by SetBossState, registered on zuhe01, so BossAttack
        // does nothing before the intro ends.
        return bossState == BossState.Fight;
    }

    /// <summary>
    /// 由pose状态播放过度动画，回到idle状态
    /// </summary>
    public void SwichIdle()
    {
        // Does nothing unless the cached state is Pose or Death; leaving Pose also spawns the
        // combo effect.
        if (stateInfo.IsName("Base Layer.Pose"))
        {
            animator.SetTrigger("ToIdle");
            CreatZuheEffect(zuhe);
        }

        if (stateInfo.IsName("Base Layer.Death"))
        {
            animator.SetTrigger("ToIdle");
        }
    }

    /// <summary>
    /// 播放收炮弹动画
    /// </summary>
    public void SwitchLowerAttack01()
    {
        // Each attack trigger fires only from Idle; a call made in any other state is dropped, not
        // queued.
        if (stateInfo.IsName("Base Layer.Idle"))
        {
            animator.SetTrigger("ToLowerAttack01");
        }
    }

    /// <summary>
    /// 播放横扫动画
    /// </summary>
    public void SwitchAttack01()
    {
        if (stateInfo.IsName("Base Layer.Idle"))
        {
            animator.SetTrigger("ToAttack01");
        }
    }

    /// <summary>
    /// 播放突刺动画
    /// </summary>
    public void SwitchAttack02()
    {
        if (stateInfo.IsName("Base Layer.Idle"))
        {
            animator.SetTrigger("ToAttack02");
        }
    }

    /// <summary>
    /// 播放发射动画
    /// </summary>
    public void SwitchAttack03()
    {
        if (stateInfo.IsName("Base Layer.Idle"))
        {
            // After this reset, the next three ShootShell calls aim at the bear's x, then 2
            // further, then 3 further.
            shootCount = 0;
            animator.SetTrigger("ToAttack03");
        }
    }

    /// <summary>
    /// 播放死亡动画
    /// </summary>
    public void SwitchDeath()
    {
        // ToDeath fires from any listed state; in any other state no trigger fires, but bossState
        // still becomes Death.
        if (stateInfo.IsName("Base Layer.Idle"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.LowerIdle"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.Attack01"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.Attack02"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.Attack03"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.Attack04"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.Attack05"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.LowerAttack01"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.LowerIdle"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.LowerIdle0"))
        {
            animator.SetTrigger("ToDeath");
        }

        if (stateInfo.IsName("Base Layer.LowerIdle1"))
        {
            animator.SetTrigger("ToDeath");
        }

        bossState = BossState.Death;
    }

    private void RegisteredAnimationEvents()
    {
        AnimationClip[] allAnimationClip = animator.runtimeAnimatorController.animationClips;
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        for (int i = 0; i < allAnimationClip.Length; i++)
        {
            // Clips are keyed by name, so each receives its events once even if the array lists it
            // more than once.
            if (!clips.ContainsKey(allAnimationClip[i].name))
            {
                clips.Add(allAnimationClip[i].name, allAnimationClip[i]);
            }
        }

        // Handlers are matched by method-name strings, so renaming a method named here silently
        // breaks that event; times are seconds into the clip.
        foreach (var item in clips)
        {
            if (item.Key == "zuhe01")
            {
                RegistClipEvent(item.Value, "SetBossState", 3.29f);
            }

            if (item.Key == "die01")
            {
                RegistClipEvent(item.Value, "CreatDeadEffect", 0f);
                // The gems appear 2.1 s into die01, after the shatter effect spawned at its start.
                RegistClipEvent(item.Value, "CreatThreeGem", 2.1f);
            }

            if (item.Key == "ditougongji")
            {
                RegistClipEvent(item.Value, "SpikeShell", 0.22f);
                RegistClipEvent(item.Value, "CreatZadiEffect", 0.22f);
            }

            if (item.Key == "hengsao")
            {
                RegistClipEvent(item.Value, "ActiveEffect", 0.02f);
                RegistClipEvent(item.Value, "DeactiveEffect", 2.2f);
            }

            if (item.Key == "hengsao2")
            {
                RegistClipEvent(item.Value, "ActiveEffect", 0f);
                RegistClipEvent(item.Value, "DeactiveEffect", 2.2f);
                // hengsao2 shows the sweep twice: from 0 to 2.2 s and from 3 to 4.2 s.
                RegistClipEvent(item.Value, "ActiveEffect", 3f);
                RegistClipEvent(item.Value, "DeactiveEffect", 4.2f);
            }

            if (item.Key == "zuoshougongji")
            {
                RegistClipEvent(item.Value, "CollectEnergy", 0.08f);
                // Charging starts at 0.08 s and the shell fires at 2 s, just after the 1.9 s
                // charging orb expires.
                RegistClipEvent(item.Value, "ShootShell", 2f);
            }
        }
        animator.Rebind();
    }


    /// <summary>
    /// 帧事件转阶段
    /// </summary>
    public void SetBossState()//帧事件  boss由pose冷却状态转为可决斗状态
    {
        bossState = BossState.Fight;
    }

    /// <summary>
    /// 产生boss碎裂效果
    /// </summary>
    public void CreatDeadEffect()
    {
        GameObject go = Instantiate(dead);
        go.transform.localScale = Vector3.one;
        go.transform.position = this.transform.position;
        Destroy(go, 4f);
    }

    /// <summary>
    /// 产生三个滚动球
    /// </summary>
    public void CreatThreeGem()
    {
        GameObject gem1 = Instantiate(gem01Prefab);
        gem1.transform.localScale = Vector3.one*1;
        // Gems spread at the boss's x, 2 to its left and 2 to its right, 3 units up, on z 0.
        gem1.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 3, 0);
        GameObject gem2 = Instantiate(gem02Prefab);
        gem2.transform.localScale = Vector3.one*1;
        gem2.transform.position = new Vector3(this.transform.position.x - 2f, this.transform.position.y + 3, 0);
        GameObject gem3 = Instantiate(gem03Prefab);
        gem3.transform.localScale = Vector3.one*1;
        gem3.transform.position = new Vector3(this.transform.position.x + 2f, this.transform.position.y + 3, 0);
        // Destroy is deferred, so the shell cleanup below still runs this frame before the boss
        // goes.
        Destroy(gameObject,0.2f);

        for (int i = 0; i < shootList.Count; i++)
        {
            //玩家打boss打死，但是屏幕上还有炮台的情况处理
            if (shootList[i] != null)
            {
                // Live shells are replaced by an explosion loaded from Resources; destroyed ones
                // compare equal to null and are skipped.
                GameObject effect = Instantiate(Resources.Load("Prefabs/Effect/TX_BOSS_01_paodan@paodan") as GameObject);
                effect.transform.localScale = Vector3.one;
                effect.transform.localPosition = shootList[i].transform.position;
                Destroy(effect, 2);
                Destroy(shootList[i]);
            }
        }
    }

    //boss收集能量
    /// <summary>
    /// 产生蓄力效果
    /// </summary>
    public void CollectEnergy()
    {
        paodan = Instantiate(paodanCollect);
        // Both effects are parented to collectEnergyPos, so they follow that transform while the
        // clip plays.
        paodan.transform.parent = collectEnergyPos;
        paodan.transform.localPosition = Vector3.zero;
        paodan.transform.localRotation = Quaternion.identity;
        paodan.transform.localScale = Vector3.one;
        Destroy(paodan, 1.9f);

        GameObject effect_xuli = Instantiate(xuli);
        effect_xuli.transform.parent = collectEnergyPos;
        effect_xuli.transform.localScale = Vector3.one;
        effect_xuli.transform.localPosition = Vector3.zero;
        Destroy(effect_xuli, 2f);
    }

    

    /// <summary>
    /// 产生发射出的炮弹
    /// </summary>
    public void ShootShell()
    {
        shootCount++;
        if (shootCount == 1)
        {
            // With the bear at x 5 the three shells land at 5, 7 and 10; any later call reuses the
            // last value.
            force = stageManager.battleBear.transform.position.x;
        }
        if (shootCount == 2)
        {
            force += 2;
        }
        if (shootCount == 3)
        {
            force += 3;
        }

        //在发射点产生对应的瞄准镜
        GameObject sightObj = Instantiate(sight);
        sightObj.transform.parent = this.transform;
        sightObj.transform.localScale = Vector3.one * 0.55f;
        // A one second warning marker at the target x, on the boss's height and z 0.
        sightObj.transform.position = new Vector3(force, this.transform.position.y, 0);
        Destroy(sightObj,1f);

        //生产发射出去的炮弹
        GameObject go = Instantiate(paodanShoot);
        // The shell gets the full boss attack, and PaoDanShootCtro applies half of it on a player
        // hit.
        go.GetComponent<PaoDanShootCtro>().SetInit(new Vector3(force, this.transform.position.y, 0), attack);
        go.transform.parent = this.transform;
        go.transform.localScale = Vector3.one * 0.55f;
        go.transform.position = collectEnergyPos.position;

        //将炮弹添加到列表中，以便我们管理
        shootList.Add(go);
           
    }

    /// <summary>
    /// 产生地刺
    /// </summary>
    public void SpikeShell()
    {
        // Integer Range excludes the upper bound, so 3 to 5 spikes.
        int ran = UnityEngine.Random.Range(3, 6);
        for (int i = 0; i < ran; i++)
        {
            Vector3 v = Vector3.zero;
            if (UnityEngine.Random.value < 0.5f)
            {
                // Left spikes use integer Range with truncated bounds and an excluded ceiling
                // (boss x 10 gives 2 to 6); right spikes use float Range from x+3 to x+8.
                int floor = (int)(this.transform.position.x - 8);
                int ceiling = (int)(this.transform.position.x - 3);
                v = new Vector3(UnityEngine.Random.Range(floor, ceiling), transform.position.y + 0.01f, 0);

            }
            else
            {
                float floor = this.transform.position.x + 3;
                float ceiling = this.transform.position.x + 2 + 6;
                v = new Vector3(UnityEngine.Random.Range(floor, ceiling), transform.position.y + 0.01f, 0);
            }

            GameObject sightObj = Instantiate(sight);
            sightObj.transform.parent = this.transform;
            sightObj.transform.localScale = Vector3.one * 0.3f;
            sightObj.transform.position = v;
            Destroy(sightObj, 1f);


            // Each marker shows for 1 s before its spike appears at the same point.
            StartCoroutine(CreatSpike(v));
            
        }
    }

    private IEnumerator CreatSpike(Vector3 pos)
    {
        yield return new WaitForSeconds(1);
        GameObject effect = Instantiate(dici);
        effect.transform.parent = this.transform;
        effect.transform.localScale = Vector3.one * 0.55f;
        effect.transform.position = pos;
        Destroy(effect, 2);

        GameObject go = Instantiate(paodanSpike);
        go.transform.parent = this.transform;
        // Spike damage comes from the boss attack through BossSpike.init.
        go.GetComponent<BossSpike>().init(attack);
        go.transform.localScale = Vector3.one * 0.55f;
        go.transform.position = pos;
        yield return new WaitForSeconds(3);
        // After 3 more seconds the spike sinks linearly to world y 0 over 1 s and is then
        // destroyed.
        go.transform.DOMoveY(0, 1).SetEase(Ease.Linear).OnComplete(() => { Destroy(go); });
    }

    /// <summary>
    /// 产生横扫动画
    /// </summary>
    public void ActiveEffect()
    {
        // Clip events toggle one existing hengsao object rather than spawning copies.
        hengsao.gameObject.SetActive(true);
    }

    /// <summary>
    /// 终止横扫动画
    /// </summary>
    public void DeactiveEffect()
    {
        hengsao.gameObject.SetActive(false);
    }

    /// <summary>
    /// 产生砸地效果
    /// </summary>
    public void CreatZadiEffect()
    {
        GameObject effect_zadi = Instantiate(zadi);
        effect_zadi.transform.localScale = Vector3.one;
        // The smash effect sits 1.5 units toward -z from the boss; the stun effect sits 4.2 above
        // and lasts 3 s.
        effect_zadi.transform.position = this.transform.position + new Vector3(0, 0, -1.5f);
        Destroy(effect_zadi, 2f);

        GameObject effect_xuanyun = Instantiate(xuanyun);
        effect_xuanyun.transform.localScale = Vector3.one;
        effect_xuanyun.transform.position = this.transform.position + new Vector3(0, 4.2f, 0);
        Destroy(effect_xuanyun, 3f);
    }

    /// <summary>
    /// 产生组合动画
    /// </summary>
    /// <param name="prefab"></param>
    private void CreatZuheEffect(GameObject prefab)
    {
        GameObject go = Instantiate(prefab);
        go.transform.localScale = Vector3.one;
        go.transform.position = this.transform.position;
        Destroy(go, 5f);
    }

    private void CreatShoujiEffect()
    {
        GameObject effect_shouji = Instantiate(shouji);
        effect_shouji.transform.localScale = Vector3.one;
        effect_shouji.transform.position = this.transform.position;
        Destroy(effect_shouji, 2f);
    }

    private void CreatPosuiEffect()
    {
        GameObject go = Instantiate(posui);
        // Spawned only on the killing hit, following hurtPos.
        go.transform.parent = this.hurtPos;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        Destroy(go, 2f);
    }

}

/*
 * Fixed cannon that fires pooled damage bullets along a set angle. Init textures the base and
 * barrel for the current guanID. Start also caches the barrel's Animation and the player, and
 * rotates the barrel to angle about z. While Isfashe is true a timer runs, and once it reaches
 * maxtime a shot fires only if the player's z is within 1 unit of the cannon's. Until that happens
 * the timer is not reset, so the first aligned frame fires at once.
 */
using UnityEngine;
using System.Collections;

public class GudingPaoTongControl : OrganBase
{
    [Header("子弹的速度")]
    public float fasheli = 6;
    [Header("子弹的生命周期")]
    public float life = 2f;
    public float angle;
    public GameObject obj_paoGuan;
    [Header("子弹的发射时间间隔")]
    public float maxtime = 3;
    private BattlePlayer battlePlayer;
    public ParticleSystem attack_eff;
    private float time;
    public bool Isfashe = true;
    // Use this for initialization
    public override void Init()
    {
        base.Init();
        ID = 11;

        transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(1).GetChild(1).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }

    void Start()
    {
        Init();
        animation = obj_paoGuan.GetComponent<Animation>();
        battlePlayer = StageManager.Instance.GetPlayer();
        obj_paoGuan.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    // Update is called once per frame
    void Update()
    {
        if (Isfashe)
        {
            time += Time.deltaTime;
            if (time >= maxtime)
            {
                if (Mathf.Abs(battlePlayer.transform.position.z - base.transform.position.z) < 1)
                {
                    time = 0;
                    AddBullet();
                }
            }
        }
    }
    void AddBullet()
    {
        StartCoroutine(fire());
    }
    IEnumerator fire()
    {
        animation.CrossFade("Take 001");
        // The barrel animation starts 0.1 seconds before the muzzle effect and bullet appear.
        yield return new WaitForSeconds(0.1f);
        attack_eff.Play();
        GameObject shanghaizidan = BulletPoolMananger.instance.addEnemyBullet(transform.position, BulletType.bullet_Jiguan_Shanghaizidan_Pre, 999);
        // The pool spawns the bullet at the cannon's root, so it is moved to the barrel before
        // init gives it speed fasheli, the barrel angle and its lifetime.
        shanghaizidan.transform.position = obj_paoGuan.transform.position;
        bullet_Jiguan_Shanghaizidan bullet = shanghaizidan.GetComponent<bullet_Jiguan_Shanghaizidan>();
        bullet.init(1, fasheli, angle, life);
    }
}

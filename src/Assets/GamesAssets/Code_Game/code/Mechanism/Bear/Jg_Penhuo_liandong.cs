/*
 * Runs a flame jet that burns while the player is within one unit on z, then rests and hands the
 * turn to a linked jet. Update switches between two states: attack calls Penhuo, which enables the
 * damage collider and effect and counts burn time until time_penhuoMax, then goes idle. Idle calls
 * Stop, which turns them off and counts rest time until time_intervalMax. At that point it opens
 * the partner, clears its own isOpen and, once the player is near, returns to attack, where it
 * waits to be opened again.
 */
using UnityEngine;

public class Jg_Penhuo_liandong : OrganBase {
    [Header("联动的喷火机关")]
    public Transform targettrans;
    private Jg_Penhuo_liandong target;

    [Header("是否喷火")]
    public bool isOpen;//判断是否喷火
    private float time_penhuo;

    [Header("喷火时间")]
    public float time_penhuoMax = 2;//喷火的时间
    [Header("喷火的间隔时间")]
    public float time_intervalMax;//喷火的间隔时间
    private float time_interval;
    public Animation anima;
    private BoxCollider box;

    public ParticleSystem eff_huo;

    private BattlePlayer battlePlayer;

    /// <summary>
    /// Starts at attack, the enum's first value, so a jet fires as soon as isOpen is set and the
    /// player is near.
    /// </summary>
    private Penhuo_State type;

    private enum Penhuo_State
    {
        attack,
        idle
    }


    void Start()
    {
        box = GetComponent<BoxCollider>();
        box.enabled = false;
        
        battlePlayer = StageManager.Instance.GetPlayer();
        if (targettrans != null)
        {
            target = targettrans.GetComponentInChildren<Jg_Penhuo_liandong>();
        }
        eff_huo.Stop();
    }
    /// <summary>
    /// Guards eff_huo.Play so the effect starts once per burn; Stop resets it to 0.
    /// </summary>
    int i = 0;
    // Update is called once per frame
    void Update()
    {
        switch (type)
        {
            case Penhuo_State.attack:
                if (isOpen)
                {
                    if (Mathf.Abs(battlePlayer.transform.position.z-transform.position.z)<1)
                    {
                        Penhuo();
                    }
                }
                break;
            case Penhuo_State.idle:
                Stop();
                break;
            default:
                break;
        }
        
    }

    public override void activation()
    {
        isOpen = true;
    }

    private void Penhuo()
    {
        box.enabled = true;
        if (i==0)
        {
            eff_huo.Play();
            i = 1;
        }       
        time_penhuo += Time.deltaTime;
        if (time_penhuo >= time_penhuoMax)
        {
            time_penhuo = 0;
            SetState(Penhuo_State.idle);
        }
    }

    private void Stop()
    {
        box.enabled = false;
        eff_huo.Stop();
        i = 0;
        time_interval += Time.deltaTime;
        // With no targettrans this condition never holds, so the jet stays idle after its first
        // burn; otherwise the partner is opened every frame until the player comes near.
        if (time_interval >= time_intervalMax&&targettrans!=null)
        {
            target.TargetOpen();
            isOpen = false;
            if (Mathf.Abs(battlePlayer.transform.position.z - transform.position.z) < 1)
            {
                time_interval = 0;
                SetState(Penhuo_State.attack);
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag==MyData.Tag.Player.ToString())
        {
            BattlePlayer battle = other.GetComponent<BattlePlayer>();
            battle.UnAttack(DataOrgan.Instant.getAtk(4), BattlePlayer.HitType.none);
        }
    }

    public void TargetOpen()
    {
        isOpen = true;
    }
    private void SetState(Penhuo_State state)
    {
        // Returning on the same state keeps CrossFade from restarting the clip named after the
        // state.
        if (type == state)
            return;

        type = state;
        anima.CrossFade(state.ToString());
    }
}

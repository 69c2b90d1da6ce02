/*
 * Breakable box moved by a CharacterController. Update applies gravity and any thrown horizontal
 * speed, and hides the box when the player is more than 3 units away in z. Player attacks, certain
 * weapon tags, or an airborne hit on an enemy play the effect, hide the visual child and destroy
 * the box 0.2 seconds later. A running, grounded player inside the trigger registers the box
 * through OnNearBox, and outside code can throw it with setThrow or pause its own movement with
 * setUseControl.
 */
using System.Collections;
using UnityEngine;

public class TuiXiangziControl : OrganBase {
    [HideInInspector]
    public CharacterController xiangzicharactercontrol;
    private Vector3 xiangzidirection_move = Vector3.zero;
    [HideInInspector]
    public Vector3 xiangzidirection_gravity = Vector3.zero;
    private float waitTime;
    private bool isUseControl = true;
    private Renderer renderer;
    private Jg_xiangziTrigger trigger;
    public ParticleSystem eff;
    private BattlePlayer bear;
    /// <summary>
    /// Keeps the break effect from playing more than once from OnTriggerStay.
    /// </summary>
    private int i;
    public override void Init()
    {
        base.Init();

        ID = 21;

        transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }
    void Start()
    {
        Init();
        bear = StageManager.Instance.GetPlayer();
        renderer = GetComponentInChildren<Renderer>();
        xiangzicharactercontrol = GetComponent<CharacterController>();
        trigger = transform.GetChild(2).GetComponent<Jg_xiangziTrigger>();
    }
    private void Update()
    {
        if (Mathf.Abs(bear.transform.position.z - transform.position.z) > 3)
        {

            renderer.enabled = false;
        }
        else
        {
            renderer.enabled = true;
        }
        if (isUseControl)
        {
            if (!xiangzicharactercontrol.isGrounded)
            {
                // Falling speed grows by 30 units per second per second while the box is in the
                // air.
                xiangzidirection_gravity.y -= 30 * Time.deltaTime;
            }

            waitTime -= Time.deltaTime;
            // Horizontal speed from a throw is kept for at least waitTime seconds and is then
            // cleared once the box is on the ground.
            if (waitTime <= 0 && xiangzicharactercontrol.isGrounded)
            {
                xiangzidirection_gravity.x = 0;
            }
            xiangzicharactercontrol.Move(xiangzidirection_gravity * Time.deltaTime);
        }    
    }
    public void OnTriggerEnter(Collider other)
    {
            if (other.tag == MyData.Tag.PlayerAttack.ToString() || other.tag == MyData.Tag.weaponGouZhua.ToString()|| other.tag==MyData.Tag.Jg_Chongsheng.ToString())
            {
              eff.Play();
                transform.GetChild(0).gameObject.SetActive(false);
                StartCoroutine(Des());
            }
        if (other.tag == MyData.Tag.Enemy.ToString())
        {
            // An airborne box that hits an enemy breaks and deals 10; a grounded one only stops
            // the player's horizontal movement.
            if (!xiangzicharactercontrol.isGrounded)
            {
                eff.Play();
                transform.GetChild(0).gameObject.SetActive(false);
                StartCoroutine(Des());
                other.GetComponent<EnemyBase>().UnAttack(10);
            }
            else
            {
                bear.moveDirection.x = 0;
            }
        }
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {

           


           
            // If the trigger child reports contact and the player is not in JXZ, the player
            // standing in the trigger breaks the box.
            if (trigger.xiangziTrigger && bear.GetCurrentSkin().FSM.CurrentStateName != U_STATE.JXZ)
            {
               
                if (i == 0)
                {
                    eff.Play();
                    i = 1;
                }
                xiangzicharactercontrol.enabled = false;
                transform.GetChild(0).gameObject.SetActive(false);
                StartCoroutine(Des());

            }
           
            else if (xiangzicharactercontrol.isGrounded && bear.GetCurrentSkin().FSM.CurrentStateName == U_STATE.RUN)
            {
                StartCoroutine(Tuixiangzi());    
            }
        }    
    }
    IEnumerator Tuixiangzi()
    {
        // Waits one frame before flagging the box to the player.
        yield return 0;
        bear.triggerData.triggerCase = true;
        bear.OnNearBox(this);
    }
    IEnumerator Des()
    {
        yield return new WaitForSeconds(0.2f);
        i = 0;
        bear.triggerData.isyl_trigger = false;
        Destroy(gameObject);
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            StageManager.Instance.GetPlayer().triggerData.triggerCase = false;
        }
    }

    //外面使用的接口
    public void setUseControl(bool isUseControl)
    {
        this.isUseControl = isUseControl;
    }

    //外面使用的接口
    public void setThrow(int dir,float power = 1)
    {
        // Example: dir -1 and power 2 give x -6 and y 7. Gravity uses up the upward speed after
        // about 7/30 ≈ 0.23 s.
        xiangzidirection_gravity.x = dir*3*power;
        xiangzidirection_gravity.y = 7;
        waitTime = 0.5f;
        setUseControl(true);
    }
}

/*
 * Physics ball that the player can push. Each frame, Update limits the rigidbody's velocity on
 * each axis to ±tempPower, keeps a separate trigger body one unit above the ball and allows
 * rotation only about z. While the player stays in the trigger, the ball is pushed away from the
 * player and the limit drops from speedMax to speedMax2; leaving the trigger restores it.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerBall : OrganBase
{
    public enum Type_N
    {
        Normal,
        Especial
    }
    public enum Type_force
    {
        YMC,
        WMC
    }
    private Vector3 speedMax = new Vector3(5f, 20, 0);
    private Vector3 speedMax2 = new Vector3(2f, 25, 0);
    private Vector3 tempPower;
    [HideInInspector]
    public int m_attack = 10;
    [HideInInspector]
    public Rigidbody rig;
    public Type_N type_n = Type_N.Normal;
    //设置的触发器
    public Rigidbody trigger;
    public float force = 1f;
    [Header("选择有无摩擦力")]public Type_force type = Type_force.WMC;
    private bool isgo;
    private Vector3 velocity = Vector3.zero;
    private SphereCollider box;
    private BattlePlayer player;
    public override void Init()
    {
        base.Init();
        ID = 7;
        base.transform.GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }

    public void Awake()
    {
        tempPower = speedMax;
        rig = GetComponent<Rigidbody>();
        box = GetComponents<SphereCollider>()[1];
    }

    // Use this for initialization
    void Start()
    {
        Init();
        if (type == Type_force.WMC)
        {
            rig.angularDrag = 0;
        }
        else
        {
            rig.angularDrag = 0.05f;
        }
    }
    private void Update()
    {
        // The player is looked up lazily once the battle has started.
        if (player == null && BattleManage.Instant.battleData.battleState == BattleState.Battle)
        {
            player = StageManager.Instance.GetPlayer();

            if (player == null)
                return;
        }

        velocity = Vector3.zero;
        if (rig.velocity.x < -tempPower.x)
        {
            velocity.x = -tempPower.x;
        }
        else if (rig.velocity.x > tempPower.x)
        {
            velocity.x = tempPower.x;
        }
        else
        {
            // For the Especial type inside the limit, x stays zero until isgo is set and is then
            // held at +tempPower.x. The Normal type keeps its current x speed.
            if (type_n == Type_N.Especial)
            {
                if (isgo)
                {
                    velocity.x = tempPower.x;
                }
            }
            else
            {
                velocity.x = rig.velocity.x;
            }
        }
        // Example: with speedMax, a fall at y -30 is cut to -20, while one at -12 is kept.
        if (rig.velocity.y < -tempPower.y)
        {
            velocity.y = -tempPower.y;
        }
        else if (rig.velocity.y > tempPower.y)
        {
            velocity.y = tempPower.y;
        }
        else
        {
            velocity.y = rig.velocity.y;
        }
        rig.velocity = velocity;

        trigger.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, trigger.transform.position.z);
        // Removes any rotation about x or y.
        transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z);
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {

            player.OnPushBox(this);
            isgo = true;
            tempPower = speedMax2;
            // If the player is left of the ball, dir is 1 and the push goes to the right. The
            // force is applied on every physics step the player stays inside.
            int dir = other.transform.position.x < transform.position.x ? 1 : -1;
            rig.AddForce(Vector3.right * force * dir);

        }

    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            tempPower = speedMax;
            player.OnExitBox();
        }
    }

}

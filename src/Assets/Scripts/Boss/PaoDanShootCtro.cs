/*
 * Flies a shell toward a ground point given to SetInit, which records the starting distance and
 * starts the Shoot coroutine. Each frame the shell faces the point, tilts by an angle that shrinks
 * as it closes in, and steps forward. It ends with an explosion effect when its five second
 * countdown in Update runs out, or when it touches the player, a player attack, or an enemy not
 * named RightArmy. Touching the map only spawns a landing effect.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class PaoDanShootCtro : MonoBehaviour
{
    public GameObject effect;//炮弹爆炸特效
    public GameObject landEffect;
    //炮弹发射时，计算炮弹的终点
    public Vector3 destination;
    public float speed = 10.0f;
    //炮弹距离目标的距离
    private float distanceToTarget;
    private bool move = true;
    private float hp=6;

    private int attack;

    void Start()
    {

    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            CreatEffect(this.transform);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Seconds left before the shell explodes by itself, counted down in Update whether or not it
    /// has reached its destination.
    /// </summary>
    private float timer = 5;
    void OnTriggerEnter(Collider other)
    {

        // The map hit only spawns a short landing effect and does not remove the shell.
        if (other.gameObject.tag == MyData.Tag.Map.ToString())
        {//碰到地面特效，播放爆炸特效
            GameObject effect = Instantiate(landEffect);
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = this.transform.position;
            Destroy(effect,1f);
        }
        if (other.tag == MyData.Tag.Player.ToString())
        {//碰到玩家，扣血并销毁
            BattlePlayer player = other.GetComponent<BattlePlayer>();
            // Half the attack passed to SetInit, e.g. atk 30 gives 15, with the push opposite the
            // player's facing.
            player.UnAttack((int)(attack*0.5f),player.GetDirection()*-1);
            CreatEffect(this.transform);
            Destroy(this.gameObject);
        }

        if (other.gameObject.tag == MyData.Tag.PlayerAttack.ToString())
        {
            CreatEffect(this.transform);
            Destroy(this.gameObject);
        }

        // Enemy-tagged colliders end the shell unless the object is named RightArmy.
        if (other.tag == MyData.Tag.Enemy.ToString()&&other.gameObject.name!="RightArmy")
        {
            CreatEffect(this.transform);
            Destroy(this.gameObject);
        }
    }


    /// <summary>
    /// 发射
    /// </summary>
    /// <param name="target">打击的目标点</param>
    /// <param name="atk">攻击力</param>
    public void SetInit(Vector3 target,int atk = 0)
    {
        this.attack = atk;
        this.destination = target; //目标点
        //计算出目标点与当前位置的距离差值
        distanceToTarget = Vector3.Distance(this.transform.position, destination);
        StartCoroutine(Shoot());
    }
    private IEnumerator Shoot()
    {
        while (move)
        {
            Vector3 targetPos = destination;
            //当前物体看向targetPos
            transform.LookAt(targetPos);
            //炮弹从发射到落地倾斜角度控制=========
            float angle = Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / distanceToTarget) * 45;
            //将倾斜角度钳制在-42到42之间
            transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);
            //=================================
            float currentDist = Vector3.Distance(transform.position, destination);
            // Within half a unit the loop stops after this frame's last step, and the shell waits
            // at the target until the timer or a trigger removes it.
            if (currentDist < 0.5f)
            {
                move = false;
            }
            // 求出炮弹位移
            transform.Translate( Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));
            yield return null;
        }
    }
    void CreatEffect(Transform trans)
    {
        GameObject effect_ = Instantiate(effect);
        effect_.transform.localScale = Vector3.one;
        effect_.transform.localPosition = trans.position;
        Destroy(effect_,2.0f);
    }
}

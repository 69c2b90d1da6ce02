/*
 * Awake caches the child Animation, the CharacterController and the global gravity, and Start
 * fetches the player and reads attack from DataEnemy, so that table must be loaded before Start.
 * Subclasses override the empty virtual hooks for hits, movement and trigger zones. A cleaner
 * weapon hit stores the player's CleanerBear and resets currentMoveStage to startUp for subclass
 * logic to act on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 怪物基类
/// </summary>
public class EnemyBase : MonoBehaviour
{
    //怪物id 对应怪物表的行
    public int id;
    public float hp;
    public float hpMax;
    public int atkBase;
    public float speed;
    public Vector3 enemyDirection;
    public float gravity;
    public CharacterController enemycharacterControl;
    public Animation animation;
    //当前播放的动作
    public ActionStateEnemy state;
    public BattlePlayer battlePlayer;
    //影子 被吸走时关闭
    public GameObject ShadowCaster;
    //吸住怪物的吸尘器熊
    public CleanerBear cleanerBearBase;
    public MoveStage currentMoveStage;
    public bool isKillByCleaner;

    //1朝右 -1朝左
    private int enemyDir = 1;

    public virtual void Awake()
    {
        animation = GetComponentInChildren<Animation>();
        enemycharacterControl = GetComponent<CharacterController>();
        gravity = FrameworkInit.gravity;
    }

    public virtual void Start()
    {
        battlePlayer = StageManager.Instance.GetPlayer();
        // id selects the enemy table row and levelType the entry within it; an out-of-range value
        // throws.
        atkBase = DataEnemy.Instant.getAtk(id, GameBean.levelType);
    }

    //被吸尘器吸到 由怪物自己的OnTriggerEnter处理的怪物不会走到这里
    void OnTriggerEnter(Collider other)
    {
        // Only reacts when getBearID returns 6; with any other value the cleaner hit is ignored
        // here.
        if (other.tag == MyData.Tag.weaponXiChenQi.ToString() && GameRunSetting.getBearID() == 6)
        {
            DoSomethingHitByCleaner();
        }
    }

    public void SetEnemyDir(int dir)
    {
        enemyDir = dir;
        // Direction 1 faces yaw 0; any other value is stored as given and yaws 180 degrees.
        transform.eulerAngles = new Vector3(0, dir == 1 ? 0 : 180, 0);
    }

    public int GetEnemyDir()
    {
        return enemyDir;
    }

    //正在播放的动作不会从头播
    public void SetState(ActionStateEnemy s)
    {
        state = s;
        // Clip names must match the enum names exactly, since the state is converted with
        // ToString.
        animation.CrossFade(s.ToString());
    }

    //死亡动作播完
    public bool isDead_stateOver()
    {
        // Reports true once the current state's clip is no longer playing.
        return !animation.IsPlaying(state.ToString());
    }

    //飘血数字
    public void CreatHitText(Canvas canvas, int value)
    {
        GameObject obj = new GameObject("hitText", typeof(RectTransform));
        obj.transform.SetParent(canvas.transform, false);
        obj.AddComponent<Text>().text = "-" + value;
        // The rise of one unit and the Destroy delay share 0.8 seconds, so the text vanishes as it
        // finishes moving.
        obj.transform.DOLocalMoveY(obj.transform.localPosition.y + 1, 0.8f);
        Destroy(obj, 0.8f);
    }

    //被石头砸飞出地图
    public void StoneHitFlyOutSide()
    {
        enemycharacterControl.Move(enemyDirection * Time.deltaTime * 2);
        // Gravity bends the path each frame: with gravity 10, y drops by 10 per second, while
        // movement is scaled by twice deltaTime.
        enemyDirection.y -= Time.deltaTime * gravity;
    }

    //受到攻击 各怪物自己处理
    public virtual void UnAttack(int attack)
    {
    }

    public virtual void move()
    {
    }

    public virtual int getATK()
    {
        return atkBase;
    }

    //玩家进入攻击区域
    public virtual void PlayerEnterTriggerBox()
    {
    }

    public virtual void PlayerStayTriggerBox()
    {
    }

    public virtual void PlayerExitTriggerBox()
    {
    }

    //玩家进入发现区域
    public virtual void PlayerEnterFaXianBox()
    {
    }

    public virtual void PlayerExitFaXianBox()
    {
    }

    //玩家踩到头顶
    public virtual void BearOnTheHead()
    {
    }

    //被滚石砸到 direction:飞出的方向
    public virtual void HitByRock(int direction)
    {
    }

    public virtual void DoSomethingHitByCleaner()
    {
        cleanerBearBase = StageManager.Instance.GetPlayer().GetComponentInChildren<CleanerBear>();
        currentMoveStage = MoveStage.startUp;
    }
}

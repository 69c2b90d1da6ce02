/*
 * A base skin for each bear. Awake finds the Animation and parent BattlePlayer and builds a
 * UnitFSM holding every player state, starting in IDLE. Each frame, Update ticks the FSM only
 * while the player is alive and the battle state is Battle. Subclasses override IsUseWeapon and
 * OnGouZhuaMouseColl, and BattlePlayer reaches the active skin through weapons[curWeapon].
 */
using UnityEngine;

/// <summary>
/// 熊的皮肤基类 木棍熊 爪子熊 雨伞熊 吸尘器熊 各自带动画和状态机
/// </summary>
public class BearSkin : MonoBehaviour
{
    public Animation animation;
    public UnitFSM FSM;
    public BattlePlayer battlePlayer;
    //武器的攻击判定 攻击时打开
    public GameObject attackBox;
    public WeaponData weaponData = new WeaponData();

    public virtual void Awake()
    {
        if (animation == null)
        {
            animation = GetComponent<Animation>();
        }
        battlePlayer = GetComponentInParent<BattlePlayer>();
        // The FSM is built on the BattlePlayer's GameObject, which states use to find BattlePlayer
        // in EnterState.
        FSM = new UnitFSM(battlePlayer.gameObject);
        FSM.AddState(U_STATE.IDLE, new StateIdle(FSM));
        FSM.AddState(U_STATE.XXDJ, new StateXiuxian(FSM));
        FSM.AddState(U_STATE.RUN, new StateRun(FSM));
        // The JUMP variant is fixed at Awake from the bear id, and BattlePlayer.Locking casts
        // based on this choice.
        FSM.AddState(U_STATE.JUMP, GameRunSetting.getBearID() == (int)BearType.umbrella ? (IState)new StateUmbrellaJump(FSM) : new StateJump(FSM));
        FSM.AddState(U_STATE.ATTACK, new StateAttack(FSM));
        FSM.AddState(U_STATE.JUMP_ATTACK, new StateJumpAttack(FSM));
        FSM.AddState(U_STATE.YUSAN, new StateYuSan(FSM));
        FSM.AddState(U_STATE.XIADUN, new StateXiadun(FSM));
        FSM.AddState(U_STATE.XIADUNCHONGCHU, new StateXiachan(FSM));
        FSM.AddState(U_STATE.TIZI, new StateTizi(FSM));
        FSM.AddState(U_STATE.XIATZ, new StateXiaTizi(FSM));
        FSM.AddState(U_STATE.DAPAO, new StateDaPao(FSM));
        FSM.AddState(U_STATE.DO_PATH, new StateDoPath(FSM));
        FSM.AddState(U_STATE.PQ, new StatePQ(FSM));
        FSM.AddState(U_STATE.SL, new StateSL(FSM));
        FSM.AddState(U_STATE.CHUANSONGMEN, new StateChuanSongMen(FSM));
        FSM.AddState(U_STATE.STORY, new StateStory(FSM));
        FSM.AddState(U_STATE.GANGSI, new StateGangsi(FSM));
        FSM.AddState(U_STATE.HUATI, new StateHuati(FSM));
        FSM.AddState(U_STATE.CENGJI, new StateCengji(FSM));
        FSM.AddState(U_STATE.TXZ, new StateTuiXiangzi(FSM));
        FSM.AddState(U_STATE.JXZ, new StateJuXiangzi(FSM));
        FSM.AddState(U_STATE.DIAOHUAN, new StateDiaoHuan(FSM));
        // Entering IDLE runs IState.EnterState, which calls battlePlayer.GetCurrentSkin(), so the
        // weapons array must already be set.
        FSM.ChangeState(U_STATE.IDLE);
    }

    public virtual void Update()
    {
        if (!battlePlayer.isDead() && BattleManage.Instant.battleData.battleState == BattleState.Battle)
        {
            FSM.Update();
        }
    }

    //这个熊能否用这个武器的机关(吊环要爪子)
    public virtual bool IsUseWeapon(int id)
    {
        // FalculaBear overrides this to accept id 1.
        return false;
    }

    //爪子勾住吊环
    public virtual void OnGouZhuaMouseColl(Organ_DiaoHuan d)
    {
    }
}

public class WeaponData
{
    //爪子: 吊环的摆动幅度
    public float power = 139;
}

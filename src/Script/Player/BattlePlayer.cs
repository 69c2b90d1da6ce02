using UnityEngine;

/// <summary>
/// 战斗中的玩家 Player标签 带CharacterController
/// </summary>
public class BattlePlayer : MonoBehaviour
{
    public enum HitType
    {
        none,
    }

    public RoleInfo roleInfo = new RoleInfo();
    public TriggerData triggerData = new TriggerData();
    public Vector3 moveDirection;
    public float speed = 8;
    public float jumpSpeed = 16;
    public float gravity;
    //二段跳
    public bool isCanJump2;
    public int curWeapon;
    //各武器对应的熊 0木棍 1爪子 2雨伞 3吸尘器
    public BearSkin[] weapons;
    public CharacterController characterController;

    private int direction = 1;
    private int unAttackCount;
    private bool isInThePathDoTween;

    void Awake()
    {
        gravity = FrameworkInit.gravity;
        characterController = GetComponent<CharacterController>();
        isCanJump2 = GameRunSetting.getBearID() == (int)BearType.umbrella;
    }

    public int GetWeapon()
    {
        return curWeapon;
    }

    public BearSkin GetCurrentSkin()
    {
        return weapons[curWeapon];
    }

    public bool isDead()
    {
        return roleInfo.roleState == RoleState.Death;
    }

    public int GetDirection()
    {
        return direction;
    }

    //1朝右 -1朝左
    public void SetDirection(int dir)
    {
        direction = dir;
        transform.eulerAngles = new Vector3(0, 90 * dir, 0);
    }

    //t在主角右边返回1 左边返回-1
    public int CheckHorizontal(Transform t)
    {
        return t.position.x > transform.position.x ? 1 : -1;
    }

    //踩怪的伤害
    public int GetAttack2()
    {
        return GameBean.heroAttLv[GameRunSetting.getBearID()] * 10;
    }

    public int getAtk()
    {
        return GameBean.heroAttLv[GameRunSetting.getBearID()] * 10;
    }

    //踩到怪物头顶后弹起
    public void Stampede()
    {
        moveDirection.y = jumpSpeed;
        GetCurrentSkin().FSM.ChangeState(U_STATE.JUMP);
    }

    public int GetMoveDirectionX(float x)
    {
        return x > 0 ? 1 : x < 0 ? -1 : 0;
    }

    public bool IsOnGround()
    {
        return characterController.isGrounded;
    }

    //脚下不远处有地面
    public bool IsNearGround()
    {
        RaycastHit hit;
        return Physics.Raycast(transform.position + Vector3.up * 0.5f, Vector3.down, out hit, 1f, 1 << LayerMask.NameToLayer("Map"));
    }

    public bool GetIsInThePathDoTween()
    {
        return isInThePathDoTween;
    }

    //被机关弹起 落地前不能转向
    public void Locking(MonoBehaviour obj)
    {
        IState jump = GetCurrentSkin().FSM.GetState(U_STATE.JUMP);
        if (jump is StateJump)
        {
            ((StateJump)jump).LockTurnning = true;
        }
        else
        {
            ((StateUmbrellaJump)jump).LockTurnning = true;
        }
    }

    public void OnGoTizi(Tizicontrol t)
    {
        ((StateXiaTizi)GetCurrentSkin().FSM.GetState(U_STATE.XIATZ)).tizi = t;
    }

    public void Drill(Jg_XiaChanDong d)
    {
        ((StateXiadun)GetCurrentSkin().FSM.GetState(U_STATE.XIADUN)).Drill = d;
    }

    //吊环
    public void setInDiaoHuan()
    {
        GetCurrentSkin().FSM.ChangeState(U_STATE.DIAOHUAN);
    }

    //dir 攻击者所在的一侧 主角转向它
    public void UnAttack(int atk, int dir)
    {
        if (isDead() || unAttackCount > 0)
        {
            return;
        }
        SetDirection(dir);
        UnAttack(atk, HitType.none);
    }

    public void UnAttack(int atk, HitType type)
    {
        if (isDead() || unAttackCount > 0)
        {
            return;
        }
        GameHUDControl.Instance.setHeroHp(-atk);
        if (GameHUDControl.Instance.getHeroHp() <= 0)
        {
            roleInfo.roleState = RoleState.Death;
            moveDirection = Vector3.zero;
            SetPlayerAnimation(ActionState.guankashibai01);
        }
    }

    //受击后短暂无敌
    public void setUnAttackCount()
    {
        unAttackCount = 1;
        Invoke("clearUnAttackCount", 1f);
    }

    void clearUnAttackCount()
    {
        unAttackCount = 0;
    }

    public void SetPlayerAnimation(ActionState state)
    {
        SetPlayerAnimation(state.ToString());
    }

    public void SetPlayerAnimation(string clip)
    {
        GetCurrentSkin().animation.CrossFade(clip, 0.1f);
    }

    //打败boss 过关
    public void OnBossEnd()
    {
        Invoke("bossWin", 2f);
    }

    void bossWin()
    {
        GameHUDControl.Instance.openWin();
    }

    //复活
    public void resetLife()
    {
        roleInfo.roleState = RoleState.Idel;
        GameHUDControl.Instance.setHeroHp(int.MaxValue / 2);
        setUnAttackCount();
        GetCurrentSkin().FSM.ChangeState(U_STATE.IDLE);
    }

    //只有待机状态可以使用道具
    public bool getIsCanUseItem()
    {
        return GetCurrentSkin().FSM.CurrentStateName == U_STATE.IDLE;
    }

    public bool isPlayerPlayItem(int type)
    {
        if (type == 0)
        {
            return Object.FindObjectOfType<Organ_CameraBrowseMap>().getPathPlay();
        }
        return Organ_GemAuxiliary.Instance != null && Organ_GemAuxiliary.Instance.isPlaying();
    }

    //引路鸽 镜头沿路径飞一遍地图
    public void setItem_niao()
    {
        Object.FindObjectOfType<Organ_CameraBrowseMap>().PathPlay();
    }

    //引路鸽飞完后 多功能按钮恢复
    public int getDuoGongNeng()
    {
        return GameHUDControl.Instance.getDuogongnengType();
    }
}

public class RoleInfo
{
    public RoleState roleState = RoleState.Idel;
}

public class TriggerData
{
    public bool teiggerAttack;
    public bool triggerDaPao;
    public bool triggerRings;
    public bool triggerLadder;
    public bool xiatizi;
    public bool insideChuanSongMen;
}

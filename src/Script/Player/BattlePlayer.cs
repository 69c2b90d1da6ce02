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
    public int curWeapon;
    //各武器对应的熊 0木棍 1爪子 2雨伞 3吸尘器
    public BearSkin[] skins;
    public CharacterController characterController;

    private int direction = 1;
    private MonoBehaviour lockObj;
    private int unAttackCount;
    private bool playItemNiao;

    void Awake()
    {
        gravity = FrameworkInit.gravity;
        characterController = GetComponent<CharacterController>();
    }

    void Update()
    {
        if (isDead() || characterController == null)
        {
            return;
        }
        moveDirection.y -= gravity * Time.deltaTime;
        characterController.Move(moveDirection * Time.deltaTime);
        if (characterController.isGrounded && moveDirection.y < 0)
        {
            moveDirection.y = 0;
            lockObj = null;
        }
    }

    public int GetWeapon()
    {
        return curWeapon;
    }

    public BearSkin GetCurrentSkin()
    {
        return skins[curWeapon];
    }

    public bool isDead()
    {
        return roleInfo.roleState == RoleState.Death;
    }

    public int GetDirection()
    {
        return direction;
    }

    public void SetDirection(int dir)
    {
        direction = dir;
    }

    //被机关锁定 落地前不受控制
    public void Locking(MonoBehaviour obj)
    {
        lockObj = obj;
    }

    public bool IsLocked()
    {
        return lockObj != null;
    }

    //被击退 dir为击退方向
    public void UnAttack(int atk, int dir)
    {
        if (isDead() || unAttackCount > 0)
        {
            return;
        }
        moveDirection.x = dir * speed;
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

    public void resetLife()
    {
        roleInfo.roleState = RoleState.Idel;
        GameHUDControl.Instance.setHeroHp(int.MaxValue / 2);
        setUnAttackCount();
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
            return playItemNiao;
        }
        return Organ_GemAuxiliary.Instance != null && Organ_GemAuxiliary.Instance.isPlaying();
    }

    public void setItem_niao()
    {
        playItemNiao = true;
    }
}

public class RoleInfo
{
    public RoleState roleState = RoleState.Idel;
}

public class TriggerData
{
    public bool insideChuanSongMen;
}

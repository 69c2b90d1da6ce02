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
        // Gravity is copied rather than read from the global each frame, so Launch can override it
        // for one flight; StateDaPao.ExitState restores it.
        gravity = FrameworkInit.gravity;
        characterController = GetComponent<CharacterController>();
        // Only the umbrella bear id (5) can double jump. This is decided once, so
        // GameRunSetting.setBearID must run before Awake.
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
        // Yaw is 90 for dir 1 (right) and -90 for dir -1 (left).
        transform.eulerAngles = new Vector3(0, 90 * dir, 0);
    }

    //t在主角右边返回1 左边返回-1
    public int CheckHorizontal(Transform t)
    {
        // Equal x counts as left (-1).
        return t.position.x > transform.position.x ? 1 : -1;
    }

    //踩怪的伤害
    public int GetAttack2()
    {
        // Damage is the hero's attack level times 10, so level 3 gives 30; getAtk uses the same
        // formula.
        return GameBean.heroAttLv[GameRunSetting.getBearID()] * 10;
    }

    public int getAtk()
    {
        return GameBean.heroAttLv[GameRunSetting.getBearID()] * 10;
    }

    //踩到怪物头顶后弹起
    public void Stampede()
    {
        // Only the vertical speed is replaced; horizontal motion carries into the JUMP state.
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
        // The ray starts 0.5 above the pivot and is 1 long, so only "Map" layer ground within 0.5
        // below the pivot counts.
        return Physics.Raycast(transform.position + Vector3.up * 0.5f, Vector3.down, out hit, 1f, 1 << LayerMask.NameToLayer("Map"));
    }

    public bool GetIsInThePathDoTween()
    {
        return isInThePathDoTween;
    }

    //被机关弹起 落地前不能转向
    public void Locking(MonoBehaviour obj)
    {
        // BearSkin registers JUMP as StateUmbrellaJump for the umbrella bear and as StateJump
        // otherwise, so the else branch's cast matches that registration.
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
        // The guard comes before SetDirection, so a dead or invincible player does not turn toward
        // the attacker.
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
        // Damage is passed as a negative HP change. Neither overload sets unAttackCount;
        // invincibility only comes from setUnAttackCount.
        GameHUDControl.Instance.setHeroHp(-atk);
        if (GameHUDControl.Instance.getHeroHp() <= 0)
        {
            // Death zeroes movement. From then on BearSkin.Update stops ticking the FSM until
            // resetLife.
            roleInfo.roleState = RoleState.Death;
            moveDirection = Vector3.zero;
            SetPlayerAnimation(ActionState.guankashibai01);
        }
    }

    //受击后短暂无敌
    public void setUnAttackCount()
    {
        unAttackCount = 1;
        // Invoke calls the method by name, so renaming clearUnAttackCount silently breaks it. A
        // second call 0.5 s after the first still ends the invincibility at the first call's 1 s
        // mark.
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
        // The win panel opens 2 seconds later through a by-name Invoke of bossWin.
        Invoke("bossWin", 2f);
    }

    void bossWin()
    {
        GameHUDControl.Instance.openWin();
    }

    //复活
    public void resetLife()
    {
        // State is restored first so isDead turns false. The large HP change, the 1-second
        // invincibility and IDLE then follow.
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
            // Type 0 needs an Organ_CameraBrowseMap in the scene. Every other type asks the gem
            // helper and returns false when it is absent.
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

    #region 机关
    //大炮的动画
    public Animation dapao_animation;
    //所在的机关
    public Jg_ChuanSongMen chuanSongMen;
    public GangsiControl gangsi;
    public NeiceControl neice;
    public Jg_CengjiControl cengji;
    public Jg_PaQiang_new paQiang;
    public BearPath bearPath;
    public BearPathDoTween bearPathDoTween;
    public Organ_BaoshiControl baoShi;
    public Organ_DiaoHuan diaoHuan;
    //推着的箱子(或滚球)
    public TuiXiangziControl xiangzi;
    public CharacterController pushBody;
    private New_Huamian1 huamian1;
    private New_Huamian2 huamian2;
    private Huamian1control mian1;
    private Huamian2Control mian2;
    private bool isInThePath;

    //弹床/弹簧 按机关算好的速度和重力飞向目标 落地前不受控制
    public void OnEnterJumpbed(Jg_TanChuang t)
    {
        Launch(t.FixedJumpForce, t.Gravity);
    }

    public void OnEnterJumpbed(Organ_JumpBed t)
    {
        Launch(t.FixedJumpForce, t.Gravity);
    }

    void Launch(Vector3 force, float g)
    {
        GetCurrentSkin().FSM.ChangeState(U_STATE.DAPAO);
        moveDirection = force;
        // The override stays in force until StateDaPao.ExitState resets gravity from
        // FrameworkInit.
        gravity = g;
    }

    //进大炮 跳跃转为被打出去 炮口播放发射
    public void LockingPao(Jiguan_Dapao pao)
    {
        // The flag follows whether a cannon was passed. The muzzle animation only plays for a
        // non-null cannon.
        triggerData.triggerDaPao = pao != null;
        if (pao != null)
        {
            dapao_animation.CrossFade(ActionStatePao.attack01.ToString());
        }
    }

    //推球
    public void OnPushBox(PlayerBall ball)
    {
        if (GetCurrentSkin().FSM.CurrentStateName == U_STATE.RUN)
        {
            SetPlayerAnimation(ActionState.tuixiangzi01);
        }
    }

    public void OnExitBox()
    {
        if (GetCurrentSkin().FSM.CurrentStateName == U_STATE.RUN)
        {
            SetPlayerAnimation(ActionState.run01);
        }
    }

    public void OnNearBox(TuiXiangziControl box)
    {
        // A box is kept in xiangzi, while a ball clears it, so xiangzi only ever refers to a box.
        xiangzi = box;
        Push(box.xiangzicharactercontrol);
    }

    public void OnNearGunqiu(Jg_Gunqiu_xin gunqiu)
    {
        xiangzi = null;
        Push(gunqiu.xiangzicharactercontrol);
    }

    public void OnPushBox_wai(Jg_TuiGunqiu t)
    {
        OnNearGunqiu(t.GetComponentInParent<Jg_Gunqiu_xin>());
    }

    //跑着碰到就推
    void Push(CharacterController body)
    {
        pushBody = body;
        // pushBody is always stored, but the push state only starts while running.
        if (GetCurrentSkin().FSM.CurrentStateName == U_STATE.RUN)
        {
            GetCurrentSkin().FSM.ChangeState(U_STATE.TXZ);
        }
    }

    //钢丝 跳起抓住
    public void OnGoGuangsi(GangsiControl g)
    {
        gangsi = g;
        // The wire is always stored, but grabbing only happens from the JUMP state.
        if (GetCurrentSkin().FSM.CurrentStateName == U_STATE.JUMP)
        {
            GetCurrentSkin().FSM.ChangeState(U_STATE.GANGSI);
        }
    }

    public void OnGoNeice(NeiceControl n)
    {
        neice = n;
    }

    //所在的换层区域 1画面1 2画面2 0不在
    public int Huamian()
    {
        // Zone 1 takes priority when references for both zones are set.
        if (huamian1 != null || mian1 != null)
        {
            return 1;
        }
        return huamian2 != null || mian2 != null ? 2 : 0;
    }

    public void Huamian1(New_Huamian1 h)
    {
        huamian1 = h;
    }

    public void Huamian2(New_Huamian2 h)
    {
        huamian2 = h;
    }

    public void Mian1(Huamian1control h)
    {
        mian1 = h;
    }

    public void Mian2(Huamian2Control h)
    {
        mian2 = h;
    }

    public void Cengji(Jg_CengjiControl c)
    {
        cengji = c;
    }

    public void OnClimbWall(Jg_PaQiang_new q)
    {
        paQiang = q;
    }

    public void ChuanSongMen(Jg_ChuanSongMen c)
    {
        chuanSongMen = c;
    }

    //传送带 带着熊走
    public void OnStateIdle(Jg_one_way w)
    {
        InputManager.chuansongdai = true;
        // zheng moves right by speed and any other type moves left, scaled per frame by deltaTime.
        // This also sets InputManager.chuansongdai.
        characterController.Move(new Vector3(w.type == Jg_one_way.Type_chuansongdai.zheng ? w.speed : -w.speed, 0, 0) * Time.deltaTime);
    }

    public void OnBearPath(BearPath p)
    {
        bearPath = p;
    }

    public bool GetIsInThePath()
    {
        return isInThePath;
    }

    //进入路径 沿路径走
    public void setInThePath(bool b)
    {
        // True enters DO_PATH, where StateDoPath reads this flag on entry to start the ride; false
        // only clears the flag.
        isInThePath = b;
        if (b)
        {
            GetCurrentSkin().FSM.ChangeState(U_STATE.DO_PATH);
        }
    }

    public void OnBearPathDoTween(BearPathDoTween p)
    {
        bearPathDoTween = p;
    }

    public void setInThePathDoTween(bool b)
    {
        isInThePathDoTween = b;
    }

    //宝石机关 进入显示手势 离开关闭
    public void SetInBaoShi(bool isIn, Organ_BaoshiControl b)
    {
        baoShi = b;
        // b must be non-null, because DoInBaoShiOrgan calls it in both branches.
        DoInBaoShiOrgan(isIn);
    }

    public void DoInBaoShiOrgan(bool isIn)
    {
        if (isIn)
        {
            baoShi.setShowHand();
        }
        else
        {
            baoShi.setCloseHand();
        }
    }
    #endregion
}

public class RoleInfo
{
    public RoleState roleState = RoleState.Idel;
    public int weaponLevel;
}

public class TriggerData
{
    public bool teiggerAttack;
    public bool triggerDaPao;
    public bool triggerRings;
    public bool triggerLadder;
    public bool xiatizi;
    public bool insideChuanSongMen;
    public bool triggerNeiCe;
    public bool triggerCase;
    public bool isyl_trigger;
    public bool triggerWire;
    public bool triggerSlide;
    public bool is_chuansongdai;
    public bool triggerxiangzi_out;
}

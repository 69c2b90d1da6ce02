/// <summary>
/// Declares the enumerations used across the game: easing curves, layer tags, role and unit states,
/// effect kinds, messenger modes, listener names, gender, bridge directions and scripted-scenario
/// commands. None has methods; RoleState is stored as a byte, while the others use the default int.
/// </summary>
public enum EaseType
{
    /// <summary>
    /// Values count from 0 in declaration order, so inserting or reordering members changes the
    /// number of every later member.
    /// </summary>
    easeInQuad,
    easeInOutQuad,
    easeInCubic,
    easeInOutCubic,
    easeInQuart,
    easeInOutQuart,
    easeInQuint,
    easeInOutQuint,
    easeInExpo,
    easeInOutExpo,
    easeInOutCirc
}
public enum LayerTag
{
    layer1,
    layer2,
    layer3
}

public enum State
{
    TL_gather,
    TL_fight
}

public enum Type1
{
    zuo,
    you
}

/// <summary>
/// 角色状态
/// </summary>
public enum RoleState : byte
{
    //丶丶操作状态丶丶
    //待机
    Idel,
    //攻击
    Attack,
    //死亡
    Death
}

/// <summary>
/// 特效委托事件类型
/// </summary>
public enum Eff_Messenger
{
    play_eff,
    play_followEff
}


/// <summary>
/// 跟随特效类型
/// </summary>
public enum FollowEffect
{
    /// <summary>
    /// Follow_None is the only member and has value 0, so it is also the default of any unassigned
    /// FollowEffect.
    /// </summary>
    Follow_None
}

public enum EffType
{
    EFF_run_daimeng_Pre,
    EFF_run_mogu_Pre,
    EFF_baozha01_duqipao_Pre,
    EFF_enemy_shouji_Pre,
    Eff_iceBomb_Pre,
    Eff_LazerBomb_Pre,
    Eff_LazerBombAttPlayer_Pre
}


/// <summary>
/// 角色移动变速方式
/// </summary>
public enum MoveStage
{
    moveNormal,
    moveAccelerate,
    startUp,
    /// <summary>
    /// moveBegin takes startUp's value (2), so the two compare equal and a switch cannot list both
    /// as separate cases.
    /// </summary>
    moveBegin = startUp
}

public enum MessengerMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER
}

public enum ListenerType
{
    TestReturn, InitPlayer
}

/// <summary>
/// 性别
/// </summary>
public  enum Gender
{
    //未知
    UNKNOW,
    //雄性
    MALE,
    //雌性
    FEMALE
}

public enum Type_Bridge
{
    qian, hou, zuo, you
}



public enum U_STATE
{
    XXDJ,
    IDLE, RUN, JUMP, JUMP_ATTACK,

    ATTACK, YUSAN, DIE,

    XIADUNCHONGCHU, SL, DIAOHUAN, RUCHANG,

    TXZ, JXZ,

    GANGSI, XIADUN, NEICE, TIZI,

    CHUTIZI, XIATZ, HUATI,

    DAPAO,
    /// <summary>
    /// 受击
    /// </summary>
    HIT,

    CHUANSONGMEN,
    DO_PATH,
    JUMPBED,
    /** 操作目标点 闪烁移动 朝向 */
    InBaoShiMove,
    /** 平躺 */
    PQ,
    /** 传送带 */
    CHUANSONGDAI,
    STORY,
    /// <summary>
    /// The trailing comma is allowed and adds no member.
    /// </summary>
    CENGJI,
}

public enum ScritType
{
    empty,
    start,
    end,
    wait,
    talk,
    talk4obj,
    screenon,
    creat,
    creat4obj,
    creat4objxy,
    action,
    action4idle,
    dir,
    move,
    movey,
    hide,
    remove,
    cg,
    win,
    music,
    sound,
    size,
    tips,
    cameramoveto,
    cameratoobj,
    camerafollow,
    movel,
    ui,
    uistate,
    moveh,
    uiweapon,
    uiscreen,
    uiblack,
    uiimage,
    give,
    otheraction,
    waitactionend,
    setweapon,
    uitalk
}

/// <summary>
/// 玩家状态
/// </summary>
public enum U_STATE
{
    IDLE,
    RUN,
    JUMP,
    ATTACK,
    JUMP_ATTACK,
    TIZI,
    DAPAO,
    DO_PATH,
    PQ,
    SL,
    CHUANSONGMEN,
    CHUANSONGDAI,
    STORY,
    JXZ,
    XIADUN,
}

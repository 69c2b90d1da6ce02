using UnityEngine;

/// <summary>
/// 关卡管理 持有玩家和当前的熊
/// </summary>
public class StageManager : MonoBehaviour
{
    public static StageManager Instance;

    public GameObject battleBear;
    public BossBase boss;
    //场景的各层Z坐标
    public float[] Layer_Z = { 0 };

    void Awake()
    {
        Instance = this;
    }

    public BattlePlayer GetPlayer()
    {
        return battleBear != null ? battleBear.GetComponent<BattlePlayer>() : null;
    }

    //切换武器 对应切换熊的皮肤
    public void SwitchBearEvent(int weaponId)
    {
        BattlePlayer player = GetPlayer();
        for (int i = 0; i < player.skins.Length; i++)
        {
            player.skins[i].gameObject.SetActive(i == weaponId);
        }
        player.curWeapon = weaponId;
        player.GetCurrentSkin().FSM.ChangeState(U_STATE.IDLE);
    }
}

/*
 * Keeps one static instance, the current bear and the boss. Awake publishes that instance and
 * starts the battle. SwitchBearEvent shows only the skin at the weapon index and returns it to
 * idle.
 */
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
        //进入关卡 开始战斗
        BattleManage.Instant.AlterBattleData(false);
    }

    public BattlePlayer GetPlayer()
    {
        return battleBear != null ? battleBear.GetComponent<BattlePlayer>() : null;
    }

    //切换武器 对应切换熊的皮肤
    public void SwitchBearEvent(int weaponId)
    {
        // This needs battleBear to be set, because GetPlayer returns null without it. A weaponId
        // outside the weapons array deactivates every skin.
        BattlePlayer player = GetPlayer();
        player.curWeapon = weaponId;
        for (int i = 0; i < player.weapons.Length; i++)
        {
            player.weapons[i].gameObject.SetActive(i == weaponId);
        }
        player.GetCurrentSkin().FSM.ChangeState(U_STATE.IDLE);
    }
}

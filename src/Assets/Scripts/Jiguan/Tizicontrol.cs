/*
 * Ladder zone. While the player stays in the trigger, it marks the player as on a ladder and hands
 * the player this ladder. On exit it clears both and sets the player back to idle unless the
 * player is in JXZ or JUMP.
 */
using UnityEngine;

public class Tizicontrol : OrganBase
{
    [Header("爬梯子时针对z轴的偏移值")]
    public float offsetZ;
    public LayerTag layertype;
    private BattlePlayer battlePlayer;
    [HideInInspector]
    public float offsetY = -1.7f;
    public Type1 tizitype;
    public override void Init()
    {
        base.Init();

        for (int i = 0; i < base.transform.childCount; i++)
        {
            if( base.transform.GetChild(i).GetComponent<Renderer>()!=null)
            base.transform.GetChild(i).GetComponent<Renderer>().material.mainTexture =LoadTexture(GameBean.guanID,16,0);
        }
    }
    void Start()
    {
        Init();
        battlePlayer = StageManager.Instance.GetPlayer();
    }
    public void OnTriggerStay(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.triggerData.triggerLadder = true;
            // Runs on every physics step while the player is inside, not just on entry.
            battlePlayer.OnGoTizi(this);

        }

    }
    public void OnTriggerExit(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer p = collider.GetComponent<BattlePlayer>();
            p.triggerData.triggerLadder = false;

            if (battlePlayer.GetCurrentSkin().FSM.CurrentStateName != U_STATE.JXZ && battlePlayer.GetCurrentSkin().FSM.CurrentStateName!=U_STATE.JUMP)
            {
                p.GetCurrentSkin().FSM.ChangeState(U_STATE.IDLE);
            }
            p.OnGoTizi(null);

        }
    }
}

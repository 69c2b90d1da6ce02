/*
 * While a Player-tagged collider stays inside this trigger, it asks the stage's player to push
 * through OnPushBox_wai on every physics step. It does nothing while the linked limitbox reports
 * islimit.
 */
using UnityEngine;

public class Jg_TuiGunqiu : MonoBehaviour {

    public Jg_Limit_GunQiu limitbox;

    Collider box;
    BattlePlayer player;

    void Start ()
    {
        box = GetComponent<Collider>();
        player = StageManager.Instance.GetPlayer();

    }
	

    public void OnTriggerStay(Collider other)
    {
        if (other.tag==MyData.Tag.Player.ToString())
        {
            if (limitbox.islimit==true)
            {
                return;
            }
            player.OnPushBox_wai(this);
        }
    }
}

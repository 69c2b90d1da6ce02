/*
 * A trigger volume that calls Down on the linked spear when a Player-tagged collider enters, but
 * only while that spear's type is trigger.
 */
using UnityEngine;

/// <summary>
/// 用于检测是否下落长枪
/// </summary>
public class Jg_Spear_trigger : MonoBehaviour {

    public Jg_Spear_Attack jg_Spear_Attack;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag==MyData.Tag.Player.ToString())
        {
            if (jg_Spear_Attack.type == Jg_Spear_Attack.State_Spear.trigger)
            {
                jg_Spear_Attack.Down();
            }
        }
    }
}

/*
 * Laser hitbox for Boss03's third attack that deals Boss03Attributes.atk × rateBigLazer, computed
 * once in Start and truncated to int, only while the parent Boss03 is in Attack3.
 */
using UnityEngine;

public class Boss03Attack03 : MonoBehaviour
{

    int atk;

    // Use this for initialization
    void Start()
    {
        atk = (int)(Boss03Attributes.atk * Boss03Attributes.rateBigLazer);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == MyData.Tag.Player.ToString() && transform.GetComponentInParent<Boss03>().CurrentState == Boss03.StateType.Attack3)
        {
            // Damage goes to the stage's player object with HitType.none.
            StageManager.Instance.GetPlayer().UnAttack(atk, BattlePlayer.HitType.none);
        }
    }
}

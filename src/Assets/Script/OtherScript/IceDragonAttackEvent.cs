/*
 * Relays attack-effect playback and bullet spawning to the Enemy_IceDragon on this object or a
 * parent.
 */
using UnityEngine;

public class IceDragonAttackEvent : MonoBehaviour
{
    private Enemy_IceDragon iceDragon;

    // Use this for initialization
    private void Start()
    {
        // Set only in Start, so either handler running before Start would dereference null.
        iceDragon = GetComponentInParent<Enemy_IceDragon>();
    }

    private void AttackEff()
    {
        iceDragon.AttackEff.Play();

        Debug.Log("000000000");
    }

    private void AttackBullet()
    {
        Debug.Log("aaaaaaaaa");

        iceDragon.Addbullet();
    }
}

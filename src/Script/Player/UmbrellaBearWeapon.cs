/*
 * Toggles the back umbrella and keeps a hand umbrella under hand, spawning a new inactive copy
 * from the umbrella prefab when needed.
 */
using UnityEngine;

/// <summary>
/// 雨伞熊的武器 背上的伞和手上扔出去的伞
/// </summary>
public class UmbrellaBearWeapon : MonoBehaviour
{
    public GameObject backUmbrella;
    public GameObject handUmbrella;
    public Transform hand;
    public GameObject umbrella;

    public void DisplayBackUmbrella()
    {
        backUmbrella.SetActive(true);
    }

    public void HideBackUmbrella()
    {
        backUmbrella.SetActive(false);
    }

    //手上的伞扔出去了 再拿一把
    public void CreatUmbrella()
    {
        // No new copy is made while the current one is still parented to hand. A destroyed or
        // re-parented one gets replaced.
        if (handUmbrella != null && handUmbrella.transform.parent == hand)
        {
            return;
        }
        handUmbrella = Instantiate(umbrella, hand);
        handUmbrella.SetActive(false);
    }

    public GameObject GetHandUmbrella()
    {
        return handUmbrella;
    }
}

/*
 * Spins a floating object a few degrees around y each frame until a player-attack trigger hits
 * this object. The hit stops the spin, plays an explosion and sinks the float 5 units. After about
 * a second, the intact model is swapped for the ps object and both box colliders are turned off.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Jg_nydg : OrganBase
{
    private bool iszhuan = true;

    public GameObject piaofuwu;
    public ParticleSystem eff_baozha;
    public GameObject wanhao;
    public GameObject ps;

    private void Start()
    {

    }
    private void Update()
    {
        if (iszhuan)
        {
            piaofuwu.transform.Rotate(0, 3, 0);
        }

    }
    int drop_flag;
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerAttack.ToString())
        {
            iszhuan = false;
            eff_baozha.Play();
            // drop_flag limits the sink tween to the first hit, but each later hit still replays
            // the explosion and starts another coroutine.
            if (drop_flag == 0)
            {
                drop_flag = 1;
                piaofuwu.transform.DOLocalMoveY(-5, 1).SetEase(Ease.InCubic);
            }
            StartCoroutine(PoSun());

        }
    }


    IEnumerator PoSun()
    {
        yield return new WaitForSeconds(1.05f);
        // Needs at least two BoxColliders on this object, indexed in component order.
        transform.GetComponents<BoxCollider>()[1].enabled = false;
        transform.GetComponents<BoxCollider>()[0].enabled = false;
        wanhao.SetActive(false);
        ps.SetActive(true);

    }
}

/*
 * Crumbling platform. When the player enters its trigger, it shakes for waitdowntime, then drops
 * the player, turns off both colliders, plays its breaking clip and shrinks to zero scale. After
 * refreshtime it grows back over 0.5 seconds, and only then turns the colliders back on and allows
 * another trigger.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Tiaoban2Control : OrganBase
{

    public Animation ani;
    public ParticleSystem eff;
    public float waitdowntime = 1f;
    public float refreshtime = 1f;
    private BoxCollider box1, box2;
    private bool isplay = true;
    private Vector3 ininposition;
    public override void Init()
    {
        base.Init();

        ID = 14;

        transform.GetChild(0).GetChild(1).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(0).GetChild(2).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(0).GetChild(3).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(0).GetChild(4).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        // For guanID 12 and above, the effect comes from the third child; otherwise the inspector
        // value is used.
        if (GameBean.guanID >= 12)
            eff = transform.GetChild(2).GetComponent<ParticleSystem>();
    }

    public void Start()
    {
        // Indexes 0 and 1 need at least two BoxColliders on this object.
        box1 = GetComponents<BoxCollider>()[0];
        box2 = GetComponents<BoxCollider>()[1];
        Init();
    }




    IEnumerator Down(float t)
    {
        yield return new WaitForSeconds(t);
        StageManager.Instance.GetPlayer().transform.parent = null;
        eff.Play();
        box1.enabled = false;
        box2.enabled = false;
        ani.CrossFade("tanta", 0.1f);
        while (true)
        {
            if (!ani.isPlaying)
            {
                break;
            }
            yield return null;
        }
        // Zero scale hides the platform while it waits to come back.
        transform.localScale = Vector3.zero;
        StartCoroutine(Redu(refreshtime));
    }

    IEnumerator Redu(float t)
    {
        ani.CrossFade("psft", 0.1f);
        yield return new WaitForSeconds(t);
        transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            box1.enabled = true;
            box2.enabled = true;
            isplay = true;
            StageManager.Instance.GetPlayer().transform.parent = null;
        });
    }

    void OnTriggerEnter(Collider collider)
    {
        
        if(collider.tag== MyData.Tag.Player.ToString()&&isplay)
        {
            transform.DOShakePosition(waitdowntime, 0.1f, 10, 90, false, false);
            StartCoroutine(Down(waitdowntime));
            // Cleared at once so that further entries during the shake and the respawn start
            // nothing.
            isplay = false;
        }
    }
}

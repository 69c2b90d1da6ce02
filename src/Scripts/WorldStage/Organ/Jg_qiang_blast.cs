/*
 * A breakable wall. The first player-attack hit while idle plays a particle effect, hides
 * eff_qiang and cross-fades the animation to the baozha clip. Update then destroys the whole
 * object once that animation stops playing.
 */
using UnityEngine;

//function:爆炸墙

public class Jg_qiang_blast : OrganBase
{
    /// <summary>
    /// State names double as animation clip names, because SetState cross-fades to
    /// state.ToString().
    /// </summary>
    private enum State_qiang
    {
        idle,
        baozha,
    }

    private State_qiang type;

    public ParticleSystem eff;
    public GameObject eff_qiang;
    public override void Init()
    {
        base.Init();
        ID = 15;

        // Unlike the conveyor, this loop covers every child with a Renderer.
        for (int i = 0; i < animation.transform.childCount; i++)
        {
            if (animation.transform.GetChild(i).GetComponent<Renderer>() != null)
            {
                animation.transform.GetChild(i).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
            }
        }
    }
    void Start()
    {
        animation = GetComponentInChildren<Animation>();
        Init();
    }

    void Update()
    {
        switch (type)
        {
            case State_qiang.idle:
                break;
            case State_qiang.baozha:
                // Destruction waits for the baozha clip to finish. If the Animation is missing,
                // this check fails.
                if (animation.isPlaying == false)
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // The idle check makes only the first attack count, so the effect never replays.
        if (other.tag == MyData.Tag.PlayerAttack.ToString() && type == State_qiang.idle)
        {

            eff.Play();
            eff_qiang.SetActive(false);
            SetState(State_qiang.baozha);
        }
    }
    private void SetState(State_qiang state)
    {
        // Setting the current state again is ignored, which avoids restarting the cross-fade.
        if (type == state)
        {
            return;
        }
        
        type = state;
        if (animation)
        {
            animation.CrossFade(state.ToString(), 0.1f);
        }

    }
}

/*
 * Chooses which icicles fall when Boss02's attack02 event calls FallSpikes. Every icicle above the
 * player is taken first, then random icicles that are neither chosen nor falling are added until 5
 * or 6 are picked or none are left. Each chosen icicle's Fall coroutine runs on this object. The
 * icicle list is gathered from the whole scene once in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpikeRoot : MonoBehaviour
{
    /// <summary>
    /// 所有的雪刺
    /// </summary>
    Boss02Spike[] spikes;

    // Use this for initialization
    void Start()
    {
        // Collects every Boss02Spike in the scene at Start, so icicles added later are not
        // included.
        spikes = FindObjectsOfType<Boss02Spike>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 随机选择雪刺下落
    /// </summary>
    public void FallSpikes()
    {
        Debug.Log("掉落雪刺");

        List<Boss02Spike> fallSpikeList = new List<Boss02Spike>();
        for (int i = 0; i < spikes.Length; i++)
        {
            // Icicles above the player are always chosen, before any random picks.
            if (spikes[i].BearUnderneathIcicle())
            {
                fallSpikeList.Add(spikes[i]);
            }
        }

        //随机掉落5到6个雪刺
        int count = Random.Range(5, 7);

        // The loop runs only while some icicle is neither chosen nor falling, so it ends even when
        // fewer than count are available. The count is checked only after an addition, so if the
        // pre-picked list already reaches count, one more icicle is still added before the loop
        // breaks.
        while (System.Array.Exists(spikes, s => !fallSpikeList.Contains(s) && !s.falling))
        {
            System.Random rd = new System.Random();
            Boss02Spike spike = spikes[rd.Next(spikes.Length)];
            if (!fallSpikeList.Contains(spike) && !spike.falling)
            {
                fallSpikeList.Add(spike);
                if (fallSpikeList.Count >= count)
                {
                    break;
                }
            }
        }

        foreach (Boss02Spike spike in fallSpikeList)
        {
            // The coroutines run on this SpikeRoot, not on the icicles.
            StartCoroutine(spike.Fall());
        }

    }

}

/*
 * PlayEff switches on either the EffObj_FaXian particle or the EffObj_DiaoQi animator. Timed
 * coroutines then stop and hide them again and clear the times counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class DiaoYuEff : MonoBehaviour
{
    public ParticleSystem EffObj_FaXian;
    public Animator EffObj_DiaoQi;
    int times;
    // Use this for initialization
    void Start()
    {
        EffObj_FaXian.gameObject.SetActive(false);
        EffObj_DiaoQi.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void PlayEff(int n)
    {
        // While times is non-zero, further calls are ignored.
        if (times == 0)
        {
            times++;
            if (n == 0)
            {
                EffObj_FaXian.gameObject.SetActive(true);
                EffObj_FaXian.Play();
                StartCoroutine(StopEffObj_FaXian(1, 0));
            }
            else
            {
                EffObj_DiaoQi.gameObject.SetActive(true);
            }
            // For n 0, both coroutines run: after 1 s the particle stops, times clears and
            // EffObj_DiaoQi is hidden, and after 2 s it is hidden again. For any other n, only
            // this 2 s coroutine runs.
            StartCoroutine(StopEffObj_FaXian(2, 1));
        }

    }
    IEnumerator StopEffObj_FaXian(int time, int n)
    {
        if (n == 0)
        {
            yield return new WaitForSeconds(time);
            EffObj_FaXian.Stop();
            times = 0;
        }
        else
        {
            yield return new WaitForSeconds(time);
        }

        EffObj_DiaoQi.gameObject.SetActive(false);
        times = 0;
    }
}

/*
 * Starts one coroutine per child, so child i turns on after i*0.3 seconds and off one second
 * later; the third child shows from 0.6 to 1.6 seconds.
 */
using System.Collections;
using UnityEngine;

public class LaserRoot : MonoBehaviour
{
    /// <summary>
    /// 激光下落 子物体逐个出现
    /// </summary>
    public void LasersFall()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            StartCoroutine(Fall(transform.GetChild(i).gameObject, i * 0.3f));
        }
    }

    IEnumerator Fall(GameObject laser, float wait)
    {
        yield return new WaitForSeconds(wait);
        laser.SetActive(true);
        yield return new WaitForSeconds(1f);
        laser.SetActive(false);
    }
}

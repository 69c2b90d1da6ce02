/*
 * Shows a loading object while the configured start scene loads in the background, and keeps that
 * scene from activating until loading is done and about three seconds have passed. Update measures
 * the elapsed time, and the Launch coroutine reads it to decide when to hide the object and let
 * the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStartLaunch : MonoBehaviour
{
    public GameObject obj;
    private AsyncOperation async = null; //异步对象
    /// <summary>
    /// Counted up in Update from the first frame and capped near 999 seconds, so the three-second
    /// gate in Launch is measured from the time the script starts.
    /// </summary>
    private float time = 0;
    public LoadLevel.SceneName startScene = LoadLevel.SceneName.GameStart;

    void Start()
    {
        obj.SetActive(true);
        StartCoroutine(Launch());
    }
    IEnumerator Launch()
    {
        async = SceneManager.LoadSceneAsync(startScene.ToString());
        // With activation held back, Unity stops reporting progress at 0.9 until activation is
        // allowed, so the loop below waits for 0.9 and not 1.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
                yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        // If loading reaches 0.9 at 1.2 s, this loop keeps the object shown until 3 s. A slower
        // load passes straight through.
        while (time<3)
        {
            yield return new WaitForEndOfFrame();
        }
        obj.SetActive(false);

        // Activation is allowed only after the object is hidden; yielding the operation then
        // resumes once the scene has loaded.
        async.allowSceneActivation = true;
        yield return async;
    }

    private void Update()
    {
        if(time < 999)
        {
            time += Time.deltaTime;
        }
    }
}

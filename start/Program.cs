// The host's part: builds what the launch scene holds and runs the frame loop, as Unity's player would.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        // The launch scene: GameStartLaunch with its splash image.
        GameObject launch = new GameObject("GameStartLaunch");
        launch.SetActive(false);
        GameObject splash = new GameObject("splash");
        splash.transform.SetParent(launch.transform);
        splash.SetActive(false);
        launch.AddComponent<GameStartLaunch>().obj = splash;
        launch.SetActive(true);

        bool ok = Host.RunUntil(() => SceneManager.GetActiveScene().name == LoadLevel.SceneName.GameStart.ToString());
        Debug.Log("Active scene: " + SceneManager.GetActiveScene().name + " after " + Time.time.ToString("F2") + " s");
        return ok ? 0 : 1;
    }
}

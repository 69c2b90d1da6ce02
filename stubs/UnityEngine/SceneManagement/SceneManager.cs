// Stand-in for UnityEngine.SceneManagement: a scene holds nothing; loading one destroys what DontDestroyOnLoad did not keep.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return name != null; } }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// Always 1 here; Unity counts the scenes loaded at the moment, which additive loading can
        /// raise.
        /// </summary>
        public static int sceneCount { get { return 1; } }

        // Like Unity, the switch happens at the end of the frame.
        public static void LoadScene(string sceneName) { Host.AtEndOfFrame(() => Switch(sceneName)); }

        /// <summary>
        /// The index only becomes the scene's name text, and buildIndex stays 0; Unity loads the
        /// scene at that build index and reports it.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation(() => Switch(sceneName));
        }

        internal static void Switch(string sceneName)
        {
            Host.ClearScene();
            active = new Scene { name = sceneName };
            Time.levelLoadTime = Time.time;
            Console.WriteLine("Scene loaded: " + sceneName);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ResetScene() { active = new Scene { name = "" }; sceneLoaded = null; }
    }
}

namespace UnityEngine
{
    // Progress climbs over a few frames and stops at 0.9 until allowSceneActivation is set, as in Unity.
    public class AsyncOperation : YieldInstruction
    {
        readonly Action complete;
        readonly int generation = Host.Generation;
        float progressValue;

        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; private set; }
        public int priority { get; set; }
        public float progress { get { return isDone ? 1 : progressValue; } }
        public event Action<AsyncOperation> completed;

        internal AsyncOperation(Action complete)
        {
            this.complete = complete;
            Host.OnUpdate += Tick;
        }

        void Tick()
        {
            if (generation != Host.Generation) { Host.OnUpdate -= Tick; return; }
            progressValue = Mathf.Min(0.9f, progressValue + 0.3f);
            if (progressValue >= 0.9f && allowSceneActivation)
            {
                Host.OnUpdate -= Tick;
                Host.AtEndOfFrame(() => { complete(); isDone = true; completed?.Invoke(this); });
            }
        }
    }
}

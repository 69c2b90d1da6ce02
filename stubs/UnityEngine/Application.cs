// Stand-in for UnityEngine.Application. The host sets the platform and the folder that dataPath and persistentDataPath lie under.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string root;

        /// <summary>Stand-in only: the folder under which dataPath and persistentDataPath lie. UNITY_DATA_ROOT sets it, else a temp folder.</summary>
        public static string RootFolder
        {
            get
            {
                if (root == null) RootFolder = Environment.GetEnvironmentVariable("UNITY_DATA_ROOT") ?? Path.Combine(Path.GetTempPath(), "bear-game");
                return root;
            }
            set
            {
                root = Path.GetFullPath(value);
                Directory.CreateDirectory(Path.Combine(root, "Assets"));
                Directory.CreateDirectory(Path.Combine(root, "persistent"));
            }
        }

        /// <summary>Scripts run as they do in the editor unless the host says otherwise.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

        public static string dataPath { get { return Path.Combine(RootFolder, "Assets"); } }
        public static string persistentDataPath { get { return Path.Combine(RootFolder, "persistent"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.bear.game"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Stand-in only: true once a script asked to quit.</summary>
        public static bool QuitRequested { get; private set; }

        public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
}

// Stand-in for the device side of Unity: the Android bridge, SystemInfo, Screen, QualitySettings, RenderSettings and Gizmos.
using System.Collections.Generic;

namespace UnityEngine
{
    // No Java runs here. Each object keeps plain values instead: a call "setX"(v) stores v as X, and "getX"() or
    // GetStatic<T>("X") reads it back (a blank object for an AndroidJavaObject field); anything else does nothing.
    public class AndroidJavaObject
    {
        internal readonly Dictionary<string, object> values;

        internal AndroidJavaObject(Dictionary<string, object> values) { this.values = values; }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        internal object Invoke(string methodName, object[] args)
        {
            lock (values)
            {
                if (methodName.StartsWith("set") && args.Length == 1) values[methodName.Substring(3)] = args[0];
                else if (methodName.StartsWith("get") && values.TryGetValue(methodName.Substring(3), out object v)) return v;
                return null;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, Dictionary<string, object>> classes = new Dictionary<string, Dictionary<string, object>>();

        static AndroidJavaClass()
        {
            Host.OnReset += () => { lock (classes) classes.Clear(); };
        }

        public AndroidJavaClass(string className) : base(Statics(className)) { }

        static Dictionary<string, object> Statics(string className)
        {
            lock (classes)
            {
                if (!classes.TryGetValue(className, out Dictionary<string, object> v)) classes[className] = v = new Dictionary<string, object>();
                return v;
            }
        }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Invoke(methodName, args) is T t ? t : default(T); }

        public T GetStatic<T>(string fieldName)
        {
            lock (values)
            {
                if (!values.TryGetValue(fieldName, out object v) && typeof(T) == typeof(AndroidJavaObject))
                    values[fieldName] = v = new AndroidJavaObject(new Dictionary<string, object>());
                return v is T t ? t : default(T);
            }
        }
    }

    public delegate void AndroidJavaRunnable();

    public static class SystemInfo
    {
        /// <summary>
        /// Always this fixed name, whereas Unity reports the model of the device it runs on.
        /// </summary>
        public static string deviceModel { get { return "Stand-in PC"; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 854 by 480 whatever the window, whereas Unity's Screen gives the current screen
        /// or window size.
        /// </summary>
        public static int width { get { return 854; } }
        public static int height { get { return 480; } }
    }

    public static class QualitySettings
    {
        static int level = 1;

        static QualitySettings() { Host.OnReset += () => level = 1; }

        /// <summary>
        /// Only stores the index: applyExpensiveChanges is ignored and no settings change, whereas
        /// Unity switches the active quality settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }

        public static int GetQualityLevel() { return level; }
    }

    public static class RenderSettings
    {
        static RenderSettings() { Host.OnReset += () => skybox = null; }

        public static Material skybox { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Draws nothing here, whereas Unity draws the line in the Scene view during gizmo drawing.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

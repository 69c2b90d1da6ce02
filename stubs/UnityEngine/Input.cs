// Stand-in for UnityEngine.Input: keys and mouse buttons that the host presses and releases. A press or release shows
// as GetKeyDown/GetKeyUp (GetMouseButtonDown) during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<int> held = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<int, int> downFrame = new Dictionary<int, int>(), upFrame = new Dictionary<int, int>();
        const int Mouse = 1 << 20;

        static Input()
        {
            Host.OnReset += () => { held.Clear(); axes.Clear(); downFrame.Clear(); upFrame.Clear(); mousePosition = Vector3.zero; };
        }

        /// <summary>The host may set it, in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return At(downFrame, (int)key); }

        public static bool GetKeyUp(KeyCode key) { return At(upFrame, (int)key); }

        public static bool GetMouseButtonDown(int button) { return At(downFrame, Mouse + button); }

        public static bool GetMouseButton(int button) { return held.Contains(Mouse + button); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        /// <summary>Stand-in only: the host tilts an axis ("Horizontal", "Vertical") to a value in -1..1.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Stand-in only: the host presses (true) or releases (false) a key.</summary>
        public static void SetKey(KeyCode key, bool pressed) { Set((int)key, pressed); }

        /// <summary>Stand-in only: the host presses or releases a mouse button (0 left, 1 right, 2 middle).</summary>
        public static void SetMouseButton(int button, bool pressed) { Set(Mouse + button, pressed); }

        static void Set(int code, bool pressed)
        {
            if (pressed ? !held.Add(code) : !held.Remove(code)) return;
            (pressed ? downFrame : upFrame)[code] = Time.frameCount + 1;
        }

        static bool At(Dictionary<int, int> frames, int code) { return frames.TryGetValue(code, out int f) && f == Time.frameCount; }
    }

    public enum KeyCode { None = 0, Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, B = 98, F4 = 285 }
}

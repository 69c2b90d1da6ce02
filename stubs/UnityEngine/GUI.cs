// Stand-in for Unity's immediate-mode GUI: nothing is drawn and no IMGUI button is ever pressed; the copy buffer is kept.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }

        public static bool Button(Rect position, string text) { return false; }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}

// Stand-in for UnityEngine.UI's layout group and outline effect: they keep their settings and arrange or draw nothing.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : MonoBehaviour
    {
        public float spacing { get; set; }
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }
}

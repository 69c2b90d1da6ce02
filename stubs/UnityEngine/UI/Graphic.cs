// Stand-in for UnityEngine.UI's graphics: they keep their state (text, colour, sprite, fill) and draw nothing.
using UnityEngine;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        Color colorValue = Color.white;

        public virtual Color color
        {
            get { return colorValue; }
            set { colorValue = value; }
        }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string textValue = "";

        public virtual string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        float fill = 1;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        float alphaValue = 1;

        public float alpha
        {
            get { return alphaValue; }
            set { alphaValue = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}

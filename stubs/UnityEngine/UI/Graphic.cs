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

        public bool raycastTarget { get; set; } = true;

        /// <summary>
        /// Empty and not overridden by Image; Unity's Image resizes its rect to the sprite's pixel
        /// size.
        /// </summary>
        public virtual void SetNativeSize() { }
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

        // Lines of 16 px for the default 14 px font, wrapped at the rect's width.
        public float preferredHeight
        {
            get
            {
                float w = rectTransform.rect.width;
                int lines = 0;
                foreach (string line in textValue.Split('\n'))
                    lines += w > 0 ? Mathf.Max(1, Mathf.CeilToInt(line.Length * 14 / w)) : 1;
                return lines * 16;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        Sprite over;

        public Sprite sprite { get; set; }

        public Sprite overrideSprite
        {
            get { return over != null ? over : sprite; }
            set { over = value; }
        }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour { }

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

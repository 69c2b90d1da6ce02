// Stand-in for UnityEngine.UI's controls (Button, Slider, Scrollbar, InputField): they keep their values and take taps through Tap.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public bool IsInteractable()
        {
            foreach (CanvasGroup g in GetComponentsInParent<CanvasGroup>())
                if (g.enabled && !g.interactable) return false;
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
            set { clicked = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button counts here; Unity's Button reacts only to the left button and
            // only while active and enabled.
            if (IsInteractable()) clicked.Invoke();
        }
    }

    public class Slider : Selectable
    {
        float max = 1, val;

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = val; }
        }

        public float value
        {
            get { return val; }
            // The lower end is fixed at 0; Unity clamps to minValue.
            set { val = Mathf.Clamp(value, 0, max); }
        }
    }

    public class Scrollbar : Selectable
    {
        float val;

        public float value
        {
            get { return val; }
            set { val = Mathf.Clamp01(value); }
        }
    }

    public class InputField : Selectable
    {
        string textValue = "";

        public string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }
    }
}

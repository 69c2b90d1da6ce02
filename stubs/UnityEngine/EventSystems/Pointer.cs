// Stand-in for UnityEngine.EventSystems: the pointer handlers, EventTrigger and PhysicsRaycaster, and Tap, with which the
// host and the tests press things the way a finger would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public class PhysicsRaycaster : MonoBehaviour { }

    public enum EventTriggerType { PointerDown = 2, PointerUp = 3, PointerClick = 4 }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        void Run(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == id) e.callback.Invoke(data);
        }

        public virtual void OnPointerDown(PointerEventData eventData) { Run(EventTriggerType.PointerDown, eventData); }

        public virtual void OnPointerUp(PointerEventData eventData) { Run(EventTriggerType.PointerUp, eventData); }

        public virtual void OnPointerClick(PointerEventData eventData) { Run(EventTriggerType.PointerClick, eventData); }
    }

    // Stand-in only. A tap lands on the object unless it is inactive, its graphic is no raycast target, a CanvasGroup above it
    // blocks no raycasts, or it is a 3D object (no RectTransform) and no PhysicsRaycaster is on. Each event goes to the
    // enabled handlers on the object or, failing that, on its nearest parent that has one. True if any handler got it.
    public static class Tap
    {
        public static bool Click(GameObject go)
        {
            bool down = Down(go), up = Up(go), mouse = MouseUp(go);
            return Send<IPointerClickHandler>(go, (h, d) => h.OnPointerClick(d)) || mouse || down || up;
        }

        // A tap on a 3D object's enabled collider also gives its scripts OnMouseUpAsButton, as Unity's mouse events do for a touch.
        static bool MouseUp(GameObject go)
        {
            Collider c = go != null && go.activeInHierarchy && !(go.transform is RectTransform) ? go.GetComponent<Collider>() : null;
            if (c == null || !c.enabled) return false;
            foreach (Component m in go.components.ToArray())
                if (m is MonoBehaviour mb && mb.isActiveAndEnabled) Host.CallMessage(mb, "OnMouseUpAsButton", null);
            return true;
        }

        public static bool Down(GameObject go) { return Send<IPointerDownHandler>(go, (h, d) => h.OnPointerDown(d)); }

        public static bool Up(GameObject go) { return Send<IPointerUpHandler>(go, (h, d) => h.OnPointerUp(d)); }

        static bool Lands(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Graphic g = go.GetComponent<Graphic>();
            if (g != null && (!g.enabled || !g.raycastTarget)) return false;
            foreach (CanvasGroup cg in go.GetComponentsInParent<CanvasGroup>())
                if (cg.enabled && !cg.blocksRaycasts) return false;
            return go.transform is RectTransform || Array.Exists(Object.FindObjectsOfType<PhysicsRaycaster>(), r => r.enabled);
        }

        static bool Send<T>(GameObject go, Action<T, PointerEventData> call)
        {
            if (!Lands(go)) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool got = false;
                foreach (T h in t.GetComponents<T>())
                {
                    if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                    got = true;
                    try { call(h, new PointerEventData()); }
                    catch (Exception ex) { Host.Report(ex); }
                }
                if (got) return true;
            }
            return false;
        }
    }
}

// Stand-in for DOTween Pro's inspector components DOTweenPath and DOTweenAnimation: they tween their own object from inspector fields.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    // Moves its object from where it stands through the waypoints; plays on Start if autoPlay. The tween stays after it ends, to be restarted.
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1, delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public PathType pathType = PathType.CatmullRom;
        public bool isLocal, autoPlay = true;
        public TweenCallback onComplete;
        [NonSerialized] Tween tween;
        [NonSerialized] Vector3 origin;

        void Start()
        {
            if (autoPlay) DOPlay();
        }

        // fromHere moves the whole path so that it starts at the object's present position.
        void Create(bool fromHere)
        {
            Transform t = transform;
            Vector3 here = isLocal ? t.localPosition : t.position, shift = fromHere && tween != null ? here - origin : Vector3.zero;
            if (tween == null) origin = here;
            List<Vector3> pts = new List<Vector3> { origin + shift };
            foreach (Vector3 w in wps) pts.Add(w + shift);
            if (tween != null) tween.Kill(false);
            // Autokill is always off here, while DOTween Pro's path component keeps its own
            // autoKill setting, which is on by default.
            tween = new Tweener(t, duration, () => ShortcutExtensions.Path(t, pts, pathType, isLocal))
                .SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType).SetAutoKill(false).OnComplete(() => onComplete?.Invoke());
            tween.playing = false;
        }

        public void DOPlay()
        {
            if (tween == null) Create(false);
            tween.Play();
        }

        public void DOPause()
        {
            if (tween != null) tween.playing = false;
        }

        public void DORestart(bool fromHere = false)
        {
            if (tween == null || fromHere) Create(fromHere);
            tween.Restart();
        }
    }

    // Tweens its object's local position, scale or alpha (CanvasGroup, else Graphic) to the end value, or from it when isFrom.
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { LocalMove, Scale, Fade }

        public AnimationType animationType = AnimationType.Scale;
        public float duration = 1, delay, endValueFloat;
        public Ease easeType = Ease.OutQuad;
        public Vector3 endValueV3;
        public bool isFrom, autoPlay = true;
        [NonSerialized] Tween tween;

        void Start()
        {
            Transform t = transform;
            CanvasGroup g = GetComponent<CanvasGroup>();
            Graphic gr = GetComponent<Graphic>();
            // Fade falls back only to a Graphic, so an object with neither that nor a CanvasGroup
            // throws; DOTween Pro can also fade sprite renderers.
            if (animationType == AnimationType.LocalMove) tween = Make(t, t.localPosition, endValueV3, v => t.localPosition = v, Tween.Lerp);
            else if (animationType == AnimationType.Scale) tween = Make(t, t.localScale, endValueV3, v => t.localScale = v, Tween.Lerp);
            else if (g) tween = Make(g, g.alpha, endValueFloat, v => g.alpha = v, Tween.Lerp);
            else tween = Make(gr, gr.color.a, endValueFloat, v => { Color c = gr.color; c.a = v; gr.color = c; }, Tween.Lerp);
            tween.SetDelay(delay).SetEase(easeType).SetAutoKill(false).playing = autoPlay;
        }

        Tween Make<V>(Object target, V current, V end, Action<V> set, Func<V, V, float, V> lerp)
        {
            V a = isFrom ? end : current, b = isFrom ? current : end;
            return new Tweener(target, duration, () => p => set(lerp(a, b, p)));
        }

        public void DOPlayBackwards()
        {
            if (tween != null) tween.PlayBackwards();
        }
    }
}

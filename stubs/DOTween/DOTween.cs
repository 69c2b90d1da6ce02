// Stand-in for DOTween's core (DG.Tweening): tweens, sequences and eases, advanced by the frame loop after Update.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    /// <summary>
    /// Only some of DOTween's ease curves are here, and in a different order, so an ease's numeric
    /// value does not match the library's.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InQuint, OutQuint, InOutQuint, OutSine, InExpo, OutExpo, InBack, OutBounce }

    /// <summary>
    /// This stub has only Restart and Yoyo, while DOTween also has Incremental, which adds each
    /// loop's change on top of the last.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    /// <summary>
    /// This stub has only Ignore and Full3D, while DOTween also has TopDown2D and Sidescroller2D.
    /// </summary>
    public enum PathMode { Ignore, Full3D }

    /// <summary>
    /// This stub has no WorldAxisAdd, which DOTween has alongside LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Host.OnUpdate += Update;
            Host.OnReset += tweens.Clear;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                try
                {
                    if (t.Dead) t.Kill(false);
                    else if (t.playing) t.Tick(Time.deltaTime);
                }
                catch (Exception ex) { Host.Report(ex); }
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () => { float a = getter(); return p => setter(Tween.Lerp(a, endValue, p)); });
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(null, duration, () => { Vector3 a = getter(); return p => setter(Tween.Lerp(a, endValue, p)); });
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, delayLeft, time;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, playing = true, backwards, started, completed, killed;
        internal TweenCallback onComplete;

        internal Tween() { DOTween.tweens.Add(this); }

        // A tween bound to an engine object stops once that object is destroyed.
        internal virtual bool Dead { get { return target is Object o && !o; } }

        internal float Total { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal virtual void Startup() { }

        internal abstract void Apply(float p);

        internal void Tick(float dt)
        {
            if (!backwards && delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            Goto(time + (backwards ? -dt : dt));
            if (backwards)
            {
                completed = false;
                if (time <= 0) playing = false;
            }
            else if (time >= Total)
            {
                playing = false;
                if (completed) return;
                completed = true;
                try { onComplete?.Invoke(); }
                finally { if (autoKill && !playing) killed = true; }
            }
        }

        internal void Goto(float t)
        {
            if (!started) { started = true; Startup(); }
            float total = Total, x = 1;
            time = Mathf.Clamp(t, 0, total);
            int k = loops - 1;
            if (time < total && duration > 0) { k = (int)(time / duration); x = time / duration - k; }
            if (loopType == LoopType.Yoyo && k % 2 == 1) x = 1 - x;
            Apply(Eval(ease, x));
        }

        // Inside a sequence: t is the sequence's time less this tween's place in it.
        internal void Seek(float t)
        {
            t -= delay;
            if (t < 0 && !started) return;
            Goto(t);
            if (time < Total) completed = false;
            else if (!completed) { completed = true; onComplete?.Invoke(); }
        }

        internal void Kill(bool complete)
        {
            if (complete && loops >= 0 && !killed) { backwards = false; Tick(float.PositiveInfinity); }
            killed = true;
            playing = false;
        }

        internal void Restart()
        {
            if (killed) return;
            time = 0;
            delayLeft = delay;
            backwards = completed = false;
            playing = true;
            if (started) Goto(0);
        }

        internal void PlayBackwards()
        {
            if (!killed) backwards = playing = true;
        }

        internal static float Lerp(float a, float b, float p) { return p == 1 ? b : a + (b - a) * p; }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return p == 1 ? b : a + (b - a) * p; }

        internal static Color Lerp(Color a, Color b, float p) { return p == 1 ? b : a + (b - a) * p; }

        internal static float Eval(Ease e, float x)
        {
            if (x <= 0 || x >= 1) return x <= 0 ? 0 : 1;
            return e switch
            {
                Ease.InQuad => x * x,
                Ease.OutQuad => Out(x, 2),
                Ease.InOutQuad => InOut(x, 2),
                Ease.InCubic => x * x * x,
                Ease.OutCubic => Out(x, 3),
                Ease.InOutCubic => InOut(x, 3),
                Ease.InQuart => Mathf.Pow(x, 4),
                Ease.OutQuart => Out(x, 4),
                Ease.InQuint => Mathf.Pow(x, 5),
                Ease.OutQuint => Out(x, 5),
                Ease.InOutQuint => InOut(x, 5),
                Ease.OutSine => Mathf.Sin(x * Mathf.PI / 2),
                Ease.InExpo => Mathf.Pow(2, 10 * x - 10),
                Ease.OutExpo => 1 - Mathf.Pow(2, -10 * x),
                Ease.InBack => x * x * (2.70158f * x - 1.70158f),
                Ease.OutBounce => Bounce(x),
                _ => x
            };
        }

        static float Out(float x, int n) { return 1 - Mathf.Pow(1 - x, n); }

        static float InOut(float x, int n) { return x < 0.5f ? Mathf.Pow(2 * x, n) / 2 : 1 - Mathf.Pow(2 - 2 * x, n) / 2; }

        static float Bounce(float x)
        {
            const float k = 7.5625f, d = 2.75f;
            if (x < 1 / d) return k * x * x;
            if (x < 2 / d) { x -= 1.5f / d; return k * x * x + 0.75f; }
            if (x < 2.5f / d) { x -= 2.25f / d; return k * x * x + 0.9375f; }
            x -= 2.625f / d;
            return k * x * x + 0.984375f;
        }
    }

    // Reads its start value when it starts (after its delay); setup returns the step that applies each eased progress.
    public sealed class Tweener : Tween
    {
        readonly Func<Action<float>> setup;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        internal override void Startup() { apply = setup(); }

        internal override void Apply(float p) { apply(p); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        internal Sequence() { ease = Ease.Linear; }

        internal override bool Dead { get { return items.Exists(i => i.tween.Dead); } }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((duration, t));
            duration += t.delay + t.Total;
            return this;
        }

        internal override void Apply(float p)
        {
            foreach ((float at, Tween tween) in items) tween.Seek(p * duration - at);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (!t.killed) t.playing = true;
            return t;
        }
    }
}

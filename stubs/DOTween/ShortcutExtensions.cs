// Stand-in for DOTween's shortcuts: the DO* methods on transforms, UI graphics and sprites, and DOKill/DOPlayBackwards by target.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To<V>(Object target, float duration, Func<V> get, Action<V> set, V endValue, Func<V, V, float, V> lerp)
        {
            return new Tweener(target, duration, () => { V a = get(); return p => set(lerp(a, endValue, p)); });
        }

        static Tweener Axis(Object target, float duration, Func<Vector3> get, Action<Vector3> set, int axis, float endValue, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float a = get()[axis];
                return p =>
                {
                    Vector3 v = get();
                    float x = Tween.Lerp(a, endValue, p);
                    v[axis] = snapping ? Mathf.Round(x) : x;
                    set(v);
                };
            });
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => t.position, v => t.position = Snap(v, snapping), endValue, Tween.Lerp);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.position, v => t.position = v, 0, endValue);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.position, v => t.position = v, 1, endValue);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => t.localPosition, v => t.localPosition = Snap(v, snapping), endValue, Tween.Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 0, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 1, endValue);
        }

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 2, endValue);
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, true, endValue, duration, mode);
        }

        // Fast turns each Euler angle the short way (at most 180), FastBeyond360 turns it all the way, LocalAxisAdd adds to the start.
        static Tweener Rotate(Transform t, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tweener(t, duration, () =>
            {
                Quaternion a = local ? t.localRotation : t.rotation;
                Vector3 e = a.eulerAngles, to = endValue;
                if (mode == RotateMode.Fast)
                    for (int i = 0; i < 3; i++) to[i] = e[i] + Mathf.DeltaAngle(e[i], endValue[i]);
                return p =>
                {
                    Quaternion q = p == 0 ? a : mode == RotateMode.LocalAxisAdd ? a * Quaternion.Euler(endValue * p)
                        : Quaternion.Euler(p == 1 ? endValue : Tween.Lerp(e, to, p));
                    if (local) t.localRotation = q;
                    else t.rotation = q;
                };
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => t.localScale, v => t.localScale = v, endValue, Tween.Lerp);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // The path starts where the transform is when the tween starts and runs through the points at an even speed.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom, PathMode pathMode = PathMode.Full3D)
        {
            // The pathMode argument is never read, unlike DOTween, where it sets how the target
            // faces along the path when a look-at is used.
            return new Tweener(t, duration, () =>
            {
                List<Vector3> pts = new List<Vector3>(path);
                pts.Insert(0, t.position);
                return Path(t, pts, pathType, false);
            });
        }

        internal static Action<float> Path(Transform t, List<Vector3> pts, PathType pathType, bool local)
        {
            List<Vector3> line = pts;
            if (pathType == PathType.CatmullRom)
            {
                line = new List<Vector3> { pts[0] };
                for (int i = 0; i < pts.Count - 1; i++)
                {
                    Vector3 p0 = pts[Math.Max(i - 1, 0)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Math.Min(i + 2, pts.Count - 1)];
                    for (int k = 1; k < 10; k++)
                    {
                        float s = k / 10f;
                        line.Add(0.5f * (2 * p1 + (p2 - p0) * s + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (s * s) + (3 * p1 - p0 - 3 * p2 + p3) * (s * s * s)));
                    }
                    line.Add(p2);
                }
            }
            float[] acc = new float[line.Count];
            for (int i = 1; i < line.Count; i++) acc[i] = acc[i - 1] + Vector3.Distance(line[i - 1], line[i]);
            return p =>
            {
                Vector3 v = line[line.Count - 1];
                if (p < 1 && line.Count > 1)
                {
                    float d = p * acc[acc.Length - 1];
                    int i = 1;
                    while (i < line.Count - 1 && acc[i] < d) i++;
                    float seg = acc[i] - acc[i - 1];
                    v = seg > 0 ? Tween.Lerp(line[i - 1], line[i], (d - acc[i - 1]) / seg) : line[i];
                }
                if (local) t.localPosition = v;
                else t.position = v;
            };
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 a = t.localPosition;
                Func<float, Vector3> shake = Shake(duration, strength, vibrato, randomness, fadeOut);
                return p => t.localPosition = Snap(a + shake(p), snapping);
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return new Tweener(t, duration, () =>
            {
                Quaternion a = t.localRotation;
                Func<float, Vector3> shake = Shake(duration, strength, vibrato, randomness, fadeOut);
                return p => t.localRotation = a * Quaternion.Euler(shake(p));
            }).SetEase(Ease.Linear);
        }

        // vibrato offsets a second, each turned from the last by up to randomness degrees, shrinking when fadeOut; zero at both ends.
        static Func<float, Vector3> Shake(float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            int n = Math.Max(2, Mathf.RoundToInt(vibrato * duration));
            Vector3[] o = new Vector3[n + 1];
            Vector3 dir = Random.insideUnitSphere;
            for (int i = 1; i < n; i++)
            {
                dir = (Random.insideUnitSphere * (randomness / 90) - dir).normalized;
                o[i] = dir * strength * (fadeOut ? 1 - (float)i / n : 1);
            }
            return p =>
            {
                float f = Mathf.Clamp01(p) * n;
                int i = Math.Min((int)f, n - 1);
                return Tween.Lerp(o[i], o[i + 1], f - i);
            };
        }

        /// <summary>
        /// Returns a single Tweener, unlike DOTween, whose DOLocalJump returns a Sequence. A
        /// numJumps below 1 gives no hop here, because f stays 0, while DOTween raises it to 1.
        /// </summary>
        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 a = t.localPosition;
                return p =>
                {
                    Vector3 v = Tween.Lerp(a, endValue, p);
                    float f = p * numJumps % 1;
                    v.y += jumpPower * 4 * f * (1 - f);
                    t.localPosition = v;
                };
            });
        }

        static Vector3 Anchored(Transform t) { return t is RectTransform r ? (Vector3)r.anchoredPosition : t.localPosition; }

        static void SetAnchored(Transform t, Vector3 v)
        {
            if (t is RectTransform r) r.anchoredPosition = v;
            else t.localPosition = v;
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return To<Vector3>(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, Tween.Lerp);
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, 0, endValue);
        }

        // The scripts also call it on a plain Transform field that holds a UI panel; a non-UI transform moves its localPosition.
        public static Tweener DOAnchorPosY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Axis(t, duration, () => Anchored(t), v => SetAnchored(t, v), 1, endValue, snapping);
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration)
        {
            return To<Vector3>(t, duration, () => t.sizeDelta, v => t.sizeDelta = v, endValue, Tween.Lerp);
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return To(g, duration, () => g.color, c => g.color = c, endValue, Tween.Lerp);
        }

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            return To(r, duration, () => r.color, c => r.color = c, endValue, Tween.Lerp);
        }

        public static Tweener DOFillAmount(this Image image, float endValue, float duration)
        {
            return To(image, duration, () => image.fillAmount, v => image.fillAmount = v, endValue, Tween.Lerp);
        }

        /// <summary>
        /// Returns nothing, unlike DOTween, whose DOKill returns how many tweens it killed.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            foreach (Tween t in DOTween.tweens.ToArray())
                if (t.target == (object)target) t.Kill(complete);
        }

        /// <summary>
        /// Returns nothing, unlike DOTween, whose DOPlayBackwards returns how many tweens it
        /// affected.
        /// </summary>
        public static void DOPlayBackwards(this Component target)
        {
            foreach (Tween t in DOTween.tweens)
                if (t.target == (object)target) t.PlayBackwards();
        }
    }
}

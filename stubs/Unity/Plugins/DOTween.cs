// Stand-in for the DOTween plug-in (DG.Tweening): tweens advance each frame by the scaled frame time from their
// start value to their end value, then stop; sequences run their intervals and callbacks. Not the real plug-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();
    public enum Ease { Linear, InCubic }

    public class Tween
    {
        internal float elapsed, duration;
        internal Ease ease;
        internal bool playing = true, killed;
        internal Action<float> apply;

        internal virtual void Advance(float deltaTime)
        {
            elapsed = Math.Min(elapsed + deltaTime, duration);
            float t = duration <= 0 ? 1 : elapsed / duration;
            // Only InCubic bends the curve and every other tween runs linearly, so an unset ease
            // is Linear here, while DOTween's default ease is OutQuad.
            apply?.Invoke(ease == Ease.InCubic ? t * t * t : t);
            if (elapsed >= duration) killed = true;
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float interval, TweenCallback callback)> steps = new List<(float, TweenCallback)>();

        internal override void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            while (steps.Count > 0 && elapsed >= steps[0].interval)
            {
                elapsed -= steps[0].interval;
                var step = steps[0];
                steps.RemoveAt(0);
                step.callback?.Invoke();
            }
            if (steps.Count == 0) killed = true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() { Player.AfterFrame += Update; }

        static void Update(float deltaTime)
        {
            // Safe mode, as DOTween's default: a tween whose target is gone is killed.
            foreach (var t in tweens.ToList())
                if (!t.killed && t.playing)
                    try { t.Advance(deltaTime); }
                    catch (NullReferenceException) { t.killed = true; }
            tweens.RemoveAll(t => t.killed);
        }

        internal static T Add<T>(T tween) where T : Tween { tweens.Add(tween); return tween; }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = getter();
            return Add(new Tweener { duration = duration, apply = t => setter(start + (endValue - start) * t) });
        }

        public static Sequence Sequence() { return Add(new Sequence()); }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t) { if (t != null) t.killed = true; }  // as DOTween: a null tween is only warned about
        public static void Pause(this Tween t) { t.playing = false; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
        public static bool IsPlaying(this Tween t) { return t.playing && !t.killed; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.steps.Add((interval, null)); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.steps.Add((0, callback)); return s; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Vector3 start, Vector3 end, float duration, Action<Vector3> set)
        {
            return DOTween.Add(new Tweener { duration = duration, apply = t => set(start + (end - start) * t) });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) { return Vector(target.position, endValue, duration, v => target.position = v); }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) { return Vector(target.localPosition, endValue, duration, v => target.localPosition = v); }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) { return Vector(target.localScale, endValue, duration, v => target.localScale = v); }
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            Vector3 s = target.localScale;
            return Vector(s, new Vector3(s.x, endValue, s.z), duration, v => target.localScale = v);
        }

        /// <summary>Shakes around the start position and ends where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping = false)
        {
            Vector3 start = target.position;
            // Ignores vibrato, randomness and snapping, which DOTween uses to shape the shake;
            // here each frame draws a fresh random x and y offset within strength, and that offset
            // shrinks linearly to zero.
            return DOTween.Add(new Tweener
            {
                duration = duration,
                apply = t => target.position = t >= 1 ? start : start + new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength), 0) * (1 - t)
            });
        }

        static Tweener Colour(Color start, Color end, float duration, Action<Color> set)
        {
            return DOTween.Add(new Tweener { duration = duration, apply = t => set(new Color(start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t, start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t)) });
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration) { return Colour(target.color, endValue, duration, c => target.color = c); }
        public static Tweener DOColor(this Camera target, Color endValue, float duration) { return Colour(target.backgroundColor, endValue, duration, c => target.backgroundColor = c); }
    }
}

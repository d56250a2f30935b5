// Stand-in for DOTween (DG.Tweening): tweens that run over frames on the engine stand-in's clock,
// with the shortcuts and Tween/Tweener/Sequence members the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T v);

    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack, OutBounce }
    public enum RotateMode { Fast, LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal float delay, elapsed, delayElapsed;
        internal bool started, killed, isSequenced, autoKill = true;
        internal TweenCallback onComplete, onUpdate;
        public abstract float Duration();

        /// <summary>Moves the tween on by dt seconds; true once it has ended.</summary>
        internal bool Advance(float dt)
        {
            if (killed) return true;
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed + 1e-5f < delay) return false;
                dt = delayElapsed - delay;
                started = true;
                Begin();
            }
            elapsed = Math.Min(elapsed + dt, Duration());
            Apply(elapsed);
            onUpdate?.Invoke();
            if (elapsed + 1e-5f < Duration()) return false;
            killed = autoKill;
            onComplete?.Invoke();
            return true;
        }
        internal virtual void Begin() { }
        internal abstract void Apply(float time);

        internal void CompleteNow()
        {
            if (killed) return;
            if (!started) { started = true; Begin(); }
            elapsed = Duration();
            Apply(elapsed);
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal float duration;
        internal Action begin;
        internal Action<float> apply;
        internal Action makeFrom;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        public override float Duration() => duration;
        internal override void Begin() => begin?.Invoke();
        internal override void Apply(float time)
        {
            float t = duration <= 0 ? 1f : Mathf.Clamp01(time / duration);
            apply?.Invoke(curve != null ? curve.Evaluate(t) : EaseFn.Eval(ease, t));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t)> items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback cb)> callbacks = new List<(float, TweenCallback)>();
        float length;
        public override float Duration() => length;
        internal override void Apply(float time)
        {
            foreach (var (at, t) in items)
            {
                if (time + 1e-5f < at || t.killed) continue;
                float local = time - at, dt = local - (t.elapsed + (t.started ? t.delay : t.delayElapsed));
                t.Advance(Math.Max(dt, 0f));
            }
            foreach (var c in callbacks.ToList()) if (time + 1e-5f >= c.at) { callbacks.Remove(c); c.cb(); }
        }
        Sequence Add(float at, Tween t)
        {
            DOTween.Remove(t);
            t.isSequenced = true;
            items.Add((at, t));
            if (target == null) target = t.target;
            length = Math.Max(length, at + t.delay + t.Duration());
            return this;
        }
        public Sequence Append(Tween t) => Add(length, t);
    }

    static class EaseFn
    {
        public static float Eval(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - Mathf.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return 1 + (s + 1) * Mathf.Pow(t - 1, 3) + s * Mathf.Pow(t - 1, 2);
                case Ease.InOutBack: return t < 0.5f ? Mathf.Pow(2 * t, 2) * ((s * 1.525f + 1) * 2 * t - s * 1.525f) / 2 : (Mathf.Pow(2 * t - 2, 2) * ((s * 1.525f + 1) * (t * 2 - 2) + s * 1.525f) + 2) / 2;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!hooked) { Engine.AfterFrame += Update; hooked = true; }
            running.Add(t);
            return t;
        }
        internal static void Remove(Tween t) => running.Remove(t);

        static void Update()
        {
            foreach (var t in running.ToList())
            {
                if (t.target is UnityEngine.Object o && !o) { t.killed = true; }
                if (t.Advance(Time.deltaTime)) running.Remove(t);
            }
        }

        /// <summary>Called when the engine stand-in is reset.</summary>
        public static void Clear() { running.Clear(); hooked = false; }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float end, float duration) =>
            Make(null, () => getter(), v => setter(v), end, duration, Mathf.LerpUnclamped);

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            var tw = new Tweener { target = target, duration = duration };
            tw.begin = () => { T start = get(); tw.apply = e => set(lerp(start, end, e)); };
            tw.makeFrom = () =>
            {
                T to = get();
                set(end);
                tw.begin = () => tw.apply = e => set(lerp(end, to, e));
            };
            Add(tw);
            if (duration <= 0) { tw.Advance(0); Remove(tw); }
            return tw;
        }

        public static int Kill(object target, bool complete = false)
        {
            var hit = running.Where(t => Equals(t.target, target)).ToList();
            foreach (var t in hit) { if (complete) t.CompleteNow(); t.killed = true; running.Remove(t); }
            return hit.Count;
        }

        public static int Complete(object target)
        {
            var hit = running.Where(t => Equals(t.target, target) || t is Sequence s && Equals(s.target, target)).ToList();
            foreach (var t in hit) { t.CompleteNow(); running.Remove(t); }
            return hit.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Real DOTween eases a Sequence over its whole timeline; here both SetEase overloads leave
        /// a Sequence unchanged, so only each nested Tweener's own ease applies.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t is Tweener tw) { tw.ease = ease; tw.curve = null; } return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { if (t is Tweener tw) tw.curve = curve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            // Real DOTween never revives a killed tween. Here a killed Tweener outside any
            // sequence, given a positive delay, is reset with started false and queued again, so
            // Begin takes its start value anew. For example, a 0-second tween that Make already
            // set to its end and killed, given SetDelay(0.5f), sets its end value once more after
            // 0.5 s.
            if (t.killed && !t.isSequenced && t is Tweener tw && delay > 0) { t.killed = false; t.started = false; t.elapsed = 0; DOTween.Add(t); }
            return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween { t.onComplete = cb; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback cb) where T : Tween { t.onUpdate = cb; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.autoKill = autoKill; return t; }
        public static Tweener From(this Tweener t) { if (!t.started) t.makeFrom(); return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>Rewinds to the start values taken at its first start and plays again.</summary>
        public static void Restart(this Tween t)
        {
            // Real DOTween's Restart includes the delay by default. Here started stays true for a
            // tween that had started, so Advance skips the delay check and the tween plays again
            // at once, from the start values it took the first time.
            if (t.started) t.Apply(0);
            t.elapsed = t.delayElapsed = 0;
            t.killed = false;
            DOTween.Remove(t);
            DOTween.Add(t);
        }
        public static void Kill(this Tween t, bool complete = false) { if (t == null) return; if (complete) t.CompleteNow(); t.killed = true; DOTween.Remove(t); }
        public static bool IsPlaying(this Tween t) => t != null && !t.killed;
    }

    public static class ShortcutExtensions
    {
        static Vector3 L3(Vector3 a, Vector3 b, float t) => Vector3.LerpUnclamped(a, b, t);
        static float L1(float a, float b, float t) => Mathf.LerpUnclamped(a, b, t);

        public static Tweener DOScale(this Transform t, Vector3 end, float d) => DOTween.Make(t, () => t.localScale, v => t.localScale = v, end, d, L3);
        public static Tweener DOScale(this Transform t, float end, float d) => t.DOScale(new Vector3(end, end, end), d);
        /// <summary>
        /// The snapping argument of this and the other move and anchor shortcuts is ignored,
        /// whereas DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float d, bool snapping = false) => DOTween.Make(t, () => t.position, v => t.position = v, end, d, L3);
        public static Tweener DOMoveX(this Transform t, float end, float d, bool snapping = false) =>
            DOTween.Make(t, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), end, d, L1);
        public static Tweener DOMoveY(this Transform t, float end, float d, bool snapping = false) =>
            DOTween.Make(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end, d, L1);
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d, bool snapping = false) => DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, end, d, L3);
        public static Tweener DOLocalMoveY(this Transform t, float end, float d, bool snapping = false) =>
            DOTween.Make(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), end, d, L1);
        public static Tweener DORotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                Quaternion start = t.localRotation;
                return DOTween.Make(t, () => { start = t.localRotation; return 0f; }, v => t.localRotation = start * Quaternion.Euler(end * v), 1f, d, L1);
            }
            return DOTween.Make(t, () => t.rotation, v => t.rotation = v, Quaternion.Euler(end), d, Quaternion.SlerpUnclamped);
        }
        public static Tweener DOAnchorPosX(this RectTransform t, float end, float d, bool snapping = false) =>
            DOTween.Make(t, () => t.anchoredPosition.x, v => t.anchoredPosition = new Vector2(v, t.anchoredPosition.y), end, d, L1);
        public static Tweener DOAnchorPosY(this RectTransform t, float end, float d, bool snapping = false) =>
            DOTween.Make(t, () => t.anchoredPosition.y, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v), end, d, L1);
        public static int DOKill(this Component t, bool complete = false) => DOTween.Kill(t, complete);
        public static int DOComplete(this Component t) => DOTween.Complete(t);
    }
}

// DOTween replacement (DG.Tweening): tweens that really interpolate, frame by frame in game time,
// with the shortcuts, settings and sequences that the game's scripts call. Not the DOTween library.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, InBack, OutBack, InExpo, OutExpo }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, started;
        internal TweenCallback onStart, onComplete;

        /// <summary>Takes the start values, when the tween starts after its delay.</summary>
        internal abstract void Begin();

        /// <summary>Sets the target at a fraction of one loop, eased.</summary>
        internal abstract void Apply(float fraction);

        internal float FullDuration { get { return delay + duration * loops; } }

        /// <summary>Sets the target at a time after the delay, counting loops (a yoyo loop runs back).</summary>
        internal void Goto(float position)
        {
            int loop = duration > 0 ? Math.Min((int)(position / duration), loops - 1) : loops - 1;
            float fraction = duration > 0 ? (position - loop * duration) / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            Apply(fraction);
        }

        /// <summary>Advances a tween that runs on its own; true once it is over.</summary>
        internal bool Tick(float deltaTime)
        {
            if (target != null && target.destroyed) return true;
            elapsed += deltaTime;
            if (elapsed < delay) return false;
            if (!started) Start();
            float position = elapsed - delay;
            bool over = position >= duration * loops;
            Goto(Math.Min(position, duration * loops));
            if (over && onComplete != null) DOTween.Callback(onComplete);
            return over;
        }

        internal void Start()
        {
            started = true;
            Begin();
            if (onStart != null) DOTween.Callback(onStart);
        }
    }

    public class Tweener : Tween
    {
        private readonly Action begin;
        private readonly Action<float> apply;

        internal Tweener(Action begin, Action<float> apply) { this.begin = begin; this.apply = apply; }

        internal override void Begin() { begin(); }
        internal override void Apply(float fraction) { apply(DOTween.Evaluate(ease, fraction)); }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence Join(Tween t) { Insert(lastStart, t); return this; }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public float Duration() { return duration * loops; }

        internal override void Begin() { }

        internal override void Apply(float fraction)
        {
            float time = DOTween.Evaluate(ease, fraction) * duration;
            foreach (KeyValuePair<float, Tween> item in items)
            {
                Tween t = item.Value;
                float local = time - item.Key - t.delay;
                if (local < 0 && !t.started) continue;
                if (!t.started) t.Start();
                t.Goto(Math.Max(0, Math.Min(local, t.duration * t.loops)));
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            active.Add(sequence);
            return sequence;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween t in active.ToList())
                if (active.Contains(t) && t.Tick(deltaTime)) active.Remove(t);
        }

        internal static void Callback(TweenCallback callback)
        {
            try { callback(); }
            catch (Exception e) { Engine.errors.Add(e.ToString()); Console.WriteLine("error: " + e); }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                default: return -t * (t - 2);
            }
        }

        internal static Tweener To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            T from = default(T), to = endValue;
            Tweener tweener = null;
            tweener = new Tweener(
                () => { from = getter(); to = tweener.relative ? add(from, endValue) : endValue; },
                fraction => setter(lerp(from, to, fraction))) { target = target, duration = duration };
            active.Add(tweener);
            return tweener;
        }

        internal static Tweener To(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return To(target, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        internal static Tweener To(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(target, getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale.y, v => target.localScale = new Vector3(target.localScale.x, v, target.localScale.z), endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.x, v => target.position = new Vector3(v, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.y, v => target.position = new Vector3(target.position.x, v, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        /// <summary>Fast turns to the angles; WorldAxisAdd adds them to the present ones.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener t = DOTween.To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
            return mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd ? t.SetRelative() : t;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v), endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, v => target.color = v, endValue, duration, Color.LerpUnclamped,
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }
    }
}

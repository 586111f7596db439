// Stand-in for DOTween (DG.Tweening): a tween engine on the engine stand-in's frames. Each tween
// moves its value from the value it finds when it starts to its end value over its duration with
// its ease, then runs OnComplete; loops, yoyo, delays, unscaled update, kills and sequences.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, OutQuad, InOutQuad, OutQuart, InCirc, OutCirc }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration, delay, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, playing = true, started, active = true;
        internal TweenCallback onComplete;
        internal Func<Action<float>> setup;
        Action<float> apply;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal void Startup()
        {
            started = true;
            apply = setup?.Invoke();
        }

        internal void Tick(float dt)
        {
            if (!playing) return;
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return;
                dt = -delay;
            }
            if (target is UnityEngine.Object o && !o)
            {
                DOTween.Remove(this);
                return;
            }
            if (!started) Startup();
            position += dt;
            if (position >= FullDuration)
            {
                Goto(FullDuration);
                DOTween.Remove(this);
                DOTween.Complete(this);
            }
            else Goto(position);
        }

        internal void Goto(float at)
        {
            int loop = duration > 0f ? (int)(at / duration) : 0;
            float local = at - loop * duration;
            if (loops >= 0 && at >= FullDuration)
            {
                loop = Math.Max(loops - 1, 0);
                local = duration;
            }
            float t = duration > 0f ? local / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            Apply(t);
        }

        internal virtual void Apply(float t) { apply?.Invoke(DOTween.Evaluate(ease, t)); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            children.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.delay + t.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence Play() { playing = true; return this; }
        public Sequence Pause() { playing = false; return this; }

        // Each child sits at its start until its turn in the current loop comes.
        internal override void Apply(float t)
        {
            float at = t * duration;
            foreach (var child in children)
            {
                Tween c = child.Value;
                float childAt = at - child.Key - c.delay;
                if (childAt < 0f)
                {
                    if (c.started) c.Goto(0f);
                    continue;
                }
                if (!c.started) c.Startup();
                c.Goto(Math.Min(childAt, c.FullDuration));
            }
        }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType;
        Tween tween;

        public void DOPlay()
        {
            if (tween == null || !tween.active) tween = Build();
            tween.playing = true;
        }

        public void DORestart()
        {
            if (tween != null) DOTween.Remove(tween);
            tween = Build();
        }

        Sequence Build()
        {
            Sequence s = DOTween.Sequence();
            float length = 0f;
            Vector3 from = transform.position;
            foreach (Vector3 p in wps) { length += (p - from).magnitude; from = p; }
            from = transform.position;
            foreach (Vector3 p in wps)
            {
                s.Append(transform.DOMove(p, length > 0f ? duration * (p - from).magnitude / length : 0f).SetEase(Ease.Linear));
                from = p;
            }
            s.target = this;
            return s.SetLoops(loops, loopType);
        }
    }

    public sealed class WaitForTween : CustomYieldInstruction
    {
        readonly Tween tween;
        internal WaitForTween(Tween tween) { this.tween = tween; }
        public override bool keepWaiting { get { return tween.active; } }
    }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            tweens.Add(s);
            return s;
        }

        internal static Tween To(object target, float duration, Func<Action<float>> setup)
        {
            var t = new Tween { target = target, duration = duration, setup = setup };
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        internal static void Complete(Tween t)
        {
            try { t.onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>
        /// Matches tweens only by reference to their target, since tweens in this stub have no id;
        /// DOTween's Kill also matches tweens by id.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!ReferenceEquals(t.target, targetOrId) || !t.active) continue;
                Remove(t);
                killed++;
                if (complete)
                {
                    if (!t.started) t.Startup();
                    t.Goto(t.FullDuration);
                    Complete(t);
                }
            }
            return killed;
        }

        // The engine stand-in advances every running tween once a frame.
        internal static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active) t.Tick(t.unscaled ? unscaledDeltaTime : deltaTime);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 2) / 2f;
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// The overshoot argument is ignored in this stub; in DOTween it sets the overshoot of Back
        /// eases and the flash count of Flash eases.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new WaitForTween(t); }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Snapping is ignored here and in the other shortcuts of this stub; in DOTween, passing
        /// true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tween DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () => { Vector3 from = t.position; return k => t.position = Vector3.LerpUnclamped(from, end, k); });
        }
        public static Tween DOMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () => { float from = t.position.y; return k => { Vector3 p = t.position; p.y = from + (end - from) * k; t.position = p; }; });
        }
        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () => { Vector3 from = t.localPosition; return k => t.localPosition = Vector3.LerpUnclamped(from, end, k); });
        }
        public static Tween DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () => { float from = t.localPosition.x; return k => t.localPosition = new Vector3(from + (end - from) * k, t.localPosition.y, t.localPosition.z); });
        }
        public static Tween DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () => { float from = t.localPosition.y; return k => t.localPosition = new Vector3(t.localPosition.x, from + (end - from) * k, t.localPosition.z); });
        }
        public static Tween DOScale(this Transform t, Vector3 end, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 from = t.localScale; return k => t.localScale = Vector3.LerpUnclamped(from, end, k); });
        }

        static Tween Fade(object target, float end, float duration, Func<Color> get, Action<Color> set)
        {
            return DOTween.To(target, duration, () => { float from = get().a; return k => { Color c = get(); c.a = from + (end - from) * k; set(c); }; });
        }
        public static Tween DOFade(this SpriteRenderer r, float end, float duration) { return Fade(r, end, duration, () => r.color, c => r.color = c); }
        public static Tween DOFade(this Graphic g, float end, float duration) { return Fade(g, end, duration, () => g.color, c => g.color = c); }
        public static Tween DOFade(this CanvasGroup g, float end, float duration)
        {
            return DOTween.To(g, duration, () => { float from = g.alpha; return k => g.alpha = from + (end - from) * k; });
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }
}

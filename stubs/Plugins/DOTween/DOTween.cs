// Stand-in for DOTween (DG.Tweening): tweens of int, float and Vector2 values through getter/setter delegates, advanced each frame by a hidden MonoBehaviour with UnityEngine.Time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    // The hidden object whose Update advances every running tween; DOTween.To creates it on first use.
    internal class DOTweenComponent : MonoBehaviour
    {
        protected void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // The ease curves the game uses.
    public enum Ease
    {
        Linear,
        InOutSine,
        OutCubic,
    }

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        /// <summary>
        /// A tween with no SetEase runs linearly in this stub, whereas DOTween's default ease is
        /// OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal bool autoKill = true;
        internal bool isPlaying;
        internal bool isComplete;
        internal bool isKilled;
        internal TweenCallback onComplete;

        // Sets the value for eased progress t (0 = start, 1 = end).
        internal abstract void Apply(float t);

        // Advances by dt seconds; true once finished.
        internal bool Advance(float dt)
        {
            if (isKilled || isComplete || !isPlaying)
            {
                return isKilled || isComplete;
            }
            elapsed += dt;
            float p = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            Apply(Evaluate(ease, p));
            if (p >= 1f)
            {
                isComplete = true;
                isPlaying = false;
                if (onComplete != null)
                {
                    onComplete();
                }
                if (autoKill)
                {
                    isKilled = true;
                }
                return true;
            }
            return false;
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * p) - 1f);
                case Ease.OutCubic:
                    float q = p - 1f;
                    return q * q * q + 1f;
                default:
                    return p;
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> lerp;
        private bool started;
        private T startValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Apply(float t)
        {
            if (!started)
            {
                // the start value is read when the tween first runs, as DOTween does
                started = true;
                startValue = getter();
            }
            setter(lerp(startValue, endValue, t));
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent component;

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int>(getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t, MidpointRounding.AwayFromZero)));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        // A new tween plays at once, from the next frame on.
        private static Tweener Add(Tweener t)
        {
            if (component == null)
            {
                // the object that drove the tweens is gone (destroyed, or the world was reset): its tweens with it
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            t.isPlaying = true;
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.Advance(dt))
                {
                    tweens.Remove(t);
                }
            }
        }

        internal static void Keep(Tween t)
        {
            if (!t.isKilled && !tweens.Contains(t))
            {
                tweens.Add(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // false: the tween stays after completing (IsComplete answers true, PlayForward does nothing more).
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Plays the tween forward (it already plays from its creation; a paused one goes on).
        public static void PlayForward(this Tween t)
        {
            if (t.isKilled || t.isComplete)
            {
                return;
            }
            t.isPlaying = true;
            DOTween.Keep(t);
        }

        public static bool IsComplete(this Tween t)
        {
            return t.isComplete;
        }

        // Stops the tween where it stands; its OnComplete never comes.
        public static void Kill(this Tween t)
        {
            t.isKilled = true;
        }
    }
}

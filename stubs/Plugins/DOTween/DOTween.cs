// Stand-in for DOTween's static DOTween class and its setting/control extension methods (DG.Tweening).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Makes generic tweens and sequences.</summary>
    public static class DOTween
    {
        /// <summary>An empty sequence, started at once (it runs what is appended to it).</summary>
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            DOTweenComponent.Register(s);
            return s;
        }

        /// <summary>Tweens an int read by getter and written by setter to endValue (rounded values).</summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Tweener.Create<int>(null, () => getter(), v => setter(v), endValue, duration,
                (a, b, t) => (int)System.Math.Round(a + (b - a) * (double)t));
        }
    }

    /// <summary>Chained settings: each returns the tween it was called on.</summary>
    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onUpdate = action;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease;
                t.easeCurve = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t != null)
            {
                t.easeCurve = animCurve;
            }
            return t;
        }

        /// <summary>loops = -1 repeats forever; each loop restarts from the start value.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, LoopType.Restart);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.started)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
                if (t.parent != null)
                {
                    t.parent.duration = System.Math.Max(t.parent.duration, t.FullDuration);
                }
            }
            return t;
        }

        /// <summary>Adds a tween after everything already in the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.Add(s.duration, t);
            }
            return s;
        }

        /// <summary>Adds a tween at the given time of the sequence.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null)
            {
                s.Add(atPosition, t);
            }
            return s;
        }

        /// <summary>Adds a callback after everything already in the sequence.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null)
            {
                s.AddCallback(s.duration, callback);
            }
            return s;
        }
    }

    /// <summary>Control of a running tween; calls on null or killed tweens do nothing.</summary>
    public static class TweenExtensions
    {
        /// <summary>Stops the tween for good; with complete true it first jumps to its end (OnComplete fires).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete)
            {
                t.CompleteNow();
            }
            t.KillNow();
        }

        /// <summary>Rewinds to the start values and plays again.</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t != null)
            {
                t.RestartNow();
            }
        }
    }
}

// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening): tweens that move their value over the engine's stepped frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Callback without arguments (OnComplete, OnUpdate, AppendCallback...).</summary>
    public delegate void TweenCallback();

    /// <summary>Reads the current value of a tweened property.</summary>
    public delegate T DOGetter<out T>();

    /// <summary>Writes a new value of a tweened property.</summary>
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>How a looping tween starts its next loop.</summary>
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Every second loop runs backwards.</summary>
        Yoyo
    }

    /// <summary>
    /// A running animation. The DOTween runner advances every tween that is not inside a sequence
    /// once per frame: the value moves for duration seconds per loop (the start value is read when
    /// it first moves). OnUpdate fires after every step, OnComplete when the last loop ends; a
    /// completed tween is killed (auto-kill).
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal object target;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool started;
        internal bool isComplete;
        internal float elapsed;
        internal Sequence parent;

        /// <summary>Reads the start values (called once, when the tween first moves).</summary>
        internal abstract void Startup();

        /// <summary>Sets the animated value for an eased progress (0 = start, 1 = end).</summary>
        internal abstract void Apply(float easedProgress);

        /// <summary>The loop count used for timing: a tween inside a sequence cannot loop forever.</summary>
        internal int EffectiveLoops
        {
            get { return loops < 0 && parent != null ? 1 : loops; }
        }

        /// <summary>Every loop; infinity for endless loops.</summary>
        internal float FullDuration
        {
            get
            {
                int n = EffectiveLoops;
                return n < 0 ? float.PositiveInfinity : duration * n;
            }
        }

        /// <summary>True when the tween's target object was destroyed.</summary>
        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object o = target as UnityEngine.Object;
                return !ReferenceEquals(o, null) && o == null;
            }
        }

        /// <summary>Advances a top-level tween by one frame's time.</summary>
        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete)
            {
                return;
            }
            Goto(elapsed + dt);
        }

        /// <summary>Moves a tween inside a sequence to a time measured from its insertion point.</summary>
        internal void GotoFromParent(float localTime)
        {
            if (!active || isComplete || localTime < 0f)
            {
                return;
            }
            Goto(localTime);
        }

        /// <summary>
        /// Moves to a time measured from the start, sets the value and fires the
        /// callbacks that this step reaches.
        /// </summary>
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
                if (!active)
                {
                    return;
                }
            }
            int n = EffectiveLoops;
            bool complete = false;
            if (duration <= 0f)
            {
                complete = true;
                time = 0f;
            }
            else if (n >= 0 && time >= duration * n)
            {
                complete = true;
                time = duration * n;
            }
            elapsed = time;

            float progress;
            int loopIndex;
            if (complete)
            {
                loopIndex = Math.Max(n, 1) - 1;
                progress = 1f;
            }
            else
            {
                loopIndex = (int)(time / duration);
                progress = (time - loopIndex * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                progress = 1f - progress;
            }
            Apply(Easing.Evaluate(this, progress));
            Invoke(onUpdate);
            if (complete && active)
            {
                isComplete = true;
                isPlaying = false;
                Invoke(onComplete);
                if (parent == null)
                {
                    KillNow();
                }
            }
        }

        /// <summary>Jumps to the end of the last loop (one loop for endless tweens).</summary>
        internal void CompleteNow()
        {
            if (!active || isComplete)
            {
                return;
            }
            int n = EffectiveLoops;
            if (n < 0)
            {
                // An endless tween ends at the end of its current loop.
                loops = (duration > 0f ? (int)(elapsed / duration) : 0) + 1;
                n = loops;
            }
            Goto(duration * n);
        }

        /// <summary>Rewinds to the start and plays again.</summary>
        internal virtual void RestartNow()
        {
            if (!active)
            {
                return;
            }
            isComplete = false;
            isPlaying = true;
            elapsed = 0f;
            if (started)
            {
                Apply(Easing.Evaluate(this, 0f));
            }
            DOTweenComponent.Register(this);
        }

        internal void KillNow()
        {
            if (!active)
            {
                return;
            }
            active = false;
            isPlaying = false;
        }

        /// <summary>Runs a callback; an exception in it is logged and does not stop other tweens.</summary>
        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogError("DOTween callback error: " + e);
            }
        }
    }

    /// <summary>A tween that moves one value from its start value to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly Action m_Startup;
        private readonly Action<float> m_Apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            m_Startup = startup;
            m_Apply = apply;
        }

        internal override void Startup()
        {
            m_Startup();
        }

        internal override void Apply(float easedProgress)
        {
            if (TargetDestroyed)
            {
                return;
            }
            m_Apply(easedProgress);
        }

        /// <summary>Makes a tween of a value read by getter and written by setter, and starts it.</summary>
        internal static Tweener Create<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp)
        {
            T start = default(T);
            Tweener t = new Tweener(target, duration, () => start = getter(), p => setter(lerp(start, endValue, p)));
            DOTweenComponent.Register(t);
            return t;
        }
    }

    /// <summary>
    /// A timeline of tweens and callbacks. Append puts a tween after everything already in it,
    /// Insert at a given time; nested tweens start (read their start values) when the sequence
    /// reaches them and fire their own callbacks.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float At;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Fired;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private float m_LastPosition;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Add(float at, Tween tween)
        {
            if (tween == null || tween == this)
            {
                return;
            }
            tween.parent = this;
            m_Items.Add(new Item { At = at, Tween = tween });
            duration = Math.Max(duration, at + tween.FullDuration);
        }

        internal void AddCallback(float at, TweenCallback callback)
        {
            m_Items.Add(new Item { At = at, Callback = callback });
            duration = Math.Max(duration, at);
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float easedProgress)
        {
            float position = easedProgress * duration;
            if (position < m_LastPosition)
            {
                // A new loop (or a restart): nested tweens and callbacks run again.
                foreach (Item item in m_Items)
                {
                    item.Fired = false;
                    if (item.Tween != null && item.Tween.active)
                    {
                        item.Tween.isComplete = false;
                        item.Tween.elapsed = 0f;
                        if (item.Tween.started)
                        {
                            item.Tween.Apply(Easing.Evaluate(item.Tween, 0f));
                        }
                    }
                }
            }
            m_LastPosition = position;
            foreach (Item item in m_Items.ToArray())
            {
                if (!active)
                {
                    return;
                }
                if (item.Callback != null)
                {
                    if (!item.Fired && position >= item.At)
                    {
                        item.Fired = true;
                        Invoke(item.Callback);
                    }
                }
                else if (position >= item.At)
                {
                    if (item.Tween.TargetDestroyed)
                    {
                        item.Tween.KillNow();
                        continue;
                    }
                    item.Tween.GotoFromParent(position - item.At);
                }
            }
        }

        internal override void RestartNow()
        {
            if (active && started)
            {
                m_LastPosition = float.PositiveInfinity;
            }
            base.RestartNow();
        }
    }
}

// Stand-in for DOTween's Ease enum and easing curves (DG.Tweening): the standard easing formulas.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Easing curves; a tween's default is OutQuad, a sequence's Linear.</summary>
    public enum Ease
    {
        /// <summary>
        /// This stub has only the Sine, Quad, Cubic, Back and Bounce families; DOTween's Ease also
        /// has Quart, Quint, Expo, Circ, Elastic and Flash curves, so from InBack on the numeric
        /// values differ from DOTween's.
        /// </summary>
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }

    /// <summary>Maps a linear progress (0..1) to an eased one.</summary>
    internal static class Easing
    {
        private const float BackOvershoot = 1.70158f;

        /// <summary>The tween's AnimationCurve when it has keys, otherwise its Ease.</summary>
        internal static float Evaluate(Tween tween, float t)
        {
            if (tween.easeCurve != null && tween.easeCurve.length > 0)
            {
                return tween.easeCurve.Evaluate(t);
            }
            return Evaluate(tween.ease, t);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad:
                    return t * t;
                // Unset is fixed to OutQuad in this stub, whereas DOTween uses its configurable
                // default ease type, which is OutQuad unless changed.
                case Ease.Unset:
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    {
                        float u = t - 1f;
                        return u * u * u + 1f;
                    }
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
                case Ease.InBack:
                    return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
                case Ease.OutBack:
                    {
                        float u = t - 1f;
                        return u * u * ((BackOvershoot + 1f) * u + BackOvershoot) + 1f;
                    }
                case Ease.InOutBack:
                    {
                        float s = BackOvershoot * 1.525f;
                        float u = t * 2f;
                        if (u < 1f)
                        {
                            return 0.5f * (u * u * ((s + 1f) * u - s));
                        }
                        u -= 2f;
                        return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                    }
                case Ease.InBounce:
                    return 1f - Bounce(1f - t);
                case Ease.OutBounce:
                    return Bounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - Bounce(1f - 2f * t)) * 0.5f : Bounce(2f * t - 1f) * 0.5f + 0.5f;
                default:
                    return t;
            }
        }

        private static float Bounce(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}

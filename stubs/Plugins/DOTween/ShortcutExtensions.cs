// Stand-in for DOTween's shortcut extensions on Transform and UI graphics (DG.Tweening): DOMove, DOLocalMove, DOScale, DORotate, DOFade.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Tweens of Transform and Graphic properties; each starts at once and targets the object it was made on.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create<Vector3>(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Vector3.LerpUnclamped);
        }

        /// <summary>Moves only the local x; the other axes keep whatever they have at each step.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Tweener.Create<float>(target, () => target.localPosition.x, v =>
            {
                Vector3 p = target.localPosition;
                p.x = v;
                target.localPosition = p;
            }, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        /// <summary>Moves only the local y; the other axes keep whatever they have at each step.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Tweener.Create<float>(target, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = v;
                target.localPosition = p;
            }, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.LerpUnclamped);
        }

        /// <summary>Scales all three axes to the same value.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Turns to the given euler angles, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                (a, b, t) =>
                {
                    if (t >= 1f)
                    {
                        return b;
                    }
                    return new Vector3(a.x + Mathf.DeltaAngle(a.x, b.x) * t,
                        a.y + Mathf.DeltaAngle(a.y, b.y) * t,
                        a.z + Mathf.DeltaAngle(a.z, b.z) * t);
                });
        }

        /// <summary>Tweens the alpha of an Image, Text or other Graphic.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Create<float>(target, () => target.color.a, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            }, endValue, duration, (a, b, t) => a + (b - a) * t);
        }
    }
}

// Stand-in for Unity's AnimationCurve and Keyframe (engine stand-in): Hermite curves evaluated as Unity does.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// A public array here, so writing one element changes the curve; Unity's keys property
        /// returns a copy, so such writes are lost there.
        /// </summary>
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve()
        {
        }

        public int length
        {
            get { return keys.Length; }
        }

        /// <summary>The curve's value at the time (clamped to the first and last keys).</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time || keys.Length == 1)
            {
                return keys[0].value;
            }
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 0;
            while (i < keys.Length - 2 && time > keys[i + 1].time)
            {
                i++;
            }
            Keyframe a = keys[i];
            Keyframe b = keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f)
            {
                return b.value;
            }
            float t = (time - a.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }
    }
}

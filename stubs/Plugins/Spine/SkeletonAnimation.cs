// Stand-in for Spine's runtime (Spine.Unity.SkeletonAnimation, Spine.AnimationState): takes the animations set on each track; nothing is rendered.
using UnityEngine;

namespace Spine
{
    /// <summary>One animation playing on a track.</summary>
    public class TrackEntry
    {
    }

    /// <summary>The animations a skeleton plays, one per track.</summary>
    public class AnimationState
    {
        /// <summary>Replaces what plays on the track.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry();
        }
    }
}

namespace Spine.Unity
{
    /// <summary>A Spine skeleton on a GameObject; its state takes the animations set on it.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        private Spine.AnimationState m_State;

        /// <summary>Made on first use (each copy of the component has its own).</summary>
        public Spine.AnimationState state
        {
            get
            {
                if (m_State == null)
                {
                    m_State = new Spine.AnimationState();
                }
                return m_State;
            }
        }
    }
}

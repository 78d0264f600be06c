// Stand-in for Spine's runtime (Spine.Unity.SkeletonAnimation, Spine.AnimationState): records the animations set on each track; nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary>One animation playing on a track.</summary>
    public class TrackEntry
    {
        public TrackEntry(int trackIndex, string animationName, bool loop)
        {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }

        public string AnimationName { get; private set; }

        public bool Loop { get; set; }
    }

    /// <summary>The animations a skeleton plays, one per track.</summary>
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        /// <summary>Replaces what plays on the track.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>What plays on a track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return m_Tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}

namespace Spine.Unity
{
    /// <summary>A Spine skeleton on a GameObject; its state records the animations set on it.</summary>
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

        /// <summary>The animation on track 0, or null.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry != null ? entry.AnimationName : null;
            }
        }
    }
}

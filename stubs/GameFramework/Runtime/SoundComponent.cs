// Stand-in for UnityGameFramework.Runtime's SoundComponent: sound groups with mute and volume; playing is a device, so it logs what would play.
using System.Collections.Generic;
using GameFramework;
using GameFramework.Sound;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Plays sounds in named groups (a group is made on first use). Each play gets a serial id;
    /// the sound is logged as "[Sound] play ..." unless its group is muted. A looping
    /// sound keeps playing until StopSound.
    /// </summary>
    public class SoundComponent : GameFrameworkComponent
    {
        private sealed class SoundGroup : ISoundGroup
        {
            public SoundGroup(string name)
            {
                Name = name;
                Mute = false;
                Volume = 1f;
            }

            public string Name
            {
                get;
                private set;
            }

            public bool Mute
            {
                get;
                set;
            }

            public float Volume
            {
                get;
                set;
            }
        }

        private sealed class PlayingSound
        {
            public string AssetName;
            public SoundGroup Group;
        }

        private readonly Dictionary<string, SoundGroup> m_SoundGroups = new Dictionary<string, SoundGroup>();
        private readonly Dictionary<int, PlayingSound> m_LoopingSounds = new Dictionary<int, PlayingSound>();
        private int m_Serial = 0;

        /// <summary>
        /// Plays the sound once in the group; returns its serial id.
        /// </summary>
        public int PlaySound(string soundAssetName, string soundGroupName)
        {
            return PlaySound(soundAssetName, soundGroupName, 0, null, null);
        }

        /// <summary>
        /// Plays the sound in the group as the parameters say (null: once); returns its
        /// serial id.
        /// </summary>
        public int PlaySound(string soundAssetName, string soundGroupName, int priority, PlaySoundParams playSoundParams, object userData)
        {
            if (string.IsNullOrEmpty(soundAssetName))
            {
                throw new GameFrameworkException("Sound asset name is invalid.");
            }

            if (string.IsNullOrEmpty(soundGroupName))
            {
                throw new GameFrameworkException("Sound group name is invalid.");
            }

            if (playSoundParams == null)
            {
                playSoundParams = new PlaySoundParams();
                playSoundParams.Priority = priority;
            }

            int serialId = ++m_Serial;
            SoundGroup group = GetOrCreateGroup(soundGroupName);
            if (playSoundParams.Loop)
            {
                m_LoopingSounds[serialId] = new PlayingSound { AssetName = soundAssetName, Group = group };
            }

            if (!group.Mute)
            {
                Debug.Log(string.Format("[Sound] play '{0}' in group '{1}' (serial id {2}{3}, volume {4})", soundAssetName, group.Name, serialId, playSoundParams.Loop ? ", loop" : string.Empty, group.Volume));
            }

            return serialId;
        }

        /// <summary>
        /// Stops the looping sound with the serial id; false when no such sound is playing.
        /// </summary>
        public bool StopSound(int serialId)
        {
            PlayingSound sound;
            if (!m_LoopingSounds.TryGetValue(serialId, out sound))
            {
                return false;
            }

            m_LoopingSounds.Remove(serialId);
            if (!sound.Group.Mute)
            {
                Debug.Log(string.Format("[Sound] stop '{0}' in group '{1}' (serial id {2})", sound.AssetName, sound.Group.Name, serialId));
            }

            return true;
        }

        /// <summary>
        /// The sound group of that name (made on first use), whose Mute and Volume apply to its sounds.
        /// </summary>
        public ISoundGroup GetSoundGroup(string soundGroupName)
        {
            if (string.IsNullOrEmpty(soundGroupName))
            {
                throw new GameFrameworkException("Sound group name is invalid.");
            }

            return GetOrCreateGroup(soundGroupName);
        }

        private SoundGroup GetOrCreateGroup(string soundGroupName)
        {
            SoundGroup group;
            if (!m_SoundGroups.TryGetValue(soundGroupName, out group))
            {
                group = new SoundGroup(soundGroupName);
                m_SoundGroups.Add(soundGroupName, group);
            }

            return group;
        }
    }
}

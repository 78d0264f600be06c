// Stand-in for Unity's AudioSource, AudioListener and the clip length of AudioClip: sound is a device, so playing only logs what would be heard.
namespace UnityEngine
{
    /// <summary>Clip data (the name and constructor are in the engine core).</summary>
    public partial class AudioClip
    {
        [SerializeField]
        private float m_Length = 1f;

        /// <summary>Seconds the clip lasts; a blank sound asset lasts 1 s.</summary>
        public float length
        {
            get { return m_Length; }
            internal set { m_Length = value; }
        }

        /// <summary>A sound file may hold its length in seconds (a number, or JSON {"length": s}); a blank one keeps 1 s.</summary>
        partial void OnLoadedFromFile(string path)
        {
            float seconds;
            if (ClipFile.TryReadLength(path, out seconds))
            {
                m_Length = seconds;
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    /// <summary>
    /// A sound player. Play/PlayOneShot/PlayClipAtPoint log "[Audio] ..." lines; isPlaying follows the
    /// clip's length in game time (a looping clip plays until stopped).
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;

        [SerializeField]
        private float m_Volume = 1f;

        [SerializeField]
        private bool m_Mute;

        [SerializeField]
        private bool m_Loop;

        [System.NonSerialized]
        private bool m_Playing;

        [System.NonSerialized]
        private float m_StartTime;

        [System.NonSerialized]
        private float m_PausedAt = -1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        /// <summary>Kept within 0..1.</summary>
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        /// <summary>Seconds into the clip.</summary>
        public float time
        {
            get
            {
                if (!isPlaying)
                {
                    return m_PausedAt >= 0f ? m_PausedAt : 0f;
                }
                float t = Time.time - m_StartTime;
                return m_Loop && m_Clip != null && m_Clip.length > 0f ? t % m_Clip.length : t;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Clip == null)
                {
                    return false;
                }
                if (!m_Loop && Time.time - m_StartTime >= m_Clip.length)
                {
                    m_Playing = false;
                }
                return m_Playing;
            }
        }

        public void Play()
        {
            if (m_Clip == null)
            {
                return;
            }
            float from = m_PausedAt >= 0f ? m_PausedAt : 0f;
            m_PausedAt = -1f;
            m_Playing = true;
            m_StartTime = Time.time - from;
            Log("play", m_Clip, m_Volume);
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                Log("play one shot", clip, m_Volume * volumeScale);
            }
        }

        public void Stop()
        {
            if (m_Playing && m_Clip != null)
            {
                Debug.Log("[Audio] stop " + m_Clip.name + " on " + gameObject.name);
            }
            m_Playing = false;
            m_PausedAt = -1f;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                m_PausedAt = time;
                m_Playing = false;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            PlayClipAtPoint(clip, position, 1f);
        }

        /// <summary>Logs the clip as a one-shot sound at a point.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip != null)
            {
                Debug.Log("[Audio] play " + clip.name + " at " + position + " volume " + volume);
            }
        }

        private void Log(string what, AudioClip played, float vol)
        {
            Debug.Log("[Audio] " + what + " " + played.name + " on " + gameObject.name + " volume " + vol
                + (m_Loop ? " loop" : "") + (m_Mute ? " (muted)" : ""));
        }
    }
}

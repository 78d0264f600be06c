// Stand-in for Unity's AudioSource and the clip length of AudioClip: sound is a device, so playing only logs what would be heard.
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

    /// <summary>A sound player. Play/Stop/PlayClipAtPoint log "[Audio] ..." lines.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;

        [SerializeField]
        private float m_Volume = 1f;

        [SerializeField]
        private bool m_Loop;

        [System.NonSerialized]
        private bool m_Playing;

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

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public void Play()
        {
            if (m_Clip == null)
            {
                return;
            }
            m_Playing = true;
            Log("play", m_Clip, m_Volume);
        }

        public void Stop()
        {
            if (m_Playing && m_Clip != null)
            {
                Debug.Log("[Audio] stop " + m_Clip.name + " on " + gameObject.name);
            }
            m_Playing = false;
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
                + (m_Loop ? " loop" : ""));
        }
    }
}

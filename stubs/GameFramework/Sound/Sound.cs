// Stand-in for GameFramework's sound types (GameFramework.Sound): sound groups and play parameters.
namespace GameFramework.Sound
{
    /// <summary>
    /// A named group of sounds sharing mute and volume (e.g. "Music", "UISound").
    /// </summary>
    public interface ISoundGroup
    {
        /// <summary>
        /// A muted group plays nothing.
        /// </summary>
        bool Mute
        {
            get;
            set;
        }
    }

    /// <summary>
    /// How one sound plays.
    /// </summary>
    public sealed class PlaySoundParams
    {
        public PlaySoundParams()
        {
            Priority = 0;
            Loop = false;
        }

        /// <summary>
        /// Priority of the sound in its group.
        /// </summary>
        public int Priority
        {
            get;
            set;
        }

        /// <summary>
        /// A looping sound plays until it is stopped.
        /// </summary>
        public bool Loop
        {
            get;
            set;
        }
    }
}

using UnityEngine;

namespace GameMain
{
    /// <summary>
    /// Base of the framework's demo games (SurvivalGame): a mode and a per-frame update, played in
    /// front of the scene's ScrollableBackground.
    /// </summary>
    public abstract class GameBase
    {
        private ScrollableBackground m_SceneBackground;

        public abstract GameMode GameMode
        {
            get;
        }

        /// <summary>
        /// The scene's background, found on first use.
        /// </summary>
        protected ScrollableBackground SceneBackground
        {
            get
            {
                if (m_SceneBackground == null)
                {
                    m_SceneBackground = Object.FindObjectOfType<ScrollableBackground>();
                }
                return m_SceneBackground;
            }
        }

        /// <summary>
        /// Called once a frame while the game runs; the base has nothing to update.
        /// </summary>
        public virtual void Update(float elapseSeconds, float realElapseSeconds)
        {
        }
    }
}

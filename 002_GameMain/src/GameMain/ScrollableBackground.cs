using UnityEngine;

namespace GameMain
{
    /// <summary>
    /// The demo game's background; it holds the box in which enemies (asteroids) spawn.
    /// </summary>
    public class ScrollableBackground : MonoBehaviour
    {
        [SerializeField]
        private BoxCollider m_EnemySpawnBoundary = null;

        public BoxCollider EnemySpawnBoundary
        {
            get
            {
                return m_EnemySpawnBoundary;
            }
        }
    }
}

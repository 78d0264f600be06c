using UnityEngine;

namespace GameMain
{
    /// <summary>
    /// What ShowAsteroid needs to show one asteroid: its entity serial id, its row id in the
    /// DRAsteroid table and where it appears.
    /// </summary>
    public class AsteroidData
    {
        public AsteroidData(int entityId, int typeId)
        {
            Id = entityId;
            TypeId = typeId;
        }

        public int Id
        {
            get;
            private set;
        }

        public int TypeId
        {
            get;
            private set;
        }

        public Vector3 Position
        {
            get;
            set;
        }
    }
}

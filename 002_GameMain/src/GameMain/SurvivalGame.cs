/*
 * Survival mode that spawns one random asteroid at a random spot inside the enemy spawn boundary
 * each time about a second of scaled game time has passed.
 */
using UnityEngine;
using GameFramework.DataTable;

namespace GameMain
{
    /// <summary>
    /// 生存游戏实体。
    /// </summary>
    public class SurvivalGame : GameBase
    {
        private float m_ElapseSeconds;

        public override GameMode GameMode
        {
            get
            {
                return GameMode.Survival;
            }
        }

        public override void Update(float elapseSeconds, float realElapseSeconds)
        {
            base.Update(elapseSeconds, realElapseSeconds);

            m_ElapseSeconds += elapseSeconds;
            if (m_ElapseSeconds >= 1f)
            {
                // The timer resets to zero instead of subtracting one, so any overshoot is lost.
                // For example, 0.9 s then 0.3 s gives 1.2, one spawn, and the next count restarts
                // from 0.
                m_ElapseSeconds = 0f;

                IDataTable<DRAsteroid> dtAsteroid = GameEntry.DataTable.GetDataTable<DRAsteroid>();
                // GetRandomDouble lies in [0, 1), so each axis ranges from the bounds minimum up
                // to just under the maximum, with Y fixed at 0.
                float randomX = SceneBackground.EnemySpawnBoundary.bounds.min.x + (SceneBackground.EnemySpawnBoundary.bounds.size.x * (float)GameFramework.Utility.Random.GetRandomDouble());
                float randomZ = SceneBackground.EnemySpawnBoundary.bounds.min.z + (SceneBackground.EnemySpawnBoundary.bounds.size.z * (float)GameFramework.Utility.Random.GetRandomDouble());
                // GetRandom(dtAsteroid.Count) yields 0 to Count−1, so with 3 rows the asteroid id
                // falls between 60000 and 60002; table ids must run contiguously from 60000.
                GameEntry.Entity.ShowAsteroid(new AsteroidData(GameEntry.Entity.GenerateSerialId(), 60000 + GameFramework.Utility.Random.GetRandom(dtAsteroid.Count))
                {
                    Position = new Vector3(randomX, 0f, randomZ),
                });
            }
        }
    }
}
